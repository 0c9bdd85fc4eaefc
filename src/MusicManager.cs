using UnityEngine;

/// <summary>
/// The game's sounds: the menu music, which plays from the start until a game starts, and the sound effects; the music
/// setting (IsMusicOn) says whether the game's own tunes (the victory's) play.
/// </summary>
public class MusicManager : MonoBehaviour
{
    public static MusicManager instance;

    const string SOUND_FOLDER = "Sounds/";
    public AudioSource m_uiAudio;
    public AudioSource m_effectAudio;
    public bool IsMusicOn = true;

    void Awake()
    {
        instance = this;
        m_uiAudio = gameObject.AddComponent<AudioSource>();
        m_uiAudio.clip = Resources.Load<AudioClip>(SOUND_FOLDER + "ui_music");
        m_uiAudio.loop = true;
        m_uiAudio.Play();
        m_effectAudio = gameObject.AddComponent<AudioSource>();
    }

    public void PlayChangePage()
    {
        m_effectAudio.PlayOneShot(Resources.Load<AudioClip>(SOUND_FOLDER + "change_page"));
    }

    public void PlaySharkOutoffWater()
    {
        m_effectAudio.PlayOneShot(Resources.Load<AudioClip>(SOUND_FOLDER + "shark_out_of_water"));
    }

    // The sounds of the run's enemies and bullets: an enemy coming in (one sound an index), an enemy hit, an enemy killed,
    // a shot.
    public void PlayEnemyEnterByIndex(int index)
    {
        m_effectAudio.PlayOneShot(Resources.Load<AudioClip>(SOUND_FOLDER + "enemy_enter_" + index));
    }

    public void PlayShootEnemy()
    {
        m_effectAudio.PlayOneShot(Resources.Load<AudioClip>(SOUND_FOLDER + "shoot_enemy"));
    }

    public void PlayShootFly()
    {
        m_effectAudio.PlayOneShot(Resources.Load<AudioClip>(SOUND_FOLDER + "shoot_fly"));
    }

    public void PlayBullet()
    {
        m_effectAudio.PlayOneShot(Resources.Load<AudioClip>(SOUND_FOLDER + "bullet"));
    }

    public void StopUIAudio()
    {
        m_uiAudio.Stop();
    }
}
