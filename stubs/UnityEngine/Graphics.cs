// Engine stand-in: what shows on screen: GUITexture, GUIText, GUI.Button, textures, materials, renderers, Camera.main, empty Sprite and Mesh.
using System;

namespace UnityEngine
{
    public class Texture : Object
    {
        protected int texWidth, texHeight;
        public virtual int width { get { return texWidth; } set { texWidth = value; } }
        public virtual int height { get { return texHeight; } set { texHeight = value; } }
    }

    // Pixels are kept only once something is written; a blank texture reads white everywhere.
    public class Texture2D : Texture
    {
        Color[] pixels;

        public Texture2D(int width, int height) { texWidth = width; texHeight = height; }

        // Coordinates outside the texture repeat, as with the engine's default wrap mode.
        int Index(int x, int y)
        {
            x %= texWidth; if (x < 0) x += texWidth;
            y %= texHeight; if (y < 0) y += texHeight;
            return y * texWidth + x;
        }
        public Color GetPixel(int x, int y)
        {
            if (pixels == null || texWidth <= 0 || texHeight <= 0) return Color.white;
            return pixels[Index(x, y)];
        }
        public void SetPixel(int x, int y, Color color)
        {
            if (texWidth <= 0 || texHeight <= 0) return;
            if (pixels == null) { pixels = new Color[texWidth * texHeight]; for (int i = 0; i < pixels.Length; i++) pixels[i] = Color.white; }
            pixels[Index(x, y)] = color;
        }
        public void Apply() { }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;

        public Material() { name = ""; }
        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            mainTexture = source.mainTexture;
        }
    }

    public class Sprite : Object { }
    public class Mesh : Object { }

    // material/materials give this renderer its own copy of each shared material on first use, as the engine does.
    public class Renderer : Component
    {
        public bool enabled = true;
        Material[] slots = new Material[0];
        bool[] owned = new bool[0];

        internal override void OnCloned()
        {
            slots = (Material[])slots.Clone();
            owned = new bool[slots.Length];
        }

        void Own(int i)
        {
            if (owned[i] || slots[i] == null) return;
            slots[i] = new Material(slots[i]) { name = slots[i].name + " (Instance)" };
            owned[i] = true;
        }

        public Material sharedMaterial
        {
            get { return slots.Length > 0 ? slots[0] : null; }
            set
            {
                if (slots.Length == 0) { slots = new Material[1]; owned = new bool[1]; }
                slots[0] = value; owned[0] = false;
            }
        }
        public Material[] sharedMaterials
        {
            get { return (Material[])slots.Clone(); }
            set { slots = (Material[])value.Clone(); owned = new bool[slots.Length]; }
        }
        public Material material
        {
            get { if (slots.Length == 0) return null; Own(0); return slots[0]; }
            set { sharedMaterial = value; owned[0] = true; }
        }
        public Material[] materials
        {
            get { for (int i = 0; i < slots.Length; i++) Own(i); return (Material[])slots.Clone(); }
            set { sharedMaterials = value; for (int i = 0; i < owned.Length; i++) owned[i] = true; }
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public bool orthographic;
        public float orthographicSize = 5f;

        // The first active, enabled camera whose object is tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (var go in EngineHost.Objects())
                {
                    if (!go.activeInHierarchy || go.tag != "MainCamera") continue;
                    foreach (var c in go.GetComponents<Camera>()) if (c.enabled) return c;
                }
                return null;
            }
        }
    }

    // Screen positions are fractions of the screen (transform.position x, y), sizes the transform's scale of
    // the screen plus pixelInset; origin at the bottom left.
    public class GUITexture : Behaviour
    {
        public Texture texture;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Rect pixelInset;

        public Rect GetScreenRect()
        {
            Vector3 p = transform.position, s = transform.localScale;
            float w = Screen.width, h = Screen.height;
            return new Rect(p.x * w - s.x * w / 2f + pixelInset.x, p.y * h - s.y * h / 2f + pixelInset.y,
                            s.x * w + pixelInset.width, s.y * h + pixelInset.height);
        }
        public bool HitTest(Vector3 screenPosition)
        {
            if (!isActiveAndEnabled) return false;
            return GetScreenRect().Contains(new Vector2(screenPosition.x, screenPosition.y));
        }
        public bool HitTest(Vector3 screenPosition, Camera camera) { return HitTest(screenPosition); }
    }

    public class GUIText : Behaviour
    {
        string content = "";
        public Color color = Color.white;
        public int fontSize;

        public string text { get { return content; } set { content = value ?? ""; } }
    }

    // Immediate-mode GUI: rects have their origin at the top left of the screen, touches at the bottom left.
    public static class GUI
    {
        public static bool Button(Rect position, string text) { return Pressed(position); }
        public static bool Button(Rect position, Texture image) { return Pressed(position); }

        static bool Pressed(Rect position)
        {
            foreach (var t in Input.touches)
                if (t.phase == TouchPhase.Began && position.Contains(new Vector2(t.position.x, Screen.height - t.position.y)))
                    return true;
            return false;
        }
    }
}
