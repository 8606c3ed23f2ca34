// Engine stand-in: Object, its lifetime (destroyed objects compare equal to null), Instantiate and the attributes scripts carry.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    [Flags] public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSave = 52, NotEditable = 8, HideAndDontSave = 61 }
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    public enum Space { World, Self }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute { public RequireComponent(Type t) { } }
    public class ExecuteInEditMode : Attribute { }

    public class Object
    {
        internal bool destroyed;
        string objectName;
        public HideFlags hideFlags;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object other ? this == other : o == null && destroyed; }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (!obj) return;
            if (t <= 0f) EngineHost.destroyQueue.Add(obj);
            else EngineHost.timedDestroys.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
        }
        public static void DestroyImmediate(Object obj) { EngineHost.DestroyNow(obj); }
        public static void DestroyObject(Object obj) { Destroy(obj); }
        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go) go.transform.root.gameObject.keepOnLoad = true;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (var go in EngineHost.Objects())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (var c in go.components) if (type.IsInstanceOfType(c)) found.Add(c);
            }
            var array = (Object[])Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++) array[i] = found[i];
            return array;
        }
        public static T[] FindObjectsOfType<T>() where T : Object { return (T[])FindObjectsOfType(typeof(T)); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Clone(original, t => { t.position = position; t.rotation = rotation; });
        }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation);
        }

        // Copies the whole hierarchy of a GameObject (or of a component's GameObject): objects, components
        // and their fields, with references inside the original pointing at the copy.
        static Object Clone(Object original, Action<Transform> place)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                // A null original throws NullReferenceException here, where Unity throws
                // ArgumentException; any other object outside a hierarchy gets a shallow
                // MemberwiseClone, so its reference-typed fields stay shared, while Unity copies
                // its serialized data.
                var copy = (Object)original.MemberwiseClone();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var newObjects = new List<GameObject>();
            GameObject root = CopyObject(source, map, newObjects);
            root.name = source.name + "(Clone)";
            root.keepOnLoad = false;
            foreach (var pair in map)
                if (pair.Value is Component c) Remap(c, map);
            root.transform.parentTransform = null;
            EngineHost.roots.Add(root);
            place?.Invoke(root.transform);
            foreach (var go in newObjects) EngineHost.Register(go);
            foreach (var go in newObjects)
                foreach (var c in go.components.ToArray()) EngineHost.Activate(c);
            return original is GameObject ? root : (Object)map[original];
        }

        static GameObject CopyObject(GameObject source, Dictionary<object, object> map, List<GameObject> created)
        {
            var go = (GameObject)source.MemberwiseClone();
            go.components = new List<Component>();
            map[source] = go;
            created.Add(go);
            foreach (var c in source.components)
            {
                // MemberwiseClone carries every field, private and non-serialized ones included,
                // while Unity's copy brings over only serialized fields and leaves the rest at
                // their initial values; Remap below likewise rewrites any field, serialized or
                // not.
                var copy = (Component)c.MemberwiseClone();
                copy.go = go;
                if (copy is MonoBehaviour mb) { mb.awoken = false; mb.started = false; mb.coroutines = new List<Coroutine>(); }
                copy.OnCloned();
                go.components.Add(copy);
                map[c] = copy;
            }
            go.transform.childList = new List<Transform>();
            foreach (var child in source.transform.childList)
            {
                var childCopy = CopyObject(child.gameObject, map, created);
                childCopy.transform.parentTransform = go.transform;
                go.transform.childList.Add(childCopy.transform);
            }
            return go;
        }

        static void Remap(Component c, Dictionary<object, object> map)
        {
            for (Type t = c.GetType(); t != null && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v == null || f.Name == "go" || f.Name == "childList" || f.Name == "parentTransform") continue;
                    if (v is Object && map.TryGetValue(v, out object mapped)) f.SetValue(c, mapped);
                    else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                    {
                        var copy = (Array)a.Clone();
                        for (int i = 0; i < copy.Length; i++)
                        {
                            object e = copy.GetValue(i);
                            if (e != null && map.TryGetValue(e, out object m)) copy.SetValue(m, i);
                        }
                        f.SetValue(c, copy);
                    }
                    else if (v is IList list && v.GetType().IsGenericType && typeof(Object).IsAssignableFrom(v.GetType().GetGenericArguments()[0]))
                    {
                        var copy = (IList)Activator.CreateInstance(v.GetType());
                        foreach (var e in list) copy.Add(e != null && map.TryGetValue(e, out object m) ? m : e);
                        f.SetValue(c, copy);
                    }
                }
        }
    }
}
