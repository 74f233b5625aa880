/*
 * Checks the card catalogue in CardStore.Instance: its five colour accessors must cut the card
 * list into consecutive blocks, and CheckCards must report each block through Engine.Logged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using ZalveNix;

public class CardStoreTests
{
    [Fact]
    public void ColourSlicesAreTheBlocks()
    {
        var s = CardStore.Instance;
        var slices = new[] { s.GetRedCards(), s.GetBlueCards(), s.GetGreenCards(), s.GetPurpleCards(), s.GetYellowCards() };
        var colours = new[] { CardColor.Red, CardColor.Blue, CardColor.Green, CardColor.Purple, CardColor.Yellow };
        // The block sizes 14, 18, 19, 20 and 26 add up to 97. Joining the slices in this colour
        // order must give back s.cards exactly, so the blocks are contiguous and in this order.
        Assert.Equal(new[] { 14, 18, 19, 20, 26 }, slices.Select(x => x.Length));
        Assert.Equal(s.cards, slices.SelectMany(x => x));
        for (int i = 0; i < 5; i++)
            Assert.All(slices[i], c => Assert.Equal(colours[i], c.color));
        Assert.Equal("Labi Baby", slices[4].Last().name);
    }

    [Fact]
    public void CheckCardsLogsEachGroup()
    {
        // Engine.Reset gets a new, empty temporary directory before the handler is attached.
        Engine.Reset(Directory.CreateTempSubdirectory().FullName);
        var lines = new List<string>();
        Action<string> log = lines.Add;
        Engine.Logged += log;
        // The handler is removed in finally, so a throwing CheckCards does not leave it attached
        // to the static event for later tests.
        try { CardStore.CheckCards(); }
        finally { Engine.Logged -= log; }
        var expected = new List<string>();
        // Each group adds four lines in order. Red, for example, gives "Error: Red", "Cards count:
        // 14", "First: tiger" and "Last: rabbit", so the expected log has 20 lines.
        foreach (var (group, n, first, last) in new[] { ("Red", 14, "tiger", "rabbit"), ("Blue", 18, "crocodile", "rocket"),
            ("Green", 19, "snake", "SUV"), ("Purple", 20, "shark", "polar bear"), ("Yellow", 26, "crab", "Labi Baby") })
            expected.AddRange(new[] { "Error: " + group, "Cards count: " + n, "First: " + first, "Last: " + last });
        Assert.Equal(expected, lines);
    }
}
