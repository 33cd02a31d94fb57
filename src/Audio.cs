using UnityEngine;

/// <summary>
/// The music loop and the tap, progress and upgrade effects, each played only while its switch
/// (Music, Sounds) is on. Instance is null until the scene's copy wakes.
/// </summary>
[DisallowMultipleComponent]
public sealed class Audio : MonoBehaviour
{
    [SerializeField]
    private AudioSource m_musicSource;
    [SerializeField]
    private AudioSource m_effectsSource;
    [SerializeField]
    private AudioClip m_tapEffect;
    [SerializeField]
    private AudioClip m_progressEffect;
    [SerializeField]
    private AudioClip m_upgradeEffect;

    private bool m_sounds = true;
    private bool m_music = true;

    public static Audio Instance { get; private set; }

    public bool Sounds { set { m_sounds = value; } }

    public bool Music { set { m_music = value; } }

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        PlayMusic();
    }

    private void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public void PlayMusic()
    {
        if (m_music && !m_musicSource.isPlaying)
        {
            m_musicSource.Play();
        }
    }

    public void StopMusic()
    {
        m_musicSource.Stop();
    }

    public void PlayTapEffect() { PlayEffect(m_tapEffect); }

    public void PlayProgressEffect() { PlayEffect(m_progressEffect); }

    public void PlayUpgradeEffect() { PlayEffect(m_upgradeEffect); }

    private void PlayEffect(AudioClip clip)
    {
        if (m_sounds)
        {
            m_effectsSource.PlayOneShot(clip);
        }
    }
}
