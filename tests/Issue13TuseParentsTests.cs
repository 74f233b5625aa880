/*
 * Drives the tuse app through the Play harness with scripted commands, checking the reward wall,
 * the gated parents' area and its editors, the rest-time setting, the call and feedback dialogs,
 * the lock scene and the rest lock. Helpers read scene state by object name after each batch of
 * commands. Open chains the menu click, the unlock press and a 100-pixel right swipe, so later
 * tests start past the gate. Saved values go through PlayerPrefs: some tests set them before
 * acting, and others read them back after a scene reload to prove they persisted.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Issue 13: tuse reward wall, parents' area (gate, baby info, rest time, call, feedback),
// the rest lock and the lock scene.
public class Issue13TuseParentsTests
{
    /// <summary>
    /// Any non-null result of Play.Find counts as shown, so an object it cannot find reads as
    /// false.
    /// </summary>
    static bool Active(string name) { return Play.Find(name) != null; }

    /// <summary>
    /// There is no null check, so an object Play.Find cannot find makes the test throw instead of
    /// failing an assertion.
    /// </summary>
    static Vector3 Pos(string name) { return Play.Find(name).transform.localPosition; }

    static Color Colour(string name) { return Play.Find(name).GetComponent<Image>().color; }

    // a baby-info label, also while the area is still behind the gate
    static string Label(string name)
    {
        // Transform.Find reaches inactive children as well, which is why the path goes through
        // Canvas and can reach the labels under the closed gate or right after a reload.
        return GameObject.Find("Canvas").transform.Find("PCPanel/BabyInfo/" + name).GetComponent<Text>().text;
    }

    /// <summary>
    /// This is the colour expected on a picture not yet earned; an earned one shows Color.white.
    /// </summary>
    static readonly Color Grey = new Color(0.2f, 0.2f, 0.2f, 1);

    // the tuse menu → parents' area, past the gate
    static Play Open(params string[] then)
    {
        // The drag runs from x 900 to 1000, a 100-pixel right swipe that clears the 60-pixel
        // threshold the gate tests probe. The extra commands run only after the area is open.
        return new Play("tuse").Do("click btnPC", "click btnUnlock", "drag 900 200 1000 200").Do(then);
    }

    [Fact]
    public void RewardWallShowsEarnedPicturesAndSwitchesGroups()
    {
        using (var p = new Play("tuse"))
        {
            // The earned flags are written before the wall opens so it reads them when it loads:
            // picture 2 of the SW group and picture 1 of the AC group.
            PlayerPrefs.SetInt("btnSWPic2", 1);
            PlayerPrefs.SetInt("btnACPic1", 1);
            p.Do("click btnRW", "wait 1");
            Assert.Equal("tuse_RewardWall_v002", Engine.CurrentScene);
            // The earned picture stays white and the unearned one turns Grey. The light effect
            // follows the earned index: LightFX2 on, LightFX1 off.
            Assert.Equal(Color.white, Colour("btnSWPic2"));
            Assert.Equal(Grey, Colour("btnSWPic1"));
            Assert.True(Active("SWName") && Active("LightFX2") && !Active("LightFX1"));
            Assert.NotNull(Play.Find("EPFX(Clone)"));
            // The selected group button sits at x 65 and the other at 0. Switching to AC swaps
            // them, and BtnSign follows the selected button 15 units below it.
            Assert.Equal(65f, Pos("btnSW").x);

            p.Do("click btnAC");
            Assert.True(Active("ACParts") && Active("ACName") && !Active("SWParts") && !Active("SWName"));
            Assert.Equal(Color.white, Colour("btnACPic1"));
            Assert.Equal(Grey, Colour("btnACPic2"));
            Assert.True(Active("LightFX1") && !Active("LightFX2"));
            Assert.Equal(65f, Pos("btnAC").x);
            Assert.Equal(0f, Pos("btnSW").x);
            Assert.Equal(Pos("btnAC").y - 15, Pos("BtnSign").y);

            // Both Escape and btnBack lead back to the main menu scene.
            p.Do("key Escape");
            Assert.Equal("tuse_MainMenuScene_v002", Engine.CurrentScene);
            p.Do("click btnRW", "click btnBack");
            Assert.Equal("tuse_MainMenuScene_v002", Engine.CurrentScene);
        }
    }

    [Fact]
    public void GateOpensAreaAndBackReturnsToMenu()
    {
        using (var p = Open())
        {
            Assert.True(Active("PCPanel") && !Active("UnlockPanel"));
            // Reloading the scene brings the gate back, so btnUnlockBack can be checked from the
            // closed state.
            p.Do("load tuse_ParentsCenter_v001", "click btnUnlockBack");
            Assert.Equal("tuse_MainMenuScene_v002", Engine.CurrentScene);
        }
    }

    // the gate opens only for btnUnlock then a right swipe over 60 (GateOpensAreaAndBackReturnsToMenu)
    [Theory]
    [InlineData(false, 100)]
    [InlineData(true, 40)]
    [InlineData(true, -100)]
    public void GateStaysClosedWithoutUnlockPressOrRightSwipeOver60(bool press, int dx)
    {
        using (var p = new Play("tuse").Do("click btnPC"))
        {
            if (press) p.Do("click btnUnlock");
            // The swipe runs from x 900 to 900 + dx. The cases cover no unlock press, a 40-pixel
            // swipe and a leftward swipe, and none may open the area.
            p.Do("drag 900 200 " + (900 + dx) + " 200");
            Assert.False(Active("PCPanel"));
            Assert.True(Active("UnlockPanel"));
        }
    }

    [Fact]
    public void BabyInfoPagesSlideAndEditorsSaveOrCancel()
    {
        using (var p = Open("click btnBabyMessage"))
        {
            // This is a mid-slide check: right after the click the page sits between its start and
            // end. After 0.5 s it rests at x 0 while PCMain has moved to 2000.
            Assert.InRange(Pos("BabyInfo").x, 1f, 1999f);
            p.Do("wait 0.5");
            Assert.Equal(0f, Pos("BabyInfo").x);
            Assert.Equal(2000f, Pos("PCMain").x);
            // The same placeholder text appears once for each of the three unset fields.
            Assert.Equal(3, Play.Texts().Count(t => t == "未设置"));

            // The typed tokens T, o and m are expected to end up as the single name Tom.
            // Confirming closes the editor panel.
            p.Do("click btnBabyName", "wait 0.5", "type InputName T o m", "click btnBIConfirm", "wait 0.5");
            Assert.Equal("Tom", Label("NameText"));
            Assert.False(Active("BabyMenuPanel"));
            // A cancelled edit leaves both the label and the saved Name as they were.
            p.Do("click btnBabyName", "wait 0.5", "type InputName Jerry", "click btnBICancel", "wait 0.5");
            Assert.Equal("Tom", Label("NameText"));
            Assert.Equal("Tom", PlayerPrefs.GetString("Name"));
            // Cancel is pressed with no wait, while the panel is still sliding up, and must close
            // it all the same.
            p.Do("click btnBabyName", "click btnBICancel", "wait 0.5"); // cancelled while still rising
            Assert.False(Active("BabyMenuPanel"));

            DateTime today = DateTime.Now;
            // The expected date is two years before today. The day is clamped to that month in
            // that year, so 29 February would become 28 February.
            int y = today.Year - 2, d = Math.Min(today.Day, DateTime.DaysInMonth(y, today.Month));
            // The upward 100-pixel drag over the picker is expected to select that date.
            p.Do("click btnBabyBirthday", "wait 0.5", "drag 660 190 660 90", "click btnBIConfirm", "wait 0.5");
            // The label uses an unpadded year-month-day form, for example 2024-3-5, and the three
            // parts are also saved as separate ints.
            Assert.Equal(y + "-" + today.Month + "-" + d, Label("BirthdayText"));
            Assert.Equal(new[] { y, today.Month, d }, new[] { "Year", "Month", "Day" }.Select(k => PlayerPrefs.GetInt(k)));

            p.Do("click btnBabyGender", "wait 0.5", "click btnBoy", "click btnBIConfirm", "wait 0.5");
            Assert.Equal("小王子", PlayerPrefs.GetString("Gender"));
            // After a reload the three labels must come from saved values; Label reads them
            // without passing the gate.
            p.Do("load tuse_ParentsCenter_v001");
            Assert.Equal(new[] { "Tom", y + "-" + today.Month + "-" + d, "小王子" }, new[] { "NameText", "BirthdayText", "GenderText" }.Select(Label));
        }
    }

    [Theory]
    [InlineData("btnCancelRest", 0, 0, "未设置休息时间", 6000f)]
    [InlineData("btnSetTime1", 1, 900, "每隔15分钟休息一次", -460f)]
    [InlineData("btnSetTime2", 2, 1800, "每隔30分钟休息一次", 0f)]
    [InlineData("btnSetTime3", 3, 3600, "每隔60分钟休息一次", 460f)]
    public void RestTimeSavesAndStartRestoresIt(string button, int isRest, int seconds, string text, float tickX)
    {
        // btnSetTime1 is clicked first, so every case, including btnCancelRest, starts from an
        // interval already set.
        using (var p = Open("click btnSetRest", "wait 0.5", "click btnSetTime1", "click " + button))
        {
            Assert.Contains(text, Play.Texts());
            Assert.Equal(isRest, PlayerPrefs.GetInt("IsRest"));
            // DateTimeAdd holds the interval in seconds, so 15 minutes gives 900. DateTime holds
            // the moment the interval was set and must fall within the last minute.
            Assert.Equal(seconds, PlayerPrefs.GetInt("DateTimeAdd"));
            Assert.InRange(DateTime.Now - Convert.ToDateTime(PlayerPrefs.GetString("DateTime")), TimeSpan.Zero, TimeSpan.FromMinutes(1));
            // The scene is loaded directly, so only the unlock press and swipe are needed to pass
            // the gate again. The tick marker must sit under the chosen option, or at x 6000 when
            // none is set.
            p.Do("load tuse_ParentsCenter_v001", "click btnUnlock", "drag 900 200 1000 200");
            Assert.Contains(text, Play.Texts());
            Assert.Equal(tickX, Pos("RestTick").x);
        }
    }

    [Fact]
    public void CallAsksFirstYesDialsNoCloses()
    {
        using (var p = Open("click btnAbout", "wait 0.5", "click btnCall"))
        {
            Assert.True(Active("CallConfirmPanel"));
            Assert.Equal(Vector3.zero, Pos("CallConfirm"));
            p.Do("click btnNo");
            Assert.False(Active("CallConfirmPanel"));
            // Declining must not dial: no OpenURL line may appear in the log.
            Assert.False(p.Logged("OpenURL"));
            p.Do("click btnCall", "click btnYes");
            Assert.True(p.Logged("OpenURL: tel://4000-0000-00"));
            Assert.False(Active("CallConfirmPanel"));
        }
    }

    [Theory]
    [InlineData("", NetworkReachability.ReachableViaLocalAreaNetwork, "未填写任何信息！")]
    [InlineData("好玩", NetworkReachability.NotReachable, "网络不可用，无法提交！")]
    [InlineData("好玩", NetworkReachability.ReachableViaLocalAreaNetwork, "提交成功，感谢您的反馈！")]
    public void FeedbackShowsOutcomeThenClears(string content, NetworkReachability net, string message)
    {
        using (var p = Open("click btnFeedback", "wait 0.5"))
        {
            // Reachability is set after the form opens and before submit, so only the submit sees
            // it.
            Engine.Reachability = net;
            // With empty content nothing is typed, which gives the empty-form message whatever the
            // network.
            if (content != "") p.Do("type Content " + content, "type Contact 555-1234");
            p.Do("click btnSubmit");
            Assert.Contains(message, Play.Texts());
            // The message must be gone 1.3 s later.
            p.Do("wait 1.3");
            Assert.DoesNotContain(message, Play.Texts());
        }
    }

    [Fact]
    public void LockSceneGoesToParentsAreaAsksBeforeQuittingAndStarsCross()
    {
        using (var p = new Play("tuse").Do("load tuse_LockScene_v001", "wait 2"))
        {
            var stars = UnityEngine.Object.FindObjectsOfType<LSStarFXController>();
            Assert.NotEmpty(stars);
            // Two seconds in, every star of the first kind still has a local x above -1000.
            Assert.All(stars, s => Assert.True(s.transform.localPosition.x > -1000));
            Assert.NotEmpty(UnityEngine.Object.FindObjectsOfType<LSStarFXiiController>());
            p.Do("key Escape");
            Assert.True(Active("QuitAppPanel"));
            p.Do("click QuitNo");
            Assert.False(Active("QuitAppPanel"));
            p.Do("click btnBackParenCenter");
            Assert.Equal("tuse_ParentsCenter_v001", Engine.CurrentScene);
            // The lock scene is loaded again so the quit path can be checked with QuitYes.
            p.Do("load tuse_LockScene_v001", "key Escape", "click QuitYes");
            Assert.True(Engine.QuitRequested);
        }
    }

    // the menu locks once the chosen interval has passed since it was set, and never when off
    [Theory]
    [InlineData("btnSetTime1", 16, true)]
    [InlineData("btnSetTime1", 14, false)]
    [InlineData("btnCancelRest", 600, false)]
    public void RestLockOpensLockSceneOnceIntervalPassed(string button, int minutesAgo, bool locks)
    {
        using (var p = Open("click btnSetRest", "wait 0.5", "click " + button))
        {
            // DateTime is rewritten after the setting is saved, back-dating it by minutesAgo. 16
            // minutes is past the 15-minute interval and 14 is not.
            PlayerPrefs.SetString("DateTime", DateTime.Now.AddMinutes(-minutesAgo).ToString());
            // Escape leaves the parents' area for the menu, and the one-second wait gives the menu
            // time to switch to the lock scene.
            p.Do("key Escape", "wait 1");
            Assert.Equal(locks ? "tuse_LockScene_v001" : "tuse_MainMenuScene_v002", Engine.CurrentScene);
        }
    }
}
