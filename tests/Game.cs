using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The tests share the game's static state, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the game as the start does, through the example's scenes and commands: each test begins a
// new run with a save file of its own.
static class Game
{
    static StringWriter output;

    public static void Begin()
    {
        PlayerPrefs.file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
        _PlayerStats.highScore = new int[15];
        _PlayerStats.hasPlayed = new int[15];
        UnityEngine.Random.seed = 1;
        Play.output = output = new StringWriter();
        Play.Start();
    }

    // Runs the commands, one a line, and returns what they printed.
    public static string Run(string commands)
    {
        int from = output.ToString().Length;
        foreach (string line in commands.Split('\n')) Play.Command(line);
        return output.ToString().Substring(from);
    }

    // From the title through the stage select into a stage that has just loaded.
    public static void EnterStage(int number)
    {
        if (number > 1) _PlayerStats.hasPlayed[number - 2] = 1;
        string name = "Stage" + number.ToString("00");
        Assert.Contains("scene " + name, Run("wait 3\nclick PlayArrow\nwait 4.5\nclick " + name + "\nwait 2.2"));
    }

    public static GameObject Obj(string name) { return Host.objects.LastOrDefault(o => o.activeInHierarchy && o.name.StartsWith(name)); }
    public static int Count(string name) { return Host.objects.Count(o => o.activeInHierarchy && o.name.StartsWith(name)); }
    public static string[] Sounds(string name) { return Obj(name).audio.played.Select(c => c.name).ToArray(); }
    public static string[] Texts() { return GUI.drawn.Select(d => d.text).ToArray(); }
    public static Color ColorOf(string text) { return GUI.drawn.Last(d => d.text == text).color; }

    public static void AssertColor(float r, float g, float b, Color color)
    {
        Assert.Equal(new[] { r, g, b }, new[] { color.r, color.g, color.b });
    }
}
