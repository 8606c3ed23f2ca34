// The build list and the extra scenes the host can start by name, each made in code.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// The build list in order, so each entry's position is its build index: level1 is 3, and
    /// inserting an entry shifts every later index. The three levels share one builder and differ
    /// only in the number passed.
    /// </summary>
    static readonly List<KeyValuePair<string, Action>> list = new List<KeyValuePair<string, Action>>
    {
        new KeyValuePair<string, Action>("intro", Intro),
        new KeyValuePair<string, Action>("loadingScreen", LoadingScreen),
        new KeyValuePair<string, Action>("mainMenu", MainMenu),
        new KeyValuePair<string, Action>("level1", () => Level(1)),
        new KeyValuePair<string, Action>("level2", () => Level(2)),
        new KeyValuePair<string, Action>("level3", () => Level(3)),
        new KeyValuePair<string, Action>("painter", Painter),
    };

    // Scenes outside the build list; Application.levelCount counts the build list alone.
    static readonly List<KeyValuePair<string, Action>> extras = new List<KeyValuePair<string, Action>>
    {
        new KeyValuePair<string, Action>("touchInput", TouchInput),
        new KeyValuePair<string, Action>("components", Components),
        new KeyValuePair<string, Action>("touchKit", TouchKit),
        new KeyValuePair<string, Action>("posterMenu", PosterMenu),
        new KeyValuePair<string, Action>("boot", Boot),
        new KeyValuePair<string, Action>("splash", Splash),
    };

    /// <summary>
    /// Both host lists are replaced, not appended to, so calling this again (as Index does) leaves
    /// no duplicate entries.
    /// </summary>
    public static void Register()
    {
        EngineHost.Scenes.Clear();
        EngineHost.Scenes.AddRange(list);
        EngineHost.ExtraScenes.Clear();
        EngineHost.ExtraScenes.AddRange(extras);
    }

    /// <summary>
    /// Registers first, so lookups work before the host has been set up. Extra scenes are numbered
    /// after the seven build scenes: "boot" gives 7 + 4 = 11. An unknown name gives -1.
    /// </summary>
    public static int Index(string name)
    {
        Register();
        return EngineHost.SceneIndex(name);
    }
}
