/*
 * Keeps one persistent sound player across scenes, with methods that play menu music, game music
 * and fixed effect clips on three AudioSources. Menu and game music use separate sources, and
 * starting one stops the other. Effects and the looping signal all go through sfxAudioSource.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;

    public AudioSource sfxAudioSource;
    public AudioSource musicSource;
    public AudioSource gameSoundSource;
    [Tooltip("0:button sound, 1:purchase sound, 2:sound effect, 3:coin sound, 4:punch sound")]
    public AudioClip[] sounds;
    public AudioClip menuMusic;
    public AudioClip gameMusic;
    public AudioClip signalSound;
    public AudioClip carStart;

    void Awake()
    {
        // The first instance becomes the shared one; any later copy, such as one in a reloaded
        // scene, destroys its own object.
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
    }

    public void MenuMusic()
    {
        gameSoundSource.Stop();
        gameSoundSource.clip = null;

        musicSource.loop = true;
        musicSource.clip = menuMusic;
        musicSource.Play();

    }
    public void GameMusic()
    {
        // Skipped while game music already plays, so repeated calls don't restart the track.
        if (!gameSoundSource.isPlaying)
        {
            musicSource.Stop();
            musicSource.clip = null;

            gameSoundSource.loop = true;
            gameSoundSource.clip = gameMusic;
            gameSoundSource.Play();

            // Game music follows the fx setting at half level: fx 0.8 gives 0.4. An unset "fx"
            // reads as 0.5, as every other reader defaults it.
            gameSoundSource.volume = PlayerPrefs.GetFloat("fx", .5f);
            if (gameSoundSource.volume > 0)
            {
                gameSoundSource.volume *= .5f;
            }
        }


    }

    public void FadeMusic()
    {
        StartCoroutine(Fade());
    }

    public void PlayButtonSound()
    {
        // PlayOneShot layers the clip over whatever the source already plays; assigning clip also
        // changes what a later Play would start.
        sfxAudioSource.clip = sounds[0];
        sfxAudioSource.PlayOneShot(sfxAudioSource.clip);
    }

    public void PlayPurchaseSound()
    {
        sfxAudioSource.clip = sounds[1];
        sfxAudioSource.PlayOneShot(sfxAudioSource.clip);
    }

    public void PlaySoundEffect()
    {
        sfxAudioSource.clip = sounds[2];
        sfxAudioSource.PlayOneShot(sfxAudioSource.clip);
    }

    public void PlayCoinSound()
    {
        sfxAudioSource.clip = sounds[3];
        sfxAudioSource.PlayOneShot(sfxAudioSource.clip);
    }

    public void PlayPunchSound()
    {
        sfxAudioSource.clip = sounds[4];
        sfxAudioSource.PlayOneShot(sfxAudioSource.clip);
    }

    public void PlayCarStartSound()
    {
        sfxAudioSource.clip = carStart;
        sfxAudioSource.PlayOneShot(sfxAudioSource.clip);
    }

    public void PlaySignal()
    {
        sfxAudioSource.clip = signalSound;
        // Unlike the one-shot effects, the signal uses Play with looping, so it keeps going until
        // StopSignal.
        sfxAudioSource.loop = true;
        sfxAudioSource.Play();
    }

    public void StopSignal()
    {
        sfxAudioSource.loop = false;
        sfxAudioSource.Stop();
    }

    private IEnumerator Fade()
    {
        // Lowers the music by 0.1 every 0.2 seconds: from 0.5 that is five steps, about one
        // second.
        while(musicSource.volume > 0f)
        {
            yield return new WaitForSeconds(.2f);
            musicSource.volume -= .1f;
        }
    }
}
