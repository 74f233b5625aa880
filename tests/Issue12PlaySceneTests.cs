using System;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Xunit.Abstractions;

public class Issue12PlaySceneTests
{
    readonly ITestOutputHelper o;
    public Issue12PlaySceneTests(ITestOutputHelper o) { this.o = o; }

    static bool Shown(string panel)
    {
        GameObject g = Play.Find(panel);
        return g != null && g.transform.localPosition.x != 2000;
    }

    [Fact]
    public void Explore()
    {
        using (var p = new Play("tuse"))
        {
            p.Do("load tuse_BookContent", "click btnPlay", "wait 1");
            o.WriteLine(Engine.CurrentScene);
            foreach (var n in new[] { "UIPanelTop", "UIPanelScan", "UIPanelPlay", "UIPanelShare", "UIPanelNoActivate" }) o.WriteLine(n + " " + Shown(n));
            p.Do("track painting_clownfish", "wait 1");
            foreach (var n in new[] { "UIPanelTop", "UIPanelScan", "UIPanelPlay", "UIPanelShare", "UIPanelNoActivate" }) o.WriteLine(n + " " + Shown(n));
            o.WriteLine("clownfish " + (Play.Find("clownfish") != null));
            o.WriteLine("tex " + GameObject.Find("PSceneManager").GetComponent<PSceneManager>().PaintMeshGrp[0].GetComponent<Renderer>().material.mainTexture);
            p.Do("click btnConfirm");
            foreach (var n in new[] { "UIPanelTop", "UIPanelScan", "UIPanelPlay", "UIPanelShare", "UIPanelNoActivate" }) o.WriteLine(n + " " + Shown(n));
            p.Do("lose painting_clownfish", "track painting_dolphin", "wait 1");
            foreach (var n in new[] { "UIPanelTop", "UIPanelScan", "UIPanelPlay", "UIPanelShare", "UIPanelNoActivate" }) o.WriteLine(n + " " + Shown(n));
            o.WriteLine("dolphin " + (Play.Find("dolphin") != null));
            foreach (var l in p.Log) o.WriteLine("LOG " + l);
        }
    }
}
