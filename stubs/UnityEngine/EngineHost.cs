// Engine stand-in: the player loop the host drives: scenes, messages by name, frames, fixed steps, destruction and level loads.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        // The build list: each scene's name and the code that makes its objects.
        public static readonly List<KeyValuePair<string, Action>> Scenes = new List<KeyValuePair<string, Action>>();
        // Scenes outside the build list, numbered after it; as in the editor, such a scene's loadedLevel is -1.
        public static readonly List<KeyValuePair<string, Action>> ExtraScenes = new List<KeyValuePair<string, Action>>();
        public static bool quit;
        public static readonly List<string> Errors = new List<string>();
        // Runs at the start of each frame, before the scripts: the host feeds input here.
        public static Action BeforeFrame;

        internal static readonly List<GameObject> all = new List<GameObject>();
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<KeyValuePair<float, Object>> timedDestroys = new List<KeyValuePair<float, Object>>();
        internal static AsyncOperation pendingLoad;
        static bool building;
        static readonly List<Component> pendingAwake = new List<Component>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        // Clears everything and builds scene `index` as the player does at launch.
        public static void Start(int index)
        {
            foreach (var go in all.ToArray()) DestroyNow(go);
            all.Clear(); roots.Clear(); destroyQueue.Clear(); timedDestroys.Clear(); Errors.Clear();
            pendingLoad = null; quit = false;
            Time.Reset();
            Input.Reset();
            Build(index);
        }
        public static int SceneIndex(string name)
        {
            int i = Scenes.FindIndex(s => s.Key == name), extra = ExtraScenes.FindIndex(s => s.Key == name);
            return i >= 0 ? i : extra >= 0 ? Scenes.Count + extra : -1;
        }

        static void Build(int index)
        {
            var scene = index < Scenes.Count ? Scenes[index] : ExtraScenes[index - Scenes.Count];
            Application.loadedLevel = index < Scenes.Count ? index : -1;
            Application.loadedLevelName = scene.Key;
            Time.levelLoadTime = Time.time;
            building = true;
            try { scene.Value(); }
            finally { building = false; }
            var awake = pendingAwake.ToArray();
            pendingAwake.Clear();
            foreach (var c in awake) Activate(c);
        }

        internal static void Register(GameObject go) { all.Add(go); }
        public static IEnumerable<GameObject> Objects() { return all.ToArray(); }

        // The object and all below it, depth first, skipping inactive ones unless asked.
        internal static IEnumerable<GameObject> Hierarchy(GameObject root, bool includeInactive)
        {
            if (!includeInactive && !root.activeInHierarchy) yield break;
            yield return root;
            foreach (var child in root.transform.childList.ToArray())
                foreach (var go in Hierarchy(child.gameObject, includeInactive)) yield return go;
        }
        internal static List<Component> ComponentsIn(GameObject root)
        {
            var list = new List<Component>();
            foreach (var go in Hierarchy(root, false)) list.AddRange(go.components);
            return list;
        }
        internal static List<MonoBehaviour> BehavioursIn(GameObject root, bool onlyActive)
        {
            var list = new List<MonoBehaviour>();
            foreach (var go in Hierarchy(root, !onlyActive))
                foreach (var c in go.components) if (c is MonoBehaviour mb) list.Add(mb);
            return list;
        }

        // Awake (once) and OnEnable for a component whose object has become active.
        internal static void Activate(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.destroyed || !mb.gameObject.activeInHierarchy) return;
            if (building) { pendingAwake.Add(c); return; }
            if (!mb.awoken) { mb.awoken = true; Message(mb, "Awake", null); }
            if (mb.enabled && mb.gameObject.activeInHierarchy && !mb.destroyed) Message(mb, "OnEnable", null);
        }
        internal static void Deactivate(MonoBehaviour mb)
        {
            mb.StopAllCoroutines();
            if (mb.awoken && mb.enabled) Message(mb, "OnDisable", null);
        }

        internal static MethodInfo Method(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = type; t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (var candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (candidate.Name == name && candidate.GetParameters().Length <= 1) { m = candidate; break; }
                methods[key] = m;
            }
            return m;
        }

        // Calls a message by name (private ones too); an exception is logged as the engine does and play goes on.
        public static bool Message(MonoBehaviour mb, string name, object arg)
        {
            var m = Method(mb.GetType(), name);
            if (m == null) return false;
            var ps = m.GetParameters();
            try
            {
                object result = m.Invoke(mb, ps.Length == 0 ? null : new[] { arg });
                if (result is System.Collections.IEnumerator routine && mb.gameObject.activeInHierarchy) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Report(e.InnerException); }
            return true;
        }
        internal static void Report(Exception e)
        {
            string line = e.GetType().Name + ": " + e.Message;
            Errors.Add(line + "\n" + e.StackTrace);
            Console.WriteLine(line);
        }

        static List<MonoBehaviour> Live()
        {
            var list = new List<MonoBehaviour>();
            foreach (var go in all.ToArray())
                if (go.activeInHierarchy)
                    foreach (var c in go.components.ToArray())
                        if (c is MonoBehaviour mb && mb.enabled && mb.awoken && !mb.destroyed) list.Add(mb);
            return list;
        }
        static void Send(string name)
        {
            foreach (var mb in Live())
                if (mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Message(mb, name, null);
        }
        static void RunStarts()
        {
            foreach (var mb in Live())
                if (!mb.started && mb.enabled && mb.gameObject.activeInHierarchy) { mb.started = true; Message(mb, "Start", null); }
        }
        static void Resume(Coroutine.Wait phase)
        {
            var ready = new List<Coroutine>();
            foreach (var go in all.ToArray())
                if (go.activeInHierarchy)
                    foreach (var c in go.components.ToArray())
                        if (c is MonoBehaviour mb)
                            foreach (var co in mb.coroutines.ToArray()) if (co.Ready(phase)) ready.Add(co);
            foreach (var co in ready) if (!co.done && co.owner.gameObject.activeInHierarchy) co.Step();
        }

        // One frame of the player loop.
        public static void Frame()
        {
            if (quit) return;
            Time.BeginFrame();
            BeforeFrame?.Invoke();
            Input.BeginFrame();
            RunStarts();
            while (Time.NextFixedStep())
            {
                Send("FixedUpdate");
                // Fixed-phase coroutines resume before Physics.Step here, while Unity resumes
                // yield WaitForFixedUpdate after its internal physics update and the collision and
                // trigger messages.
                Resume(Coroutine.Wait.Fixed);
                Physics.Step(Time.fixedDeltaTime);
            }
            Time.EndFixed();
            Send("Update");
            Resume(Coroutine.Wait.Frame);
            Animation.Step(Time.deltaTime);
            Send("LateUpdate");
            // OnGUI is sent once per frame here. Unity calls OnGUI once per GUI event, which means
            // several times in a frame.
            Send("OnGUI");
            Resume(Coroutine.Wait.EndOfFrame);
            EndOfFrame();
            Input.EndFrame();
        }

        static void EndOfFrame()
        {
            for (int i = timedDestroys.Count - 1; i >= 0; i--)
                if (timedDestroys[i].Key <= Time.time) { destroyQueue.Add(timedDestroys[i].Value); timedDestroys.RemoveAt(i); }
            var queue = destroyQueue.ToArray();
            destroyQueue.Clear();
            foreach (var o in queue) DestroyNow(o);
            if (pendingLoad != null)
            {
                var op = pendingLoad;
                if (!op.allowSceneActivation) { op.progress = Math.Min(0.9f, op.progress + 0.3f); return; }
                if (op.frames++ < 3 && op.progress < 0.9f) { op.progress = Math.Min(0.9f, op.progress + 0.3f); return; }
                pendingLoad = null;
                LoadNow(op.level);
                op.progress = 1f;
                op.isDone = true;
            }
        }

        static void LoadNow(int index)
        {
            foreach (var root in roots.ToArray()) if (!root.keepOnLoad) DestroyNow(root);
            Build(index);
            foreach (var go in all.ToArray())
                if (go.activeInHierarchy)
                    foreach (var c in go.components.ToArray())
                        if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Message(mb, "OnLevelWasLoaded", index);
        }

        /// <summary>
        /// A Transform passed here destroys its whole GameObject. Unity instead refuses to destroy
        /// a Transform component and logs an error telling the caller to destroy the game object.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (var mb in BehavioursIn(go, true)) Deactivate(mb);
                foreach (var child in go.transform.childList.ToArray()) DestroyNow(child.gameObject);
                foreach (var c in go.components.ToArray())
                {
                    if (c is MonoBehaviour mb && mb.awoken) Message(mb, "OnDestroy", null);
                    c.destroyed = true;
                }
                var p = go.transform.parentTransform;
                if (p != null) p.childList.Remove(go.transform);
                roots.Remove(go);
                all.Remove(go);
                go.destroyed = true;
            }
            else if (obj is Transform t) DestroyNow(t.gameObject);
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    if (mb.gameObject.activeInHierarchy) Deactivate(mb);
                    if (mb.awoken) Message(mb, "OnDestroy", null);
                }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }
    }
}
