// Stand-in for Unity's audio (AudioSource, AudioClip, AudioListener, Microphone): play state and clocks, no sound output.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        float[] data;
        public int samples { get; private set; } = 44100;
        public int channels { get; private set; } = 1;
        public int frequency { get; private set; } = 44100;
        public float length { get { return (float)samples / frequency; } }

        protected internal AudioClip() { }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
        }

        float[] Data { get { return data ??= new float[samples * channels]; } }
        public bool GetData(float[] target, int offsetSamples) { Array.Copy(Data, offsetSamples * channels, target, 0, Math.Min(target.Length, Data.Length - offsetSamples * channels)); return true; }
        public bool SetData(float[] source, int offsetSamples) { Array.Copy(source, 0, Data, offsetSamples * channels, Math.Min(source.Length, Data.Length - offsetSamples * channels)); return true; }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }

    public class AudioSource : Behaviour
    {
        bool playing, paused;
        float oneShotLeft;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float time { get; set; }
        public bool isPlaying { get { return (playing && !paused) || oneShotLeft > 0; } }

        public void Play() { if (clip == null) return; playing = true; paused = false; time = 0; }
        public void PlayDelayed(float delay) { Play(); time = -delay; }
        public void Stop() { playing = false; paused = false; time = 0; oneShotLeft = 0; }
        public void Pause() { paused = true; }
        public void UnPause() { paused = false; }
        public void PlayOneShot(AudioClip oneShot, float volumeScale = 1f) { if (oneShot != null) oneShotLeft = Mathf.Max(oneShotLeft, oneShot.length); }

        internal override void EngineUpdate()
        {
            float dt = Time.unscaledDeltaTime * Mathf.Abs(pitch);
            if (oneShotLeft > 0) oneShotLeft -= dt;
            if (!playing || paused || clip == null) return;
            time += dt;
            if (time < clip.length) return;
            if (loop) time %= clip.length;
            else { playing = false; time = 0; }
        }
    }

    public static class Microphone
    {
        static readonly Dictionary<string, (AudioClip clip, float start)> recording = new Dictionary<string, (AudioClip, float)>();

        public static string[] devices { get { return new string[0]; } }

        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            Console.WriteLine("[Microphone] Start " + lengthSec + " s");
            AudioClip clip = AudioClip.Create("Microphone", lengthSec * frequency, 1, frequency, false);
            recording[deviceName ?? ""] = (clip, Time.realtimeSinceStartup);
            return clip;
        }

        public static void End(string deviceName)
        {
            Console.WriteLine("[Microphone] End");
            recording.Remove(deviceName ?? "");
        }

        public static bool IsRecording(string deviceName) { return recording.ContainsKey(deviceName ?? ""); }

        public static int GetPosition(string deviceName)
        {
            if (!recording.TryGetValue(deviceName ?? "", out var r)) return 0;
            return (int)((Time.realtimeSinceStartup - r.start) * r.clip.frequency) % Math.Max(1, r.clip.samples);
        }

        public static void GetDeviceCaps(string deviceName, out int minFreq, out int maxFreq) { minFreq = 0; maxFreq = 0; }

        internal static void Reset() { recording.Clear(); }
    }
}
