// A level's pause, help and finish menus, the finish line and the loading effects.
using UnityEngine;

public static partial class Scenes
{
    static void LevelFlow(int number, GameObject hud) { }
}
