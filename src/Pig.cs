/*
 * Plays a random clip from one of three inspector arrays (giggles, burps, farts) at the pig's
 * position. It does nothing while the SoundManager reports music muted. PigBBeh and PigFBeh call
 * the burp and fart methods when their animator states are entered.
 */
using UnityEngine;

public class Pig : MonoBehaviour
{
    [SerializeField]
    private AudioClip[] pigGiggles;

    [SerializeField]
    private AudioClip[] pigBurp;

    [SerializeField]
    private AudioClip[] pigFart;

    public void PlayRandomPigGiggle()
    {
        if (Singleton<SoundManager>.Instance.IsMusicMuted)
        {
            return;
        }
        // An empty array logs a warning instead of indexing out of range.
        if (pigGiggles.Length > 0)
        {
            // The integer Random.Range excludes its upper bound, so a length of 3 gives indices 0
            // to 2.
            int randomIndex = Random.Range(0, pigGiggles.Length); // Get a random index within the array length

            // PlayClipAtPoint spawns a temporary audio source, so overlapping calls can play
            // together.
            AudioSource.PlayClipAtPoint(pigGiggles[randomIndex], transform.position);
        }
        else
        {
            Debug.LogWarning("No pig giggles available.");
        }
    }

    public void PlayPigBurp()
    {
        if (Singleton<SoundManager>.Instance.IsMusicMuted)
        {
            return;
        }
        if (pigBurp.Length > 0)
        {
            int randomIndex = Random.Range(0, pigBurp.Length); // Get a random index within the array length

            AudioSource.PlayClipAtPoint(pigBurp[randomIndex], transform.position);
        }
        else
        {
            Debug.LogWarning("No pig giggles available.");
        }
    }

    public void PlayPigFart()
    {
        if (Singleton<SoundManager>.Instance.IsMusicMuted)
        {
            return;
        }
        if (pigFart.Length > 0)
        {
            int randomIndex = Random.Range(0, pigFart.Length); // Get a random index within the array length

            AudioSource.PlayClipAtPoint(pigFart[randomIndex], transform.position);
        }
        else
        {
            Debug.LogWarning("No pig giggles available.");
        }
    }

}
