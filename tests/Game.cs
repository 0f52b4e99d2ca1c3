using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A player started on a fresh copy of the game's data, driven by the player's own commands.
/// </summary>
public sealed class Game : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
    public Player Player;

    public Game(params string[] commands)
    {
        CopyDirectory(Path.Combine(AppContext.BaseDirectory, "Resources"), Path.Combine(dir, "Resources"));
        UnityEngine.Random.InitState(1);
        Player = new Player(dir, output);
        Run(commands);
    }

    static void CopyDirectory(string from, string to)
    {
        Directory.CreateDirectory(to);
        foreach (var f in Directory.GetFiles(from)) File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
        foreach (var d in Directory.GetDirectories(from)) CopyDirectory(d, Path.Combine(to, Path.GetFileName(d)));
    }

    /// <summary>Runs the commands and returns what the player printed for them.</summary>
    public string Run(params string[] commands)
    {
        var start = output.ToString().Length;
        foreach (var c in commands) Player.Execute(c);
        Assert.Empty(Engine.Exceptions);
        return output.ToString().Substring(start);
    }

    /// <summary>Starts the player again on the same data, keeping its PlayerPrefs in a file there as the console player does.</summary>
    public void Restart() { Player = new Player(dir, output, Path.Combine(dir, "PlayerPrefs.txt")); }

    public static GameObject Find(string name) { return Player.Find(name); }
    /// <summary>The names of the active children of <paramref name="parent"/>, in order.</summary>
    public static List<string> Names(string parent) { return Find(parent).transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name).ToList(); }
    /// <summary>The saved planets of tests/Data/ThreePlanets.xml: hot ZORSTO, warm WATERIA, cold FROSTY.</summary>
    public static string ThreePlanets() { return File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data/ThreePlanets.xml")); }
    public static T Find<T>(string name) { return Player.Find(name).GetComponent<T>(); }

    public string DataFile(string database) { return File.ReadAllText(Path.Combine(dir, "Resources/XMLData", database + "Database", database + "Database.xml")); }

    /// <summary>Replaces a data file, e.g. before the scene that loads it.</summary>
    public void WriteData(string database, string xml) { File.WriteAllText(Path.Combine(dir, "Resources/XMLData", database + "Database", database + "Database.xml"), xml); }

    public void Dispose() { Directory.Delete(dir, true); }
}
