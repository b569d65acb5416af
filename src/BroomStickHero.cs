/*
 * Moves the object along dir every frame at movementSpeed units per second and plays a one-shot
 * laugh unless music is muted. Start destroys the object at once if the game has not started and
 * otherwise schedules its destruction 15 seconds later; the laugh is stopped once x passes 6.
 */
using UnityEngine;

public class BroomStickHero : MonoBehaviour
{
    public float movementSpeed;
    public AudioClip sinisterLaugh;
    [SerializeField] AudioSource source;
    public Vector3 dir = Vector3.right;

    // Start is called before the first frame update
    void Start()
    {
        if (!GameManager.instance.gameStarted)
        {
            
            Destroy(gameObject);
            return;
        }
        Destroy(gameObject , 15);
        source = GetComponent<AudioSource>();
        PlaySinisterLaugh();
    }

    // Update is called once per frame
    void Update()
    {
        PassOverRoom();
        if(transform.position.x > 6)
        {
            source.Stop();
        }
    }

    public void PassOverRoom()
    {
        transform.Translate(dir * movementSpeed * Time.deltaTime);
    }

    public void PlaySinisterLaugh()
    {
        if (Singleton<SoundManager>.Instance.IsMusicMuted)
        {
            return;
        }
        source.clip = sinisterLaugh;
        source.Play();
        source.loop = false;
    }
}
