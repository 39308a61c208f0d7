// Stand-in for Unity's ParticleSystem: play state and the modules the scripts set; nothing is simulated or drawn.
namespace UnityEngine
{
    public enum ParticleSystemStopBehavior { StopEmittingAndClear, StopEmitting }

    public class ParticleSystem : Component
    {
        public struct MinMaxCurve
        {
            public MinMaxCurve(float constant) { }
            public MinMaxCurve(float min, float max) { }
            public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
        }

        public struct MainModule
        {
            public MinMaxCurve startLifetime { get; set; }
            public MinMaxCurve startSpeed { get; set; }
            public MinMaxCurve gravityModifier { get; set; }
        }

        public struct EmissionModule
        {
            public MinMaxCurve rate { get; set; }
        }

        /// <summary>
        /// Each read gives a new empty module, so values set on it are lost; Unity's modules write
        /// through to the system.
        /// </summary>
        public MainModule main { get { return new MainModule(); } }
        public EmissionModule emission { get { return new EmissionModule(); } }
        public bool isPlaying { get; private set; }

        public void Play(bool withChildren = true) { isPlaying = true; }
        public void Stop(bool withChildren = true, ParticleSystemStopBehavior stopBehavior = ParticleSystemStopBehavior.StopEmitting) { isPlaying = false; }
        public void Emit(int count) { }
    }
}
