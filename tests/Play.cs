// Runs the game as the host does: a scene started by name, a touch script, and what it printed.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    // From the intro through the title page and the level browser into level 1, as a user taps.
    public const string ToLevel1 = "wait 420\ntap Enter\nwait 60\ntap Select\nwait 30\ntap Play\nwait 60\n";

    // A new, empty save folder for a test; pass it to Run to keep saves between runs.
    public static string NewData()
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    // A script that calls the probe at each comment "# name".
    class ProbedScript : StringReader
    {
        readonly Action<string> probe;
        public ProbedScript(string script, Action<string> probe) : base(script) { this.probe = probe; }
        public override string ReadLine()
        {
            string line = base.ReadLine();
            if (line != null && line.StartsWith("#")) probe?.Invoke(line.Substring(1).Trim());
            return line;
        }
    }

    public static string Run(string scene, string script, string data = null, Action<string> probe = null)
    {
        Application.persistentDataPath = data ?? NewData();
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try { Host.Run(new ProbedScript(script, probe), Scenes.Index(scene)); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    // What each `screen` step printed, in order, the scene's name first.
    public static string[] Screens(string output)
    {
        return output.Split("screen: ").Skip(1).Select(s => string.Join("\n", s.Split('\n').TakeWhile((l, i) => i == 0 || l.StartsWith("  ")))).ToArray();
    }

    // The first live component of a type in the running scene.
    public static T Live<T>() where T : Component
    {
        return EngineHost.Objects().Select(o => o.GetComponent<T>()).First(c => c != null);
    }
}
