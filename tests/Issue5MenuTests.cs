/*
 * Exercises the baike main menu through Play: start-up music and hidden game buttons, the
 * activation entry that depends on TimeCheck.activeStartDate, scene changes with and without the
 * loading screen, the help dialog, the double-Escape exit and the mascot. Some values must be read
 * at a moment that has passed by the time a command batch returns. For those, Engine.Logged is
 * subscribed for the length of the batch, and each subscription is removed in finally.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// Issue 5: baike main menu, loading screen, help, exit and return to the host app (not activated:
// nothing here activates the app).
public class Issue5MenuTests
{
    static bool Active(string name) { return Play.Find(name) != null; }

    [Fact]
    public void StartPlaysKeptMenuMusicHidesGamesAndStartsTimeLock()
    {
        using (var p = new Play())
        {
            Assert.True(p.Logged("Sound: menu_music"));
            Assert.True(Play.Find("MusicPlayer(Clone)").GetComponent<AudioSource>().isPlaying);
            // Before activation none of the three game buttons is shown.
            Assert.False(Active("BtnRiddles") || Active("BtnFindCards") || Active("BtnRunning"));
            Assert.True(Active("ChildTimeLock"));
            p.Do("load baike_ParentsCenter");
            // The music player survives the load into the parents' center scene.
            Assert.True(Active("MusicPlayer(Clone)"));
            Assert.Empty(p.Errors);
        }
    }

    [Theory]
    [InlineData(true, -340f)]
    [InlineData(false, 0f)]
    public void ActivationEntryFollowsInActiveTime(bool inActiveTime, float scanX)
    {
        // activeStartDate is static, so it is saved and restored in finally to keep its value from
        // leaking into other tests.
        DateTime saved = TimeCheck.activeStartDate;
        // Yesterday puts now inside the active time; a year ahead puts it outside.
        TimeCheck.activeStartDate = inActiveTime ? DateTime.Now.AddDays(-1) : DateTime.Now.AddYears(1);
        try
        {
            using (var p = new Play())
            {
                Assert.Equal(inActiveTime, Active("BtnActivation"));
                // With the activation button shown, the scan button moves left to x -340;
                // otherwise it stays centred at 0.
                Assert.Equal(new Vector2(scanX, 0f), Play.Find("BtnScanCards").GetComponent<RectTransform>().anchoredPosition);
            }
        }
        finally { TimeCheck.activeStartDate = saved; }
    }

    // the loading screen lives while the async load runs; its state is read back after it is gone
    static Loading Through(Play p, params string[] commands)
    {
        Loading loading = null;
        // The component is captured at the moment its load is logged. Through returns null when
        // the loading scene did not load during these commands.
        Action<string> grab = l => { if (l == "Scene loaded: baike_Loading") loading = Object.FindObjectOfType<Loading>(); };
        Engine.Logged += grab;
        try { p.Do(commands); } finally { Engine.Logged -= grab; }
        return loading;
    }

    [Fact]
    public void ScanCardsLoadsMainPlayThroughLoadingScreenAndIgnoresSecondTap()
    {
        using (var p = new Play())
        {
            // The second tap must be ignored, which the single button sound and single loading
            // scene in the counts below confirm.
            Loading loading = Through(p, "click BtnScanCards", "click BtnScanCards", "wait 0.5");
            Assert.Equal("baike_MainMenu", Engine.CurrentScene);   // waits for the button sound (1 s; each command adds 3 frames)
            // The loading screen may first appear in either batch, so an earlier capture is kept
            // when this one finds none.
            loading = Through(p, "wait 0.4") ?? loading;
            Assert.Equal("baike_MainPlay", Engine.CurrentScene);
            Assert.Equal(1, p.Count("Sound: button"));
            Assert.Equal(1, p.Count("Scene loaded: baike_Loading"));
            Assert.Equal("loading_camera", loading.text.texture.name);
            Assert.StartsWith("loading_bg", loading.bg.texture.name);
            Assert.Equal(350f, loading.quan.localEulerAngles.z, 1);   // spun while loading
            // Going into play stops the menu music.
            Assert.False(Play.Find("MusicPlayer(Clone)").GetComponent<AudioSource>().isPlaying);
            Assert.Empty(p.Errors);
        }
    }

    [Fact]
    public void RunningBunnyEntryUsesLoadingCaption()
    {
        using (var p = new Play())
        {
            // the button is hidden until activation; the call it makes, as an inspector-wired button
            Loading loading = Through(p, "send Canvas GoToRunningBunny", "wait 1.2");
            Assert.Equal("baike_RunningBunny", Engine.CurrentScene);
            // This route uses the plain loading caption texture instead of loading_camera.
            Assert.Equal("loading", loading.text.texture.name);
        }
    }

    [Theory]
    [InlineData("BtnParentsCenter", "1.1", "baike_ParentsCenter")]
    [InlineData("BtnBack", "0", "CleanPause")]
    public void MenuButtonOpensSceneDirectly(string button, string wait, string scene)
    {
        using (var p = new Play())
        {
            // The parents' center loads after 1.1 s and Back goes to CleanPause at once; neither
            // passes through the loading scene.
            p.Do("click " + button, "wait " + wait);
            Assert.Equal(scene, Engine.CurrentScene);
            Assert.False(p.Logged("Scene loaded: baike_Loading"));
            Assert.Empty(p.Errors);
        }
    }

    [Fact]
    public void HelpDialogShowsSiteOpensLinkAndCloses()
    {
        using (var p = new Play())
        {
            p.Do("click BtnHelp");
            Assert.Equal("Canvas", Play.Find("DialogHelp(Clone)").transform.parent.name);
            Assert.Contains("AR卡片网址\nhttp://www.arcards.example/cards/", Play.Texts());
            p.Do("click BtnLink");
            Assert.True(p.Logged("OpenURL: http://www.arcards.example/cards/"));
            p.Do("click BtnClose");
            Assert.False(Active("DialogHelp(Clone)"));
        }
    }

    [Theory]
    [InlineData("0.5", true)]
    [InlineData("2.1", false)]
    public void SecondEscapeWithinTwoSecondsCloses(string wait, bool closes)
    {
        using (var p = new Play())
        {
            p.Do("key Escape");
            Assert.Equal("Canvas", Play.Find("ClickAgainExitGame(Clone)").transform.parent.name);
            Assert.False(Engine.QuitRequested);
            p.Do("wait " + wait, "key Escape");
            Assert.Equal(closes, Engine.QuitRequested);
            // Quitting also removes the music player. When the second press comes after 2.1 s, it
            // only shows the prompt again.
            Assert.Equal(closes, !Active("MusicPlayer(Clone)"));
            if (!closes) Assert.True(Active("ClickAgainExitGame(Clone)"));   // prompted again
        }
    }

    [Fact]
    public void PressingMascotPosesAndSpeaksReleaseClearsPose()
    {
        using (var p = new Play())
        {
            Animator anim = Play.Find("Bunny").GetComponent<Animator>();
            bool poseWhileSpeaking = false;
            // The probe reads the pose flag at the instant the voice sound is logged, since by the
            // end of the tap the flag has been cleared.
            Action<string> probe = l => { if (l == "Sound: bunny_voice") poseWhileSpeaking = anim.GetBool("pose"); };
            Engine.Logged += probe;
            try { p.Do("tap 540 960"); } finally { Engine.Logged -= probe; }
            Assert.True(poseWhileSpeaking);
            Assert.False(anim.GetBool("pose"));
        }
    }
}
