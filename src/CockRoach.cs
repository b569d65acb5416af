/*
 * Registers the object with ActorsManager and plays random clips in an endless loop. Start gathers
 * the nine serialized clips, drops unassigned ones and starts the loop only if at least one
 * remains; each pass picks a clip, fires the PlaySootAnimation trigger, plays the clip unless
 * music is muted and then waits for that clip's length.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;
using System.Linq;

public class CockRoach : MonoBehaviour
{

    [SerializeField] AudioClip soota1;
    [SerializeField] AudioClip soota2;
    [SerializeField] AudioClip soota3;
    [SerializeField] AudioClip soota4;
    [SerializeField] AudioClip soota5;
    [SerializeField] AudioClip soota6;
    [SerializeField] AudioClip soota7;
    [SerializeField] AudioClip soota8;
    [SerializeField] AudioClip soota9;
    private List<AudioClip> allSootas = new List<AudioClip>();

    [SerializeField] AudioSource audioSource;
    Animator animator;

    private AudioClip currentSoota;

    private void Awake()
    {
        // Needs ActorsManager.instance to be assigned already, or the registration below throws.
        audioSource = GetComponent<AudioSource>();
        animator = GetComponent<Animator>();
        ActorsManager.instance.actors.Add(gameObject);
    }

    private void Start()
    {
        // Manually add soota clips to list
        allSootas.Add(soota1);
        allSootas.Add(soota2);
        allSootas.Add(soota3);
        allSootas.Add(soota4);
        allSootas.Add(soota5);
        allSootas.Add(soota6);
        allSootas.Add(soota7);
        allSootas.Add(soota8);
        allSootas.Add(soota9);

        // With nulls removed, ChooseRandomSoota can only pick an assigned clip, so
        // currentSoota.length in the loop is never read from a null clip.
        allSootas.RemoveAll(clip => clip == null);

        if (allSootas.Count == 0)
        {
            Debug.LogError("No audio clips assigned.");
            return;
        }
        StartCoroutine(PlaySootasCoroutine());

    }

    private void Update()
    {
        
    }

    IEnumerator PlaySootasCoroutine()
    {
        while (true)
        {
            PlaySoota();

            // Waits for the clip just played, so the next sound starts when this one ends.
            yield return new WaitForSeconds(currentSoota.length);
        }
    }

    public void PlaySoota()
    {
        ChooseRandomSoota();
        if (currentSoota != null)
        {
            Debug.Log("Playing sound: " + currentSoota.name);
            animator.SetTrigger("PlaySootAnimation");
            // Muting skips only the audio; the trigger still fires and the loop still waits the
            // clip's length, so a 1.5 second clip still spaces passes 1.5 seconds apart.
            if (!Singleton<SoundManager>.Instance.IsMusicMuted)
            {
                audioSource.PlayOneShot(currentSoota);
            }
        }
        else
        {
            Debug.LogWarning("CurrentSoota is null!");
        }
    }

    void ChooseRandomSoota()
    {
        if (allSootas.Count > 0)
        {
            currentSoota = allSootas[UnityEngine.Random.Range(0, allSootas.Count)];
            Debug.Log("Chosen sound: " + currentSoota.name);
        }
        else
        {
            Debug.LogWarning("No sounds in the list!");
        }
    }


}
