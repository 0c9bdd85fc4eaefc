// Stand-in for Unity's audio (AudioSource): nothing is heard; a source keeps its clip and knows when it plays.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1f;
        public bool loop;
        public bool playOnAwake = true;
        public float time;
        bool m_playing;

        public bool isPlaying { get { return m_playing; } }
        public void Play() { m_playing = clip != null; time = 0f; }
        public void Stop() { m_playing = false; time = 0f; }
        public void PlayOneShot(AudioClip c) { }

        void Awake() { if (playOnAwake && enabled) Play(); }
        void Update()
        {
            if (!m_playing) return;
            time += Time.deltaTime * pitch;
            if (time < clip.length) return;
            if (loop) time -= clip.length; else Stop();
        }
    }
}
