// Stand-in for Unity's audio (AudioSource, AudioClip, Microphone): play state and clocks, no sound output.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; } = 1f;

        protected internal AudioClip() { }
        internal AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        bool playing;
        float time, oneShotLeft;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool isPlaying { get { return playing || oneShotLeft > 0; } }

        public void Play() { if (clip == null) return; playing = true; time = 0; }
        public void Stop() { playing = false; time = 0; oneShotLeft = 0; }
        /// <summary>
        /// volumeScale is ignored here; Unity scales the one-shot's volume by it.
        /// </summary>
        public void PlayOneShot(AudioClip oneShot, float volumeScale = 1f) { if (oneShot != null) oneShotLeft = Mathf.Max(oneShotLeft, oneShot.length); }

        internal override void EngineUpdate()
        {
            float dt = Time.unscaledDeltaTime;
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
        /// <summary>
        /// Nothing is recorded: device, loop and frequency are ignored, and the clip only gets a
        /// length of lengthSec.
        /// </summary>
        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            Console.WriteLine("[Microphone] Start " + lengthSec + " s");
            return new AudioClip("Microphone", lengthSec);
        }

        public static void End(string deviceName)
        {
            Console.WriteLine("[Microphone] End");
        }
    }
}
