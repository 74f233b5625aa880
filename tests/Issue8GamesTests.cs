/*
 * Plays the riddles scene and the find-the-cards scene by loading each scene directly and sending
 * host commands. Tests then read the UI with GameObject.Find-based helpers. The riddle tests learn
 * the current answer from RiddleStore by matching the shown riddle text. They then track and lose
 * cards to give right or wrong answers, and use timed waits to step through the game's delays
 * between riddles. The find-the-cards tests move through its panels with ButtonStart and back
 * buttons and read the asked card from labels. They then show that card, or a different one, to
 * the tracker.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZalveNix;

// Issue 8: the riddles game and the find-the-cards game, entered behind the activation check.
public class Issue8GamesTests
{
    /// <summary>
    /// Throws if the object is absent or has no Text, which fails the test.
    /// </summary>
    static string Txt(string name) { return GameObject.Find(name).GetComponent<Text>().text; }
    static bool On(string name) { return GameObject.Find(name) != null; }
    /// <summary>
    /// A panel counts as shown only when its local y is exactly 0; any other offset, including one
    /// partway through a move, reads as hidden.
    /// </summary>
    static bool Shown(string panel) { return GameObject.Find(panel).transform.localPosition.y == 0f; }
    static bool Interactable(string name) { return GameObject.Find(name).GetComponent<Button>().interactable; }
    /// <summary>
    /// Music is on when the MusicPlayer's AudioSource is playing.
    /// </summary>
    static bool MusicOn() { return Object.FindObjectOfType<MusicPlayer>().GetComponent<AudioSource>().isPlaying; }

    // ---------- riddles ----------
    static string Answer() { return RiddleStore.instance.riddles.First(r => r.riddleText == Txt("RiddleText")).answer; }
    static string Other(string card) { return card == "tiger" ? "lion" : "tiger"; }

    /// <summary>
    /// The 2.2 s wait lets the first riddle appear before a test reads RiddleText.
    /// </summary>
    static Play Riddles() { return new Play().Do("load baike_Riddles", "click BtnStart", "wait 2.2"); }
    /// <summary>
    /// Five skips, each followed by the wait between riddles, finish a whole round.
    /// </summary>
    static void SkipAll(Play p) { for (int i = 0; i < 5; i++) p.Do("click BtnSkip", "wait 2.2"); }

    // answers the riddle shown after `misses` wrong cards (5 misses use up every chance)
    static void Solve(Play p, int misses)
    {
        // The answer is read before any tracking, because the riddle shown changes afterwards.
        string a = Answer();
        // Each miss tracks and then loses the card, so the next track counts as a new detection.
        for (int i = 0; i < misses; i++) p.Do("track " + Other(a), "lose " + Other(a));
        // After 5 misses no chance is left, so the right card is not shown.
        if (misses < 5) p.Do("track " + a, "lose " + a);
        // Waits for the next riddle to replace this one.
        p.Do("wait 3.5");
    }

    [Fact]
    public void Riddles_Enter_ShowsRulesAndStopsMusic()
    {
        using (var p = new Play().Do("load baike_Riddles"))
        {
            Assert.True(On("RulesLayer") && On("BtnStart") && On("BtnBack"));
            Assert.False(On("PlayTitle") || On("ScoreLayer"));
            Assert.False(MusicOn());
        }
    }

    [Fact]
    public void Riddles_TimeUp_WaitsInGame_ThenAgainLocks()
    {
        // Running past the play-time limit inside the game keeps the scene; only Again after the
        // round goes to the lock scene.
        using (var p = Riddles().Do("wait 905"))
        {
            Assert.Equal("baike_Riddles", Engine.CurrentScene);
            SkipAll(p);
            p.Do("click BtnAgain");
            Assert.Equal("baike_Lock", Engine.CurrentScene);
        }
    }

    [Fact]
    public void Riddles_Start_AsksFiveDifferentRiddles_SkipScoresNothing()
    {
        using (var p = Riddles())
        {
            // Starting plays the start sound and stops the object tracker.
            Assert.True(p.Logged("Sound: start_riddle") && p.Logged("Device: ObjectTracker.Stop()"));
            Assert.True(On("OutlineFrameLayer") && Interactable("BtnSkip"));
            var asked = new List<string>();
            for (int i = 0; i < 5; i++)
            {
                asked.Add(Answer());
                // Each riddle plays its own "<answer>_r" sound.
                Assert.True(p.Logged("Sound: " + asked[i] + "_r"));
                p.Do("click BtnSkip", "wait 2.2");
            }
            // Five distinct answers: no riddle repeats within a round.
            Assert.Equal(5, asked.Distinct().Count());
            Assert.Equal("分数: 0", Txt("ScoreText"));
            // Again after the score returns to the rules layer, not straight into a new round.
            p.Do("click BtnAgain");
            Assert.True(On("RulesLayer") && On("BtnStart") && !On("ScoreLayer"));
        }
    }

    [Fact]
    public void Riddles_Replay_PlaysRiddleAgain()
    {
        using (var p = Riddles())
        {
            // Do returns the same Play, so Count chains on it; two means one play when the riddle
            // is shown and one from Replay.
            Assert.Equal(2, p.Do("click BtnReplay").Count("Sound: " + Answer() + "_r"));
        }
    }

    [Fact]
    public void Riddles_RightCard_SpawnsModelAndMovesOn()
    {
        using (var p = Riddles())
        {
            // Both the answer and the riddle are read before the card is shown.
            string a = Answer(), riddle = Txt("RiddleText");
            p.Do("track " + a);
            Assert.Equal("答对了，你真棒", Txt("ResultText"));
            Assert.NotNull(GameObject.Find(a + "(Clone)"));
            p.Do("wait 3.5");
            Assert.NotEqual(riddle, Txt("RiddleText"));
        }
    }

    [Fact]
    public void Riddles_WrongCards_CostChances()
    {
        using (var p = Riddles())
        {
            string w = Other(Answer()), riddle = Txt("RiddleText");
            // Four misses each play the try-again sound and keep the riddle.
            for (int i = 0; i < 4; i++) p.Do("track " + w, "lose " + w);
            Assert.Equal(4, p.Count("Sound: wrong_try_again"));
            Assert.Equal("不对，再试一次吧", Txt("ResultText"));
            // The fifth miss ends the riddle with a different result text and moves on.
            p.Do("track " + w, "lose " + w);
            Assert.Equal("好可惜啊，没猜对", Txt("ResultText"));
            p.Do("wait 3.5");
            Assert.NotEqual(riddle, Txt("RiddleText"));
        }
    }

    // points by chances left (20/16/12/8/4, none when all are used), stars for 30/60/90
    [Theory]
    [InlineData(new[] { 0, 1, 2, 3, 4 }, "分数: 60", 2)]
    [InlineData(new[] { 0, 0, 0, 0, 0 }, "分数: 100", 3)]
    [InlineData(new[] { 5, 5, 5, 5, 4 }, "分数: 4", 0)]
    public void Riddles_End_ScoreAndStars(int[] misses, string score, int stars)
    {
        using (var p = Riddles())
        {
            // Row one: 20+16+12+8+4 = 60 points, two stars. Row two: 5×20 = 100 points, three
            // stars. Row three: four riddles fully missed score 0, and one solved after 4 misses
            // scores 4, so no stars.
            foreach (int m in misses) Solve(p, m);
            p.Do("wait 2");
            Assert.Equal(score, Txt("ScoreText"));
            // Counts the star images whose Image component is enabled.
            Assert.Equal(stars, new[] { "Star1", "Star2", "Star3" }.Count(s => GameObject.Find(s).GetComponent<Image>().enabled));
            Assert.True(p.Logged("Sound: riddle_over"));
        }
    }

    [Fact]
    public void Riddles_Exit_CancelResumes_BackFromScoreGoesToMenu()
    {
        using (var p = new Play().Do("load baike_Riddles", "click BtnBack", "wait 1"))
        {
            // Back on the rules screen opens the exit dialog with time paused.
            Assert.True(On("GameExit(Clone)") && Time.timeScale == 0f);
            p.Do("click BtnCancel", "wait 1.5");
            // Cancel closes the dialog and restores normal time.
            Assert.True(!On("GameExit(Clone)") && Time.timeScale == 1f);
            SkipAll(p.Do("click BtnStart", "wait 2.2"));
            // The score layer's own Back button, named by path to tell it from the rules layer's.
            p.Do("click ScoreLayer/BtnBack", "wait 0.5");
            Assert.Equal("baike_MainMenu", Engine.CurrentScene);
        }
    }

    // ---------- find the cards ----------
    static Play FindCards(params string[] more) { return new Play().Do("load baike_FindCards").Do(more); }

    [Fact]
    public void FindCards_Enter_RedChosen()
    {
        using (var p = FindCards())
        {
            // On entry, red is chosen with 14 cards.
            Assert.True(Shown("Panel_ST0") && Shown("Panel_Introduce_Select") && !Shown("Panel_ST1"));
            Assert.Equal("您选择了红色卡片", Txt("LabelExplain"));
            Assert.Equal("14张", Txt("LabelTotal"));
            Assert.False(MusicOn());
        }
    }

    // each colour button takes its own slice of CardStore
    [Theory]
    [InlineData("ButtonRed", 0, "红色", 14)]
    [InlineData("ButtonYellow", 1, "黄色", 26)]
    [InlineData("ButtonBlue", 2, "蓝色", 18)]
    [InlineData("ButtonGreen", 3, "绿色", 19)]
    [InlineData("ButtonPurple", 4, "紫色", 20)]
    public void FindCards_Colour_ChoosesItsSlice(string button, int index, string colour, int count)
    {
        // Purple is chosen first, so the tested button must switch away from a non-default choice.
        // The first ButtonStart opens the prepare panel and the second starts the game.
        using (var p = FindCards("click ButtonPurple", "click " + button, "click ButtonStart", "click ButtonStart", "wait 1.2"))
        {
            Assert.Equal("您选择了" + colour + "卡片", Txt("LabelExplain"));
            Assert.Equal(count + "张", Txt("LabelTotal"));
            Assert.Equal("1/" + count, Txt("TextStep"));
            // isSelect holds 0 for the chosen colour and 1 for each of the others.
            for (int i = 0; i < 5; i++) Assert.Equal(i == index ? 0 : 1, PlayerPrefs.GetInt("isSelect" + i));
            Card asked = CardStore.Instance.cards.First(c => c.name == Txt("LabelTargetEn"));
            // Maps the button index to the card colour value: red 0, yellow 4, blue 1, green 2,
            // purple 3.
            Assert.Equal(new[] { 0, 4, 1, 2, 3 }[index], (int)asked.color);
        }
    }

    [Fact]
    public void FindCards_Start_PreparesThenAsksFirstCard()
    {
        // The 2.5 s wait lets the prepare sounds play.
        using (var p = FindCards("click ButtonStart", "wait 2.5"))
        {
            Assert.True(Shown("Panel_Introduce_Start") && !Shown("Panel_Introduce_Select"));
            Assert.Equal("请准备好所有的\n红色卡片", Txt("LabelExplain2"));
            Assert.True(p.Logged("Sound: prepare") && p.Logged("Sound: red_cards") && p.Logged("Sound: cards"));
            p.Do("click ButtonStart", "wait 1.2");
            Assert.True(Shown("Panel_ST1") && !Shown("Panel_ST0"));
            Assert.Equal("1/14", Txt("TextStep"));
            string card = Txt("LabelTargetEn"), chinese = Txt("LabelTarget");
            Assert.Equal(CardStore.Instance.cards.First(c => c.name == card).chineseName, chinese);
            // Next stays disabled until the card names have been spoken, about 3 s later.
            Assert.False(Interactable("ButtonNext"));
            p.Do("wait 3");
            Assert.True(Interactable("ButtonNext"));
            Assert.True(p.Logged("Sound: find_card") && p.Logged("Sound: " + chinese) && p.Logged("Sound: " + card));
        }
    }

    [Fact]
    public void FindCards_Cards_WrongSaysNo_RightSaysYesAndAsksNext()
    {
        // 4.2 s is the 1.2 s start delay plus the 3 s before Next is enabled.
        using (var p = FindCards("click ButtonStart", "click ButtonStart", "wait 4.2"))
        {
            string card = Txt("LabelTargetEn"), other = card == "tiger" ? "lion" : "tiger";
            p.Do("track " + other);
            // A wrong card still spawns its model under its target, and the model goes when the
            // card is lost.
            Assert.True(p.Logged("Sound: no") && On(other + "/" + other + "(Clone)"));
            p.Do("lose " + other);
            Assert.False(On(other + "/" + other + "(Clone)"));
            // The right card is followed by a 2.2 s wait until the next card is asked.
            p.Do("track " + card, "lose " + card, "wait 2.2");
            Assert.True(p.Logged("Sound: yes"));
            Assert.Equal("2/14", Txt("TextStep"));
            Assert.NotEqual(card, Txt("LabelTargetEn"));
        }
    }

    [Fact]
    public void FindCards_LastCard_GameOver_ExitGoesToMenu()
    {
        using (var p = FindCards("click ButtonStart", "click ButtonStart", "wait 4.2"))
        {
            // 14 rounds use up the red slice; each one waits 5.2 s before reading the next target.
            for (int i = 0; i < 14; i++)
            {
                string card = Txt("LabelTargetEn");
                p.Do("track " + card, "lose " + card, "wait 5.2");
            }
            Assert.True(Shown("Panel_ST2") && p.Logged("Sound: find_cards_over"));
            p.Do("click Button_Exit_ST2");
            Assert.Equal("baike_MainMenu", Engine.CurrentScene);
        }
    }

    [Fact]
    public void FindCards_Back_ReturnsToIntroduce_ExitsAskFirst()
    {
        // Back during the prepare panel returns to colour selection.
        using (var p = FindCards("click ButtonStart", "click Panel_ST0/BtnBack"))
        {
            Assert.True(Shown("Panel_Introduce_Select") && !Shown("Panel_Introduce_Start"));
            // Back from the game returns to the start panel and clears the target label.
            p.Do("click ButtonStart", "click ButtonStart", "wait 1.2", "click Button_Back_ST2");
            Assert.True(Shown("Panel_ST0") && !Shown("Panel_ST1"));
            Assert.Equal("", Txt("LabelTargetEn"));
            p.Do("click Panel_ST0/BtnBack");
            Assert.True(On("GameExit(Clone)"));
            // Cancel closes the dialog, and the exit button opens it again.
            p.Do("wait 1", "click BtnCancel", "wait 1.5", "click BtnExit");
            Assert.True(On("GameExit(Clone)"));
            // Confirm plays the button sound and leaves for the menu.
            p.Do("wait 1", "click BtnConfirm", "wait 1.5");
            Assert.True(p.Logged("Sound: button") && Engine.CurrentScene == "baike_MainMenu");
        }
    }

    [Fact]
    public void FindCards_Back_WhenTimeUp_Locks()
    {
        // Passing the time limit mid-game keeps the scene; Back then goes to the lock scene.
        using (var p = FindCards("click ButtonStart", "click ButtonStart", "wait 905"))
        {
            Assert.Equal("baike_FindCards", Engine.CurrentScene);
            p.Do("click Button_Back_ST2");
            Assert.Equal("baike_Lock", Engine.CurrentScene);
        }
    }
}
