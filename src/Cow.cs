/*
 * Registers the object with ActorsManager and plays one random clip of seven at start. The next
 * clip is chosen ahead of time: Start picks one, and PlayFart plays it and then picks the
 * following one.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Cow : MonoBehaviour
{
    [SerializeField] AudioClip cowFart1;
    [SerializeField] AudioClip cowFart2;
    [SerializeField] AudioClip cowFart3;
    [SerializeField] AudioClip cowFart4;
    [SerializeField] AudioClip cowFart5;
    [SerializeField] AudioClip cowFart6;
    [SerializeField] AudioClip cowFart7;

    private List<AudioClip> allFarts = new List<AudioClip>();

    [SerializeField] AudioSource audioSource;

    private AudioClip currentFart;

    private void Awake()
    {
        audioSource = GetComponent<AudioSource>();
        ActorsManager.instance.actors.Add(gameObject);
    }

    private void Start()
    {
        // Manually add fart clips to list
        allFarts.Add(cowFart1);
        allFarts.Add(cowFart2);
        allFarts.Add(cowFart3);
        allFarts.Add(cowFart4);
        allFarts.Add(cowFart5);
        allFarts.Add(cowFart6);
        allFarts.Add(cowFart7);

        ChooseRandomFart();
        PlayFart();
    }

    private void Update()
    {
        
    }

    public void PlayFart()
    {
        // Returning here skips the new pick, so the same clip stays queued for the next call.
        if (Singleton<SoundManager>.Instance.IsMusicMuted)
        {
            return;
        }
        audioSource.PlayOneShot(currentFart);
        

        ChooseRandomFart();
    }

    void ChooseRandomFart()
    {
        // Random.Range with integers excludes the upper bound, giving indices 0 to 6 for seven
        // clips.
        currentFart = allFarts[UnityEngine.Random.Range(0, allFarts.Count)];
    }
}
