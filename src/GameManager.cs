/*
 * Runs one clicker scene in which each accepted click on the tagged belly raises a saved total
 * that drives the belly's growth, its click collider, the burp and fart animations, and the
 * achievement popups and platform achievements. Update is the hub: every frame it moves the cursor
 * and gas effect, counts down the click delay, sends each accepted mouse press through four tag
 * checks, and watches for Escape and for the end of the rooster's music. Belly hits flow into
 * ClickCount, which bumps the shared counters and then calls CheckAchievement,
 * RepeatedAchievementsEffects and SetBellyCollider in that order. Coroutines play the timed
 * animations and share the _isAnimPlay flag, so only one burp or fart starts while another effect
 * is running. Progress reaches SaveManager on Escape, on the exit buttons, on pause and at the
 * final explosion, and is read back in Start when the session continues.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using LeastSquares;
using UnityEngine;
using TMPro;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// The trigger names are hashed once into static ids, so SetTrigger never has to look up a name
    /// string.
    /// </summary>
    private static readonly int Click = Animator.StringToHash("Click");
    private static readonly int Burp = Animator.StringToHash("Burp");
    private static readonly int Fart = Animator.StringToHash("Fart");
    private static readonly int Grow = Animator.StringToHash("Grow");
    private static readonly int Exit = Animator.StringToHash("Exit");

    /// <summary>
    /// Awake assigns the active component here; when several exist, the one whose Awake ran last is
    /// the one the public callers reach.
    /// </summary>
    public static GameManager instance = null;
    [SerializeField] private SteamAchievementsAndStats achievements;
    /// <summary>
    /// Minimum number of seconds between two accepted clicks; Update reloads the countdown from
    /// this value after each accepted press, and 0 lets every press through.
    /// </summary>
    public float clickDelay = 0;
    public Animator characterAnim;
    public Animator characterBellyAnim;
    /// <summary>
    /// One override controller per belly stage, indexed by StageCount; the setter falls back to the
    /// last entry for any out-of-range stage.
    /// </summary>
    public AnimatorOverrideController[] bellyAnimController;
    public GameObject soot;
    public Animator sootAnim;
    public GameObject boomObject;
    public GameObject boomLObject;
    public GameObject boomPObject;
    public TMP_Text totalClickText;
    public Animator exitButtonAnim;
    public Animator exitButtonAnimCurtain;
    public ParticleSystem gasParticles;
    public PolygonCollider2D bellyCollider;

    [Header("Achievement Data Variables")]
    public Transform roosterOriginalPos;
    public Transform cowOriginalPos;
    public Transform roachOriginalPos;
    public Transform radioOriginalPos;
    public Transform fatladyOriginalPos;
    public Transform pigOriginalPos;
    public Transform matchesFlyOriginalPos;
    public Transform broomRiderOriginalPos;
    public Transform roosterLandingPos;

    public GameObject rooster;
    public GameObject cow;
    public GameObject roach;
    public GameObject radio;
    public GameObject fatlady;
    public GameObject pig;
    public GameObject broomRider;
    public GameObject matchesFly;
    public AnimatorOverrideController suasagecoatController;
    public AnimatorOverrideController glassesCharacterController;
    public AnimatorOverrideController hatCharacterController;
    /// <summary>
    /// Once true, Update replaces the cursor with a hoof texture every frame; CursorTurnHoof sets
    /// it, and nothing in this class sets it back to false.
    /// </summary>
    public bool hoof = false;
    /// <summary>
    /// When true, the burp and fart coroutines fire the same trigger on sootAnim, so the soot
    /// object mirrors the character.
    /// </summary>
    public bool isSoot = false;
    /// <summary>
    /// Set by RoosterTurnsMusicOn and polled in Update until the background source stops playing,
    /// at which point the rooster is spawned and the flag is cleared.
    /// </summary>
    public bool roosterPlayedMusic = false;
    public bool roosterWillHit = false;
    public bool gameStarted;
    /// <summary>
    /// Clips picked by index: RoosterTurnsMusicOn clamps its index to the last entry, and
    /// PlayBoomAnimation reads index 6, so the array needs at least seven clips for the final
    /// explosion.
    /// </summary>
    public AudioClip[] roosterMusic;
    public GameObject curtain;
    public GameObject sootBoom;
    public GameObject firework1;
    public GameObject firework2;
    public GameObject firework3;
    public int roosterHitCount;

    /// <summary>
    /// Each assignment through this property also rewrites the on-screen total, so code that must
    /// keep the label in sync has to set the property rather than the public _totalClick field.
    /// </summary>
    public int TotalClick
    {
        get { return _totalClick; }
        set
        {
            _totalClick = value;
            totalClickText.text = $"{value}";
        }
    }

    /// <summary>
    /// The raw value is stored even when it is out of range, while the controller falls back to the
    /// last one; for example, with five controllers, a stage of 7 or -1 both select index 4, yet
    /// StageCount still reads 7 or -1 and is saved that way.
    /// </summary>
    private int StageCount
    {
        get { return _stageCount; }
        set
        {
            _stageCount = value;
            if (value < 0 || value >= bellyAnimController.Length)
            {
                characterBellyAnim.runtimeAnimatorController = bellyAnimController[bellyAnimController.Length - 1];
            }
            else
            {
                characterBellyAnim.runtimeAnimatorController = bellyAnimController[value];
            }
        }
    }

    /// <summary>
    /// Index 0 is the released hoof cursor and index 1 the pressed one, as chosen by the
    /// mouse-button check in Update.
    /// </summary>
    public Texture2D[] hoofSprites = new Texture2D[2];
    public int _totalClick;
    /// <summary>
    /// Click counts for the lady and the pig; SaveData never receives them, so they begin again at
    /// zero each time this component starts.
    /// </summary>
    private int ladyClicks;
    private int pigClicks;
    private int _stageCount;
    /// <summary>
    /// Seconds left before another click is accepted; it keeps falling below zero while idle, so
    /// the first press after a pause is always accepted.
    /// </summary>
    private float _currentClickDelay;
    /// <summary>
    /// Guard shared by every animation coroutine: while it is true, ClickCount will not start a new
    /// burp or fart, though clicks still count.
    /// </summary>
    private bool _isAnimPlay;
    private int _burpCount;
    private int _fartCount;
    private int _enlargeCount;
    private int _boomCount;

    private void Awake()
    {
        // Static access point used by other components to call into this one, for example
        // CharacterBellyGrows or RoosterTurnsMusicOn.
        instance = this;
    }

    private void Start()
    {
        sootAnim = soot.GetComponent<Animator>();
        // The rooster hit count is read from PlayerPrefs, not from the SaveManager data that holds
        // the other counters.
        roosterHitCount = PlayerPrefs.GetInt(Constants.roosterHitCount, 0);
        _currentClickDelay = clickDelay;

        // A continued session restores every saved counter through the properties, so the click
        // label and the belly controller both match the save before the first frame; a new session
        // sets the same values to zero.
        if (SessionData.Instance.isContinues)
        {
            TotalClick = SaveManager.Instance.data.totalCount;
            StageCount = SaveManager.Instance.data.stageCount;
            _burpCount = SaveManager.Instance.data.burpCount;
            _fartCount = SaveManager.Instance.data.fartCount;
            _enlargeCount = SaveManager.Instance.data.enlargeCount;
            _boomCount = SaveManager.Instance.data.boomCount;
        }
        else
        {
            TotalClick = 0;
            StageCount = 0;
            _burpCount = 0;
            _fartCount = 0;
            _enlargeCount = 0;
            _boomCount = 0;
        }
    }

    private void Update()
    {
        if (hoof)
        {
            // Both branches use ForceSoftware with the top-left corner as the hotspot, so the
            // texture swap between pressed and released is drawn by Unity itself.
            if (Input.GetMouseButton(0))
            {
                Cursor.SetCursor(hoofSprites[1], Vector2.zero, CursorMode.ForceSoftware);
            }
            else
            {
                Cursor.SetCursor(hoofSprites[0], Vector2.zero, CursorMode.ForceSoftware);
            }
        }

        // The gas particles follow the pointer only while it is over a UI Button, and they are
        // turned off again as soon as it leaves.
        if (IsMouseOverButton())
        {
            ActiveMouseGas();
        }
        else
        {
            gasParticles.gameObject.SetActive(false);
        }

        // The countdown runs every frame, not only on clicks, so a press is accepted only if
        // clickDelay seconds have passed since the last accepted press; with clickDelay 0.2 and 60
        // frames per second, that is about 12 frames.
        _currentClickDelay -= Time.deltaTime;
        // Clicks are ignored while an achievement popup is showing, and an ignored press does not
        // reload the delay.
        if (Input.GetMouseButtonDown(0) && _currentClickDelay <= 0 && !AchievementUnity.Instance.showAchievement)
        {
            _currentClickDelay = clickDelay;
            // Each check casts on its own but looks for a different tag, and a GameObject has only
            // one tag, so one hit collider can satisfy at most one of the four checks.
            CheckBellyHit();
            CheckLadyHit();
            CheckPigHit();
            CheckFliesHit();
        }

        // Escape saves all six counters and loads scene 0 at once, without the button animation
        // delay that OnClickExit uses.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SaveManager.Instance.SaveData(TotalClick, StageCount, _burpCount, _fartCount, _enlargeCount, _boomCount);
            SoundManager.Instance.PlayButtonClickSound();
            SceneManager.LoadScene(0);
        }

        // RoosterTurnsMusicOn turns looping off, so isPlaying goes false once the clip ends; this
        // then spawns a rooster at its original position and marks it as about to hit.
        if (roosterPlayedMusic)
        {
            if (!SoundManager.Instance.bgSource.isPlaying)
            {
                roosterPlayedMusic = false;
                NewCharacterAppears(rooster, roosterOriginalPos);
                Rooster.instance.turnOff = true;
                roosterWillHit = true;
            }
        }
    }

    private void CheckBellyHit()
    {
        // A circle of radius 0.01 cast with a zero direction only finds colliders overlapping the
        // point under the mouse, so this works as a point test in world space.
        RaycastHit2D hit = Physics2D.CircleCast(Camera.main.ScreenToWorldPoint(Input.mousePosition), 0.01f,
            Vector2.zero);

        if (hit.collider != null)
        {
            if (hit.collider.gameObject.CompareTag("Belly"))
            {
                // A belly hit plays the hit sound and the belly Click trigger before ClickCount,
                // which may then start a burp, a fart or a belly reshape on the same click.
                SoundManager.Instance.PlayBullyHitSound();
                characterBellyAnim.SetTrigger(Click);
                ClickCount();
            }
        }
    }

    private void CheckLadyHit()
    {
        RaycastHit2D hit = Physics2D.CircleCast(Camera.main.ScreenToWorldPoint(Input.mousePosition), 0.01f,
            Vector2.zero);

        if (hit.collider != null)
        {
            if (hit.collider.gameObject.CompareTag("Lady"))
            {
                // The test uses the count before the increment, so the lady alternates starting
                // with a burp: the 1st, 3rd and 5th clicks burp, and the 2nd, 4th and 6th fart.
                if (ladyClicks % 2 == 0)
                {
                    hit.collider.GetComponent<Animator>().SetTrigger(Burp);
                }
                else
                {
                    hit.collider.GetComponent<Animator>().SetTrigger(Fart);
                }

                ladyClicks++;
                // Each achievement fires only when the count after the increment equals the case
                // value exactly, so each one can fire at most once per start of this component.
                switch (ladyClicks)
                {
                    case 1:
                        achievements.TriggerAchievement("Lecher!");
                        break;
                    case 3:
                        achievements.TriggerAchievement("Foul_Fragrance_Fiend");
                        break;
                    case 5:
                        achievements.TriggerAchievement("Flatulence_Fanatic");
                        break;
                    case 10:
                        achievements.TriggerAchievement("Stench_Enthusiast");
                        break;
                    case 50:
                        achievements.TriggerAchievement("Burp_Novice");
                        break;
                    case 125:
                        achievements.TriggerAchievement("Pungent_Connoisseur");
                        break;
                    case 175:
                        achievements.TriggerAchievement("Gasoline_Lover");
                        break;
                    case 225:
                        achievements.TriggerAchievement("Nostril_Nightmare");
                        break;
                    case 255:
                        achievements.TriggerAchievement("Fartologist");
                        break;
                    case 355:
                        achievements.TriggerAchievement("Flatulence_Aficionado");
                        break;
                    case 445:
                        achievements.TriggerAchievement("Toxicologist");
                        break;
                    case 505:
                        achievements.TriggerAchievement("Fart_Factory");
                        break;
                    case 605:
                        achievements.TriggerAchievement("Stinkologist");
                        break;
                    case 650:
                        achievements.TriggerAchievement("Gaseous_Gambler");
                        break;
                    case 700:
                        achievements.TriggerAchievement("Aromatic_Maestro");
                        break;
                    case 802:
                        achievements.TriggerAchievement("Belly_Beatboxer");
                        break;
                    case 850:
                        achievements.TriggerAchievement("Gas_Guru");
                        break;
                    case 875:
                        achievements.TriggerAchievement("Pungent_Picasso");
                        break;
                    case 900:
                        achievements.TriggerAchievement("Flatulence_Philanthropist");
                        break;
                    case 1000:
                        achievements.TriggerAchievement("Stench_Samurai");
                        break;
                    case 1150:
                        achievements.TriggerAchievement("Gassy_Guardian");
                        break;
                    case 1200:
                        achievements.TriggerAchievement("Farting_Fascinator");
                        break;
                    case 1225:
                        achievements.TriggerAchievement("Odorous_Overlord");
                        break;
                    // At the last milestone the lady's explosion starts, and the clicked lady
                    // object is destroyed, so no further lady clicks can reach this switch during
                    // this run.
                    case 1250:
                        achievements.TriggerAchievement("Malodorous_Maestro");
                        StartCoroutine(PlayBoomAnimationLady());
                        Destroy(hit.collider.gameObject);
                        break;
                    default:
                        break;
                }
            }
        }
    }

    private void CheckPigHit()
    {
        RaycastHit2D hit = Physics2D.CircleCast(Camera.main.ScreenToWorldPoint(Input.mousePosition), 0.01f,
            Vector2.zero);

        if (hit.collider != null)
        {
            if (hit.collider.gameObject.CompareTag("Pig"))
            {
                // Same alternation as the lady: burp on an even count before the increment, fart
                // on an odd one.
                if (pigClicks % 2 == 0)
                {
                    hit.collider.GetComponent<Animator>().SetTrigger(Burp);
                }
                else
                {
                    hit.collider.GetComponent<Animator>().SetTrigger(Fart);
                }

                pigClicks++;
                // Milestones match the count after the increment exactly; the values 25 and 55
                // both pass the same achievement name to TriggerAchievement.
                switch (pigClicks)
                {
                    case 1:
                        achievements.TriggerAchievement("You_swine!");
                        break;
                    case 25:
                        achievements.TriggerAchievement("Bovine_Blaster");
                        break;
                    case 55:
                        achievements.TriggerAchievement("Bovine_Blaster");
                        break;
                    case 75:
                        achievements.TriggerAchievement("Porcine_Puffer");
                        break;
                    case 125:
                        achievements.TriggerAchievement("Piggy_Perfumer");
                        break;
                    case 175:
                        achievements.TriggerAchievement("Farting_Farmer");
                        break;
                    case 250:
                        achievements.TriggerAchievement("Swine_Symphony");
                        break;
                    case 300:
                        achievements.TriggerAchievement("Stenchy_Sow");
                        break;
                    case 325:
                        achievements.TriggerAchievement("Fetid_Farrower");
                        break;
                    case 375:
                        achievements.TriggerAchievement("Gassy_Grunter");
                        break;
                    case 400:
                        achievements.TriggerAchievement("Snorting_Scentmaster");
                        break;
                    case 450:
                        achievements.TriggerAchievement("Swine_Squaller");
                        break;
                    case 500:
                        achievements.TriggerAchievement("Stinkhog_Hero");
                        break;
                    case 550:
                        achievements.TriggerAchievement("Fetid_Fart_Fanfare");
                        break;
                    case 590:
                        achievements.TriggerAchievement("Flatulence_Fury");
                        break;
                    case 640:
                        achievements.TriggerAchievement("Rump_Ripper");
                        break;
                    case 675:
                        achievements.TriggerAchievement("Blast_Brigade");
                        break;
                    case 725:
                        achievements.TriggerAchievement("Gas_Geyser");
                        break;
                    case 780:
                        achievements.TriggerAchievement("Farting_Phenom");
                        break;
                    case 825:
                        achievements.TriggerAchievement("Stench_Commander");
                        break;
                    case 900:
                        achievements.TriggerAchievement("Belch_Berserker");
                        break;
                    case 950:
                        achievements.TriggerAchievement("Toxic_Typhoon");
                        break;
                    case 1100:
                        achievements.TriggerAchievement("Gaseous_Gladiator");
                        break;
                    case 1125:
                        achievements.TriggerAchievement("Belch_Bombardier");
                        break;
                    case 1150:
                        achievements.TriggerAchievement("Stench_Sovereign");
                        break;
                    // The final pig milestone starts the pig explosion and destroys the clicked
                    // pig object.
                    case 1175:
                        achievements.TriggerAchievement("Stink_Stalwart");
                        StartCoroutine(PlayBoomAnimationPig());
                        Destroy(hit.collider.gameObject);
                        break;
                    default:
                        break;
                }
            }
        }
    }

    private void CheckFliesHit()
    {
        RaycastHit2D hit = Physics2D.CircleCast(Camera.main.ScreenToWorldPoint(Input.mousePosition), 0.01f,
            Vector2.zero);

        if (hit.collider != null)
        {
            if (hit.collider.gameObject.CompareTag("Flies"))
            {
                // The flies achievement is triggered on every hit on a Flies-tagged collider, not
                // only the first.
                achievements.TriggerAchievement("Flies_fly_to_shit");
                // The hit collider's object must have a parent with a SpriteRenderer: the parent's
                // sprite is hidden now, and the coroutine destroys the parent once the explosion
                // ends.
                StartCoroutine(PlayBoomAnimationFlies(hit.collider.gameObject,
                    hit.collider.gameObject.transform.parent.gameObject));
                hit.collider.gameObject.transform.parent.gameObject.GetComponent<SpriteRenderer>().enabled = false;
            }
        }
    }

    /// <summary>
    /// Reshapes the belly's click area to match its drawn size, based on the current total. It
    /// overwrites the first 18 points of the existing polygon, so the collider must have at least
    /// 18 points. At a total of 850 or less, the points are written back unchanged.
    /// </summary>
    void SetBellyCollider()
    {
        List<Vector2> pointsList = new List<Vector2>(bellyCollider.points);

        // The bands are open at 850 and then half-open upward; for example, a total of 850 keeps
        // the current shape, 851 takes this first outline, and 2000 falls in the next band, [1600,
        // 2300).
        if (TotalClick > 850 && TotalClick < 1600)
        {
            pointsList[0] = new Vector2(0.4554659f, -0.8004204f);
            pointsList[1] = new Vector2(0.7718779f, -0.7171577f);
            pointsList[2] = new Vector2(1.094084f, -0.5726343f);
            pointsList[3] = new Vector2(1.179925f, -0.2584613f);
            pointsList[4] = new Vector2(1.103764f, -0.07255983f);
            pointsList[5] = new Vector2(0.8635923f, 0.1022139f);
            pointsList[6] = new Vector2(0.4772696f, 0.2321503f);
            pointsList[7] = new Vector2(0.164692f, 0.2579509f);
            pointsList[8] = new Vector2(-0.1897376f, 0.2573294f);
            pointsList[9] = new Vector2(-0.5101345f, 0.204382f);
            pointsList[10] = new Vector2(-0.7519832f, 0.09331551f);
            pointsList[11] = new Vector2(-0.9696813f, -0.006248757f);
            pointsList[12] = new Vector2(-1.088429f, -0.1877712f);
            pointsList[13] = new Vector2(-1.137106f, -0.3570036f);
            pointsList[14] = new Vector2(-1.070647f, -0.5960522f);
            pointsList[15] = new Vector2(-0.8275755f, -0.693608f);
            pointsList[16] = new Vector2(-0.4511734f, -0.8008778f);
            pointsList[17] = new Vector2(0.1132981f, -0.8128545f);
        }
        else if (TotalClick >= 1600 && TotalClick < 2300)
        {
            pointsList[0] = new Vector2(0.5486024f, -0.8857956f);
            pointsList[1] = new Vector2(0.8378495f, -0.7870101f);
            pointsList[2] = new Vector2(1.134158f, -0.6219569f);
            pointsList[3] = new Vector2(1.22f, -0.3601891f);
            pointsList[4] = new Vector2(1.141353f, -0.07792974f);
            pointsList[5] = new Vector2(0.879702f, 0.145173f);
            pointsList[6] = new Vector2(0.4960643f, 0.3046439f);
            pointsList[7] = new Vector2(0.1271028f, 0.3519241f);
            pointsList[8] = new Vector2(-0.2182533f, 0.3388028f);
            pointsList[9] = new Vector2(-0.526101f, 0.2806662f);
            pointsList[10] = new Vector2(-0.7537573f, 0.1695997f);
            pointsList[11] = new Vector2(-0.9717182f, 0.03652479f);
            pointsList[12] = new Vector2(-1.088429f, -0.1877712f);
            pointsList[13] = new Vector2(-1.16427f, -0.3570036f);
            pointsList[14] = new Vector2(-1.070647f, -0.5960522f);
            pointsList[15] = new Vector2(-0.8741438f, -0.7479377f);
            pointsList[16] = new Vector2(-0.4628155f, -0.8901336f);
            pointsList[17] = new Vector2(0.1094174f, -0.9021105f);
        }
        else if (TotalClick >= 2300 && TotalClick < 2820)
        {
            pointsList[0] = new Vector2(0.6304476f, -1.008563f);
            pointsList[1] = new Vector2(0.9106008f, -0.9006839f);
            pointsList[2] = new Vector2(1.20691f, -0.6719734f);
            pointsList[3] = new Vector2(1.274563f, -0.3283604f);
            pointsList[4] = new Vector2(1.173182f, -0.01881933f);
            pointsList[5] = new Vector2(0.9570002f, 0.2315652f);
            pointsList[6] = new Vector2(0.5556492f, 0.455592f);
            pointsList[7] = new Vector2(0.1032689f, 0.5147891f);
            pointsList[8] = new Vector2(-0.289755f, 0.4818062f);
            pointsList[9] = new Vector2(-0.6044508f, 0.3921639f);
            pointsList[10] = new Vector2(-0.8147504f, 0.2632677f);
            pointsList[11] = new Vector2(-1.030533f, 0.07355632f);
            pointsList[12] = new Vector2(-1.153779f, -0.152918f);
            pointsList[13] = new Vector2(-1.181697f, -0.3787869f);
            pointsList[14] = new Vector2(-1.114213f, -0.6243705f);
            pointsList[15] = new Vector2(-0.9177103f, -0.8067524f);
            pointsList[16] = new Vector2(-0.5115849f, -1.00218f);
            pointsList[17] = new Vector2(0.1139644f, -1.061254f);
        }
        else if (TotalClick >= 2820 && TotalClick < 3120)
        {
            pointsList[0] = new Vector2(0.6395414f, -1.090409f);
            pointsList[1] = new Vector2(0.9833521f, -0.977982f);
            pointsList[2] = new Vector2(1.320583f, -0.7447246f);
            pointsList[3] = new Vector2(1.398741f, -0.2938667f);
            pointsList[4] = new Vector2(1.259416f, 0.03292131f);
            pointsList[5] = new Vector2(1.050133f, 0.3005527f);
            pointsList[6] = new Vector2(0.562548f, 0.5349277f);
            pointsList[7] = new Vector2(0.1205158f, 0.6355174f);
            pointsList[8] = new Vector2(-0.2863057f, 0.5887369f);
            pointsList[9] = new Vector2(-0.6320457f, 0.4921958f);
            pointsList[10] = new Vector2(-0.880169f, 0.3443867f);
            pointsList[11] = new Vector2(-1.082868f, 0.1625255f);
            pointsList[12] = new Vector2(-1.295083f, -0.0979664f);
            pointsList[13] = new Vector2(-1.325618f, -0.4023375f);
            pointsList[14] = new Vector2(-1.216266f, -0.7211899f);
            pointsList[15] = new Vector2(-0.9386443f, -0.9559066f);
            pointsList[16] = new Vector2(-0.5115849f, -1.083299f);
            pointsList[17] = new Vector2(0.1296649f, -1.129289f);
        }
        else if (TotalClick >= 3120 && TotalClick < 3599)
        {
            pointsList[0] = new Vector2(0.6395414f, -1.090409f);
            pointsList[1] = new Vector2(0.9833521f, -0.977982f);
            pointsList[2] = new Vector2(1.320583f, -0.7447246f);
            pointsList[3] = new Vector2(1.398741f, -0.2938667f);
            pointsList[4] = new Vector2(1.259416f, 0.03292131f);
            pointsList[5] = new Vector2(1.050133f, 0.3005527f);
            pointsList[6] = new Vector2(0.562548f, 0.5349277f);
            pointsList[7] = new Vector2(0.1205158f, 0.6355174f);
            pointsList[8] = new Vector2(-0.2863057f, 0.5887369f);
            pointsList[9] = new Vector2(-0.6320457f, 0.4921958f);
            pointsList[10] = new Vector2(-0.880169f, 0.3443867f);
            pointsList[11] = new Vector2(-1.082868f, 0.1625255f);
            pointsList[12] = new Vector2(-1.295083f, -0.0979664f);
            pointsList[13] = new Vector2(-1.325618f, -0.4023375f);
            pointsList[14] = new Vector2(-1.216266f, -0.7211899f);
            pointsList[15] = new Vector2(-0.9386443f, -0.9559066f);
            pointsList[16] = new Vector2(-0.5115849f, -1.083299f);
            pointsList[17] = new Vector2(0.1296649f, -1.129289f);
        }
        else if (TotalClick >= 3599 && TotalClick < 3905)
        {
            pointsList[0] = new Vector2(0.767433f, -1.41369f);
            pointsList[1] = new Vector2(1.100586f, -1.24087f);
            pointsList[2] = new Vector2(1.423837f, -0.8902189f);
            pointsList[3] = new Vector2(1.445675f, -0.3173335f);
            pointsList[4] = new Vector2(1.259416f, 0.03292131f);
            pointsList[5] = new Vector2(1.071449f, 0.3147629f);
            pointsList[6] = new Vector2(0.5945209f, 0.5882158f);
            pointsList[7] = new Vector2(0.1027531f, 0.7385411f);
            pointsList[8] = new Vector2(-0.3360413f, 0.6988657f);
            pointsList[9] = new Vector2(-0.6427034f, 0.5774568f);
            pointsList[10] = new Vector2(-0.9405623f, 0.411885f);
            pointsList[11] = new Vector2(-1.164576f, 0.2193662f);
            pointsList[12] = new Vector2(-1.380344f, -0.0979664f);
            pointsList[13] = new Vector2(-1.478377f, -0.4698358f);
            pointsList[14] = new Vector2(-1.404551f, -0.9130272f);
            pointsList[15] = new Vector2(-0.9990376f, -1.371554f);
            pointsList[16] = new Vector2(-0.4511917f, -1.569997f);
            pointsList[17] = new Vector2(0.3250547f, -1.615987f);
        }
        else if (TotalClick >= 3905 && TotalClick < 4250)
        {
            pointsList[0] = new Vector2(0.8796336f, -1.907373f);
            pointsList[1] = new Vector2(1.295067f, -1.614872f);
            pointsList[2] = new Vector2(1.521078f, -0.8976989f);
            pointsList[3] = new Vector2(1.445675f, -0.3173335f);
            pointsList[4] = new Vector2(1.259416f, 0.03292131f);
            pointsList[5] = new Vector2(1.071449f, 0.3147629f);
            pointsList[6] = new Vector2(0.5945209f, 0.5882158f);
            pointsList[7] = new Vector2(0.1027531f, 0.7385411f);
            pointsList[8] = new Vector2(-0.3360413f, 0.6988657f);
            pointsList[9] = new Vector2(-0.6427034f, 0.5774568f);
            pointsList[10] = new Vector2(-0.9405623f, 0.411885f);
            pointsList[11] = new Vector2(-1.164576f, 0.2193662f);
            pointsList[12] = new Vector2(-1.380344f, -0.0979664f);
            pointsList[13] = new Vector2(-1.523258f, -0.6343967f);
            pointsList[14] = new Vector2(-1.479351f, -1.34687f);
            pointsList[15] = new Vector2(-1.230919f, -1.745556f);
            pointsList[16] = new Vector2(-0.6755929f, -2.15344f);
            pointsList[17] = new Vector2(0.2352943f, -2.229351f);
        }
        else if (TotalClick >= 4250 && TotalClick < 5200)
        {
            pointsList[0] = new Vector2(1.129025f, -2.241664f);
            pointsList[1] = new Vector2(1.295067f, -1.614872f);
            pointsList[2] = new Vector2(1.521078f, -0.8976989f);
            pointsList[3] = new Vector2(1.445675f, -0.3173335f);
            pointsList[4] = new Vector2(1.259416f, 0.03292131f);
            pointsList[5] = new Vector2(1.132568f, 0.3595836f);
            pointsList[6] = new Vector2(0.6618414f, 0.6555363f);
            pointsList[7] = new Vector2(-0.1326733f, 0.7834213f);
            pointsList[8] = new Vector2(-0.3523397f, 0.7559103f);
            pointsList[9] = new Vector2(-0.6875241f, 0.6467252f);
            pointsList[10] = new Vector2(-0.9609353f, 0.4485565f);
            pointsList[11] = new Vector2(-1.164576f, 0.2193662f);
            pointsList[12] = new Vector2(-1.380344f, -0.0979664f);
            pointsList[13] = new Vector2(-1.523258f, -0.6343967f);
            pointsList[14] = new Vector2(-1.441951f, -1.668511f);
            pointsList[15] = new Vector2(-1.215959f, -2.239239f);
            pointsList[16] = new Vector2(-0.7578734f, -2.460122f);
            pointsList[17] = new Vector2(0.3400149f, -2.483672f);
        }
        else if (TotalClick >= 5200)
        {
            pointsList[0] = new Vector2(1.30413f, -2.342482f);
            pointsList[1] = new Vector2(1.454253f, -1.880183f);
            pointsList[2] = new Vector2(1.521078f, -0.8976989f);
            pointsList[3] = new Vector2(1.445675f, -0.3173335f);
            pointsList[4] = new Vector2(1.259416f, 0.03292131f);
            pointsList[5] = new Vector2(1.132568f, 0.3595836f);
            pointsList[6] = new Vector2(0.6618414f, 0.6555363f);
            pointsList[7] = new Vector2(-0.1326733f, 0.7834213f);
            pointsList[8] = new Vector2(-0.3523397f, 0.7559103f);
            pointsList[9] = new Vector2(-0.6875241f, 0.6467252f);
            pointsList[10] = new Vector2(-0.9609353f, 0.4485565f);
            pointsList[11] = new Vector2(-1.164576f, 0.2193662f);
            pointsList[12] = new Vector2(-1.380344f, -0.0979664f);
            pointsList[13] = new Vector2(-1.523258f, -0.6343967f);
            pointsList[14] = new Vector2(-1.441951f, -1.668511f);
            pointsList[15] = new Vector2(-1.348614f, -2.3772f);
            pointsList[16] = new Vector2(-0.7578734f, -2.460122f);
            pointsList[17] = new Vector2(0.3400149f, -2.483672f);
        }

        // A list built from the collider's points is edited, then assigned back as a new array;
        // changing the points only takes effect through this assignment.
        bellyCollider.points = pointsList.ToArray();
    }

    private void ClickCount()
    {
        // gameStarted is set by the first belly hit of the scene; this class never clears it.
        gameStarted = true;
        TotalClick++;
        _burpCount++;
        _fartCount++;
        _enlargeCount++;
        _boomCount++;

        // Burp is checked first, so a fart starts only when the burp count is below 4. If every
        // click lands after the previous animation ended, clicks 4 and 8 burp, and at click 10 the
        // burp count is only 2 while the fart count reaches 10, so a fart plays.
        if (_burpCount >= 4 && !_isAnimPlay)
        {
            StartCoroutine(PlayBurpAnimation());
        }
        else if (_fartCount >= 10 && !_isAnimPlay)
        {
            StartCoroutine(PlayFartAnimation());
        }

        // The new total is passed on in this order: the achievement milestones, then the repeating
        // spawns, then the collider outline.
        CheckAchievement();
        RepeatedAchievementsEffects();
        SetBellyCollider();
    }

    IEnumerator PlayBurpAnimation()
    {
        SoundManager.Instance.PlayBurpSound();
        // Clicks keep incrementing _burpCount during the 0.8 seconds; it is only set to zero when
        // the wait ends, together with releasing the shared guard.
        _isAnimPlay = true;
        characterAnim.SetTrigger(Burp);
        if (isSoot)
        {
            sootAnim.SetTrigger(Burp);
        }

        yield return new WaitForSeconds(0.8f);
        _burpCount = 0;
        _isAnimPlay = false;
    }

    IEnumerator PlayFartAnimation()
    {
        // Mirrors the burp coroutine with a 0.7-second wait, after which only _fartCount is reset;
        // the burp count keeps what it had.
        SoundManager.Instance.PlayFartSound();
        _isAnimPlay = true;
        characterAnim.SetTrigger(Fart);
        if (isSoot)
        {
            sootAnim.SetTrigger(Fart);
        }

        yield return new WaitForSeconds(0.7f);
        _fartCount = 0;
        _isAnimPlay = false;
    }

    /// <summary>
    /// Called through CharacterBellyGrows. The Grow trigger plays on the current belly controller
    /// first, and StageCount changes only after 0.6 seconds, when the next stage's controller
    /// replaces it.
    /// </summary>
    IEnumerator PlayEnlargeAnimation(int stage)
    {
        SoundManager.Instance.PlayEnlargeSound();
        _isAnimPlay = true;
        characterBellyAnim.SetTrigger(Grow);
        yield return new WaitForSeconds(0.6f);
        _enlargeCount = 0;
        StageCount = stage;
        _isAnimPlay = false;
    }

    /// <summary>
    /// The final explosion: the boom object replaces the character, which stays inactive
    /// afterwards. Three firework prefabs are spawned through nested HelperFunctions.Invoke calls,
    /// each scheduled from inside the previous callback, and each copy is destroyed two seconds
    /// after it is created.
    /// </summary>
    IEnumerator PlayBoomAnimation()
    {
        SoundManager.Instance.PlayBoomSound();
        _isAnimPlay = true;
        boomObject.SetActive(true);
        characterAnim.gameObject.SetActive(false);

        HelperFunctions.Invoke(this, () =>
        {
            Destroy(Instantiate(firework1, new Vector3(0, -3.5f, 0), Quaternion.identity), 2);
            HelperFunctions.Invoke(this, () =>
            {
                Destroy(Instantiate(firework2, new Vector3(3.5f, 0, 0), Quaternion.identity), 2);
                HelperFunctions.Invoke(this, () =>
                {
                    Destroy(Instantiate(firework3, new Vector3(-3.5f, 0, 0), Quaternion.identity), 2);
                }, 0.3f, true);
            }, 0.3f, true);
        }, 0.3f, true);

        // After four seconds the boom is hidden and the guard is released, and a further delayed
        // call shows the curtain and plays the seventh rooster clip on the background source.
        yield return new WaitForSeconds(4f);
        boomObject.SetActive(false);
        _boomCount = 0;
        _isAnimPlay = false;
        HelperFunctions.Invoke(this, () =>
        {
            curtain.SetActive(true);
            SoundManager.Instance.bgSource.clip = roosterMusic[6];
            SoundManager.Instance.bgSource.Play();
        }, 0.2f, true);
    }

    /// <summary>
    /// Same firework chain as PlayBoomAnimation, but the character stays visible and no curtain or
    /// music follows; it is started when the lady object is destroyed.
    /// </summary>
    IEnumerator PlayBoomAnimationLady()
    {
        SoundManager.Instance.PlayBoomSound();
        _isAnimPlay = true;
        boomLObject.SetActive(true);
        HelperFunctions.Invoke(this, () =>
        {
            Destroy(Instantiate(firework1, new Vector3(0, -3.5f, 0), Quaternion.identity), 2);
            HelperFunctions.Invoke(this, () =>
            {
                Destroy(Instantiate(firework2, new Vector3(3.5f, 0, 0), Quaternion.identity), 2);
                HelperFunctions.Invoke(this, () =>
                {
                    Destroy(Instantiate(firework3, new Vector3(-3.5f, 0, 0), Quaternion.identity), 2);
                }, 0.3f, true);
            }, 0.3f, true);
        }, 0.3f, true);

        yield return new WaitForSeconds(4f);
        boomLObject.SetActive(false);
        _boomCount = 0;
        _isAnimPlay = false;
    }

    /// <summary>
    /// Pig version of the explosion: boomPObject is shown for four seconds with the shared firework
    /// chain, and the character and music are left alone.
    /// </summary>
    IEnumerator PlayBoomAnimationPig()
    {
        SoundManager.Instance.PlayBoomSound();
        _isAnimPlay = true;
        boomPObject.SetActive(true);
        HelperFunctions.Invoke(this, () =>
        {
            Destroy(Instantiate(firework1, new Vector3(0, -3.5f, 0), Quaternion.identity), 2);
            HelperFunctions.Invoke(this, () =>
            {
                Destroy(Instantiate(firework2, new Vector3(3.5f, 0, 0), Quaternion.identity), 2);
                HelperFunctions.Invoke(this, () =>
                {
                    Destroy(Instantiate(firework3, new Vector3(-3.5f, 0, 0), Quaternion.identity), 2);
                }, 0.3f, true);
            }, 0.3f, true);
        }, 0.3f, true);

        yield return new WaitForSeconds(4f);
        boomPObject.SetActive(false);
        _boomCount = 0;
        _isAnimPlay = false;
    }

    /// <summary>
    /// boom is the hit Flies collider's own object, whose Animator and SpriteRenderer are turned on
    /// to play the blast; go is its parent, destroyed at the end, which also removes boom as its
    /// child.
    /// </summary>
    IEnumerator PlayBoomAnimationFlies(GameObject boom, GameObject go)
    {
        SoundManager.Instance.PlayBoomSound();
        _isAnimPlay = true;
        boom.GetComponent<Animator>().enabled = true;
        boom.GetComponent<SpriteRenderer>().enabled = true;
        HelperFunctions.Invoke(this, () =>
        {
            Destroy(Instantiate(firework1, new Vector3(0, -3.5f, 0), Quaternion.identity), 2);
            HelperFunctions.Invoke(this, () =>
            {
                Destroy(Instantiate(firework2, new Vector3(3.5f, 0, 0), Quaternion.identity), 2);
                HelperFunctions.Invoke(this, () =>
                {
                    Destroy(Instantiate(firework3, new Vector3(-3.5f, 0, 0), Quaternion.identity), 2);
                }, 0.3f, true);
            }, 0.3f, true);
        }, 0.3f, true);

        yield return new WaitForSeconds(4f);
        boom.SetActive(false);
        _boomCount = 0;
        _isAnimPlay = false;
        Destroy(go);
    }

    void CheckAchievement()
    {
        // Matches exact totals only: because the total rises by one per belly hit, each milestone
        // is met once. A continued save that starts past a milestone does not fire it again. Each
        // case passes the next index from 0 to 49 to OpenAchievement.
        switch (TotalClick)
        {
            case 10:
                AchievementUnity.Instance.OpenAchievement(0);
                achievements.TriggerAchievement("First_Fart!");
                break;
            case 50:
                AchievementUnity.Instance.OpenAchievement(1);
                achievements.TriggerAchievement("Bite_of_sausage!");
                break;
            case 100:
                AchievementUnity.Instance.OpenAchievement(2);
                achievements.TriggerAchievement("Chew_it!");
                break;
            case 150:
                AchievementUnity.Instance.OpenAchievement(3);
                achievements.TriggerAchievement("Fart_beautiful_as_a_butterfly!");
                break;
            case 200:
                AchievementUnity.Instance.OpenAchievement(4);
                achievements.TriggerAchievement("Gas_killer!");
                break;
            case 300:
                AchievementUnity.Instance.OpenAchievement(5);
                achievements.TriggerAchievement("Cockroaches_under_the_pillows!");
                break;
            case 350:
                AchievementUnity.Instance.OpenAchievement(6);
                achievements.TriggerAchievement("Does_your_old_man_know_you're_a_devourer?");
                break;
            case 420:
                AchievementUnity.Instance.OpenAchievement(7);
                achievements.TriggerAchievement("We're_farting_not_sleeping!");
                break;
            case 500:
                AchievementUnity.Instance.OpenAchievement(8);
                achievements.TriggerAchievement("Burp_and_fart_and_then_eat!");
                break;
            case 600:
                AchievementUnity.Instance.OpenAchievement(9);
                achievements.TriggerAchievement("Enjoy_your_meal,_glutton!");
                break;
            case 720:
                AchievementUnity.Instance.OpenAchievement(10);
                achievements.TriggerAchievement("Ah,_these_women!_A_man_would_eat_them_by_the_spoonful!");
                break;
            case 850:
                AchievementUnity.Instance.OpenAchievement(11);
                achievements.TriggerAchievement("You're_a_fat_guy!");
                break;
            case 1000:
                AchievementUnity.Instance.OpenAchievement(12);
                achievements.TriggerAchievement("May_you_burst!");
                break;
            case 1130:
                AchievementUnity.Instance.OpenAchievement(13);
                achievements.TriggerAchievement("Stinky_business");
                break;
            case 1300:
                AchievementUnity.Instance.OpenAchievement(14);
                achievements.TriggerAchievement("Kill_me_with_your_breath!");
                break;
            case 1400:
                AchievementUnity.Instance.OpenAchievement(15);
                achievements.TriggerAchievement("Cow,_served!");
                break;
            case 1600:
                AchievementUnity.Instance.OpenAchievement(16);
                achievements.TriggerAchievement("Porker!");
                break;
            case 1800:
                AchievementUnity.Instance.OpenAchievement(17);
                achievements.TriggerAchievement("Body_positive");
                break;
            case 2100:
                AchievementUnity.Instance.OpenAchievement(18);
                achievements.TriggerAchievement("Set_the_fart_free!");
                break;
            case 2250:
                AchievementUnity.Instance.OpenAchievement(19);
                achievements.TriggerAchievement("Man,_I_would_eat_something!");
                break;
            case 2300:
                AchievementUnity.Instance.OpenAchievement(20);
                achievements.TriggerAchievement("Beggars_can't_be_choosers");
                break;
            case 2400:
                AchievementUnity.Instance.OpenAchievement(21);
                achievements.TriggerAchievement("Hocus_pocus,_fart!");
                break;
            case 2450:
                AchievementUnity.Instance.OpenAchievement(22);
                achievements.TriggerAchievement("A_rooster_on_a_stick!");
                break;
            case 2500:
                AchievementUnity.Instance.OpenAchievement(23);
                achievements.TriggerAchievement("I'm_going_to_explode!");
                break;
            case 2550:
                AchievementUnity.Instance.OpenAchievement(24);
                achievements.TriggerAchievement("Play,_music!");
                break;
            case 2700:
                AchievementUnity.Instance.OpenAchievement(25);
                achievements.TriggerAchievement("The_roosters_are_also_farting!");
                break;
            case 2820:
                AchievementUnity.Instance.OpenAchievement(26);
                achievements.TriggerAchievement("Farts_can_be_surprising!");
                break;
            case 2900:
                AchievementUnity.Instance.OpenAchievement(27);
                achievements.TriggerAchievement("Folks,_someone_has_overeaten_here!");
                break;
            case 3000:
                AchievementUnity.Instance.OpenAchievement(28);
                achievements.TriggerAchievement("Fart_and_listen!");
                break;
            case 3050:
                AchievementUnity.Instance.OpenAchievement(29);
                achievements.TriggerAchievement("Appetite_comes_with_eating");
                break;
            case 3120:
                AchievementUnity.Instance.OpenAchievement(30);
                achievements.TriggerAchievement("Big_belly,_big_power!");
                break;
            case 3210:
                AchievementUnity.Instance.OpenAchievement(31);
                achievements.TriggerAchievement("The_Pig_in_Wonderland");
                break;
            case 3325:
                AchievementUnity.Instance.OpenAchievement(32);
                achievements.TriggerAchievement("Cheers!");
                break;
            // RepeatedAchievementsEffects reads achievements[33] and [32] from the same
            // AchievementUnity container; OpenAchievement receives those indices at totals 3472
            // and 3325.
            case 3472:
                AchievementUnity.Instance.OpenAchievement(33);
                achievements.TriggerAchievement("I_would_sooner_fail_than_give_up");
                break;
            case 3599:
                AchievementUnity.Instance.OpenAchievement(34);
                achievements.TriggerAchievement("Pregnancy_belly");
                break;
            case 3630:
                AchievementUnity.Instance.OpenAchievement(35);
                achievements.TriggerAchievement("Still_not_enough_for_him!");
                break;
            case 3800:
                AchievementUnity.Instance.OpenAchievement(36);
                achievements.TriggerAchievement("Dancing,_carousing,_frolic!");
                break;
            case 3905:
                AchievementUnity.Instance.OpenAchievement(37);
                achievements.TriggerAchievement("Is_there_an_explosion_coming?");
                break;
            case 3955:
                AchievementUnity.Instance.OpenAchievement(38);
                achievements.TriggerAchievement("Axe,_hoe,_naked_woman!");
                break;
            case 4095:
                AchievementUnity.Instance.OpenAchievement(39);
                achievements.TriggerAchievement("Loosen up your fart!");
                break;
            case 4140:
                AchievementUnity.Instance.OpenAchievement(40);
                achievements.TriggerAchievement("Bombardment_with_farts");
                break;
            case 4250:
                AchievementUnity.Instance.OpenAchievement(41);
                achievements.TriggerAchievement("Monster_or_belly?");
                break;
            case 4333:
                AchievementUnity.Instance.OpenAchievement(42);
                achievements.TriggerAchievement("Ladies_and_gentlemen,_burp_with_us!");
                break;
            case 4444:
                AchievementUnity.Instance.OpenAchievement(43);
                achievements.TriggerAchievement("A_swine_and_a_pig_in_one!");
                break;
            case 4500:
                AchievementUnity.Instance.OpenAchievement(44);
                achievements.TriggerAchievement("Flies_like_vultures!");
                break;
            case 4550:
                AchievementUnity.Instance.OpenAchievement(45);
                achievements.TriggerAchievement("Even_a_fly_farts!");
                break;
            case 4600:
                AchievementUnity.Instance.OpenAchievement(46);
                achievements.TriggerAchievement("You_look_bad_from_your_belly");
                break;
            case 4650:
                AchievementUnity.Instance.OpenAchievement(47);
                achievements.TriggerAchievement("We_will_be_torn_apart_by_farts,_not_crows!");
                break;
            case 5200:
                AchievementUnity.Instance.OpenAchievement(48);
                achievements.TriggerAchievement("Countdown_to_explosion");
                break;
            // OnApplicationPause checks achievements[49], the index passed to OpenAchievement at
            // this last milestone.
            case 5500:
                AchievementUnity.Instance.OpenAchievement(49);
                achievements.TriggerAchievement("Explosion!");
                break;
            default:
                break;
        }
    }

    public void OnClickExit()
    {
        SoundManager.Instance.PlayExitButtonSound();
        exitButtonAnim.SetTrigger(Exit);
        // The save runs at once, before the delayed scene load, so the counters are stored even
        // while the exit animation is still playing.
        SaveManager.Instance.SaveData(TotalClick, StageCount, _burpCount, _fartCount, _enlargeCount, _boomCount);
        // Loading scene 0 is put off briefly so the Exit trigger on the button can play first.
        HelperFunctions.Invoke(this, () => { SceneManager.LoadScene(0); }, 0.3f, true);
    }

    public void onClickExitAtCurtain()
    {
        SoundManager.Instance.PlayExitButtonSound();
        exitButtonAnimCurtain.SetTrigger(Exit);
        // This exit does not save, unlike OnClickExit. After BoomAndCurtainFalls the reset state
        // has already been written.
        HelperFunctions.Invoke(this, () => { SceneManager.LoadScene(0); }, 0.3f, true);
    }

    // Function to check if the mouse is over a UI button
    static bool IsMouseOverButton()
    {
        PointerEventData pointerData = new PointerEventData(EventSystem.current);
        pointerData.position = Input.mousePosition;

        List<RaycastResult> results = new List<RaycastResult>();
        // Requires EventSystem.current to be set; every UI hit under the pointer is collected, not
        // just the topmost one.
        EventSystem.current.RaycastAll(pointerData, results);

        foreach (RaycastResult result in results)
        {
            // Any Button among the hits counts, even one hidden behind another UI element.
            if (result.gameObject.GetComponent<Button>() != null)
            {
                return true; // Mouse is over a UI button
            }
        }

        return false; // Mouse is not over any UI button
    }

    void ActiveMouseGas()
    {
        // Called every frame while over a button, so the particles follow the pointer
        // continuously.
        Vector3 worldPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        worldPosition.z = 0f; // Ensure the z-position is zero for 2D
        gasParticles.transform.position = worldPosition;
        // SetActive is only called when the object is inactive, so it is not switched every frame.
        if (!gasParticles.gameObject.activeSelf)
        {
            gasParticles.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Unity calls this with true when the application is paused or loses focus on some platforms;
    /// resuming (false) does nothing here.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            // Once the last achievement has been achieved, a pause stores a fully reset run, with
            // StageCount also set to zero, and clears every achieved flag in memory; otherwise the
            // current counters are saved as they are.
            if (AchievementUnity.Instance.achivementsContainer.achievements[49].achieved)
            {
                TotalClick = 0;
                StageCount = 0;
                _burpCount = 0;
                _fartCount = 0;
                _enlargeCount = 0;
                _boomCount = 0;
                SaveManager.Instance.SaveData(TotalClick, StageCount, _burpCount, _fartCount, _enlargeCount, _boomCount);

                foreach (AchievementClass achievement in AchievementUnity.Instance.achivementsContainer.achievements)
                {
                    achievement.achieved = false;
                }
            }
            else
            {
                SaveManager.Instance.SaveData(TotalClick, StageCount, _burpCount, _fartCount, _enlargeCount,
                    _boomCount);
            }
        }
    }

    private void OnDisable()
    {
    }

    public void CursorTurnHoof()
    {
        hoof = true;
    }

    /// <summary>
    /// Public entry point for growing the belly to the given stage. It does not check _isAnimPlay,
    /// and while its 0.6-second coroutine runs, ClickCount starts no burp or fart.
    /// </summary>
    public void CharacterBellyGrows(int stage)
    {
        StartCoroutine(PlayEnlargeAnimation(stage));
    }

    public void CharacterGetsFatter()
    {
    }

    /// <summary>
    /// Only the character body animator is changed here; the belly keeps the stage controller set
    /// through StageCount.
    /// </summary>
    public void ChangeCharacterDress(AnimatorOverrideController controller)
    {
        characterAnim.runtimeAnimatorController = controller;
    }

    /// <summary>
    /// A new copy of obj is created at trans.position each call, so repeated calls add more copies;
    /// obj itself is neither moved nor enabled.
    /// </summary>
    public void NewCharacterAppears(GameObject obj, Transform trans)
    {
        Instantiate(obj, trans.position, Quaternion.identity);
    }

    public void RoosterTurnsMusicOn(int musicNumber)
    {
        // Only indices that are too large are clamped; for example, with seven clips, 9 becomes 6.
        // A negative index is passed through unchanged.
        if (musicNumber >= roosterMusic.Length)
        {
            musicNumber = roosterMusic.Length - 1;
        }

        SoundManager.Instance.bgSource.clip = roosterMusic[musicNumber];
        SoundManager.Instance.bgSource.Play();
        // Looping is turned off so that the clip ends and Update can see that isPlaying is false,
        // which spawns the rooster.
        SoundManager.Instance.bgSource.loop = false;
        // A GameObject tagged Radio with at least one child must exist: its animator gets play set
        // to true, and its first child is shown.
        var radio = GameObject.FindGameObjectWithTag("Radio");
        radio.GetComponent<Animator>().SetBool("play", true);
        radio.transform.GetChild(0).gameObject.SetActive(true);
        roosterPlayedMusic = true;
        // The radio state is written to PlayerPrefs as 1 and is never cleared in this class.
        PlayerPrefs.SetInt(Constants.radioPlaying, 1);
    }

    public void BoomAndCurtainFalls()
    {
        // Resets the click and effect counters but not StageCount, so the saved stage survives the
        // reset, unlike the reset in OnApplicationPause.
        TotalClick = 0;
        _burpCount = 0;
        _fartCount = 0;
        _enlargeCount = 0;
        _boomCount = 0;

        foreach (AchievementClass achievement in AchievementUnity.Instance.achivementsContainer.achievements)
        {
            achievement.achieved = false;
        }

        // The reset state is saved before the four-second explosion starts, so it is already
        // stored if the player leaves through the curtain exit during or after the animation.
        SaveManager.Instance.SaveData(TotalClick, StageCount, _burpCount, _fartCount, _enlargeCount, _boomCount);
        StartCoroutine(PlayBoomAnimation());
        // GameFinished on ActorsManager is set right after the explosion coroutine starts, not
        // when it ends.
        ActorsManager.instance.GameFinished = true;
    }

    /// <summary>
    /// Runs after each belly hit, once the total has been incremented. Once achievement 33 is
    /// achieved, a broom rider spawns every 66 clicks; once achievement 32 is achieved, a matches
    /// fly spawns every 136 clicks.
    /// </summary>
    public void RepeatedAchievementsEffects()
    {
        if (AchievementUnity.Instance.achivementsContainer.achievements[33].achieved)
        {
            // The log shows how many clicks remain; at an exact multiple it prints 66 while
            // spawning on that same click.
            Debug.Log($"Broom is achieved it will again appear after {66 - (TotalClick % 66)}");
            // For example, a total of 3498 is 66 × 53, so the remainder is 0 and the broom rider
            // spawns on that click.
            if (TotalClick % 66 == 0)
            {
                NewCharacterAppears(broomRider, broomRiderOriginalPos);
            }
        }

        if (AchievementUnity.Instance.achivementsContainer.achievements[32].achieved)
        {
            Debug.Log($"MatchFly is achieved it will again appear after {136 - (TotalClick % 136)}");
            // For example, a total of 3536 is 136 × 26, so the matches fly spawns; 3537 logs 135
            // remaining.
            if (TotalClick % 136 == 0)
            {
                NewCharacterAppears(matchesFly, matchesFlyOriginalPos);
            }
        }
    }
}
