// Engine stand-in: AudioClip (samples really stored) and AudioSource (plays for the clip's length at its pitch in scaled time).
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        float[] data;
        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }
        public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }

        // A blank placeholder of `seconds` is AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false).
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
        }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
        {
            return Create(name, lengthSamples, channels, frequency, stream);
        }

        // Interleaved samples; reading or writing past the end wraps to the start. A blank clip reads silence.
        public bool GetData(float[] buffer, int offsetSamples)
        {
            int total = samples * channels;
            if (total <= 0 || buffer == null) return false;
            for (int i = 0; i < buffer.Length; i++)
                buffer[i] = data == null ? 0f : data[(offsetSamples * channels + i) % total];
            return true;
        }
        public bool SetData(float[] buffer, int offsetSamples)
        {
            int total = samples * channels;
            if (total <= 0 || buffer == null) return false;
            if (data == null) data = new float[total];
            for (int i = 0; i < buffer.Length; i++) data[(offsetSamples * channels + i) % total] = buffer[i];
            return true;
        }
    }

    // Playback is worked out lazily from Time.time: the position advances by |pitch| per second of scaled time.
    // isPlaying also counts a one-shot that has not finished yet, as the engine does.
    public class AudioSource : Behaviour
    {
        AudioClip current;
        bool playing;
        float position, clock, oneShotEnd = -1f;
        float pitchValue = 1f;
        public float volume = 1f;
        public bool loop;
        public bool mute;

        // The host's record of the last PlayOneShot: clip, volume scale, how many so far, whether one still sounds.
        public AudioClip lastOneShot;
        public float lastOneShotVolume;
        public int oneShotCount;
        public bool oneShotPlaying { get { return oneShotEnd > Time.time; } }

        void Advance()
        {
            float now = Time.time, dt = Math.Max(0f, now - clock);
            clock = now;
            if (!playing) return;
            if (current == null) { playing = false; return; }
            position += dt * Math.Abs(pitchValue);
            if (!loop && position >= current.length) { playing = false; position = 0f; }
        }

        public AudioClip clip
        {
            get { return current; }
            set
            {
                if (ReferenceEquals(value, current)) return;
                Advance();
                playing = false; position = 0f;
                current = value;
            }
        }
        public float pitch
        {
            get { return pitchValue; }
            set { Advance(); pitchValue = value; }
        }
        public bool isPlaying
        {
            get
            {
                if (!isActiveAndEnabled) return false;
                Advance();
                return playing || oneShotEnd > Time.time;
            }
        }

        public void Play()
        {
            if (!isActiveAndEnabled) { Debug.LogWarning("Can not play a disabled audio source"); return; }
            Advance();
            position = 0f;
            playing = current != null;
        }
        public void Stop()
        {
            Advance();
            playing = false; position = 0f; oneShotEnd = -1f;
        }
        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (!isActiveAndEnabled) { Debug.LogWarning("Can not play a disabled audio source"); return; }
            if (clip == null) return;
            lastOneShot = clip;
            lastOneShotVolume = volumeScale;
            oneShotCount++;
            float p = Math.Abs(pitchValue);
            float end = p > 0f ? Time.time + clip.length / p : float.PositiveInfinity;
            oneShotEnd = Math.Max(oneShotEnd, end);
        }
    }
}
