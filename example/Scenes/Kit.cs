// Small helpers the scene builders share: objects under a parent, GUI textures and texts placed as fractions
// of the screen, touch buttons, blank placeholder art.
using UnityEngine;

public static partial class Scenes
{
    public static GameObject Obj(string name, GameObject parent = null)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        return go;
    }

    public static T Add<T>(string name, GameObject parent = null) where T : Component
    {
        return Obj(name, parent).AddComponent<T>();
    }

    // A GUITexture centred at (x, y) of the screen, w by h of it, with a blank texture.
    public static GUITexture Tex(string name, GameObject parent, float x, float y, float w, float h)
    {
        var tex = Add<GUITexture>(name, parent);
        tex.transform.position = new Vector3(x, y, 0f);
        tex.transform.localScale = new Vector3(w, h, 1f);
        tex.texture = Blank(name);
        return tex;
    }

    public static GUIText Txt(string name, GameObject parent, float x, float y, string text = "")
    {
        var t = Add<GUIText>(name, parent);
        t.transform.position = new Vector3(x, y, 0f);
        t.text = text;
        return t;
    }

    public static TouchButtonLogic Button(string name, GameObject parent, float x, float y, float w = 0.1f, float h = 0.1f)
    {
        return Tex(name, parent, x, y, w, h).gameObject.AddComponent<TouchButtonLogic>();
    }

    public static Texture2D Blank(string name) { return new Texture2D(4, 4) { name = name }; }

    public static AudioClip Clip(string name, float seconds = 1f)
    {
        return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
    }

    public static AudioSource Sound(GameObject go, string clip, float seconds = 1f)
    {
        var source = go.AddComponent<AudioSource>();
        source.clip = Clip(clip, seconds);
        return source;
    }
}
