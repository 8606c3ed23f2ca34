// Scenes 3-5: a level. The rider, bike, HUD controls, camera and sounds come from LevelRider; the pause,
// help and finish menus, the finish line and the loading effects from LevelFlow.
using UnityEngine;

public static partial class Scenes
{
    // The bike's paintable parts: ColorMixer in the painter and ColorLoader in the levels tag colours by these names.
    public static readonly string[] BikeParts = { "Frame", "Fork", "Bars", "Grips", "Seat", "Tires", "Rims", "Pegs", "Pedals", "Cranks", "Sprocket", "Chain" };

    public static Material[] BikeMaterials()
    {
        var materials = new Material[BikeParts.Length];
        for (int i = 0; i < materials.Length; i++) materials[i] = new Material { name = BikeParts[i] };
        return materials;
    }

    static void Level(int number)
    {
        var hud = Obj("HUD");
        LevelRider(number, hud);
        LevelFlow(number, hud);
    }
}
