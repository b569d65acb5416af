/*
 * Flies the rooster to a landing point by the radio and back off screen, with animator bools fly,
 * land and hit selecting its clips. Start enables movement after 2 s and sets the exit point to
 * the original position mirrored across x. RoosterLands either starts the hit animation, when
 * GameManager.roosterWillHit is set, or takes off again. TurnRadioOn then either advances the
 * radio music by hitCount or, when turnOff is set, restores the first rooster track and stops the
 * radio, and finally flies away.
 */
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

public class Rooster : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so the most recently awakened rooster is the one referenced.
    /// </summary>
    public static Rooster instance;

    public GameObject radio;

    private Animator animator;

    public Vector3 awayPos;
    
    public float movementSpeed;
    public bool fly;
    public bool flyAway;

    public int hitCount;
    public bool turnOff;

    private void Awake()
    {
        instance = this;
    }
    private void Start()
    {
        if (!GameManager.instance.gameStarted)
        {
            Destroy(gameObject);
        }

        // Mirrors x only; an original position of (8, 2, 0) gives an exit point of (-8, 2, 0).
        awayPos = new Vector3(-GameManager.instance.roosterOriginalPos.position.x, GameManager.instance.roosterOriginalPos.position.y , GameManager.instance.roosterOriginalPos.position.z);

        radio = GameObject.FindGameObjectWithTag("Radio");
       
        animator = GetComponent<Animator>();

        animator.SetBool("fly", true);

        // The fly animation starts at once, but movement begins 2 s later.
        HelperFunctions.Invoke(this, () => { fly = true; }, 2f);

    }
    void Update()
    {
        if(fly)
        {
            RoosterFlyTowardsRadio();
         
        }

        if(flyAway)
        {
            
            RoosterFliesAway();
        }

    }

    public void RoosterFlyTowardsRadio()
    {
        // The normalized direction keeps speed at movementSpeed units per second regardless of
        // distance.
        Vector3 direction = (GameManager.instance.roosterLandingPos.transform.position - transform.position).normalized;
        transform.Translate(direction * movementSpeed * Time.deltaTime);
        // Only horizontal distance is checked; within 1 unit the rooster stops and switches to
        // landing.
        if (Mathf.Abs(GameManager.instance.roosterLandingPos.transform.position.x - transform.position.x) < 1f)
        {
            fly = false;
            animator.SetBool("land", true);
            animator.SetBool("fly", false);
        }

    }
    public void RoosterFliesAway()
    {
        Vector3 direction = (awayPos - transform.position).normalized;
        transform.Translate(direction * movementSpeed * Time.deltaTime);
        // Once within 0.1 units horizontally of the exit point, the rooster removes itself.
        if (Mathf.Abs(awayPos.x - transform.position.x) < 0.1f)
        {
            Destroy(gameObject);
        }
    }

    public void RoosterLands()
    {
        animator.SetBool("land", false);
        if (GameManager.instance.roosterWillHit)
        {
            RoosterHitsRadio();

        }
        else
        {
            animator.SetBool("fly", true);
            HelperFunctions.Invoke(this, () => { flyAway = true; }, 2f);
        }

    }

    public void RoosterHitsRadio()
    {
        animator.SetBool("hit", true);
    }

    public void TurnRadioOn()
    {
        if (!turnOff)
        {
            GameManager.instance.RoosterTurnsMusicOn(hitCount);
        }
        else
        {
            // The turnOff branch bypasses GameManager, setting the background track directly and
            // hiding the radio's first child as StopRadioMusic does.
            Singleton<SoundManager>.Instance.bgSource.clip = GameManager.instance.roosterMusic[0];

          
            Singleton<SoundManager>.Instance.bgSource.Play();
            Singleton<SoundManager>.Instance.bgSource.loop = true;
            var radio = GameObject.FindGameObjectWithTag("Radio");
            radio.GetComponent<Animator>().SetBool("play", false);
            radio.transform.GetChild(0).gameObject.SetActive(false);
        }
        // Clears hit and resumes flying 0.1 s later, then starts leaving 3 s after that, 3.1 s in
        // total.
        HelperFunctions.Invoke(this, () =>
        {

            animator.SetBool("hit", false);
            animator.SetBool("fly", true);
            HelperFunctions.Invoke(this, () => { flyAway = true; }, 3f);
        }, 0.1f);
        // Cleared right away, before the delayed callbacks, so each turnOff request affects only
        // one radio hit.
        turnOff = false;
    }
}
