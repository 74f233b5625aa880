using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Host;
using UnityEngine;
using UnityEngine.UI;

// Starts an app through the host as a user does and collects the log; every test begins here.
public sealed class Play : IDisposable
{
    public readonly List<string> Log = new List<string>();
    readonly Action<string> handler;

    public Play(string app = "baike", string dataDir = null)
    {
        // the game's statics outlive Engine.Reset; a real start begins with them cleared
        foreach (string f in new[] { "currSceneIsParentscenterOrLock", "isPlayingGame", "timeIsUp" })
            typeof(ChildTimeLock).GetField(f, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        MainPlayController.defaultShowActive = false;
        handler = Log.Add;
        Engine.Logged += handler;
        Commands.Start(app, dataDir ?? Directory.CreateTempSubdirectory().FullName);
    }

    // runs host commands, one per line
    public Play Do(params string[] lines)
    {
        foreach (string l in lines) Commands.Command(l);
        return this;
    }

    public bool Logged(string text) { return Log.Any(l => l.Contains(text)); }

    public int Count(string line) { return Log.Count(l => l == line); }

    public IEnumerable<string> Errors { get { return Log.Where(l => l.StartsWith("Error:")); } }

    public static GameObject Find(string name) { return GameObject.Find(name); }

    // the device's gallery folder, where the game copies its photos
    public const string GalleryDir = "/mnt/sdcard/DCIM/Camera";

    // the files in the gallery folder; none where the game has never saved a photo
    public static string[] Gallery()
    {
        return Directory.Exists(GalleryDir) ? Directory.GetFiles(GalleryDir) : new string[0];
    }

    // the texts shown now (Text and BText), as the host's `texts` command lists them
    public static IEnumerable<string> Texts()
    {
        return UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.gameObject.activeInHierarchy).Select(t => t.text)
            .Concat(UnityEngine.Object.FindObjectsOfType<BText>().Where(t => t.gameObject.activeInHierarchy).Select(t => t.text));
    }

    public void Dispose() { Engine.Logged -= handler; }
}
