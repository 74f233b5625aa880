/*
 * Checks the host that stands in for the Unity player. Every listed scene of both apps must load
 * by name without logged errors, and the console command loop must read commands from standard
 * input, print results and stop once the app quits.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Issue 4: the host plays the Unity player's part: its scenes open from `load`, typed commands drive the app.
public class Issue4HostTests
{
    static readonly string[] BaikeScenes = { "baike_MainMenu", "baike_Loading", "baike_MainPlay", "baike_Riddles",
        "baike_FindCards", "baike_RunningBunny", "baike_ParentsCenter", "baike_Lock", "CleanPause" };
    // the loader and the four play scenes under the names BookContentManager loads them by
    static readonly string[] TuseScenes = { "tuse_MainMenuScene_v002", "tuse_BookContent", "tuse_LoadPScene",
        "tuse_PScene_SW", "tuse_PScene_LA", "tuse_PScene_AC", "tuse_PScene_TT", "tuse_Help_v001",
        "tuse_RewardWall_v002", "tuse_ParentsCenter_v001", "tuse_LockScene_v001" };

    [Fact]
    public void EverySceneOpensFromLoadWithoutError()
    {
        var failed = new List<string>();
        // Each scene gets a fresh Play, so one scene's failure or state cannot carry into the
        // next. Failures are collected with only the first line of each error, so one assertion
        // reports them all.
        foreach (var (app, scenes) in new[] { ("baike", BaikeScenes), ("tuse", TuseScenes) })
            foreach (string scene in scenes)
                using (var p = new Play(app))
                {
                    p.Do("load " + scene, "wait 1");
                    if (!p.Logged("Scene loaded: " + scene) || p.Errors.Any())
                        failed.Add(scene + ": " + string.Join(" | ", p.Errors.Select(e => e.Split('\n')[0])));
                }
        Assert.Empty(failed);
    }

    [Fact]
    public void TypedCommandLoopDrivesTheMenu()
    {
        TextReader stdin = Console.In;
        TextWriter stdout = Console.Out;
        var output = new StringWriter();
        // The script opens help, lists texts, clicks a name with no active object, presses Escape
        // twice, then lists texts again.
        Console.SetIn(new StringReader("click BtnHelp\ntexts\nclick NoSuchButton\nkey Escape\nkey Escape\ntexts\n"));
        Console.SetOut(output);
        int rc;
        // A new temp data directory keeps saved values from other runs out. The console is
        // restored in finally even if Main throws.
        try { rc = Host.Program.Main(new[] { "baike", "--data", Directory.CreateTempSubdirectory().FullName }); }
        finally { Console.SetIn(stdin); Console.SetOut(stdout); }
        string[] lines = output.ToString().Split('\n').Select(l => l.TrimEnd('\r')).ToArray();
        Assert.Equal(0, rc);
        Assert.Equal("Scene loaded: baike_MainMenu", lines[0]);
        Assert.Contains("Canvas/DialogHelp(Clone)/Text: AR卡片网址", lines);
        Assert.Contains("No active object: NoSuchButton", lines);
        Assert.True(Engine.QuitRequested);   // the second Escape closed the player: the loop stopped
        // The final texts command would have printed the exit prompt left by the first Escape, so
        // its absence shows the loop read no further.
        Assert.DoesNotContain("Canvas/ClickAgainExitGame(Clone)/Text: 再按一次退出", lines);
    }
}
