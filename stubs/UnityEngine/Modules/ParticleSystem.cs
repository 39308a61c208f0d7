// Stand-in for Unity's ParticleSystem: play state, a particle count and its modules' values; nothing is simulated or drawn.
namespace UnityEngine
{
    public enum ParticleSystemStopBehavior { StopEmittingAndClear, StopEmitting }

    public class ParticleSystem : Component
    {
        public struct MinMaxCurve
        {
            public float constant { get; set; }
            public float constantMin { get; set; }
            public float constantMax { get; set; }
            public MinMaxCurve(float constant) { this.constant = constantMin = constantMax = constant; }
            public MinMaxCurve(float min, float max) { constant = max; constantMin = min; constantMax = max; }
            public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
        }

        public struct MainModule
        {
            readonly ParticleSystem ps;
            internal MainModule(ParticleSystem ps) { this.ps = ps; }
            public float duration { get { return ps.duration; } set { ps.duration = value; } }
            public bool loop { get { return ps.loop; } set { ps.loop = value; } }
            public bool playOnAwake { get { return ps.playOnAwake; } set { ps.playOnAwake = value; } }
            public MinMaxCurve startLifetime { get { return ps.startLifetime; } set { ps.startLifetime = value; } }
            public MinMaxCurve startSpeed { get { return ps.startSpeed; } set { ps.startSpeed = value; } }
            public MinMaxCurve startSize { get { return ps.startSize; } set { ps.startSize = value; } }
            public MinMaxCurve gravityModifier { get { return ps.gravityModifier; } set { ps.gravityModifier = value; } }
            public int maxParticles { get { return ps.maxParticles; } set { ps.maxParticles = value; } }
        }

        public struct EmissionModule
        {
            readonly ParticleSystem ps;
            internal EmissionModule(ParticleSystem ps) { this.ps = ps; }
            public bool enabled { get { return ps.emissionEnabled; } set { ps.emissionEnabled = value; } }
            public MinMaxCurve rateOverTime { get { return ps.rate; } set { ps.rate = value; } }
            public MinMaxCurve rate { get { return ps.rate; } set { ps.rate = value; } }
        }

        bool playing, emitting;
        float time, duration = 5f;
        bool loop = true, playOnAwake = true, emissionEnabled = true;
        MinMaxCurve startLifetime = 5f, startSpeed = 5f, startSize = 1f, gravityModifier = 0f, rate = 10f;
        int maxParticles = 1000;

        public MainModule main { get { return new MainModule(this); } }
        public EmissionModule emission { get { return new EmissionModule(this); } }
        public bool isPlaying { get { return playing; } }
        public bool isEmitting { get { return playing && emitting; } }
        public bool isStopped { get { return !playing; } }
        public int particleCount { get; private set; }

        public void Play(bool withChildren = true) { playing = true; emitting = true; }
        public void Stop(bool withChildren = true, ParticleSystemStopBehavior stopBehavior = ParticleSystemStopBehavior.StopEmitting)
        {
            emitting = false;
            playing = false;
            if (stopBehavior == ParticleSystemStopBehavior.StopEmittingAndClear) particleCount = 0;
        }
        public void Pause(bool withChildren = true) { playing = false; }
        public void Clear(bool withChildren = true) { particleCount = 0; }
        public void Emit(int count) { particleCount = Mathf.Min(maxParticles, particleCount + count); }

        internal override void EngineUpdate()
        {
            if (!playing) return;
            time += Time.deltaTime;
            if (emitting && emissionEnabled) particleCount = Mathf.Min(maxParticles, particleCount + 1);
            if (!loop && time >= duration) { playing = false; emitting = false; time = 0; }
        }
    }
}
