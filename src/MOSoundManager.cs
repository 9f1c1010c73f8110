/*
 * Sends each named game sound to PlaySound, which plays it once on the shared effects source,
 * while PlayBGMusic sets the music clip and plays it from Start. Both paths read SoundOn at the
 * moment of the call, and a missing key reads as 0, so sound stays off until the preference is set
 * to a nonzero value.
 */
using UnityEngine;

/// <summary>
/// Plays the music and the sound effects. Nothing plays while PlayerPrefs SoundOn is 0.
/// </summary>
public class MOSoundManager : SingletonOneScene<MOSoundManager>
{
    public AudioSource musicSource;
    public AudioSource soundSource;
    public AudioClip bgMusic;
    public AudioClip explosion;
    public AudioClip shoot;
    public AudioClip click;
    public AudioClip unlockItem;
    public AudioClip winGame;

    void Start()
    {
        PlayBGMusic();
    }

    public void PlayBGMusic()
    {
        if (!PlayerPrefs.GetInt("SoundOn").Equals(0))
        {
            musicSource.clip = bgMusic;
            musicSource.Play();
        }
    }

    public void StopBGMusic()
    {
        // This does not check SoundOn, so the music always stops.
        musicSource.Stop();
    }

    public void PlayExplosion()
    {
        PlaySound(explosion);
    }

    public void PlayShoot()
    {
        PlaySound(shoot);
    }

    public void PlaySoundClick()
    {
        PlaySound(click);
    }

    public void PlaySoundUnlockItem()
    {
        PlaySound(unlockItem);
    }

    public void PlaySoundWinGame()
    {
        PlaySound(winGame);
    }

    void PlaySound(AudioClip clip)
    {
        if (!PlayerPrefs.GetInt("SoundOn").Equals(0))
        {
            // PlayOneShot leaves soundSource.clip unchanged, and overlapping effects do not cut
            // each other off.
            soundSource.PlayOneShot(clip);
        }
    }
}
