/*
 * Checks the tuse main menu and the routes out of it. The menu has a four-book carousel whose
 * strip BookCtrl slides one slot per swipe or arrow, a language picker, a two-page help scene and
 * a quit panel; it also leads into a book page and that book's play scene. Centred finds the book
 * whose x plus the strip's x is about zero. AssertHighlighted expects that book white and the
 * others mid grey. Each test runs a Play session of commands, then compares Engine.CurrentScene,
 * PlayerPrefs, the log and BookStore.Instance.
 */
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Issue 11: tuse book menu (carousel), language, help, book page and the way into a book.
// No book is activated here; the book page and loader are reached from the menu.
public class Issue11TuseMenuTests
{
    /// <summary>
    /// The order matters, because a book's index here is compared with
    /// BookStore.Instance.currentBookIndex.
    /// </summary>
    static readonly string[] Books = { "btnSW", "btnLA", "btnAC", "btnTT" };

    static Color Colour(string name) { return Play.Find(name).GetComponent<Image>().color; }

    static float X(string name) { return Play.Find(name).transform.localPosition.x; }

    static float Scale(string name) { return Play.Find(name).transform.localScale.x; }

    // the book drawn at the middle of the strip's parent (strip x + book x == 0)
    static string Centred()
    {
        float strip = X("BookCtrl");
        // Single fails unless exactly one book lies within 1 unit of the middle. For example, a
        // strip at -600 and btnLA at 600 sum to 0.
        return Books.Single(b => Mathf.Abs(strip + X(b)) < 1f);
    }

    static void AssertHighlighted(string centre)
    {
        foreach (string b in Books)
            Assert.Equal(b == centre ? Color.white : new Color(0.5f, 0.5f, 0.5f, 1), Colour(b));
    }

    [Fact]
    public void StartShowsFourBooksCentredOneFullAndLargerCloudsDrift()
    {
        using (var p = new Play("tuse"))
        {
            Assert.Equal("tuse_MainMenuScene_v002", Engine.CurrentScene);
            Assert.Equal("btnSW", Centred());
            AssertHighlighted("btnSW");
            // The centred book is at full scale and the others at 0.7.
            Assert.Equal(1f, Scale("btnSW"), 3);
            Assert.All(new[] { "btnLA", "btnAC", "btnTT" }, b => Assert.Equal(0.7f, Scale(b), 3));
            // cloud0 must drift left over 8 seconds, and a cloned cloud must have been spawned.
            float cloudX = X("cloud0");
            p.Do("wait 8");
            Assert.True(X("cloud0") < cloudX);
            Assert.NotNull(Play.Find("cloud(Clone)"));
            Assert.Empty(p.Errors);
        }
    }

    [Theory]
    [InlineData(1920, 1080, 600f, 1f, -880f)]
    [InlineData(1024, 768, 440f, 0.9f, -670f)]
    public void LayoutFollowsScreenRatio(int w, int h, float apart, float centreScale, float leftX)
    {
        using (var p = new Play("tuse"))
        {
            // The engine is reset to the given screen size and SceneKit is reinstalled before the
            // menu reloads, so the layout is built for that size.
            Engine.Reset(Directory.CreateTempSubdirectory().FullName, w, h);
            SceneKit.Install();
            p.Do("load tuse_MainMenuScene_v002");
            // At 1920x1080 the books are 600 apart and the centre book is at scale 1. At 1024x768
            // they are 440 apart, the centre book is at 0.9 and the left arrow sits at -670. The
            // left arrow is mirrored by a negative x scale.
            Assert.Equal(apart, X("btnLA"), 3);
            Assert.Equal(-apart, X("btnTT"), 3);
            Assert.Equal(centreScale, Scale("btnSW"), 3);
            Assert.Equal(leftX, X("btnLeft"), 3);
            Assert.True(Scale("btnLeft") < 0);
        }
    }

    [Fact]
    public void SwipeOrArrowSlidesOneSlotWithSound()
    {
        using (var p = new Play("tuse"))
        {
            // A 50-pixel swipe stays on btnSW with no sound. A 100-pixel leftward swipe moves the
            // strip to -600, which centres btnLA.
            p.Do("drag 1000 500 950 500", "wait 1");
            Assert.False(p.Logged("Sound: choosebook"));
            Assert.Equal("btnSW", Centred());
            p.Do("drag 1000 500 900 500", "wait 1");
            // Assert.Single with a value requires exactly one such log line.
            Assert.Single(p.Log, "Sound: choosebook");
            Assert.Equal(-600f, X("BookCtrl"), 3);
            Assert.Equal("btnLA", Centred());
            AssertHighlighted("btnLA");
            Assert.Equal(1f, Scale("btnLA"), 3);
            // btnRight moves the strip back to btnSW and logs the second choosebook sound.
            p.Do("click btnRight", "wait 1");
            Assert.Equal(2, p.Count("Sound: choosebook"));
            Assert.Equal("btnSW", Centred());
            AssertHighlighted("btnSW");
        }
    }

    // the strip wraps: every slot has a book and the highlight follows the centred one
    [Theory]
    [InlineData("btnLeft", 5, "btnLA")]
    [InlineData("btnRight", 6, "btnAC")]
    public void CarouselWrapsAroundAndOnlyCentredBookOpens(string arrow, int moves, string centre)
    {
        using (var p = new Play("tuse"))
        {
            // With four books, five left moves equal one and six right moves equal two. The centre
            // therefore ends on btnLA or btnAC.
            for (int i = 0; i < moves; i++) p.Do("click " + arrow, "wait 0.5");
            Assert.Equal(centre, Centred());
            AssertHighlighted(centre);
            string other = Books.First(b => b != centre);
            // Clicking a side book selects it with a sound but stays in the menu; only the centred
            // book opens the book page.
            p.Do("click " + other);
            Assert.True(p.Logged("Sound: choose"));
            Assert.Equal(Books.ToList().IndexOf(other), BookStore.Instance.currentBookIndex);
            Assert.Equal("tuse_MainMenuScene_v002", Engine.CurrentScene);
            p.Do("click " + centre);
            Assert.Equal(Books.ToList().IndexOf(centre), BookStore.Instance.currentBookIndex);
            Assert.Equal("tuse_BookContent", Engine.CurrentScene);
        }
    }

    [Fact]
    public void BookPagePlayLoadsTheBooksPlaySceneThroughLoader()
    {
        using (var p = new Play("tuse"))
        {
            // One left move centres btnLA, so only its page object exists.
            p.Do("click btnLeft", "wait 1", "click btnLA");
            Assert.NotNull(Play.Find("PageLA"));
            Assert.Null(Play.Find("PageSW"));
            p.Do("click btnPlay", "wait 1");
            Assert.Equal("tuse_PScene_LA", GlobleMessage.GetInstance().SceneNam);
            // The first two tuse loads are the menu and the book page. After them, play goes
            // through the loader scene to the book's play scene.
            Assert.Equal(new[] { "Scene loaded: tuse_LoadPScene", "Scene loaded: tuse_PScene_LA" },
                p.Log.Where(l => l.StartsWith("Scene loaded: tuse_")).Skip(2));
            Assert.Equal("BookLA", BookStore.Instance.currentBook.name);
            Assert.False(BookStore.Instance.currentBook.isActivated);
        }
    }

    [Theory]
    [InlineData("click btnBack")]
    [InlineData("key Escape")]
    public void BookPageBackReturnsToMenu(string back)
    {
        using (var p = new Play("tuse"))
        {
            p.Do("click btnSW");
            Assert.Equal("tuse_BookContent", Engine.CurrentScene);
            p.Do(back);
            Assert.Equal("tuse_MainMenuScene_v002", Engine.CurrentScene);
        }
    }

    [Fact]
    public void LanguageChoiceIsSavedMarkedAndKeptOnRestart()
    {
        // Both sessions share one data folder, so the second sees what the first saved.
        string data = Directory.CreateTempSubdirectory().FullName;
        using (var p = new Play("tuse", data))
        {
            // Language 1 is the default and the picker starts closed. LGSign is placed at the
            // chosen language button.
            Assert.Equal(1, PlayerPrefs.GetInt("LG_Num"));
            Assert.Null(Play.Find("LGPanel"));
            p.Do("click btnLanguage");
            Assert.Equal(Play.Find("btnLG1").transform.localPosition, Play.Find("LGSign").transform.localPosition);
            p.Do("click btnLG3");
            Assert.Equal(3, PlayerPrefs.GetInt("LG_Num"));
            Assert.Equal(Play.Find("btnLG3").transform.localPosition, Play.Find("LGSign").transform.localPosition);
            p.Do("click btnLGClose");
            Assert.Null(Play.Find("LGPanel"));
        }
        using (var p = new Play("tuse", data))
        {
            Assert.Equal(3, PlayerPrefs.GetInt("LG_Num"));
            p.Do("click btnLanguage");
            Assert.Equal(Play.Find("btnLG3").transform.localPosition, Play.Find("LGSign").transform.localPosition);
        }
    }

    static string Dot(int n) { return Play.Find("Dot" + n).GetComponent<Image>().sprite.name; }

    [Fact]
    public void HelpHasTwoPagesMovedBySwipeOrArrowsWithDots()
    {
        using (var p = new Play("tuse"))
        {
            p.Do("click btnHelp");
            Assert.Equal("tuse_Help_v001", Engine.CurrentScene);
            // The current page's dot uses signSpriteGrp1 and the other uses signSpriteGrp0. The
            // first page has no left arrow.
            Assert.Equal(("signSpriteGrp1", "signSpriteGrp0"), (Dot(1), Dot(2)));
            Assert.Null(Play.Find("btnLeft"));
            // The first 200-pixel swipe moves to page two at x -1600. The second has no page to go
            // to, and the right arrow is gone there.
            p.Do("drag 1000 500 800 500", "wait 1", "drag 1000 500 800 500", "wait 1");
            Assert.Equal(-1600f, X("HelpPages"), 3);
            Assert.Equal(("signSpriteGrp0", "signSpriteGrp1"), (Dot(1), Dot(2)));
            Assert.Null(Play.Find("btnRight"));
            p.Do("click btnLeft", "wait 1");
            Assert.Equal(0f, X("HelpPages"), 3);
            Assert.Equal(("signSpriteGrp1", "signSpriteGrp0"), (Dot(1), Dot(2)));
            // btnRight goes to page two again, and a rightward swipe returns to page one.
            p.Do("click btnRight", "wait 1", "drag 800 500 1000 500", "wait 1");
            Assert.Equal(0f, X("HelpPages"), 3);
        }
    }

    [Theory]
    [InlineData("click btnHelpBack")]
    [InlineData("key Escape")]
    public void HelpBackReturnsToMenu(string back)
    {
        using (var p = new Play("tuse"))
        {
            p.Do("click btnHelp", back);
            Assert.Equal("tuse_MainMenuScene_v002", Engine.CurrentScene);
            // Leaving help must not also open the menu's quit panel.
            Assert.Null(Play.Find("QuitAppPanel"));
        }
    }

    [Fact]
    public void BackHeldForSomeFramesLeavesHelpWithoutOpeningTheQuitPanel()
    {
        using (var p = new Play("tuse").Do("click btnHelp"))
        {
            // Holding Escape for 4 frames must leave help once and must not open the quit panel in
            // the menu that follows.
            Engine.Key(KeyCode.Escape, 4);
            Assert.Equal("tuse_MainMenuScene_v002", Engine.CurrentScene);
            Assert.Null(Play.Find("QuitAppPanel"));
        }
    }

    [Theory]
    [InlineData("btnPC", "tuse_ParentsCenter_v001")]
    [InlineData("btnRW", "tuse_RewardWall_v002")]
    public void MenuButtonsOpenTheirScenes(string button, string scene)
    {
        using (var p = new Play("tuse"))
        {
            p.Do("click " + button);
            Assert.Equal(scene, Engine.CurrentScene);
            Assert.True(p.Logged("Sound: button"));
        }
    }

    [Fact]
    public void EscapeShowsQuitPanelNoHidesYesCloses()
    {
        using (var p = new Play("tuse"))
        {
            p.Do("key Escape");
            Assert.NotNull(Play.Find("QuitAppPanel"));
            p.Do("click QuitNo");
            Assert.Null(Play.Find("QuitAppPanel"));
            // QuitNo hides the panel without a quit request; only QuitYes sets
            // Engine.QuitRequested.
            Assert.False(Engine.QuitRequested);
            p.Do("key Escape", "click QuitYes");
            Assert.True(Engine.QuitRequested);
        }
    }

    [Fact]
    public void BackTurnsToPortraitAndLoadsCleanPause()
    {
        using (var p = new Play("tuse"))
        {
            // btnBack turns the screen to portrait before CleanPause is loaded.
            p.Do("click btnBack");
            Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
            Assert.Equal("CleanPause", Engine.CurrentScene);
        }
    }
}
