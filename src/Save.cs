/*
 * Keeps progress counters and achievement flags as JSON in record.json under persistentDataPath,
 * with the firstTime PlayerPrefs key marking that a save exists. SaveData copies counters into
 * data and calls Save. Save writes the file, unless GameManager's TotalClick is 0, in which case
 * it deletes the file, resets the achievements and clears the key. Load reads the file, raises
 * OnLoad with whether it existed, and copies the flags into the menu list in scene 0 or into
 * AchievementUnity's container elsewhere. Start removes a leftover file when the key is missing.
 */
using System.IO;
using Steamworks;
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]
public class GameData
{
    public int totalCount;
    public int stageCount;
    public int burpCount;
    public int fartCount;
    public int enlargeCount;
    public int boomCount;
    /// <summary>
    /// Fixed 50 slots; achievement lists map onto it by position.
    /// </summary>
    public bool[] achievements = new bool[50];
}
public class SaveManager : Singleton<SaveManager>
{
    public GameData data;
    public delegate void LoadDelegate(bool value);
    /// <summary>
    /// Static, so subscribers outlive scene changes unless they unsubscribe.
    /// </summary>
    public static event LoadDelegate OnLoad;


    public void SaveData(int totalCount, int stageCount, int burpCount, int fartCount, int enlargeCount, int boomCount)
    {

        data.totalCount = totalCount;
        data.stageCount = stageCount;
        data.burpCount = burpCount;
        data.fartCount = fartCount;
        data.enlargeCount = enlargeCount;
        data.boomCount = boomCount;
        Save();
    }
    void Start()
    {

        // With no firstTime key, an existing file is treated as stale and deleted; without a file,
        // the menu's achievement flags are reset instead, which needs MainMenu.instance to be set.
        if (!PlayerPrefs.HasKey(Constants.firstTime))
        {

            int achieveCount = 0;
            string path = Application.persistentDataPath + "/record.json";
            Debug.Log(path);
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            else
            {
                foreach (AchievementClass achievement in MainMenu.instance.achievementsData.achievements)
                {

                    achievement.achieved = false;
                    data.achievements[achieveCount] = false;
                    achieveCount++;
                }
            }
        }
    }

    void Save()
    {
        int achieveCount = 0;

        // Zero clicks counts as a reset rather than progress to save.
        if (GameManager.instance.TotalClick == 0)
        {
            string path = Application.persistentDataPath + "/record.json";
            Debug.Log(path);
            if (File.Exists(path))
            {
                File.Delete(path);
            }

            foreach (AchievementClass achievement in AchievementUnity.Instance.achivementsContainer.achievements)
            {
                achievement.achieved = false;
                data.achievements[achieveCount] = false;
                achieveCount++;
            }

            PlayerPrefs.DeleteKey(Constants.firstTime);

            return;
        }

        // Marks a save as existing, which makes the menu show the continue button.
        PlayerPrefs.SetInt(Constants.firstTime, 1);
        foreach (AchievementClass achievement in AchievementUnity.Instance.achivementsContainer.achievements)
        {
            if (achievement.achieved)
            {
                data.achievements[achieveCount] = true;
            }
            else
            {
                data.achievements[achieveCount] = false;
            }
            achieveCount++;



        }

        // JsonUtility writes the public fields, including the achievements array.
        string json = JsonUtility.ToJson(data);

        string path2 = Application.persistentDataPath + "/record.json";
        Debug.Log(path2);

        File.WriteAllText(path2, json);
        Debug.Log("Saved");
    }

    public void Load()
    {
        string path = Application.persistentDataPath + "/record.json"; // Normal Directory to save in.
        Debug.Log(path);
        if (File.Exists(path))
        {
            string text = File.ReadAllText(path);
            // FromJson replaces the data object entirely rather than merging into it.
            data = JsonUtility.FromJson<GameData>(text);

            Debug.Log("Loaded");
            // Raised before the flags are copied below, so subscribers still see the previous
            // achievement states.
            OnLoad?.Invoke(true);

            if (SceneManager.GetActiveScene().buildIndex == 0)
            {
                // The bound is the saved array length, 50 by default, and the same index is used
                // in the target list.
                for (int index = 0; index < data.achievements.Length; index++)
                {
                    if (data.achievements[index])
                    {
                        MainMenu.instance.achievementsData.achievements[index].achieved = true;
                    }
                    else
                    {
                        MainMenu.instance.achievementsData.achievements[index].achieved = false;
                    }
                }
            }
            else
            {
                for (int index = 0; index < data.achievements.Length; index++)
                {
                    if (data.achievements[index])
                    {
                        AchievementUnity.Instance.achivementsContainer.achievements[index].achieved = true;
                    }
                    else
                    {
                        AchievementUnity.Instance.achivementsContainer.achievements[index].achieved = false;
                    }
                }
            }


        }
        else
        {
            Debug.Log("No Data Found");
            OnLoad?.Invoke(false);

        }
    }
}
