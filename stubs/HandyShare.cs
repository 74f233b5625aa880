// Stand-in for the HandyShare social-share SDK (WeChat sharing): registering a platform is logged
// as a device call; sharing an image logs "Share: <to> <path> <title>" after checking that the
// image file exists (a missing file is logged as an error and nothing is shared).
using System.IO;
using UnityEngine;

public static class HandyShare
{
    public enum RegisterPlatformType
    {
        Wechat
    }

    public enum ShareTo
    {
        WeChat,
        WeChatMoments
    }

    public static void RegisterPlatform(RegisterPlatformType platform, string appId)
    {
        Engine.Log("Device: HandyShare.RegisterPlatform(" + platform + ", " + appId + ")");
    }

    public static void ShareImage(ShareTo shareTo, string imagePath, string title)
    {
        if (string.IsNullOrEmpty(imagePath) || !File.Exists(imagePath))
        {
            Debug.LogError("HandyShare: image file not found: " + imagePath);
            return;
        }
        Engine.Log("Share: " + shareTo + " " + imagePath + " " + title);
    }
}
