/*
 * Drives the baike app through scripted Play sessions to check the parents' area, the play-time
 * lock with its lock scene, and the feedback alerts. Each test opens a Play and feeds it commands
 * such as click, drag, wait, type and load. It then checks which objects are found, the visible
 * texts, PlayerPrefs and Engine.CurrentScene. Open starts a session that is already in the
 * parents' area and past its swipe gate. Sessions sit in using blocks so each is disposed before
 * the next test, and the assembly disables parallel test runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Issue 10: the baike parents' area, the play-time lock and its lock scene, feedback.
public class Issue10ParentsTests
{
    /// <summary>
    /// An object counts as shown when Play.Find returns it; the tests expect null for a closed
    /// panel.
    /// </summary>
    static bool Active(string name) { return Play.Find(name) != null; }

    // the parents' area opened with the gate passed
    static Play Open()
    {
        // A 200-pixel horizontal drag (x 100 to 300) passes the gate; the next test shows that a
        // 50-pixel drag leaves it shut.
        return new Play("baike").Do("load baike_ParentsCenter", "drag 100 500 300 500");
    }

    [Fact]
    public void EnterFromMenuShowsGateThatASwipeOpens()
    {
        using (var p = new Play("baike"))
        {
            p.Do("click BtnParentsCenter", "wait 1.2");
            Assert.Equal("baike_ParentsCenter", Engine.CurrentScene);
            Assert.True(Active("PanelMainMenu") && Active("PanelUnlock"));
            Assert.DoesNotContain(new[] { "PanelLogin", "PanelBabyInfo", "PanelSetRest", "PanelHelp", "PanelAbout", "PanelFeedback" }, Active);
            // A fresh profile shows the unset-info text and the 15-minute default limit, which the
            // lock tests reach as 900 seconds.
            Assert.Contains("未设置", Play.Texts());
            Assert.Contains("15分钟", Play.Texts());
            // This 50-pixel drag is too short, so the gate stays; the 200-pixel drag that follows
            // opens it.
            p.Do("drag 100 500 150 500");
            Assert.True(Active("PanelUnlock"));
            p.Do("drag 100 500 300 500");
            Assert.False(Active("PanelUnlock"));
            Assert.True(Active("PanelMainMenu"));
            Assert.Empty(p.Errors);
        }
    }

    [Fact]
    public void GateBackLeavesToMenu()
    {
        using (var p = new Play("baike").Do("load baike_ParentsCenter", "click PanelUnlock/BtnBack"))
            Assert.Equal("baike_MainMenu", Engine.CurrentScene);
    }

    [Theory]
    [InlineData("BtnBabyInfo", "PanelBabyInfo")]
    [InlineData("BtnSetRest", "PanelSetRest")]
    [InlineData("BtnHelp", "PanelHelp")]
    [InlineData("BtnAbout", "PanelAbout")]
    [InlineData("BtnFeedback", "PanelFeedback")]
    public void PanelSlidesInThenCloseReturns(string button, string panel)
    {
        using (var p = Open())
        {
            p.Do("click " + button);
            Assert.True(Active(panel) && Active("PanelMainMenu"));
            // Right after the click, both the panel and the menu are active. After 0.2 seconds the
            // panel has slid to its local origin and the menu is hidden.
            p.Do("wait 0.2");
            Assert.Equal(Vector3.zero, Play.Find(panel).transform.localPosition);
            Assert.False(Active("PanelMainMenu"));
            p.Do("click " + panel + "/BtnClose");
            Assert.False(Active(panel));
            Assert.True(Active("PanelMainMenu"));
            Assert.Empty(p.Errors);
        }
    }

    [Fact]
    public void BabyInfoEditorsSaveCancelAndClose()
    {
        using (var p = Open())
        {
            p.Do("click BtnBabyInfo", "wait 0.3");
            Assert.Contains("小王子", Play.Texts());
            // Each editor is opened from its menu row and confirmed. The birthday is 29 February
            // 2020, a valid leap day, and is shown as "2020-2-29".
            p.Do("click Menu1", "type InputName 小明", "click PanelSetName/BtnConfirm",
                 "click Menu2", "type InputYear 2020", "type InputMonth 2", "type InputDay 29", "click PanelSetBirthday/BtnConfirm",
                 "click Menu3", "click BtnGirl");
            Assert.Subset(Play.Texts().ToHashSet(), new HashSet<string> { "小明", "2020-2-29", "小公主" });
            // BtnGirl is expected to store sex as 0.
            Assert.Equal(new object[] { "小明", 2020, 2, 29, 0 }, new object[] { PlayerPrefs.GetString("name"),
                PlayerPrefs.GetInt("year"), PlayerPrefs.GetInt("month"), PlayerPrefs.GetInt("day"), PlayerPrefs.GetInt("sex") });
            // Cancel must neither write the name to PlayerPrefs nor change the shown name.
            p.Do("click Menu1", "type InputName 小红", "click PanelSetName/BtnCancel");
            Assert.Equal("小明", PlayerPrefs.GetString("name"));
            Assert.DoesNotContain("小红", Play.Texts());
            // With the sex picker open, the panel's close button closes only the picker, so a
            // second close is needed to leave the panel.
            p.Do("click Menu3", "click PanelBabyInfo/BtnClose");
            Assert.False(Active("PanelSetSex"));
            Assert.True(Active("PanelBabyInfo"));
            p.Do("click PanelBabyInfo/BtnClose");
            Assert.Contains("小明", Play.Texts());
        }
    }

    [Fact]
    public void PlayTimeChoiceIsSavedAndTheRunningLockRereadsIt()
    {
        using (var p = new Play("baike"))
        {
            // Clock2 is the 30-minute choice, and it is saved by the time the panel is closed.
            p.Do("click BtnParentsCenter", "wait 1.2", "drag 100 500 300 500", "click BtnSetRest", "click Clock2", "click PanelSetRest/BtnClose");
            Assert.Equal(30, PlayerPrefs.GetInt("MaxPlayTime"));
            Assert.Contains("30分钟", Play.Texts());
            // After 900 seconds the app is still on the menu, because the running lock has re-read
            // the 30-minute limit. Another 900 seconds (1800 in all) reaches the lock scene.
            p.Do("click BtnExit", "wait 900");
            Assert.Equal("baike_MainMenu", Engine.CurrentScene);
            p.Do("wait 900");
            Assert.Equal("baike_Lock", Engine.CurrentScene);
        }
    }

    [Fact]
    public void LockAfterLimitThenUnlockAfterRest()
    {
        using (var p = new Play("baike"))
        {
            // With the default 15-minute limit, 899 seconds is under 900 and 901 is over it.
            // Entering the lock scene sets Locked to 1 and records LockStartTime.
            p.Do("wait 899");
            Assert.Equal("baike_MainMenu", Engine.CurrentScene);
            p.Do("wait 2");
            Assert.Equal("baike_Lock", Engine.CurrentScene);
            Assert.Equal(1, PlayerPrefs.GetInt("Locked"));
            Assert.True(PlayerPrefs.HasKey("LockStartTime"));
            // The lock began between 900 and 901 seconds. So 295 more seconds is still under the
            // 300-second rest, and 5 more passes it and clears Locked.
            p.Do("wait 295");
            Assert.Equal("baike_Lock", Engine.CurrentScene);
            p.Do("wait 5");
            Assert.Equal("baike_MainMenu", Engine.CurrentScene);
            Assert.Equal(0, PlayerPrefs.GetInt("Locked"));
        }
    }

    [Fact]
    public void LockWaitsForTheGameToEnd()
    {
        // Cancelling the option panel leaves the app in the running game. The limit passes during
        // the game, but Locked is not set until the menu is loaded.
        using (var p = new Play("baike").Do("load baike_RunningBunny", "click PanelOption/BtnCancel", "wait 901"))
        {
            Assert.Equal("baike_RunningBunny", Engine.CurrentScene);
            Assert.False(PlayerPrefs.HasKey("Locked"));
            p.Do("load baike_MainMenu");
            Assert.Equal("baike_Lock", Engine.CurrentScene);
            Assert.Equal(1, PlayerPrefs.GetInt("Locked"));
        }
    }

    [Fact]
    public void LockWaitsForTheParentsAreaThenRests()
    {
        // Likewise the limit passes inside the parents' area. The lock applies on exit and is
        // released 301 seconds later.
        using (var p = new Play("baike").Do("click BtnParentsCenter", "wait 1.2", "drag 100 500 300 500", "wait 901"))
        {
            Assert.Equal("baike_ParentsCenter", Engine.CurrentScene);
            p.Do("click BtnExit");
            Assert.Equal("baike_Lock", Engine.CurrentScene);
            Assert.Equal(1, PlayerPrefs.GetInt("Locked"));
            p.Do("wait 301");
            Assert.Equal("baike_MainMenu", Engine.CurrentScene);
        }
    }

    [Fact]
    public void RestartWhileLockedStaysLockedThroughTheParentsAreaAndCountsTheRest()
    {
        string dir = Directory.CreateTempSubdirectory().FullName;
        // The first session runs past the limit, so the lock is stored in the shared data folder
        // dir.
        using (new Play("baike", dir).Do("wait 901")) { }
        // the app stays closed for four minutes
        PlayerPrefs.SetString("LockStartTime", DateTime.Now.AddMinutes(-4).ToString());
        PlayerPrefs.Save();
        using (var p = new Play("baike", dir))
        {
            Assert.Equal("baike_Lock", Engine.CurrentScene);
            p.Do("click BtnParentsCenter", "click PanelUnlock/BtnBack");   // the gate's back, no swipe
            Assert.Equal("baike_Lock", Engine.CurrentScene);
            // 50 seconds is under the remaining 60 and 65 seconds is over it, so the rest counts
            // the time the app was closed.
            p.Do("wait 50");
            Assert.Equal("baike_Lock", Engine.CurrentScene);
            p.Do("wait 15");
            Assert.Equal("baike_MainMenu", Engine.CurrentScene);
        }
    }

    [Fact]
    public void LockSceneSoundAfterHalfASecondAndParentsAreaButton()
    {
        using (var p = new Play("baike").Do("load baike_Lock"))
        {
            // The lock sound is not logged on load, only after 0.4 seconds of waiting.
            Assert.False(p.Logged("Sound: lock_sound"));
            p.Do("wait 0.4");
            Assert.True(p.Logged("Sound: lock_sound"));
            p.Do("click BtnParentsCenter");
            Assert.Equal("baike_ParentsCenter", Engine.CurrentScene);
        }
    }

    [Fact]
    public void AboutHelpAndLogin()
    {
        using (var p = Open())
        {
            p.Do("click BtnAbout");
            Assert.Contains("《魔法百科》版本号：V32 (build 32)", Play.Texts());
            // The link is checked through the logged OpenURL call.
            p.Do("click BtnLink");
            Assert.True(p.Logged("OpenURL: http://www.website.example/cards/"));
            // BtnLogin is expected to leave the login panel closed and the menu shown.
            p.Do("click PanelAbout/BtnClose", "click BtnLogin");
            Assert.False(Active("PanelLogin"));
            Assert.True(Active("PanelMainMenu"));
        }
    }

    [Theory]
    [InlineData("", NetworkReachability.ReachableViaLocalAreaNetwork, "未填写任何信息！")]
    [InlineData("好玩", NetworkReachability.NotReachable, "网络不可用，无法提交！")]
    public void FeedbackRefusedAlerts(string content, NetworkReachability net, string alert)
    {
        using (var p = Open().Do("click BtnFeedback"))
        {
            // Reachability is set before submitting. The first case types nothing and is refused
            // for empty content; the second is refused for the network.
            Engine.Reachability = net;
            if (content != "") p.Do("type InputContent " + content);
            p.Do("click BtnSubmit");
            Assert.Contains(alert, Play.Texts());
            // Each alert goes away by itself within one second.
            p.Do("wait 1");
            Assert.DoesNotContain(alert, Play.Texts());
        }
    }
}
