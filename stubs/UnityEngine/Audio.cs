// Stand-in for Unity's audio (AudioSource, AudioListener): nothing is heard; a source keeps its clip and knows when it plays.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool mute;
        public bool playOnAwake = true;
        public float time;
        bool m_playing;

        public bool isPlaying { get { return m_playing; } }
        public void Play() { m_playing = clip != null; time = 0f; }
        public void Play(ulong delay) { Play(); }
        public void PlayDelayed(float delay) { Play(); }
        public void Stop() { m_playing = false; time = 0f; }
        public void Pause() { m_playing = false; }
        public void UnPause() { m_playing = clip != null; }
        public void PlayOneShot(AudioClip c) { }
        public void PlayOneShot(AudioClip c, float volumeScale) { }
        public static void PlayClipAtPoint(AudioClip c, Vector3 position) { }
        public static void PlayClipAtPoint(AudioClip c, Vector3 position, float volume) { }

        void Awake() { if (playOnAwake && enabled) Play(); }
        void Update()
        {
            if (!m_playing) return;
            time += Time.deltaTime * pitch;
            if (time < clip.length) return;
            if (loop) time -= clip.length; else Stop();
        }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
        public static bool pause;
    }
}
