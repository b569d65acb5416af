/*
 * Resets the radio's play animation on Start. StopRadioMusic switches GameManager to music 0,
 * clears roosterPlayedMusic, hides the first child and stores radioPlaying as 0.
 */
using UnityEngine;

public class Radio : MonoBehaviour
{
    private Animator animator;
    void Start()
    {
        animator = GetComponent<Animator>();
        animator.SetBool("play", false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void StopRadioMusic()
    {
        GameManager.instance.RoosterTurnsMusicOn(0);
        GameManager.instance.roosterPlayedMusic = false;
        gameObject.transform.GetChild(0).gameObject.SetActive(false);
        animator.SetBool("play", false);
        PlayerPrefs.SetInt(Constants.radioPlaying, 0);
    }
}
