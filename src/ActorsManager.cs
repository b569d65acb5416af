/*
 * Every delay seconds, fires the "act" Animator trigger on one randomly chosen object from actors,
 * which CockRoach and Cow fill from their Awake; setting GameFinished stops the cycle.
 */
using UnityEngine;

using System.Collections.Generic;

public class ActorsManager : MonoBehaviour
{
    public static ActorsManager instance;
    public List<GameObject> actors = new List<GameObject>();

    public float delay;
    private float t;

    public bool GameFinished;


    private void Awake()
    {
        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {
        if (GameFinished)
        {
            return;
        }
        
        t += Time.deltaTime;
        if (t > delay)
        {
            // Reset to zero rather than subtracting delay, so the overshoot is dropped; a delay of
            // zero or less fires on every frame.
            t = 0;
            ActorsEffect();

        }


    }

    public void ActorsEffect()
    {
        if (actors.Count > 0)
        {
            int value = Random.Range(0, actors.Count);
            actors[value].GetComponent<Animator>().SetTrigger("act");
        }
        else
        {
            Debug.Log("List is Empty");
        }


    }
}
