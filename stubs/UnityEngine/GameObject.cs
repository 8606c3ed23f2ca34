// Engine stand-in: GameObject, Component and Behaviour: the hierarchy, activation, component look-ups and messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool keepOnLoad;
        bool active = true;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            components.Add(new Transform { go = this });
            EngineHost.Register(this);
            EngineHost.roots.Add(this);
            foreach (var t in types) AddComponent(t);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return !destroyed && active && (transform.parentTransform == null || transform.parentTransform.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            if (!value)
            {
                var leaving = EngineHost.BehavioursIn(this, true);
                active = false;
                foreach (var b in leaving) EngineHost.Deactivate(b);
            }
            else
            {
                active = true;
                if (activeInHierarchy)
                    foreach (var b in EngineHost.ComponentsIn(this)) EngineHost.Activate(b);
            }
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform)) return RectTransform.Replace(this);
            var c = (Component)Activator.CreateInstance(type);
            c.go = this;
            components.Add(c);
            EngineHost.Activate(c);
            return c;
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public T[] GetComponents<T>() { return Collect<T>(this, false, false).ToArray(); }
        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            var all = Collect<T>(this, true, includeInactive);
            return all.Count > 0 ? all[0] : default(T);
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return Collect<T>(this, true, includeInactive).ToArray(); }
        public T GetComponentInParent<T>()
        {
            // Parents are searched whether their objects are active or not, unlike Unity, where
            // this overload without includeInactive skips components on inactive objects.
            for (var t = transform; t != null; t = t.parentTransform) { var c = t.gameObject.GetComponent<T>(); if (c != null && (object)c is Object o && o) return c; }
            return default(T);
        }

        static List<T> Collect<T>(GameObject root, bool children, bool includeInactive)
        {
            var found = new List<T>();
            IEnumerable<GameObject> objects = children ? EngineHost.Hierarchy(root, includeInactive) : new[] { root };
            foreach (var go in objects)
                foreach (var c in go.components)
                    if (!c.destroyed && c is T t) found.Add(t);
            return found;
        }

        public void BroadcastMessage(string method, object value) { BroadcastMessage(method, value, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string method, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (var go in EngineHost.Hierarchy(this, false))
                foreach (var c in go.components.ToArray())
                    if (c is MonoBehaviour mb && !mb.destroyed) received |= EngineHost.Message(mb, method, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("BroadcastMessage " + method + " has no receiver!");
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var found = new List<GameObject>();
            // A tag that is not defined gives an empty array in this stub, unlike Unity, which
            // throws a UnityException for an undefined tag.
            foreach (var go in EngineHost.Objects()) if (go.activeInHierarchy && go.tag == tag) found.Add(go);
            return found.ToArray();
        }

        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal virtual void OnCloned() { }

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }

        public void BroadcastMessage(string method, object value) { go.BroadcastMessage(method, value); }

        public Rigidbody rigidbody { get { return go.rigidbody; } }
        public Animation animation { get { return go.animation; } }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour mb && go != null && go.activeInHierarchy && mb.awoken)
                    EngineHost.Message(mb, value ? "OnEnable" : "OnDisable", null);
            }
        }
        public bool isActiveAndEnabled { get { return isEnabled && go.activeInHierarchy; } }
    }
}
