/*
 * Checks the tuse play scene, where a tracked colouring page is captured as a texture onto its
 * character. The character then animates, walks, and can be photographed and shared. Only each
 * book's trial page plays and sets its PlayerPrefs reward flag; other pages bring up the
 * not-activated panel. The helpers read panel visibility, each character's Animator integer, and
 * the captured texture from PSceneManager.PaintMeshGrp. They also read screen points from
 * Camera.main, which feed tap commands. Tests chain commands such as track, lose, tap, pinch and
 * send, then check objects, textures, logs and files.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Vuforia;
using Xunit;

// Issue 12: the tuse colouring-book play scene. No book is activated: pages of the trial
// characters play, every other page meets the "not activated" panel.
public class Issue12PlaySceneTests
{
    // panels 1-3 are hidden by moving them to x 2000, panels 0 and 4 by deactivating them
    static bool Shown(string panel)
    {
        GameObject g = Play.Find(panel);
        // The 2000 comparison covers panels hidden by position, and the null check covers the
        // deactivated ones.
        return g != null && g.transform.localPosition.x != 2000;
    }

    /// <summary>
    /// Reads the integer named model plus "AnInt" on the model's _AN animator. The tests expect 3
    /// on start, 1 after a tap, 2 while walking and 0 when idle.
    /// </summary>
    static int AnInt(string model) { return GameObject.Find(model + "_AN").GetComponent<Animator>().GetInteger(model + "AnInt"); }

    static Texture PageTex(string model)
    {
        // Single throws unless the group has exactly one mesh for the model. A null texture means
        // nothing has been captured yet.
        return Object.FindObjectOfType<PSceneManager>().PaintMeshGrp.Single(m => m.name == model + "PaintMesh").renderer.material.mainTexture;
    }

    // on screen: the object's origin, or a point beside it in its own space
    static string At(string name, float dx = 0, float dz = 0)
    {
        // TransformPoint applies dx and dz in the object's own space before projecting, so taps
        // can land beside a body. The invariant culture keeps the decimal separator a dot in the
        // tap command.
        Vector3 s = Camera.main.WorldToScreenPoint(GameObject.Find(name).transform.TransformPoint(new Vector3(dx, 0, dz)));
        return string.Format(CultureInfo.InvariantCulture, "{0} {1}", s.x, s.y);
    }

    static Play Dolphin() { return new Play("tuse").Do("load tuse_PScene_SW", "track painting_dolphin"); }

    [Theory]
    [InlineData("SW", "dolphin", "btnSWPic2")]
    [InlineData("LA", "elephant", "btnLAPic1")]
    [InlineData("AC", "tyrannosaurus", "btnACPic1")]
    [InlineData("TT", "policecar", "btnTTPic1")]
    public void TrialPageIsCapturedOntoTheCharacterWhichStartsAndIsEarned(string book, string model, string flag)
    {
        // Before tracking, neither the character nor the scenery exists. Tracking brings the
        // floor, the scenery and the character, with a 1422-pixel-wide page texture.
        using (var p = new Play("tuse").Do("load tuse_PScene_" + book))
        {
            Assert.Null(Play.Find(model));
            Assert.Null(Play.Find("haicaoGrp"));
            p.Do("track painting_" + model);
            Assert.NotNull(Play.Find("FloorGrp"));
            Assert.NotNull(Play.Find("haicaoGrp"));
            Assert.NotNull(Play.Find(model));
            Assert.Equal(1422, PageTex(model).width);
            Assert.Equal(3, AnInt(model));
            Assert.True(Shown("UIPanelPlay"));
            Assert.False(Shown("UIPanelScan"));
            // The flag differs by book: the SW trial sets Pic2, while the other books set Pic1.
            Assert.Equal(1, PlayerPrefs.GetInt(flag));
            Assert.Empty(p.Errors);
        }
    }

    [Fact]
    public void CaptureWaitsForAllPageCornersInViewAndSamePageAgainSkipsIt()
    {
        using (var p = new Play("tuse").Do("load tuse_BookContent", "click btnPlay", "wait 1"))
        {
            Assert.Equal("tuse_PScene_SW", Engine.CurrentScene);
            // The trackable is set in view directly, so the camera angle alone can be varied.
            Object.FindObjectsOfType<TrackableBehaviour>().Single(t => t.TrackableName == "painting_dolphin").SetInView(true);
            Camera.main.transform.rotation = Quaternion.Euler(60, 0, 0); // page held at a slant: far corners out of view
            p.Do("wait 1");
            Assert.Null(PageTex("dolphin"));
            Assert.Null(Play.Find("dolphin"));
            Assert.True(Shown("UIPanelScan"));
            // Looking straight down at 90 degrees brings all the corners into view, and capture
            // follows within 0.2 seconds.
            Camera.main.transform.rotation = Quaternion.Euler(90, 0, 0);
            p.Do("wait 0.2");
            Texture captured = PageTex("dolphin");
            Assert.NotNull(captured);
            Assert.Null(RenderTexture.active); // the capture hands the camera back to the display
            Assert.Null(Play.Find("AndroidCamera").GetComponent<Camera>().targetTexture);
            Assert.NotNull(Play.Find("dolphin"));
            // Losing and re-tracking the same page keeps the first texture; no new capture is
            // made.
            p.Do("lose painting_dolphin", "track painting_dolphin", "wait 1");
            Assert.Same(captured, PageTex("dolphin"));
            Assert.NotNull(Play.Find("dolphin"));
        }
    }

    [Fact]
    public void CaptureCornersStayAtTheWideLayoutWhenTheViewIsShallower()
    {
        using (var p = new Play("tuse").Do("load tuse_PScene_SW"))
        {
            Transform cam = Camera.main.transform, corner = Play.Find("TrackPoint1").transform;
            cam.position = new Vector3(0, 1, 1.2f); // height over distance 0.64, below 0.85
            p.Do("wait 0.1");
            Vector3 shallow = corner.localPosition;
            // At z 3 the ratio is about 0.32, still below 0.85, so TrackPoint1 must stay where it
            // was.
            cam.position = new Vector3(0, 1, 3);
            p.Do("wait 0.1");
            Assert.Equal(shallow, corner.localPosition);
        }
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void PageOfNotActivatedBookShowsTheNotActivatedPanelOnly(bool trialFirst)
    {
        using (var p = new Play("tuse").Do("load tuse_PScene_SW"))
        {
            // With trialFirst, the dolphin is shown and lost first, so the panel must still appear
            // after a character has played.
            if (trialFirst) p.Do("track painting_dolphin", "lose painting_dolphin");
            p.Do("track painting_clownfish");
            Assert.Null(Play.Find("dolphin"));
            Assert.Null(Play.Find("clownfish"));
            Assert.NotNull(Play.Find("UIPanelNoActivate"));
            // btnConfirm dismisses the panel back to scanning, with no character and no reward
            // flag.
            p.Do("lose painting_clownfish", "click btnConfirm");
            Assert.Null(Play.Find("UIPanelNoActivate"));
            Assert.True(Shown("UIPanelScan"));
            Assert.False(Shown("UIPanelPlay"));
            Assert.Null(Play.Find("clownfish"));
            Assert.Equal(0, PlayerPrefs.GetInt("btnSWPic1"));
        }
    }

    [Fact]
    public void SceneCardShowsTheEarnedCharacters()
    {
        // The scene card shows the earned dolphin only as its BS_ copy. The unearned clownfish and
        // the lost dolphin are absent.
        using (var p = Dolphin().Do("lose painting_dolphin", "track painting_SWSceneAll"))
        {
            Assert.NotNull(Play.Find("BS_dolphin"));
            Assert.Null(Play.Find("BS_clownfish"));
            Assert.Null(Play.Find("dolphin"));
        }
    }

    [Fact]
    public void VehiclesSceneCardStartsSavedCarsTrainAndShip()
    {
        using (var p = new Play("tuse"))
        {
            PlayerPrefs.SetInt("btnTTPic6", 1); // train and ship earned before (reward flags)
            PlayerPrefs.SetInt("btnTTPic8", 1);
            p.Do("load tuse_PScene_TT", "track painting_policecar", "lose painting_policecar", "track painting_TTSceneAll");
            Assert.NotNull(Play.Find("BS_train"));
            Assert.Null(Play.Find("BS_ambulance"));
            string[] movers = { "RoadCar_policecar(Clone)", "RoadCar_ambulance(Clone)", "TrainMove(Clone)", "ShipMove(Clone)" };
            var seen = new System.Collections.Generic.HashSet<string>();
            // 240 steps of 1/30 second cover 8 seconds. Every mover seen at any step is recorded,
            // because the clones appear and disappear.
            for (int i = 0; i < 240; i++)
            {
                Engine.Step(1f / 30f);
                seen.UnionWith(movers.Where(m => Play.Find(m) != null));
            }
            // The ambulance is unearned, so its road car never appears.
            Assert.Equal(new[] { "RoadCar_policecar(Clone)", "TrainMove(Clone)", "ShipMove(Clone)" }, movers.Where(seen.Contains));
        }
    }

    [Fact]
    public void LostPageLeavesCharacterToTurnMoveAndPinch()
    {
        using (var p = Dolphin().Do("lose painting_dolphin"))
        {
            // Drags and pinches act on ARPPos, and the lost character stays under ARPPosOffset.
            Transform view = GameObject.Find("ARPPos").transform;
            Assert.Equal("ARPPosOffset", Play.Find("dolphin").transform.parent.name);
            // A 100-pixel rightward drag turns the view to y 235 degrees. The next drag has an
            // extra 2 argument and moves the view to (25, 25, 135) instead of turning it.
            p.Do("drag 900 500 1000 500");
            Assert.Equal(235f, view.localEulerAngles.y, 1);
            p.Do("drag 900 500 1000 600 2");
            Assert.Equal(new Vector3(25, 25, 135), view.localPosition);
            // An outward pinch from 100 to 300 enlarges the view past 1.5. A strong inward pinch
            // from 600 to 20 must still leave the scale above zero.
            p.Do("pinch 960 540 100 300");
            Assert.True(view.localScale.x > 1.5f);
            p.Do("pinch 960 540 600 20");
            Assert.True(view.localScale.x > 0f);
        }
    }

    [Fact]
    public void TapCharacterPlaysTapAnimationTapPageWalksThere()
    {
        // PropsHide ends the start animation, leaving AnInt at 0 before the first tap.
        using (var p = Dolphin().Do("send dolphin_AN PropsHide"))
        {
            Assert.Equal(0, AnInt("dolphin"));
            p.Do("tap " + At("dolphinbody"));
            Assert.Equal(1, AnInt("dolphin"));
            // CharAnSetIdle ends the tap animation before the floor tap starts a walk.
            p.Do("send dolphin_AN CharAnSetIdle", "tap " + At("FloorPoint1"), "wait 0.5");
            Transform walker = GameObject.Find("ProtagonistMR").transform;
            Texture page = PageTex("dolphin");
            p.Do("click btnReGetTex"); // no re-capture while walking
            Assert.Same(page, PageTex("dolphin"));
            Assert.Equal(2, AnInt("dolphin"));
            // The walker turns toward the target. After 10 seconds it is idle within 0.05 of (-4,
            // 0, -2.133).
            Assert.NotEqual(0f, walker.localEulerAngles.y);
            p.Do("wait 10");
            Assert.Equal(0, AnInt("dolphin"));
            Assert.True(Vector3.Distance(walker.localPosition, new Vector3(-4, 0, -2.133f)) < 0.05f);
        }
    }

    [Fact]
    public void WalkEndsOnTheTappedPointAlsoFromThatPointOrRunningFast()
    {
        using (var p = Dolphin().Do("send dolphin_AN PropsHide"))
        {
            Transform walker = GameObject.Find("ProtagonistMR").transform;
            p.Do("tap " + At("FloorPoint8", 0.095f, 0.1f), "wait 1"); // the point it stands on, beside the body
            Assert.Equal(0, AnInt("dolphin"));
            // Tapping the point it already stands on ends the walk at once, without moving.
            Assert.Equal(Vector3.zero, walker.localPosition);
            Play.Find("dolphin").GetComponent<CharController>().AnSpeed = 3; // a faster runner
            p.Do("tap " + At("FloorPoint15"), "wait 5");
            Assert.Equal(0, AnInt("dolphin"));
            // Even at AnSpeed 3 the walk ends on FloorPoint15 rather than overshooting it.
            Assert.True(Vector3.Distance(walker.localPosition, new Vector3(4, 0, 2.133f)) < 0.05f);
        }
    }

    [Fact]
    public void ReadNameReadsChineseThenCommentaryThenTheChosenSecondLanguage()
    {
        using (var p = new Play("tuse"))
        {
            // The language is set before the scene loads; the second press of btnReadName reads
            // it.
            PlayerPrefs.SetInt("LG_Num", 2);
            p.Do("load tuse_PScene_SW", "track painting_dolphin", "click btnReadName");
            // The first press plays the Chinese name and shows its text. The commentary follows
            // within 2 seconds, and the second press plays the chosen language.
            Assert.True(p.Logged("Sound: dolphin_c"));
            Assert.Contains("海豚", Play.Texts());
            Assert.False(p.Logged("Sound: dolphin_commentary"));
            p.Do("wait 2");
            Assert.True(p.Logged("Sound: dolphin_commentary"));
            p.Do("click btnReadName");
            Assert.True(p.Logged("Sound: dolphin_f"));
            Assert.Contains("un dauphin", Play.Texts());
        }
    }

    [Fact]
    public void ReCaptureOnlyOnceTheStartAnimationHasFinished()
    {
        using (var p = Dolphin())
        {
            Texture first = PageTex("dolphin");
            // Re-capture is ignored while the start animation runs (AnInt 3).
            p.Do("click btnReGetTex");
            Assert.Same(first, PageTex("dolphin"));
            // After PropsHide a new texture is captured, the start animation restarts at 3 and the
            // play panel is shown.
            p.Do("send dolphin_AN PropsHide", "click btnReGetTex");
            Assert.NotSame(first, PageTex("dolphin"));
            Assert.Equal(3, AnInt("dolphin"));
            Assert.True(Shown("UIPanelPlay"));
        }
    }

    [Fact]
    public void TakePhotoWritesJpegShownForSharingThenCancelReturnsToPlay()
    {
        string[] before = Play.Gallery();
        using (var p = Dolphin().Do("click btnTakePhoto", "wait 0.5"))
        {
            // The gallery path is the text inside the parentheses of the logged scanPhotos call.
            string gallery = p.Log.Where(l => l.Contains("scanPhotos(")).Select(l => l.Split('(', ')')[1]).Single();
            byte[] jpeg = File.ReadAllBytes(gallery);
            // A file that existed before the test is kept. A new one is removed before the asserts
            // run, so it is not left behind if they fail.
            if (!before.Contains(gallery)) File.Delete(gallery);
            // A JPEG file starts with the bytes FF D8.
            Assert.Equal(new byte[] { 0xFF, 0xD8 }, jpeg.Take(2));
            Assert.True(Shown("UIPanelShare"));
            Assert.False(Shown("UIPanelPlay"));
            Assert.Equal(1920, Play.Find("PhotoImage").GetComponent<Image>().sprite.texture.width);
            p.Do("click btnShareWCSession", "click btnShareWCTimeline");
            // Both share buttons log the screenshot path, not the gallery copy.
            Assert.True(p.Logged("Share: WeChat " + Fancy.Screenshot.screenshotFilePath));
            Assert.True(p.Logged("Share: WeChatMoments " + Fancy.Screenshot.screenshotFilePath));
            p.Do("click btnCancle");
            Assert.True(Shown("UIPanelPlay"));
            Assert.False(Shown("UIPanelShare"));
        }
    }

    [Fact]
    public void BackHeldOnTheShareScreenLeavesOnlyTheShareScreen()
    {
        string[] before = Play.Gallery();
        using (var p = Dolphin().Do("click btnTakePhoto", "wait 0.5"))
        {
            // Only files this test added are deleted.
            foreach (string f in Play.Gallery().Except(before)) File.Delete(f);
            // Four frames of Escape must close the share screen but leave the scene.
            Engine.Key(KeyCode.Escape, 4);
            Assert.Equal("tuse_PScene_SW", Engine.CurrentScene);
            Assert.True(Shown("UIPanelPlay"));
            Assert.False(Shown("UIPanelShare"));
        }
    }

    [Fact]
    public void PhotoIsSharedEvenWhereTheGalleryFolderCannotBeWritten()
    {
        const string gallery = Play.GalleryDir, kept = gallery + ".kept";
        // Any existing folder is moved aside and replaced by a plain file, so the gallery folder
        // cannot be created.
        if (Directory.Exists(gallery)) Directory.Move(gallery, kept);
        Directory.CreateDirectory(Path.GetDirectoryName(gallery));
        File.WriteAllText(gallery, ""); // a file where the folder should be
        try
        {
            using (var p = Dolphin().Do("click btnTakePhoto", "wait 0.5"))
            {
                // The screenshot file is still written and the share screen still opens.
                Assert.True(File.Exists(Fancy.Screenshot.screenshotFilePath));
                Assert.True(Shown("UIPanelShare"));
            }
        }
        finally
        {
            // Cleanup removes the placeholder file and puts any saved folder back.
            File.Delete(gallery);
            if (Directory.Exists(kept)) Directory.Move(kept, gallery);
        }
    }

    [Theory]
    [InlineData("click btnBack1", false)]
    [InlineData("click btnBack2", true)]
    [InlineData("key Escape", true)]
    public void BackReturnsToTheBookPage(string back, bool afterCapture)
    {
        using (var p = new Play("tuse").Do("load tuse_PScene_SW"))
        {
            // btnBack1 is pressed before capture and btnBack2 after it; Escape is tried after
            // capture.
            if (afterCapture) p.Do("track painting_dolphin");
            p.Do(back);
            Assert.Equal("tuse_BookContent", Engine.CurrentScene);
        }
    }
}
