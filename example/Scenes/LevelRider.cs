// A level's rider and bike, the HUD controls, the camera and the bike's sounds.
using UnityEngine;

public static partial class Scenes
{
    static void LevelRider(int number, GameObject hud) { }
}
