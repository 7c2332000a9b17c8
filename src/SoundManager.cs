/*
 * Plays background music and button clicks on two separate sources wired in the scene: PlayBG
 * swaps the looping clip on MusicSource, while PlayBtnClick fires a one-shot on ClickSource
 * without touching the music.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;

    public AudioClip MMSound, GPSound, LevelComplete, LevelFail, BtnClick;

    public AudioSource MusicSource, ClickSource;

    // Made once, in the first scene, and kept for the whole run.
    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void PlayBG(AudioClip clip, float volume)
    {
        MusicSource.clip = clip;
        MusicSource.loop = true;
        MusicSource.volume = volume;
        MusicSource.Play();
    }

    public void PlayBtnClick(AudioClip clip)
    {
        ClickSource.PlayOneShot(clip);
    }
}
