// Scenes 0-2: intro, loading screen, main menu.
using UnityEngine;

public static partial class Scenes
{
    static void Intro() { }
    static void LoadingScreen() { }
    static void MainMenu() { }
}
