// Stand-in for Unity (UnityEngine.ParticleSystem): an effect that is played and stopped; no particles are made.
namespace UnityEngine
{
    /// <summary>
    /// Playing here is only a flag and a start time, and Clear does nothing.
    /// </summary>
    public class ParticleSystem : Component
    {
        public float duration = 1f;
        public bool loop;
        bool m_playing;
        float m_started;

        public bool isPlaying { get { return m_playing && (loop || Time.time - m_started < duration); } }
        public void Play() { Play(true); }
        public void Play(bool withChildren) { m_playing = true; m_started = Time.time; if (withChildren) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) if (p != this) p.Play(false); }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { m_playing = false; if (withChildren) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) if (p != this) p.Stop(false); }
        public void Clear() { }
    }
}
