// Scene 6: the bike painter.
using UnityEngine;

public static partial class Scenes
{
    static void Painter() { }
}
