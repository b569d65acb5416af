/*
 * Shows the shared soot object while this fly exists and plays a soot explosion with sound when it
 * is enabled mid-game; disabling it hides the soot and clears GameManager's soot flag. Start
 * restricts its patrol to one unit either side of its spawn x. Start also destroys the fly at once
 * if the game has not started, or after 6 s otherwise, and starts a looping buzz. Update bounces
 * it between those limits, flipping localScale x to face its direction.
 */
using UnityEngine;

public class MatchFly : MonoBehaviour
{
    public GameObject soot;

    [SerializeField]
    private AudioClip beeBuzzClip;

    [SerializeField]
    private AudioSource audioSource;

    //Flying 
    public float moveSpeed = 2f; // Adjust the speed of movement
    public float maxXLimit = 1f; // Maximum limit for X position
    public float minXLimit = -1f; // Minimum limit for X position
    private bool movingRight = true; // Flag to track movement direction

    /// <summary>
    /// OnEnable runs before Start, so soot is fetched here too; OnDisable relies on it being set.
    /// </summary>
    private void OnEnable()
    {
        GameManager.instance.isSoot = true;
        soot = GameManager.instance.soot;
        soot.SetActive(true);
        if (GameManager.instance.gameStarted)
        {
            // The spawned explosion removes itself after 2 s.
            GameObject newParticle = Instantiate(GameManager.instance.sootBoom, transform.position, Quaternion.identity);

            Singleton<SoundManager>.Instance.PlayExplosionSound();
            Destroy(newParticle, 2f);

        }
    }
    private void OnDisable()
    {
        GameManager.instance.isSoot = false;
        soot.SetActive(false);

    }
    void Start()
    {
        // Overwrites the inspector limits from the spawn point; for example, spawning at x = 3
        // gives a patrol from 2 to 4.
        maxXLimit = transform.position.x + 1f; // Maximum limit for X position
        minXLimit = transform.position.x - 1f;

        soot = GameManager.instance.soot;
        soot.SetActive(true);

        // Destroy only takes effect at the end of the frame, so return keeps the timer and buzz
        // from starting; OnDisable still runs and hides the soot.
        if (!GameManager.instance.gameStarted)
        {
            Destroy(gameObject);
            return;
        }
        Destroy(gameObject, 6f);

        audioSource = GetComponent<AudioSource>();

        PlayBeeBuzzSound();
        
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 currentPosition = transform.position;

        if (movingRight)
        {
            transform.localScale = new Vector3(-1f, 1f, 1f);
            // At moveSpeed 2 and a 0.016 s frame the fly moves 0.032 units; any overshoot past the
            // limit is clamped before reversing.
            currentPosition.x += moveSpeed * Time.deltaTime;
            if (currentPosition.x > maxXLimit)
            {
                currentPosition.x = maxXLimit;
                movingRight = false; // Reverse movement direction
            }
        }
        else
        {
            transform.localScale = new Vector3(1f, 1f, 1f);
            currentPosition.x -= moveSpeed * Time.deltaTime;
            if (currentPosition.x < minXLimit)
            {
                currentPosition.x = minXLimit;
                movingRight = true; // Reverse movement direction
            }
        }

        transform.position = currentPosition;
    }
    public void PlayBeeBuzzSound()
    {
        // Uses the music mute flag to silence this effect as well.
        if (Singleton<SoundManager>.Instance.IsMusicMuted)
        {
            return;
        }
        audioSource.clip = beeBuzzClip;
        audioSource.Play();
        // Setting loop after Play still applies to the clip already playing.
        audioSource.loop = true;
    }
}
