using UnityEngine;

/// <summary>
/// Plays the interface sounds and the music, and keeps the player's sound and music choices. Sounds go
/// through the pooled sources on the same object, so they can overlap.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public enum SoundType
    {
        buttonClick,
        swish,
        dailyGift,
        getCouns
    }

    public static AudioManager instance;

    public AudioClip buttonClickSound;
    public AudioClip swishSound;
    public AudioClip dailyGiftSound;
    public AudioClip getCoinsSound;
    public AudioClip snapSound;
    public AudioSource musicSource;

    private AudioSourcePooled pool;

    /// <summary>
    /// Both default to on until the player turns them off.
    /// </summary>
    public bool SoundOn => PlayerPrefs.GetInt("sound_on", 1) == 1;
    public bool MusicOn => PlayerPrefs.GetInt("music_on", 1) == 1;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);

        pool = GetComponent<AudioSourcePooled>() ?? gameObject.AddComponent<AudioSourcePooled>();
        if (musicSource != null)
        {
            musicSource.mute = !MusicOn;
        }
    }

    public void PlaySound(SoundType type)
    {
        if (type == SoundType.buttonClick) Play(buttonClickSound);
        else if (type == SoundType.swish) Play(swishSound);
        else if (type == SoundType.dailyGift) Play(dailyGiftSound);
        else Play(getCoinsSound);
    }

    /// <summary>
    /// Nothing plays while sound is off or when no clip is given.
    /// </summary>
    public void Play(AudioClip clip, float volume = 1)
    {
        if (clip == null || !SoundOn) return;
        pool.Play(clip);
        foreach (var source in GetComponents<AudioSource>())
        {
            if (source != musicSource && source.clip == clip && source.isPlaying) source.volume = volume;
        }
    }

    public static void PlaySnap()
    {
        if (instance != null) instance.Play(instance.snapSound);
    }

    public void SetSoundOn(bool on)
    {
        PlayerPrefs.SetInt("sound_on", on ? 1 : 0);
    }

    public void SetMusicOn(bool on)
    {
        PlayerPrefs.SetInt("music_on", on ? 1 : 0);
        if (musicSource != null) musicSource.mute = !on;
    }
}
