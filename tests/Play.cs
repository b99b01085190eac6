/*
 * Helpers that every test class imports statically. Start loads a level with a fresh output
 * capture and prefs file, and Do feeds player commands and returns only what they printed. The
 * other helpers read texts, test whether an object is found, count markers, or rig the reels.
 * Player, Console output, prefs and the game's instance are process-wide state, which is why test
 * parallelism is turned off.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using BE;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the example's levels through the player, as the program does, and reads what it prints.
static class Play
{
    public const string Sevens = "333333333000111";
    static StringWriter output;

    public static string Output => output.ToString();

    public static string Start(string level, string prefs = null)
    {
        output = new StringWriter();
        Console.SetOut(output);
        Player.PrefsFile = prefs ?? Prefs();
        // uiState is static and would carry over from the previous test, so it is reset before
        // each load.
        SceneSlotGame.uiState = 0;
        Levels.Register();
        Player.Load(level);
        return output.ToString();
    }

    public static string Prefs(string lines = "")
    {
        string file = Path.GetTempFileName();
        File.WriteAllText(file, lines);
        return file;
    }

    public static string Do(params string[] commands)
    {
        // Only the text printed from this length on is returned, so earlier output can't leak into
        // a check.
        int from = output.GetStringBuilder().Length;
        foreach (string command in commands)
            Player.Do(command);
        return output.ToString().Substring(from);
    }

    public static string Text(string name)
    {
        return GameObject.Find(name).GetComponent<Text>().text;
    }

    public static bool Shown(string name)
    {
        // An object that Find doesn't return counts as not shown.
        return GameObject.Find(name) != null;
    }

    public static int Count(string text, string part)
    {
        return Regex.Matches(text, Regex.Escape(part)).Count;
    }

    // Writes what the reels show, reel by reel, three rows each, one digit a symbol.
    public static void Deck(string cells)
    {
        for (int i = 0; i < cells.Length; i++)
            SlotGame.instance.GetDeck()[i] = cells[i] - '0';
    }

    public static void NoScatters()
    {
        Array.Clear(SlotGame.instance.Symbols.First(s => s.type == SymbolType.Scatter).frequency);
    }
}
