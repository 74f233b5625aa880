/*
 * Exercises the SimpleJSON library with xUnit: parsing text and reading typed values, editing
 * nodes and checking the text they write back, Serialize's tagged binary form, FormatException on
 * malformed input, and escaping both ways.
 */
using System;
using System.IO;
using System.Linq;
using SimpleJSON;
using Xunit;

public class SimpleJsonTests
{
    [Fact]
    public void ParseReadEditAndRoundTrip()
    {
        var n = JSON.Parse(" {\"name\": \"Labi\", \"list\": [3, -2.5e1, true], \"sub\": {\"x\": null}} ");
        Assert.Equal("Labi", n["name"].Value);
        Assert.Equal(3, n["list"][0].AsInt);
        Assert.Equal(-25f, n["list"][1].AsFloat);
        Assert.Equal(-25.0, n["list"][1].AsDouble);
        Assert.True(n["list"][2].AsBool);
        // Values keep their source text, so -2.5e1 is not rewritten as -25.
        Assert.Equal(new[] { "3", "-2.5e1", "true" }, n["list"].Childs.Select(c => c.Value));
        // A missing key yields a node with an empty Value instead of throwing, even two levels
        // deep.
        Assert.Equal("", n["missing"]["deeper"].Value);
        n["list"].Add(null, new JSONData(7));
        n.Remove("sub");
        n["made"]["k"].AsInt = 1;
        Assert.Equal(4, n["list"].Count);
        // Every leaf is written back as a quoted string, "sub" is gone, 7 is appended and "made"
        // holds "k".
        string text = "{\"name\":\"Labi\", \"list\":[ \"3\", \"-2.5e1\", \"true\", \"7\" ], \"made\":{\"k\":\"1\"}}";
        Assert.Equal(text, n.ToString());
        Assert.Equal(text, JSON.Parse(text).ToString());
    }

    [Fact]
    public void SerializeWritesTaggedValues()
    {
        var ms = new MemoryStream();
        // Each node is written as a tag byte then its payload; containers write a count first, and
        // class members write a key string.
        JSON.Parse("{\"a\": [12, 1.5, false, \"hi\"]}").Serialize(new BinaryWriter(ms));
        var r = new BinaryReader(new MemoryStream(ms.ToArray()));
        Assert.Equal((byte)JSONBinaryTag.Class, r.ReadByte());
        Assert.Equal(1, r.ReadInt32());
        Assert.Equal("a", r.ReadString());
        Assert.Equal((byte)JSONBinaryTag.Array, r.ReadByte());
        Assert.Equal(4, r.ReadInt32());
        Assert.Equal((byte)JSONBinaryTag.IntValue, r.ReadByte());
        Assert.Equal(12, r.ReadInt32());
        Assert.Equal((byte)JSONBinaryTag.FloatValue, r.ReadByte());
        Assert.Equal(1.5f, r.ReadSingle());
        Assert.Equal((byte)JSONBinaryTag.BoolValue, r.ReadByte());
        Assert.False(r.ReadBoolean());
        Assert.Equal((byte)JSONBinaryTag.Value, r.ReadByte());
        Assert.Equal("hi", r.ReadString());
        // Ending exactly at the stream's end shows nothing else is written.
        Assert.Equal(r.BaseStream.Length, r.BaseStream.Position);
    }

    [Theory]
    [InlineData("")]
    [InlineData("[1, 2")]
    [InlineData("{\"a\": 1}}")]
    [InlineData("{\"a\" 1}")]
    [InlineData("[1,]")]
    [InlineData("{a: 1}")]
    [InlineData("tru")]
    [InlineData("01")]
    [InlineData("\"open")]
    [InlineData("\"bad \\x escape\"")]
    [InlineData("\"\\u12\"")]
    public void MalformedTextThrows(string text)
    {
        Assert.Throws<FormatException>(() => JSON.Parse(text));
    }

    [Fact]
    public void EscapeRules()
    {
        Assert.Equal("q\\\" b\\\\ n\\n r\\r t\\t \\b\\f\\u0001 /é", JSONNode.Escape("q\" b\\ n\n r\r t\t \b\f\u0001 /é"));
        var s = JSON.Parse("\"\\\"\\\\\\/\\b\\f\\n\\r\\t\\u00e9\\u4E2D\"");
        Assert.Equal("\"\\/\b\f\n\r\t\u00e9\u4e2d", s.Value);
        Assert.Equal(s.Value, JSON.Parse(s.ToString()).Value);
    }
}
