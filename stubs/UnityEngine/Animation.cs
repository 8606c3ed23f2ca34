// Engine stand-in: legacy Animation with named states advanced each frame by EngineHost, AnimationClip with a length, Animator triggers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum AnimationBlendMode { Blend = 0, Additive = 1 }

    // Placeholder clips carry only a name and a length in seconds.
    public class AnimationClip : Object
    {
        /// <summary>
        /// Here this is a plain writable field, unlike Unity, where AnimationClip.length is
        /// read-only and comes from the clip's curves.
        /// </summary>
        public float length;
    }

    // time is not wrapped (it "goes from 0 to infinity" as the engine documents): Loop, PingPong and
    // ClampForever only decide which pose is shown. Once stops at its end and rewinds.
    public class AnimationState
    {
        internal Animation owner;
        bool playing;
        float weightFrom, weightTo, fadeLength, fadeElapsed = -1f;
        bool stopWhenFaded;

        public string name;
        public AnimationClip clip;
        public float time;
        public float speed = 1f;
        public float weight;
        public int layer;
        public WrapMode wrapMode;
        public AnimationBlendMode blendMode;

        public float length { get { return clip != null ? clip.length : 0f; } }
        public float normalizedTime
        {
            get { return length > 0f ? time / length : 0f; }
            set { time = value * length; }
        }
        public bool enabled
        {
            get { return playing; }
            set { playing = value; if (!value) fadeElapsed = -1f; }
        }

        internal AnimationState Copy(Animation newOwner)
        {
            var s = (AnimationState)MemberwiseClone();
            s.owner = newOwner;
            return s;
        }

        internal void Stop() { playing = false; time = 0f; weight = 0f; fadeElapsed = -1f; stopWhenFaded = false; }

        internal void FadeTo(float target, float length, bool stopAtZero)
        {
            stopWhenFaded = stopAtZero;
            if (length <= 0f) { weight = target; fadeElapsed = -1f; if (stopAtZero && target <= 0f) Stop(); return; }
            weightFrom = weight; weightTo = target; fadeLength = length; fadeElapsed = 0f;
        }

        internal WrapMode EffectiveWrap
        {
            get
            {
                WrapMode m = wrapMode != WrapMode.Default ? wrapMode : owner != null ? owner.wrapMode : WrapMode.Default;
                return m == WrapMode.Default ? WrapMode.Once : m;
            }
        }

        /// <summary>
        /// Only time and weight move, and no pose is sampled onto any transform. In Unity, the
        /// playing states' curves are applied to the object each frame.
        /// </summary>
        internal void Advance(float dt)
        {
            if (!playing) return;
            if (fadeElapsed >= 0f)
            {
                fadeElapsed += dt;
                float f = Math.Min(1f, fadeElapsed / fadeLength);
                weight = weightFrom + (weightTo - weightFrom) * f;
                if (f >= 1f)
                {
                    fadeElapsed = -1f;
                    if (stopWhenFaded && weightTo <= 0f) { Stop(); return; }
                }
            }
            time += speed * dt;
            if (EffectiveWrap == WrapMode.Once && ((speed > 0f && time >= length) || (speed < 0f && time <= 0f)))
                Stop();
        }
    }

    public class Animation : Behaviour
    {
        List<AnimationState> states = new List<AnimationState>();
        bool autoPlayed;
        public AnimationClip clip;
        public bool playAutomatically = true;
        public WrapMode wrapMode;

        internal override void OnCloned()
        {
            var copies = new List<AnimationState>();
            foreach (var s in states) copies.Add(s.Copy(this));
            states = copies;
            autoPlayed = false;
        }

        public AnimationState this[string name]
        {
            get
            {
                foreach (var s in states) if (s.name == name) return s;
                return null;
            }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            var s = this[newName];
            if (s == null) { s = new AnimationState { owner = this, name = newName }; states.Add(s); }
            s.clip = clip;
        }

        AnimationState Find(string name, string action)
        {
            var s = this[name];
            if (s == null) Debug.LogWarning("The animation state " + name + " could not be " + action + " because it couldn't be found!");
            return s;
        }
        AnimationState DefaultState()
        {
            if (clip == null) return null;
            foreach (var s in states) if (s.clip == clip) return s;
            return this[clip.name];
        }

        void StopOthers(AnimationState keep, PlayMode mode, float fade)
        {
            foreach (var s in states)
                if (s != keep && s.enabled && (mode == PlayMode.StopAll || s.layer == keep.layer))
                    s.FadeTo(0f, fade, true);
        }

        public bool Play() { return Play(PlayMode.StopSameLayer); }
        public bool Play(PlayMode mode)
        {
            var s = DefaultState();
            return s != null && Play(s.name, mode);
        }
        public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
        // Starts the state at full weight (without rewinding it) and stops the others in its layer, or all.
        public bool Play(string animation, PlayMode mode)
        {
            var s = Find(animation, "played");
            if (s == null) return false;
            StopOthers(s, mode, 0f);
            s.enabled = true;
            s.FadeTo(1f, 0f, false);
            return true;
        }

        public void CrossFade(string animation) { CrossFade(animation, 0.3f, PlayMode.StopSameLayer); }
        public void CrossFade(string animation, float fadeLength) { CrossFade(animation, fadeLength, PlayMode.StopSameLayer); }
        // Fades the state in over fadeLength while the others in its layer (or all) fade out and stop.
        public void CrossFade(string animation, float fadeLength, PlayMode mode)
        {
            var s = Find(animation, "crossfaded");
            if (s == null) return;
            StopOthers(s, mode, fadeLength);
            s.enabled = true;
            s.FadeTo(1f, fadeLength, false);
        }

        public void Blend(string animation) { Blend(animation, 1f, 0.3f); }
        // Fades the state towards targetWeight; the other states are left alone.
        public void Blend(string animation, float targetWeight, float fadeLength)
        {
            var s = Find(animation, "blended");
            if (s == null) return;
            s.enabled = true;
            s.FadeTo(targetWeight, fadeLength, false);
        }

        public void Stop(string name) { var s = this[name]; if (s != null) s.Stop(); }

        public bool IsPlaying(string name) { var s = this[name]; return s != null && s.enabled; }
        public bool isPlaying { get { foreach (var s in states) if (s.enabled) return true; return false; } }

        // Called by EngineHost after Update: every playing state of every live, enabled Animation moves on.
        internal static void Step(float dt)
        {
            foreach (var go in EngineHost.Objects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (var c in go.components.ToArray())
                {
                    if (!(c is Animation a) || a.destroyed || !a.enabled) continue;
                    if (!a.autoPlayed)
                    {
                        a.autoPlayed = true;
                        if (a.playAutomatically && a.clip != null && !a.isPlaying) a.Play();
                    }
                    foreach (var s in a.states.ToArray()) s.Advance(dt);
                }
            }
        }
    }

    public class Animator : Behaviour
    {
        // Every trigger set so far, oldest first; the host reads them.
        public List<string> triggers = new List<string>();

        internal override void OnCloned() { triggers = new List<string>(); }

        /// <summary>
        /// Only records the name: no state machine reads or consumes it here. In Unity, an Animator
        /// transition that uses a trigger resets it.
        /// </summary>
        public void SetTrigger(string name) { triggers.Add(name); }
    }
}
