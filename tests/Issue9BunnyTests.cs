/*
 * Plays the running-bunny scene with host commands and Engine.Step, with swipes written as drag
 * commands in screen pixels. Game loads the scene, sets the difficulty slider and confirms, which
 * reloads the scene, then optionally presses Start. Lanes and distances are computed from the
 * Bunny and Animal transforms. Dodge, Meet and HitNext are scripted players that swipe or step
 * until a condition holds; the tests combine them to reach a distance, test collisions or end the
 * run, then assert on records, stars, sounds and UI.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Issue 9: the running-bunny game (behind the menu's activation check: the scene is loaded directly).
public class Issue9BunnyTests
{
    /// <summary>
    /// Left and Right move 240 px across the screen; Up moves 340 px vertically from the same
    /// point.
    /// </summary>
    const string Left = "drag 540 960 300 960", Right = "drag 300 960 540 960", Up = "drag 540 960 540 1300";

    static Transform Bunny { get { return Play.Find("Bunny").transform; } }
    /// <summary>
    /// Lane is x / 1.5 rounded, plus 1: x -1.5 gives 0, 0 gives 1, and 1.5 gives 2.
    /// </summary>
    static int Lane(Transform t) { return (int)Math.Round(t.position.x / 1.5f) + 1; }
    static Animal[] Animals { get { return UnityEngine.Object.FindObjectsOfType<Animal>(); } }
    /// <summary>
    /// Positive means the animal is still in front; negative means the bunny has passed it.
    /// </summary>
    static float Ahead(Animal a) { return a.transform.position.z - Bunny.position.z; }
    static string Text(string name) { return Play.Find(name).GetComponent<BText>().text; }
    static string UiText(string name) { return Play.Find(name).GetComponent<Text>().text; }
    /// <summary>
    /// Strips the trailing unit, e.g. "123m" gives 123.
    /// </summary>
    static int Score() { return int.Parse(Text("CurrentRecord").TrimEnd('m')); }
    static bool[] Stars() { return new[] { "Star1", "Star2", "Star3" }.Select(s => Play.Find(s).GetComponent<Image>().enabled).ToArray(); }

    // first run: choose the difficulty (the panel opens by itself), then start with the button
    static Play Game(int difficulty = 0, bool start = true)
    {
        // Confirm saves the difficulty and reloads the scene.
        var p = new Play("baike").Do("load baike_RunningBunny", "type Slider " + difficulty, "click PanelOption/BtnConfirm");
        // With start false the run waits, so the test can start it another way.
        return start ? p.Do("click BtnStart") : p;
    }

    // a player who looks ahead: leaves the lane of an animal about to be reached, until done or hit
    static void Dodge(Play p, Func<bool> done)
    {
        // Each pass either swipes once or steps one frame; a logged hit also ends the loop.
        while (!done() && !p.Logged("Sound: hit"))
        {
            int lane = Lane(Bunny);
            // An animal between 1 unit behind and 4 units ahead in the bunny's lane triggers a
            // swipe: lane 0 goes right, other lanes go left.
            if (Animals.Any(a => Lane(a.transform) == lane && Ahead(a) > -1f && Ahead(a) < 4f))
                p.Do(lane == 0 ? Right : Left);
            else
                Engine.Step();
        }
    }

    static float Speed(Play p)
    {
        // Distance and time are sampled together, so speed is distance over time, e.g. 12 units in
        // 2 s gives 6.
        float z = Bunny.position.z, t = Time.time;
        Dodge(p, () => Time.time - t >= 2f);
        return (Bunny.position.z - z) / (Time.time - t);
    }

    // steers into the lane of the next animal more than `ahead` in front of the bunny; returns it
    static Animal Meet(Play p, float ahead)
    {
        // Capped at 900 passes; each pass swipes one lane toward the target or steps a frame when
        // no animal is ahead.
        for (int i = 0; i < 900; i++)
        {
            // The nearest animal more than `ahead` units in front.
            Animal a = Animals.Where(x => Ahead(x) > ahead).OrderBy(Ahead).FirstOrDefault();
            if (a != null && Lane(a.transform) == Lane(Bunny)) return a;
            if (a == null) Engine.Step(); else p.Do(Lane(a.transform) < Lane(Bunny) ? Left : Right);
        }
        // Null when no animal was lined up within the cap.
        return null;
    }

    // runs into the next animal until it knocks the bunny down, then waits for the game-over panel
    static void HitNext(Play p)
    {
        // The earlier hit count lets the wait below notice only a new hit.
        int hits = p.Count("Sound: hit");
        Meet(p, 2f);
        // Steps at most 300 frames for the collision.
        for (int i = 0; i < 300 && p.Count("Sound: hit") == hits; i++) Engine.Step();
        // Gives the game-over panel time to appear.
        p.Do("wait 1.5");
    }

    [Fact]
    public void Job1_FirstRunOpensDifficultyPausedAndConfirmSavesIt()
    {
        using (var p = new Play("baike").Do("load baike_RunningBunny"))
        {
            Assert.NotNull(Play.Find("PanelOption"));
            Assert.Equal(0f, Time.timeScale);
            // The first run stores HasTap, and the options panel opens with time paused.
            Assert.Equal(1, PlayerPrefs.GetInt("HasTap"));
            Assert.Equal("Sound: running_bunny_music", p.Log.Last(l => l.StartsWith("Sound:")));
            p.Do("type Slider 2", "click PanelOption/BtnConfirm");
            Assert.Equal(2, PlayerPrefs.GetInt("Difficulty"));
            // Two loads: the initial one and the reload on confirm.
            Assert.Equal(2, p.Count("Scene loaded: baike_RunningBunny"));
            Assert.Equal(1f, Time.timeScale);
        }
    }

    [Fact]
    public void PlayTimeLockWaitsForTheGameThenAgainLocks()
    {
        using (var p = Game())
        {
            // After 905 s the run is over but the scene stays; Again then locks and sets Locked.
            p.Do("wait 905");
            Assert.Equal("baike_RunningBunny", Engine.CurrentScene);
            Assert.NotNull(Play.Find("PanelGameOver"));
            p.Do("click Plate/BtnAgain");
            Assert.Equal("baike_Lock", Engine.CurrentScene);
            Assert.Equal(1, PlayerPrefs.GetInt("Locked"));
        }
    }

    [Theory]
    [InlineData("click BtnStart")]
    [InlineData("drag 540 1000 540 600")]
    public void Job2_StartPlaysGoAndRuns(string start)
    {
        // The run starts either from the button or from a vertical drag.
        using (var p = Game(0, false).Do(start, "wait 2"))
        {
            Assert.True(p.Logged("Sound: go"));
            Assert.Null(Play.Find("Guide"));
            Assert.Equal(1.8f, Play.Find("GO").transform.localScale.x, 2);
            // After 2 s the bunny is 9 to 12 units along, and the score shows within 2 of that
            // distance.
            Assert.InRange(Bunny.position.z, 9f, 12f);
            Assert.InRange(int.Parse(Text("Score").TrimEnd('m')), (int)Bunny.position.z - 2, (int)Bunny.position.z);
        }
    }

    [Fact]
    public void Job3_SwipesChangeLaneWithinTheRoadAndJumpFromTheGround()
    {
        using (var p = Game().Do(Left))
        {
            // Starting in lane 1, one swipe left reaches lane 0.
            Assert.Equal(0, Lane(Bunny));
            // A second left swipe stays in lane 0 and plays no second lane sound.
            p.Do(Left);
            Assert.Equal(0, Lane(Bunny));
            Assert.Equal(1, p.Count("Sound: changeRoad"));
            p.Do(Right);
            Assert.Equal(1, Lane(Bunny));
            Assert.Equal(2, p.Count("Sound: changeRoad"));
            p.Do(Up);
            Assert.True(Bunny.position.y > 1f);
            // A jump while already in the air is ignored, so only one jump sound is logged.
            p.Do(Up);
            Assert.Equal(1, p.Count("Sound: jump"));
        }
    }

    [Theory]
    [InlineData(0, 6f)]
    [InlineData(1, 3f)]
    [InlineData(2, 1.5f)]
    public void Job3_AnimalsSpawnAtTheDifficultysGap(int difficulty, float gap)
    {
        using (var p = Game(difficulty, false).Do("wait 1"))
        {
            float[] z = Animals.Select(a => a.transform.position.z).OrderBy(v => v).ToArray();
            Assert.True(z.Length >= 3);
            // Consecutive animals are the difficulty's gap apart, within 0.05.
            for (int i = 1; i < z.Length; i++) Assert.InRange(z[i] - z[i - 1], gap - 0.05f, gap + 0.05f);
        }
    }

    [Fact]
    public void Job4_FarAnimalIsNamedNearOneInTheLaneKnocksDown()
    {
        using (var p = Game())
        {
            // Steps up to 120 frames until a name is shown.
            for (int i = 0; i < 120 && UiText("NameText") == ""; i++) Engine.Step();
            // The nearest animal in front is taken as the named one.
            Animal a = Animals.Where(x => Ahead(x) > 0f).OrderBy(Ahead).First();
            string zh = ZalveNix.CardStore.Instance.cards.First(c => c.name == a.nameEn).chineseName;
            Assert.Equal(zh + "\n" + a.nameEn, UiText("NameText"));
            p.Do("wait 0.2");
            // Outline alpha above 0.8 shows the named animal is highlighted.
            Assert.True(a.GetComponentInChildren<SkinnedMeshRenderer>().materials[0].GetColor("_OutlineColor").a > 0.8f);
            Assert.NotEqual(0f, Play.Find("NamePlate").GetComponent<RectTransform>().anchoredPosition3D.x);
            p.Do("wait 2");
            // The Chinese name is spoken before the English one.
            Assert.True(p.Log.IndexOf("Sound: " + zh) < p.Log.IndexOf("Sound: " + a.nameEn));
            HitNext(p);
            // When knocked down, the bunny's model is flattened to 0.1 on z.
            Assert.Equal(0.1f, Play.Find("Bunny/model").transform.localScale.z, 3);
        }
    }

    [Fact]
    public void Job5_Every100mUnderSpeed10TheReminderCountsDownThenSpeedsUp()
    {
        using (var p = Game())
        {
            // The reminder appears at about 100 m.
            Dodge(p, () => Play.Find("UpSpeedRemind") != null);
            Assert.InRange(Bunny.position.z, 100f, 101.5f);
            Assert.Equal("3", Text("UpSpeedRemind/Text"));
            float t = Time.time;
            Dodge(p, () => Play.Find("UpSpeedRemind") == null);
            // The countdown lasts about 3 s.
            Assert.InRange(Time.time - t, 2.9f, 3.3f);
            // Speed is 6 after the first speed-up and 10 by 700 m.
            Assert.Equal(6f, Speed(p), 1);
            Dodge(p, () => Bunny.position.z > 700f);
            Assert.Equal(10f, Speed(p), 1);
        }
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void HitOnlyWhenNearAndInTheSameLane(bool swipeAwayAtTheLastMoment)
    {
        using (var p = Game())
        {
            // The animal chosen is more than 5 units ahead, lined up in the bunny's lane.
            Animal a = Meet(p, 5f);
            while (Ahead(a) > 1.9f) Engine.Step();
            // At 1.9 units away there is no hit yet.
            Assert.False(p.Logged("Sound: hit"));
            if (swipeAwayAtTheLastMoment) p.Do(Lane(Bunny) == 0 ? Right : Left);
            p.Do("wait 0.2");
            Assert.Equal(!swipeAwayAtTheLastMoment, p.Logged("Sound: hit"));
            // A late swipe avoids the hit and leaves the animal behind within 0.2 s.
            Assert.Equal(swipeAwayAtTheLastMoment, Ahead(a) < 0f);
        }
    }

    [Theory]
    [InlineData(0, "简单")]
    [InlineData(1, "中等")]
    [InlineData(2, "困难")]
    public void Job6_GameOverSavesTheBestOfItsDifficulty(int difficulty, string label)
    {
        using (var p = Game(difficulty))
        {
            HitNext(p);
            int score = Score();
            // The best score is kept under a key for each difficulty; only the played difficulty's
            // key exists.
            Assert.Equal(score, PlayerPrefs.GetInt("max_record_key" + difficulty));
            Assert.Equal(1, new[] { 0, 1, 2 }.Count(d => PlayerPrefs.HasKey("max_record_key" + d)));
            Assert.Equal(score + "m", Text("MaxRecord/Text"));
            Assert.NotNull(Play.Find("NewRecord"));
            Assert.True(p.Logged("Sound: high_score") && p.Logged("Sound: game_over"));
            Assert.Equal("当前难度：" + label, UiText("TextNanDu"));
        }
    }

    [Fact]
    public void Job6_StarsFrom300mAndALowerScoreKeepsTheRecord()
    {
        using (var p = Game())
        {
            // Running past 305 m earns the first star.
            Dodge(p, () => Bunny.position.z > 305f);
            HitNext(p);
            int best = PlayerPrefs.GetInt("max_record_key0");
            Assert.Equal(new[] { true, false, false }, Stars());
            // Setup reopens the options panel; Cancel then Again reloads the scene a third time.
            p.Do("click Plate/BtnSetup");
            Assert.NotNull(Play.Find("PanelOption"));
            p.Do("click PanelOption/BtnCancel", "click Plate/BtnAgain");
            Assert.Equal(3, p.Count("Scene loaded: baike_RunningBunny"));
            p.Do("click BtnStart");
            HitNext(p);
            // A lower second run keeps the stored best and the shown record, shows the difficulty
            // tip and earns no stars.
            Assert.True(Score() < best);
            Assert.Equal(best, PlayerPrefs.GetInt("max_record_key0"));
            Assert.Equal(best + "m", Text("MaxRecord/Text"));
            Assert.Null(Play.Find("NewRecord"));
            Assert.NotNull(Play.Find("DifficultyTip"));
            Assert.Equal(1, p.Count("Sound: high_score"));
            Assert.Equal(new[] { false, false, false }, Stars());
        }
    }

    [Theory]
    [InlineData("click Plate/BtnBack")]
    [InlineData("key Escape")]
    public void Job6_8_BackFromGameOverOpensTheMenu(string back)
    {
        using (var p = Game())
        {
            HitNext(p);
            p.Do(back);
            // The Back button and Escape both lead to the menu.
            Assert.Equal("baike_MainMenu", Engine.CurrentScene);
        }
    }

    [Fact]
    public void Job7_EscapeWhileRunningOpensTheExitDialog()
    {
        using (var p = Game().Do("key Escape", "wait 0.5"))
        {
            Assert.NotNull(Play.Find("GameExit(Clone)"));
            // Escape pauses time behind the exit dialog; Confirm goes to the menu.
            Assert.Equal(0f, Time.timeScale);
            p.Do("click GameExit/Plate/BtnConfirm", "wait 1");
            Assert.Equal("baike_MainMenu", Engine.CurrentScene);
        }
    }
}
