// Stand-in for Unity's ParticleSystem: play state, a particle count and its modules' values; nothing is simulated or drawn.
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
            readonly ParticleSystem ps;
            internal MainModule(ParticleSystem ps) { this.ps = ps; }
            public MinMaxCurve startLifetime { get { return ps.startLifetime; } set { ps.startLifetime = value; } }
            public MinMaxCurve startSpeed { get { return ps.startSpeed; } set { ps.startSpeed = value; } }
            public MinMaxCurve gravityModifier { get { return ps.gravityModifier; } set { ps.gravityModifier = value; } }
        }

        public struct EmissionModule
        {
            readonly ParticleSystem ps;
            internal EmissionModule(ParticleSystem ps) { this.ps = ps; }
            public MinMaxCurve rate { get { return ps.rate; } set { ps.rate = value; } }
        }

        bool playing;
        MinMaxCurve startLifetime = 5f, startSpeed = 5f, gravityModifier = 0f, rate = 10f;
        int maxParticles = 1000;

        public MainModule main { get { return new MainModule(this); } }
        public EmissionModule emission { get { return new EmissionModule(this); } }
        public bool isPlaying { get { return playing; } }
        public int particleCount { get; private set; }

        public void Play(bool withChildren = true) { playing = true; }
        public void Stop(bool withChildren = true, ParticleSystemStopBehavior stopBehavior = ParticleSystemStopBehavior.StopEmitting)
        {
            playing = false;
            if (stopBehavior == ParticleSystemStopBehavior.StopEmittingAndClear) particleCount = 0;
        }
        public void Emit(int count) { particleCount = Mathf.Min(maxParticles, particleCount + count); }

        internal override void EngineUpdate()
        {
            if (playing) particleCount = Mathf.Min(maxParticles, particleCount + 1);
        }
    }
}
