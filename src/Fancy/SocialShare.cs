/*
 * Lazily created singleton that registers WeChat with HandyShare once, in its private constructor.
 * It then forwards image shares for chats or Moments to HandyShare.ShareImage with a fixed title.
 */
using UnityEngine;

namespace Fancy {
	public class SocialShare {
		
		private SocialShare() {
			HandyShare.RegisterPlatform(HandyShare.RegisterPlatformType.Wechat, "WECHAT_APP_ID");
		}
		
		private static SocialShare _instance = null;
		
		public static SocialShare Instance() {
			if (_instance == null) {
				_instance = new SocialShare();
			}
			return _instance;
		}


		public void ShareImageToWeixin(string imageFilePath) {
			ShareImage(HandyShare.ShareTo.WeChat, imageFilePath);
		}
		
		public void ShareImageToWeixinMoments(string imageFilePath) {
			ShareImage(HandyShare.ShareTo.WeChatMoments, imageFilePath);
		}


		public void ShareImage(HandyShare.ShareTo shareTo, string imageFilePath) {
			
			HandyShare.ShareImage(shareTo, imageFilePath, "title");
		}

	}

}
