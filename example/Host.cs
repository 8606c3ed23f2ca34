// The host's frame loop and touch script: each line of the script is a step (see README), run against the
// engine stand-in; `screen` prints what the scene shows and sounds.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Host
{
    /// <summary>
    /// One simulated finger; last holds its position as of the previous frame feed, so the Touch
    /// handed to the scene can carry the movement since then as deltaPosition.
    /// </summary>
    class Finger { public int id; public Vector2 pos, last; public TouchPhase phase; }
    /// <summary>
    /// Shared between the script steps, which add, move and end fingers, and FeedTouches, which
    /// turns them into Input's touches before each frame and drops ended ones.
    /// </summary>
    static readonly List<Finger> fingers = new List<Finger>();
    /// <summary>
    /// Never reset, even by Run, so each finger gets a fresh id and a scene cannot mix up a lifted
    /// finger with a new one.
    /// </summary>
    static int nextFinger;

    public static void Run(TextReader script, int scene)
    {
        Scenes.Register();
        fingers.Clear();
        // The hook is installed before the scene starts, so the touch list feeds Input on the
        // first frame and every frame after it.
        EngineHost.BeforeFrame = FeedTouches;
        EngineHost.Start(scene);
        string line;
        // Reading stops at the script's end or as soon as the game quits, even with lines left.
        while (!EngineHost.quit && (line = script.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            // Runs of spaces split as one. A bad step only prints its message and the script goes
            // on; exceptions of any other type propagate out of Run.
            try { Step(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)); }
            catch (Exception e) when (e is ArgumentException || e is FormatException || e is InvalidOperationException)
            {
                Console.WriteLine("script: " + line + ": " + e.Message);
            }
        }
    }

    /// <summary>
    /// Invariant culture, so "0.5" parses the same whatever the machine's locale is.
    /// </summary>
    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static void Frames(int n) { for (int i = 0; i < n && !EngineHost.quit; i++) EngineHost.Frame(); }

    static void Step(string[] w)
    {
        switch (w[0])
        {
            // "wait" with no count runs one frame.
            case "wait": Frames(w.Length > 1 ? int.Parse(w[1]) : 1); break;
            // The tap's press frame reports Began and the next reports Ended, but the release ends
            // every held finger, not only the tapped one.
            case "tap": Press(Target(w[1])); Frames(1); ReleaseAll(); Frames(1); break;
            case "press": Press(Target(w[1])); Frames(1); break;
            case "hold": Press(Target(w[1])); Frames(w.Length > 2 ? int.Parse(w[2]) : 1); break;
            case "drag": Drag(F(w[1]), F(w[2]), w.Length > 3 ? int.Parse(w[3]) : 10); break;
            case "release": ReleaseAll(); Frames(1); break;
            case "touch": Points(w.Skip(1).ToArray()); Frames(1); break;
            case "key": Input.Held.Add(w[1]); break;
            case "unkey": Input.Held.Remove(w[1]); break;
            case "axis": Input.Axes[w[1]] = F(w[2]); break;
            case "accel": Input.acceleration = new Vector3(F(w[1]), F(w[2]), F(w[3])); break;
            case "ground": Wheels(w[1], true); break;
            case "lift": Wheels(w[1], false); break;
            // Enter unless the fourth word is exactly "exit".
            case "trigger": Physics.FireTrigger(Find(w[1]), Find(w[2]), w.Length < 4 || w[3] != "exit"); break;
            case "collide": Physics.FireCollision(Find(w[1]), Find(w[2]), w.Length > 3 ? w[3] : "Enter"); break;
            case "screen": Screen(); break;
            default: throw new ArgumentException("unknown step");
        }
    }

    public static GameObject Find(string name)
    {
        // An active object of that name wins; an inactive one is the fallback, so steps can still
        // reach hidden menus.
        var go = EngineHost.Objects().FirstOrDefault(o => o.activeInHierarchy && o.name == name)
            ?? EngineHost.Objects().FirstOrDefault(o => o.name == name);
        if (go == null) throw new ArgumentException("no object " + name);
        return go;
    }

    // The centre of what an object shows on screen, in pixels from the bottom left.
    public static Vector2 Target(string name)
    {
        var go = Find(name);
        var tex = go.GetComponent<GUITexture>();
        if (tex) return tex.GetScreenRect().center;
        var canvas = go.GetComponent<TouchButtonLogicCanvas>();
        if (canvas) return canvas.screenHitRect.center;
        var p = go.transform.position;
        // Anything else is read as a fraction of the screen: at (0.5, 0.2) on an 800 by 600 screen
        // it aims at (400, 120).
        return new Vector2(p.x * UnityEngine.Screen.width, p.y * UnityEngine.Screen.height);
    }

    /// <summary>
    /// last equals pos, so the first reported delta is zero.
    /// </summary>
    static void Press(Vector2 at) { fingers.Add(new Finger { id = nextFinger++, pos = at, last = at, phase = TouchPhase.Began }); }
    static void ReleaseAll() { foreach (var f in fingers) f.phase = TouchPhase.Ended; }

    // Moves every held finger by (dx, dy) pixels over n frames.
    static void Drag(float dx, float dy, int n)
    {
        for (int i = 0; i < n; i++)
        {
            // Each frame moves by an nth of the total: dx 100 over 10 frames is 10 pixels a frame.
            // With n 0 the loop does not run, so nothing moves and nothing divides.
            foreach (var f in fingers) { f.pos += new Vector2(dx / n, dy / n); f.phase = TouchPhase.Moved; }
            Frames(1);
        }
    }

    // Raw points "x,y": the first finger, the second...; "-" lifts that finger. Fingers left out end.
    static void Points(string[] points)
    {
        for (int i = 0; i < points.Length; i++)
        {
            // A "-" beyond the held fingers does nothing.
            if (points[i] == "-") { if (i < fingers.Count) fingers[i].phase = TouchPhase.Ended; continue; }
            var xy = points[i].Split(',');
            var at = new Vector2(F(xy[0]), F(xy[1]));
            // A finger already ended by this step is not reused; Press appends a new one at the
            // end of the list instead.
            if (i < fingers.Count && fingers[i].phase != TouchPhase.Ended)
            {
                // A point equal to the finger's current position reports Stationary.
                fingers[i].phase = at == fingers[i].pos ? TouchPhase.Stationary : TouchPhase.Moved;
                fingers[i].pos = at;
            }
            else Press(at);
        }
        for (int i = points.Length; i < fingers.Count; i++) fingers[i].phase = TouchPhase.Ended;
    }

    static void FeedTouches()
    {
        Input.Fingers.Clear();
        foreach (var f in fingers)
            Input.Fingers.Add(new Touch { fingerId = f.id, position = f.pos, deltaPosition = f.pos - f.last, phase = f.phase, tapCount = 1, deltaTime = Time.FrameLength });
        // Began and Moved last one frame and then read Stationary until a step moves the finger
        // again.
        foreach (var f in fingers) { f.last = f.pos; if (f.phase == TouchPhase.Began || f.phase == TouchPhase.Moved) f.phase = TouchPhase.Stationary; }
        // Ended and Canceled fingers are reported once and then dropped.
        fingers.RemoveAll(f => f.phase == TouchPhase.Ended || f.phase == TouchPhase.Canceled);
    }

    static void Wheels(string name, bool grounded)
    {
        // Passing true includes wheels under inactive objects.
        foreach (var wheel in Find(name).GetComponentsInChildren<WheelCollider>(true)) wheel.grounded = grounded;
    }

    static void Screen()
    {
        Console.WriteLine("screen: " + Application.loadedLevelName);
        foreach (var go in EngineHost.Objects())
        {
            // Objects that are inactive in the hierarchy show nothing, even when their components
            // are enabled.
            if (!go.activeInHierarchy) continue;
            foreach (var c in go.GetComponents<Component>())
            {
                string shown = Shows(c);
                if (shown != null) Console.WriteLine("  " + go.name + ": " + shown);
            }
        }
    }

    // A text on one line: its line breaks show as \n.
    static string Text(string text, Color color) { return "text \"" + text.Replace("\n", "\\n") + "\" " + color; }

    static string Shows(Component c)
    {
        switch (c)
        {
            case GUITexture t when t.enabled: return "texture " + (t.texture ? t.texture.name : "none") + " " + t.color;
            case GUIText t when t.enabled: return Text(t.text, t.color);
            case UnityEngine.UI.Text t when t.enabled: return Text(t.text, t.color);
            case UnityEngine.UI.RawImage i when i.enabled: return "image " + (i.texture ? i.texture.name : "none") + " " + i.color;
            case UnityEngine.UI.Image i when i.enabled: return "image " + i.color;
            // A sound counts only while it plays unmuted; a playing one-shot names its clip ahead
            // of the source's own clip.
            case AudioSource a when a.enabled && a.isPlaying && !a.mute:
                return "sound " + (a.oneShotPlaying ? a.lastOneShot.name : a.clip ? a.clip.name : "none") + " volume " + a.volume.ToString("0.00", CultureInfo.InvariantCulture) + " pitch " + a.pitch.ToString("0.00", CultureInfo.InvariantCulture);
            default: return null;
        }
    }
}
