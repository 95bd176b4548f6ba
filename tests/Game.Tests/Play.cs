using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game as the host does: a fresh process state, the start, clicks, drags and frames.
/// </summary>
static class Play
{
    static readonly Assembly Game = typeof(UIMgr).Assembly;
    static readonly string Prefs = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId + ".txt");

    /// <summary>A new run: empty PlayerPrefs file (unless kept), no objects, the game's statics as at load.</summary>
    public static void Fresh(bool keepPrefs = false)
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS", Prefs);
        if (!keepPrefs)
            File.Delete(Prefs);
        Host.Reset();
        foreach (var (field, value) in Statics)
            field.SetValue(null, value is IList ? Activator.CreateInstance(value.GetType(), value) : value);
    }

    /// <summary>The game's static fields as they are at load, lists copied.</summary>
    static readonly List<(FieldInfo, object)> Statics = Game.GetTypes()
        .Where(t => !t.ContainsGenericParameters)
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly)
        .Select(f => (f, f.GetValue(null) is IList list ? Activator.CreateInstance(list.GetType(), list) : f.GetValue(null)))
        .ToList();

    /// <summary>Starts the game; with a seed the draws repeat from run to run.</summary>
    public static void Start(int seed = 1)
    {
        UnityEngine.Random.InitState(seed);
        Host.Boot(Game);
    }

    /// <summary>Saves `columns` as the mode's board, starts the game and opens that board from the lobby.</summary>
    public static void Board(GameMode mode, int seed, params int[][] columns)
    {
        GameSave.Instance().SetSave(columns.Select(c => c.ToList()).ToList(), mode);
        Start(seed);
        Click(mode == GameMode.FiveLine ? "Canvas/UI_Start/FiveLine" : "Canvas/UI_Start/FourLine");
        Host.Wait(0.5f);
    }

    /// <summary>The new-card row that a seed deals on an empty board of the mode.</summary>
    public static int[] RowOf(GameMode mode, int seed)
    {
        Fresh();
        Board(mode, seed);
        int[] row = Row();
        Fresh();
        return row;
    }

    public static GameObject Find(string path)
    {
        GameObject go = Host.Find(path);
        Assert.True(go != null, "no object " + path);
        return go;
    }

    public static void Click(string path)
    {
        Host.Click(Find(path));
        Host.Frame();
    }

    /// <summary>Drags the playable card (the rightmost new card) onto a target and lets the merges run.</summary>
    public static void DropOn(string target)
    {
        Host.Drag(Playable().gameObject, Find(target));
        Host.Wait(3);
    }

    public static CardUI Playable()
    {
        Transform row = Find("Canvas/UI_Game/NewCards").transform;
        return row.GetChild(row.childCount - 1).GetComponent<CardUI>();
    }

    /// <summary>The new-card row's values, left to right.</summary>
    public static int[] Row()
    {
        Transform row = Find("Canvas/UI_Game/NewCards").transform;
        return Enumerable.Range(1, row.childCount - 1).Select(i => row.GetChild(i).GetComponent<CardUI>().card.Num).ToArray();
    }

    /// <summary>A column's card values, bottom first, as its texts show them.</summary>
    public static int[] Column(int line)
    {
        Transform cards = Find("Canvas/UI_Game/SetCards/Line" + line + "/Cards").transform;
        return Enumerable.Range(1, cards.childCount - 1)
            .Select(i => int.Parse(cards.GetChild(i).Find("Text").GetComponent<TextMeshProUGUI>().text)).ToArray();
    }

    public static string Text(string path)
    {
        return Find(path).GetComponent<TextMeshProUGUI>().text;
    }

    public static bool Open(string path)
    {
        GameObject go = Host.Find(path);
        return go != null && go.activeInHierarchy;
    }
}
