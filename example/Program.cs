// The host's start: registers the build list, starts scene 0 (or the scene named on the command line) and
// plays the touch script read from stdin.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        Application.persistentDataPath = Environment.GetEnvironmentVariable("GAME_DATA")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "bmx-game");
        Directory.CreateDirectory(Application.persistentDataPath);
        int scene = args.Length > 0 ? Scenes.Index(args[0]) : 0;
        if (scene < 0) { Console.Error.WriteLine("no scene " + args[0]); return 1; }
        Host.Run(Console.In, scene);
        return 0;
    }
}
