// A fresh world for each test: the game's shared state as at program start, the stand-in engine
// reset, saved settings in a temporary file, the first scene loaded by the start's own code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityStandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class World : IDisposable
{
    static Dictionary<FieldInfo, object> initial;
    readonly StringWriter output = new StringWriter();
    readonly bool ownPrefs;
    public readonly string Prefs;

    public World(string prefs = null)
    {
        initial ??= typeof(MainMatchmaker).Assembly.GetTypes()
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(f => !f.IsLiteral && !f.IsInitOnly && !f.DeclaringType.ContainsGenericParameters)
            .ToDictionary(f => f, f => f.GetValue(null));
        foreach (var field in initial) field.Key.SetValue(null, field.Value);
        Engine.Reset();
        Engine.Out = output;
        ownPrefs = prefs == null;
        Prefs = prefs ?? Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
        PlayerPrefs.path = Prefs;
        Commands.Begin();
    }

    public void Dispose()
    {
        if (ownPrefs) File.Delete(Prefs);
    }

    public World Run(params string[] lines)
    {
        foreach (var line in lines) Commands.Run(line);
        return this;
    }

    public string Output => output.ToString();
    public int Count(string text) => Output.Split('\n').Count(l => l.Contains(text));
    public bool Shows(string text) => Engine.Drawn.Any(i => i.text == text);
    public GUI.Item Drawn(string text) => Engine.Drawn.Last(i => i.text == text);

    public static Transform Find(string name) => GameObject.Find(name)?.transform;
    public static T Script<T>(string objectName) where T : Component => GameObject.Find(objectName).GetComponent<T>();
    public static Scoreboard Board => Script<Scoreboard>("MainMatchmaker");

    // Types the name, confirms it and waits for START with the region counts.
    public World Named(string name = "Alice") =>
        Run("frames 1", "type " + name, "down Return", "frames 60", "up Return", "frames 10");

    // Picks EU and a ranked game, or a private one under the given name, and waits for the map.
    public World Play(string gamename = null)
    {
        Named().Run("click 640 315", "frames 1");
        if (gamename == null) Run("click 550 425");
        else Run("type " + gamename, "frames 1", "click 720 425");
        return Run("frames 5");
    }

    // A private game with Bob in front of the player, past the warmup, the player alive again; Bob
    // is still dead from the warmup's end unless he is brought back.
    public World Duel(bool bobAlive = true)
    {
        Play("duel").Run("frames 100", "join Bob 0 1 12", "frames 60", "down Mouse0", "frames 1", "up Mouse0", "frames 40");
        Assert.Equal(0, MainMatchmaker.Warmup);
        Assert.Equal(0, Cam.IsDeath);
        return bobAlive ? Run("send MainMatchmaker SendLife 2 0 1 12", "frames 1") : this;
    }

    // Bob comes back to life where he stood, and the player kills him through the master.
    public World KillBob() => Run("send MainMatchmaker SendLife 2 0 1 12", "frames 1", "send MainMatchmaker SendKill 1 2", "frames 1");
}
