/*
 * Registers its GameObject with ActorsManager and plays sigh, burp or fart clips through its
 * AudioSource, stepping through each clip array in turn; nothing plays while SoundManager reports
 * music muted.
 */
using UnityEngine;

public class FatLady : MonoBehaviour
{
    [SerializeField] private AudioClip[] sigh = new AudioClip[2];
    [SerializeField] private AudioClip[] fart = new AudioClip[2];
    [SerializeField] private AudioClip[] burp = new AudioClip[2];
    public AudioSource audioSource;
    public int sighIndex = 0;
    private int burpIndex = 0;
    private int fartIndex = 0;

    void Awake()
    {
        ActorsManager.instance.actors.Add(this.gameObject);
    }
    void Start()
    {
        // Replaces any inspector-assigned audioSource with this object's own component, so the
        // Play methods need Start to have run first.
        audioSource = GetComponent<AudioSource>();
    }
    void Update()
    {

    }

    public void PlaySighSound()
    {
        if (SoundManager.Instance.IsMusicMuted)
        {
            return;
        }
        // Wraps before playing: with two clips the order is 0, 1, 0, 1, and an outside value past
        // the end restarts at 0.
        if (sighIndex >= sigh.Length) { sighIndex = 0; }
        audioSource.PlayOneShot(sigh[sighIndex]);
        sighIndex++;
    }

    public void PlayBurpSound()
    {
        if (SoundManager.Instance.IsMusicMuted)
        {
            return;
        }
        if (burpIndex >= burp.Length) { burpIndex = 0; }
        audioSource.PlayOneShot(burp[burpIndex]);
        burpIndex++;
    }

    public void PlayFartSound()
    {
        if (SoundManager.Instance.IsMusicMuted)
        {
            return;
        }
        if (fartIndex >= fart.Length) { fartIndex = 0; }
        audioSource.PlayOneShot(fart[fartIndex]);
        fartIndex++;
    }
}
