/*
 * Plays background music and one-shot sound effects, and keeps the mute state in PlayerPrefs.
 * Music plays through bgSource and most effects through effectsSource. On Start and in MuteMusic,
 * the saved keys set the mute flags of both sources. The explosion uses its own short-lived
 * AudioSource and checks the saved flag itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SoundManager : Singleton<SoundManager>
{
    public AudioSource bgSource;
    [SerializeField] private AudioSource effectsSource;

    [SerializeField] private AudioClip button;
    [SerializeField] private AudioClip bullyHitSound;
    [SerializeField] private AudioClip[] burpSound;
    [SerializeField] private AudioClip[] fartSound;
    [SerializeField] private AudioClip enlargeSound;
    [SerializeField] private AudioClip fireWorkSound;
    [SerializeField] private AudioClip boomSound;
    [SerializeField] private AudioClip explosionAudio;
    [SerializeField] private AudioClip classicSound;
    [SerializeField] private List<AudioClip> achievementSounds;

    private const string Music = "Music";
    private const string Sound = "Sound";

    /// <summary>
    /// A stored 1 means muted; a missing key reads as 0, so audio starts audible.
    /// </summary>
    public bool IsMusicMuted => PlayerPrefs.GetInt(Music, 0) == 1;

    void Start()
    {
        ControlMusic(PlayerPrefs.GetInt(Music, 0) == 0);
        ControlSound(PlayerPrefs.GetInt(Sound, 0) == 0);
        PlayClassicSound();
    }

    public void MuteMusic(bool mute)
    {
        // Both keys get the same value, so this one switch mutes or unmutes music and effects
        // together.
        PlayerPrefs.SetInt(Music, mute ? 1 : 0);
        PlayerPrefs.SetInt(Sound, mute ? 1 : 0);
        ControlMusic(!mute);
        ControlSound(!mute);
    }

    public void PlayButtonClickSound() => effectsSource.PlayOneShot(button);
    public void PlayEnlargeSound() => effectsSource.PlayOneShot(enlargeSound);
    /// <summary>
    /// Random.Range with int arguments excludes its upper bound, so any clip in the array can be
    /// picked.
    /// </summary>
    public void PlayBurpSound() => effectsSource.PlayOneShot(burpSound[UnityEngine.Random.Range(0, burpSound.Length)]);
    public void PlayFartSound() => effectsSource.PlayOneShot(fartSound[UnityEngine.Random.Range(0, fartSound.Length)]);
    public void PlayBoomSound()
    {
        effectsSource.PlayOneShot(fireWorkSound);
        HelperFunctions.Invoke(this, () => effectsSource.PlayOneShot(boomSound), 0.8f, true);
    }
    public void PlayExplosionSound()
    {
        // This temporary source is not effectsSource, so the mute flags set by ControlSound do not
        // reach it; the saved Music flag gates it instead.
        if (IsMusicMuted) return;
        GameObject tempGameObject = new GameObject();
        AudioSource source = tempGameObject.AddComponent<AudioSource>();
        source.loop = false;
        source.volume = 1f;
        source.PlayOneShot(explosionAudio);
        // The temporary object and its source are destroyed five seconds later, which stops
        // anything still playing.
        Destroy(tempGameObject,5f);
    }
    public void PlayClassicSound()
    {
        bgSource.clip = classicSound;
        bgSource.Play();
        bgSource.loop =true;
    }
    public void PlayAchievementSound()
    {
        // An empty list plays nothing.
        if (achievementSounds.Count > 0)
        {
            AudioClip clipToPlay = achievementSounds[UnityEngine.Random.Range(0, achievementSounds.Count)];
            effectsSource.PlayOneShot(clipToPlay);           
        }
    }
    public void AddAchievementSound(AudioClip newClip)
    {
        // Null clips and clips already in the list are ignored, so this call never adds a
        // duplicate.
        if (newClip != null && !achievementSounds.Contains(newClip))
        {
            achievementSounds.Add(newClip);
        }
    }

    public void PlayBullyHitSound() => effectsSource.PlayOneShot(bullyHitSound);

    public void PlayExitButtonSound()
    {
        // Range(0, 2) returns 0 or 1, so fart and burp sounds each have an even chance.
        if (UnityEngine.Random.Range(0, 2) == 0)
            effectsSource.PlayOneShot(fartSound[UnityEngine.Random.Range(0, fartSound.Length)]);
        else
            effectsSource.PlayOneShot(burpSound[UnityEngine.Random.Range(0, burpSound.Length)]);
    }

    private void ControlMusic(bool audible)
    {
        bgSource.mute = !audible;
    }
    private void ControlSound(bool audible)
    {
        effectsSource.mute = !audible;
    }
}
