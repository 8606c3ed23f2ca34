// Engine stand-in: what shows on screen: GUITexture, GUIText, GUI.Button, textures, materials, renderers, Camera.main, empty Sprite and Mesh.

namespace UnityEngine
{
    public class Texture : Object
    {
        protected int texWidth, texHeight;
        public virtual int width { get { return texWidth; } set { texWidth = value; } }
        public virtual int height { get { return texHeight; } set { texHeight = value; } }
    }

    // Placeholder art is blank: every pixel reads white.
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { texWidth = width; texHeight = height; }
        public Color GetPixel(int x, int y) { return Color.white; }
    }

    public class Material : Object
    {
        public Color color = Color.white;

        public Material() { name = ""; }
    }

    public class Sprite : Object { }
    public class Mesh : Object { }

    public class Renderer : Component
    {
        Material[] slots = new Material[0];

        internal override void OnCloned() { slots = (Material[])slots.Clone(); }

        public Material[] sharedMaterials
        {
            get { return (Material[])slots.Clone(); }
            set { slots = (Material[])value.Clone(); }
        }
    }

    public class Camera : Behaviour
    {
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
