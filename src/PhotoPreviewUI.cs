/*
 * Shows a captured photo sized to the screen's aspect ratio and shares the saved screenshot file
 * to WeChat chats or Moments.
 */
using UnityEngine;
using UnityEngine.UI;

public class PhotoPreviewUI : MonoBehaviour {
    public const float kPreviewWidth = 900f;

	public Image photoPreviewImage;

	public void ClosePanel() {
		MainPlayController.Instance().SetState(MainPlayController.State.TakePhoto);
	}

	public void UpdateWithPhotoSprite(Sprite sprite) {
		photoPreviewImage.sprite = sprite;
		(photoPreviewImage.GetComponent<RectTransform>()).sizeDelta = GetScaledPreviewImageSize();
	}

	private Vector2 GetScaledPreviewImageSize() {
		// Width stays at 900 and height follows the screen ratio; for example a 1080 x 1920 screen
		// gives 1920 / 1080 * 900 = 1600.
		float height = (float)Screen.height / Screen.width * kPreviewWidth;
		return new Vector2(kPreviewWidth, height);
	}

	public void SharePhotoToWechat() {
		// Shares the file at Screenshot.screenshotFilePath, not the sprite shown in the preview.
		Fancy.SocialShare.Instance().ShareImageToWeixin(Fancy.Screenshot.screenshotFilePath);
	}

	public void SharePhotoToMoments() {
		Fancy.SocialShare.Instance().ShareImageToWeixinMoments(Fancy.Screenshot.screenshotFilePath);
	}
}
