/*
 * Runs the main menu. Start loads the save file first, so the achievement panel and the unlocked
 * count it then builds reflect the saved flags, and it also starts the menu music and syncs the
 * mute icon. Each frame it places a gas particle effect under the cursor while the cursor is over
 * a UI button. It also shows the continue button only while the first-time PlayerPrefs key exists.
 * Button handlers play a click sound and then toggle panels, flip mute, or load scene 1 after a
 * short delay. Before loading, new game wipes PlayerPrefs and every achievement flag.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
public class MainMenu : MonoBehaviour
{
     /// <summary>
     /// Set in Awake; SaveManager reads achievementsData through this reference, so it must be
     /// assigned before a load or first-run reset touches the menu's achievement list.
     /// </summary>
     public static MainMenu instance;
    public Animator exitButtonAnim;
    public GameObject continueButton;
    public ParticleSystem gasParticles;

    [SerializeField]
    public AchievementData achievementsData;

    public GameObject achievementContent;
    public GameObject achievementPanel;

    public GameObject settingsUI;
    public GameObject soundDisabledIcon;

    /// <summary>
    /// Incremented once per achieved entry in Start and shown in achievementText; nothing else here
    /// changes it.
    /// </summary>
    public int achievmentCount;
    public TMP_Text achievementText;

    /// <summary>
    /// Hashes the Exit trigger name once so SetTrigger avoids a string lookup on every click.
    /// </summary>
    private static readonly int Exit = Animator.StringToHash("Exit");
    private void Awake()
    {
        instance = this;
        
    }
    private void OnEnable()
    {
        // Subscribed here and removed in OnDisable so the static event never keeps a reference to
        // a disabled or destroyed menu.
        SaveManager.OnLoad += CheckLoad;
       
    }
    private void OnDisable()
    {
        SaveManager.OnLoad -= CheckLoad;
        
    }

    private void Start()
    {
        // Load copies saved flags into achievementsData in scene 0, so it must run before the
        // panel and count below read them.
        Singleton<SaveManager>.Instance.Load();
        Singleton<SoundManager>.Instance.PlayClassicSound();

        DisplayAchievementOnPanel();

        foreach(AchievementClass achievement in achievementsData.achievements)
        {
            if(achievement.achieved)
            {
                achievmentCount++;
            }
        }
        achievementText.text = achievmentCount.ToString();

        UpdateMuteButton();
    }

    private void Update()
    {
        if (IsMouseOverButton())
        {
            ActiveMouseGas();
        }
        else
        {
            gasParticles.gameObject.SetActive(false);
        }


        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Singleton<SoundManager>.Instance.PlayButtonClickSound();
            Application.Quit();
        }

        // The key is set by SaveManager.Save after any save with clicks and removed on a
        // zero-click save or by new game's DeleteAll, so the button tracks whether a save exists.
        if (PlayerPrefs.HasKey(Constants.firstTime))
        {
            continueButton.SetActive(true);
        }
        else
        {
            continueButton.SetActive(false);
        }
    }

    public void ShowSettingsUI(bool show)
    {
        settingsUI.SetActive(show);
        Singleton<SoundManager>.Instance.PlayButtonClickSound();
    }

    public void OnMuteButtonClick()
    {
        // Flips mute relative to the current state, then refreshes the icon so it matches.
        Singleton<SoundManager>.Instance.MuteMusic(!Singleton<SoundManager>.Instance.IsMusicMuted);
        Singleton<SoundManager>.Instance.PlayButtonClickSound();
        UpdateMuteButton();
    }

    private void UpdateMuteButton()
    {
        soundDisabledIcon.SetActive(Singleton<SoundManager>.Instance.IsMusicMuted);
    }

    public void OnClickNewGame()
    {
        Singleton<SoundManager>.Instance.PlayButtonClickSound();

        Singleton<SessionData>.Instance.isContinues = false;

        // DeleteAll removes every PlayerPrefs key, including the first-time key and the stored
        // resolution index.
        PlayerPrefs.DeleteAll();
        foreach(AchievementClass achievement in  achievementsData.achievements)
        {
            achievement.achieved = false;
        }
        HelperFunctions.Invoke(this,  () => { SceneManager.LoadScene(1); }, 0.2f);
    }

    public void OnClickContinue()
    {
        Singleton<SoundManager>.Instance.PlayButtonClickSound();

        Singleton<SessionData>.Instance.isContinues = true;
        HelperFunctions.Invoke(this, () => { SceneManager.LoadScene(1); }, 0.2f);
    }

    public void OnClickExit()
    {
        Singleton<SoundManager>.Instance.PlayExitButtonSound();
        exitButtonAnim.SetTrigger(Exit);
        // Quit is delayed 0.3 s so the exit sound and animation start before the application
        // closes.
        HelperFunctions.Invoke(this, Application.Quit, 0.3f);

    }

    void CheckLoad(bool value)
    {
        
    }

    /// <summary>
    /// Raycasts every UI element under the mouse through the current EventSystem; returns true only
    /// if a hit object itself carries a Button, so hits on a child without one do not count.
    /// </summary>
    static bool IsMouseOverButton()
    {
        PointerEventData pointerEventData = new PointerEventData(EventSystem.current);
        pointerEventData.position = Input.mousePosition;
        List<RaycastResult> raycastResults = new List<RaycastResult>();
        EventSystem.current.RaycastAll(pointerEventData, raycastResults);
        foreach (RaycastResult raycastResult in raycastResults)
        {
            if (raycastResult.gameObject.GetComponent<Button>() != null)
            {
                return true;
            }
        }

        return false;
    }

    private void ActiveMouseGas()
    {
        // The screen-to-world conversion keeps a camera-dependent z, so z is forced to 0 to keep
        // the particles on the 2D play plane.
        Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        mousePos.z = 0f;
        gasParticles.transform.position = mousePos;
        

        // Update hides the object whenever the cursor leaves a button, so it is only re-enabled
        // here when hidden.
        if (!gasParticles.gameObject.activeSelf)
        {
            gasParticles.gameObject.SetActive(true);
        }

       
    }

    public void OnAchievement()
    {
        Singleton<SoundManager>.Instance.PlayButtonClickSound();


        HelperFunctions.Invoke(this, ()=> { achievementPanel.SetActive(true); }, 0.2f);
        
    }

    public void OnExitAchievement()
    {
        Singleton<SoundManager>.Instance.PlayButtonClickSound();
        HelperFunctions.Invoke(this, () => { achievementPanel.SetActive(false); }, 0.2f);
    }
    public void  DisplayAchievementOnPanel()
    {
       
        
        // Child i of the panel shows achievement i, so the data list needs at least as many
        // entries as the panel has children.
        for (int achieve = 0; achieve < achievementContent.transform.childCount; achieve++)
        {
            if (achievementsData.achievements[achieve].achieved)
            {
                achievementContent.transform.GetChild(achieve).GetComponent<Image>().sprite = achievementsData.achievements[achieve].sprite;
            }
            else
            {
               achievementContent.transform.GetChild(achieve).GetComponent<Image>().sprite = achievementsData.unknownAchievement;
            }
        }
    }
}
