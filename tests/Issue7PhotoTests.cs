/*
 * Drives the main-play scene's photo mode through Play host commands and asserts on
 * MainPlayController's state, scene objects, shown texts and the host log. Most tests start from
 * PhotoMode, which loads the scene, tracks the tiger and presses the photo button. Tests that need
 * the preview state first call Shoot, which presses the shutter and then recovers the gallery copy
 * from the logged scan call. The closing theory puts the controller into one state, requests a
 * target it refuses and expects a logged error.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Vuforia;
using Xunit;
using State = MainPlayController.State;

// baike main play: photo mode, preview, sharing, camera switch (issue 7)
public class Issue7PhotoTests
{
    /// <summary>
    /// The refusal toast: tests expect it whenever a card is tracked in photo mode, and never
    /// during preview or after leaving photo mode.
    /// </summary>
    const string Toast = "请点击“返回”退出拍照模式，再扫卡片。";

    /// <summary>
    /// Read from the controller singleton on every access, so each assertion sees the state left by
    /// the latest command.
    /// </summary>
    static State Now { get { return MainPlayController.Instance().GetState(); } }

    // the off-card model's yaw (OffCardModelController turns the model itself)
    static float Yaw { get { return Play.Find("tiger(Clone)").transform.localEulerAngles.y; } }

    // main play with the tiger shown, then photo mode
    static Play PhotoMode()
    {
        // The tiger is tracked before photo mode so there is a shown model to move off the card.
        return new Play("baike").Do("load baike_MainPlay", "track tiger", "click BtnPhoto");
    }

    // takes a photo; the gallery copy it made (named in the device's scan call) is read and deleted
    static byte[] Shoot(Play p)
    {
        // Files already in the gallery are recorded first, so a copy left by an earlier run is
        // never taken as this shot's copy.
        string[] before = Play.Gallery();
        byte[] copy = null;
        // The finally block still deletes new gallery copies if the click command throws, so a
        // failed test leaves no files behind for later tests.
        try { p.Do("click BtnTakePhoto"); }
        finally
        {
            // The copy's path is taken from the logged scan call rather than by listing the
            // folder.
            foreach (string l in p.Log.Where(l => l.Contains(".scanPhotos(/mnt/sdcard/DCIM/Camera/")))
            {
                // Keeps the text after the first '(' and trims trailing ')', e.g.
                // "x.scanPhotos(/mnt/sdcard/DCIM/Camera/a.jpg)" gives
                // "/mnt/sdcard/DCIM/Camera/a.jpg".
                string f = l.Substring(l.IndexOf('(') + 1).TrimEnd(')');
                if (before.Contains(f) || !File.Exists(f)) continue;
                copy = File.ReadAllBytes(f);
                // Each new copy is deleted; if several are logged, the last one read is the one
                // returned.
                File.Delete(f);
            }
        }
        // Null when no new gallery file was found.
        return copy;
    }

    [Fact]
    public void PhotoButtonKeepsModelOffCardAndRefusesScans()
    {
        using (var p = PhotoMode())
        {
            Assert.Equal(State.TakePhoto, Now);
            Assert.NotNull(Play.Find("TakePhotoPanel(Clone)"));
            Assert.Null(Play.Find("MainPanel"));
            // The model hangs three levels below ARCamera (model, pitch holder, position holder),
            // not under the card's target.
            Assert.Equal("ARCamera", Play.Find("tiger(Clone)").transform.parent.parent.parent.name);
            Assert.Null(Play.Find("tiger/tiger(Clone)"));
            // A second card tracked in photo mode gets the toast and spawns no model.
            p.Do("track shark");
            Assert.Contains(Toast, Play.Texts());
            Assert.Null(Play.Find("shark/shark(Clone)"));
        }
    }

    [Fact]
    public void TakePhotoSavesJpegsAndShowsPreview()
    {
        using (var p = PhotoMode())
        {
            byte[] gallery = Shoot(p);
            // The copy the game keeps in persistent data; the file name must match exactly as
            // written here.
            byte[] saved = File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "SceenshotImage.jpg"));
            // FF D8 FF opens every JPEG stream, so this checks that the file is a JPEG.
            Assert.Equal(new byte[] { 0xFF, 0xD8, 0xFF }, saved.Take(3));
            // The gallery copy must be byte-identical to the persistent copy.
            Assert.Equal(saved, gallery);
            Assert.True(p.Logged("Sound: take_photo"));
            Assert.Equal(State.PhotoPreview, Now);
            Assert.Null(Play.Find("TakePhotoPanel(Clone)"));
            Sprite shown = Play.Find("PhotoPreviewImage").GetComponent<Image>().sprite;
            Assert.Equal(new[] { 1080, 1920 }, new[] { shown.texture.width, shown.texture.height });
            Assert.Contains("照片已保存", Play.Texts());
            // The saved notice is gone within two seconds.
            p.Do("wait 2");
            Assert.DoesNotContain("照片已保存", Play.Texts());
        }
    }

    [Fact]
    public void PreviewSharesTheJpegToWeChat()
    {
        using (var p = PhotoMode())
        {
            Shoot(p);
            p.Do("click BtnWechat", "click BtnMoments", "click BtnWechat");
            // The path comes from the game's own static, so it matches whatever the share calls
            // received.
            string file = Fancy.Screenshot.screenshotFilePath;
            Assert.Equal(2, p.Count("Share: WeChat " + file + " title"));
            Assert.True(p.Logged("Share: WeChatMoments " + file + " title"));
            // Repeated shares must not register the platform again.
            Assert.True(p.Count("Device: HandyShare.RegisterPlatform(Wechat, WECHAT_APP_ID)") <= 1);
        }
    }

    [Fact]
    public void PreviewFreezesTrackingAndInputUntilClosed()
    {
        using (var p = PhotoMode())
        {
            Shoot(p);
            float yaw = Yaw;
            // In photo mode a drag would turn the model and a track would show the toast; during
            // preview neither may happen.
            p.Do("drag 400 900 700 900", "track shark");
            Assert.Equal(yaw, Yaw);
            Assert.DoesNotContain(Toast, Play.Texts());
            p.Do("click BtnClose");
            Assert.Equal(State.TakePhoto, Now);
            Assert.NotNull(Play.Find("TakePhotoPanel(Clone)"));
            Assert.Null(Play.Find("PhotoPreviewPanel(Clone)"));
            Assert.Contains(Toast, Play.Texts());
            // Once preview is closed, the same drag turns the model again.
            p.Do("drag 400 900 700 900");
            Assert.NotEqual(yaw, Yaw);
        }
    }

    [Fact]
    public void BackFromPhotoModeUsesDefaultCameraAndFindsShownCardsAgain()
    {
        using (var p = PhotoMode())
        {
            // The front camera is chosen first, so Back must restore the default camera.
            p.Do("click BtnSwitchCamera", "click BtnBack");
            Assert.Equal(State.Play, Now);
            Assert.Equal(CameraDevice.CameraDirection.CAMERA_DEFAULT, CameraDevice.Instance.GetCameraDirection());
            Assert.NotNull(Play.Find("MainPanel"));
            Assert.Null(Play.Find("TakePhotoPanel(Clone)"));
            // The tiger, still tracked since PhotoMode, is shown under its target again.
            Assert.NotNull(Play.Find("tiger/tiger(Clone)"));
            Assert.Contains("老虎", Play.Texts());
            Assert.DoesNotContain(Toast, Play.Texts());
        }
    }

    [Fact]
    public void SwitchCameraReinitsAndFlipsOffCardModel()
    {
        using (var p = PhotoMode())
        {
            // Only the device calls logged after this index, that is from this click, are
            // compared.
            int from = p.Log.Count;
            p.Do("click BtnSwitchCamera");
            // The camera must be stopped and deinitialised before it is reinitialised for the
            // front, and only then started.
            Assert.Equal(new[] { "Device: CameraDevice.Stop()", "Device: CameraDevice.Deinit()", "Device: CameraDevice.Init(CAMERA_FRONT)", "Device: CameraDevice.Start()" },
                p.Log.Skip(from).Where(l => l.StartsWith("Device: CameraDevice")));
            Transform pitch = Play.Find("tiger(Clone)").transform.parent;
            // With the front camera the pitch holder turns 180 on z and its parent rises to 0.2;
            // the third argument is decimal precision.
            Assert.Equal(180f, pitch.localEulerAngles.z, 3);
            Assert.Equal(0.2f, pitch.parent.localPosition.y, 3);
            p.Do("click BtnSwitchCamera");
            Assert.Equal(CameraDevice.CameraDirection.CAMERA_DEFAULT, CameraDevice.Instance.GetCameraDirection());
            Assert.Equal(0f, pitch.localEulerAngles.z, 3);
            // Back on the default camera: z 0 and y -0.3.
            Assert.Equal(-0.3f, pitch.parent.localPosition.y, 3);
        }
    }

    [Fact]
    public void ModelShownWhileTheFrontCameraIsOnTakesTheFlippedPoseAndKeepsItsPlaceBack()
    {
        // the activation page from photo mode leaves the front camera on; a card lost then shows its model
        using (var p = PhotoMode().Do("click BtnSwitchCamera", "track lion", "key Escape", "lose lion", "lose tiger", "track tiger", "lose tiger"))
        {
            // The activation page and card losses leave the front camera on, so the model appears
            // while the front camera is on.
            Assert.Equal(CameraDevice.CameraDirection.CAMERA_FRONT, CameraDevice.Instance.GetCameraDirection());
            Transform pitch = Play.Find("tiger(Clone)").transform.parent;
            // Front pose: pitch x 15 and z 180.
            Assert.Equal(15f, pitch.localEulerAngles.x, 3);
            Assert.Equal(180f, pitch.localEulerAngles.z, 3);
            Assert.Equal(0.2f, pitch.parent.localPosition.y, 3);
            p.Do("click BtnPhoto", "click BtnBack");
            // Entering and leaving photo mode restores the default camera, and the pose follows:
            // 345 is -15 expressed in Unity's 0..360 range, with z back at 0.
            Assert.Equal(345f, pitch.localEulerAngles.x, 3);
            Assert.Equal(0f, pitch.localEulerAngles.z, 3);
            Assert.Equal(-0.3f, pitch.parent.localPosition.y, 3);
        }
    }

    /// <summary>
    /// Each row pairs a reachable state with a target that the controller refuses from it.
    /// </summary>
    [Theory]
    [InlineData(State.Play, State.PhotoPreview)]
    [InlineData(State.TakePhoto, State.Init)]
    [InlineData(State.PhotoPreview, State.Play)]
    [InlineData(State.Activation, State.TakePhoto)]
    public void RefusedTransitionsAreReported(State from, State to)
    {
        using (var p = new Play("baike").Do("load baike_MainPlay", "track tiger"))
        {
            // TakePhoto comes from the photo button, PhotoPreview from the button plus a shot, and
            // Activation from tracking the lion.
            if (from == State.TakePhoto || from == State.PhotoPreview) p.Do("click BtnPhoto");
            if (from == State.PhotoPreview) Shoot(p);
            if (from == State.Activation) p.Do("track lion");
            Assert.Equal(from, Now);
            // The message must be absent before the request, so the later match is caused by
            // SetState.
            Assert.False(p.Logged("Something wrong about the state transition logic!"));
            MainPlayController.Instance().SetState(to);
            // Expected with the "Error: " prefix that Play.Errors filters on.
            Assert.True(p.Logged("Error: Something wrong about the state transition logic!"));
        }
    }
}
