// Engine stand-in: RectTransform and the UI components the scripts read and tint: Text, Image, RawImage.

namespace UnityEngine
{
    // An object's transform becomes a RectTransform in place (RectTransform.Replace), as the engine does when
    // a UI object is made; rect is centred on the pivot, sizeDelta wide and high.
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        public Rect rect { get { return new Rect(-sizeDelta.x / 2f, -sizeDelta.y / 2f, sizeDelta.x, sizeDelta.y); } }

        // Swaps the object's Transform for a RectTransform keeping its place in the hierarchy and its values.
        internal static RectTransform Replace(GameObject go)
        {
            Transform old = go.transform;
            if (old is RectTransform existing) return existing;
            var rt = new RectTransform
            {
                go = go,
                localPosition = old.localPosition,
                localRotation = old.localRotation,
                localScale = old.localScale,
                parentTransform = old.parentTransform,
                childList = old.childList
            };
            if (old.parentTransform != null)
            {
                var siblings = old.parentTransform.childList;
                siblings[siblings.IndexOf(old)] = rt;
            }
            foreach (var child in rt.childList) child.parentTransform = rt;
            go.components[0] = rt;
            return rt;
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        string content = "";
        public int fontSize = 14;

        public string text { get { return content; } set { content = value ?? ""; } }
    }

    public class Image : MaskableGraphic { }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;
    }
}
