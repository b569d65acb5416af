/*
 * Switches the burp and fart effect objects on and off through four public methods; each does
 * nothing when its object reference is unassigned, so either effect can be left empty.
 */
using UnityEngine;

public class CharacterAnimator : MonoBehaviour
{

    public GameObject burpAnimation;
    public GameObject fartAnimation;


    public void ActiveBurpAnimation()
    {
        if (burpAnimation != null)
        {
            burpAnimation.SetActive(true);
        }
    }
    public void InactiveBurpAnimation()
    {
        if (burpAnimation != null)
        {
            burpAnimation.SetActive(false);
        }
    }
    public void ActiveFartAnimation()
    {
        if (fartAnimation != null)
        {
            fartAnimation.SetActive(true);
        }
    }
    public void InactiveFartAnimation()
    {
        if (fartAnimation != null)
        {
            fartAnimation.SetActive(false);
        }
    }




}
