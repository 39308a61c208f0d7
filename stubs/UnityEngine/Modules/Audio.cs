// Stand-in for Unity's audio (AudioSource, AudioClip, Microphone): play state and clocks, no sound output.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public int samples { get; private set; } = 44100;
        public int frequency { get; private set; } = 44100;
        public float length { get { return (float)samples / frequency; } }

        protected internal AudioClip() { }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        bool playing;
        float oneShotLeft;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float pitch { get; set; } = 1f;
        public float time { get; set; }
        public bool isPlaying { get { return playing || oneShotLeft > 0; } }

        public void Play() { if (clip == null) return; playing = true; time = 0; }
        public void Stop() { playing = false; time = 0; oneShotLeft = 0; }
        public void PlayOneShot(AudioClip oneShot, float volumeScale = 1f) { if (oneShot != null) oneShotLeft = Mathf.Max(oneShotLeft, oneShot.length); }

        internal override void EngineUpdate()
        {
            float dt = Time.unscaledDeltaTime * Mathf.Abs(pitch);
            if (oneShotLeft > 0) oneShotLeft -= dt;
            if (!playing || clip == null) return;
            time += dt;
            if (time < clip.length) return;
            if (loop) time %= clip.length;
            else { playing = false; time = 0; }
        }
    }

    public static class Microphone
    {
        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            Console.WriteLine("[Microphone] Start " + lengthSec + " s");
            return AudioClip.Create("Microphone", lengthSec * frequency, 1, frequency, false);
        }

        public static void End(string deviceName)
        {
            Console.WriteLine("[Microphone] End");
        }
    }
}
