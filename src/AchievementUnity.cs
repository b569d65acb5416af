/*
 * Shows the achievement popup and applies achievement reactions through the AchievementData asset.
 * Start replays the reaction of every entry already marked achieved, in ascending index order.
 * OpenAchievement marks one entry achieved, fills the popup title and image, and schedules a
 * callback that hides the popup and then triggers that entry's reaction.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class AchievementUnity : MonoBehaviour
{
    public static AchievementUnity Instance;
    public GameObject achievementPopup;

    public AchievementClass[] data;

    public AchievementData achivementsContainer;

    public TMP_Text titleText;
    public Image titleImage;
    public bool showAchievement;
    void Awake()
    {
        Instance = this;
    }
    private void Start()
    {
        for (int i = 0; i < achivementsContainer.achievements.Length; i++)
        {
            if (achivementsContainer.achievements[i].achieved)
            {
                achivementsContainer.AchievementSpecialEffect(i);
            }

        }
    }

    public void OpenAchievement(int index)
    {
        Debug.Log(string.Format("Achievement Number{0}", index));
        Singleton<SoundManager>.Instance.PlayAchievementSound();
        titleText.text = achivementsContainer.achievements[index].name;
        titleImage.sprite = achivementsContainer.achievements[index].sprite;
        // Set before the scheduled callback runs, so the achieved check in
        // AchievementSpecialEffect passes when it fires.
        achivementsContainer.achievements[index].achieved = true;
        showAchievement = true;
        achievementPopup.SetActive(true);
        HelperFunctions.Invoke(this, () =>
        {
            achievementPopup.SetActive(false);
            showAchievement = false;
            achivementsContainer.AchievementSpecialEffect(index);
        }, 6);
    }
}
