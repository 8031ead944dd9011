// Replacements for small plug-ins: RotaryHeart's SerializableDictionaryBase (a Dictionary), Native Share
// (records what was shared), the Arabic fixer (right-to-left line order) and BetterStreamingAssets (reads
// files under Application.streamingAssetsPath).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace RotaryHeart.Lib.SerializableDictionary
{
    [Serializable]
    public class SerializableDictionaryBase<TKey, TValue> : Dictionary<TKey, TValue> { }
}

public class NativeShare
{
    /// <summary>Every share sheet opened, as "title: text".</summary>
    public static readonly List<string> Shared = new List<string>();
    string text = "", title = "";
    public NativeShare SetText(string text) { this.text = text; return this; }
    public NativeShare SetTitle(string title) { this.title = title; return this; }
    public void Share() => Shared.Add(title + ": " + text);
}

public static class ArabicFixerTool
{
    /// <summary>Puts a logical-order line into the visual right-to-left order.</summary>
    public static string FixLine(string line) => new string(line.Reverse().ToArray());
}

public static class BetterStreamingAssets
{
    static string root;
    public static void Initialize() => root = Application.streamingAssetsPath;
    public static string ReadAllText(string path) => File.ReadAllText(Path.Combine(root ?? throw new InvalidOperationException("BetterStreamingAssets is not initialized"), path));
}
