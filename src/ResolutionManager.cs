/*
 * Fills a dropdown with display resolutions of one aspect ratio, one entry per width and height,
 * keeping the highest refresh rate, sorted largest first. It then preselects the current mode.
 * Picking an entry applies it in the current fullscreen mode and stores its list index in
 * PlayerPrefs, and Start reapplies that stored index. Populate must run before load because the
 * saved index refers to positions in the sorted list, so a change in available modes can map it to
 * a different resolution.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
public class ResolutionManager : MonoBehaviour
{
    public TMP_Dropdown resolutionDropdown;
    /// <summary>
    /// Order here matches dropdown option order, so dropdown indices index this list directly.
    /// </summary>
    private List<Resolution> uniqueResolutions; 

    public const string SELECTED_RESOLUTION_INDEX = "SELECTED_RESOLUTION_INDEX"; 

    void Start()
    {
        PopulateResolutions();
        LoadAndApplySavedResolution(); 
    }

  
    private void PopulateResolutions()
    {
        Resolution[] resolutions = Screen.resolutions;
        uniqueResolutions = new List<Resolution>();
        resolutionDropdown.ClearOptions();
        // Keyed by "WxH" so modes that differ only in refresh rate collapse into one entry.
        Dictionary<string, Resolution> uniqueResDic = new Dictionary<string, Resolution>();
        foreach (var resolution in resolutions)
        {
            string resKey = $"{resolution.width}x{resolution.height}";
            float aspectRatio = (float)resolution.width / resolution.height;
            // For example, 1920x1080 gives 1.777…, which formats as "1.8" and is kept, while
            // 1920x1200 gives "1.6" and is skipped; InvariantCulture keeps the decimal point a dot
            // under comma locales.
            if (aspectRatio.ToString("F1", CultureInfo.InvariantCulture) != "1.8") continue;
            if (!uniqueResDic.ContainsKey(resKey))
                uniqueResDic[resKey] = resolution;
            else
                if (resolution.refreshRateRatio.value >
                    uniqueResDic[resKey].refreshRateRatio.value)
                uniqueResDic[resKey] = resolution;
        }

        uniqueResolutions = uniqueResDic.Values
            .OrderByDescending(r => r.width)
            .ThenByDescending(r => r.height)
            .ToList();

        List<TMP_Dropdown.OptionData> options = new List<TMP_Dropdown.OptionData>();
        var currentResolutionIndex = 0;
        for (var index = 0; index < uniqueResolutions.Count; index++)
        {
            Resolution resolution = uniqueResolutions[index];
            string option = string.Format("{0} x {1}", resolution.width, resolution.height);
            options.Add(new TMP_Dropdown.OptionData(option));
            // Width, height and refresh rate must all match; if none does, the index stays 0, the
            // largest listed size.
            if (resolution.width == Screen.currentResolution.width &&
                resolution.height == Screen.currentResolution.height &&
                resolution.refreshRateRatio.value == Screen.currentResolution.refreshRateRatio.value)
                currentResolutionIndex = index;
        }
        resolutionDropdown.AddOptions(options);
        resolutionDropdown.value = currentResolutionIndex;
        resolutionDropdown.RefreshShownValue();

        // Attached after the initial value is set, so the preselection above does not apply a
        // resolution or play a click.
        resolutionDropdown.onValueChanged.AddListener(
            delegate(int a)
            {
                Singleton<SoundManager>.Instance.PlayButtonClickSound();
                SetResolution(resolutionDropdown.value);
            });

    }

    public void SetResolution(int resolutionIndex)
    {
        // Indices outside the list are ignored, including any index when the list is empty.
        if (resolutionIndex < 0 || resolutionIndex >= uniqueResolutions.Count)
        {
            return;
        }

        Resolution resolution = uniqueResolutions[resolutionIndex];

        Screen.SetResolution(resolution.width, resolution.height, 
            Screen.fullScreenMode, resolution.refreshRateRatio);
        // Save flushes the index to disk right away rather than waiting for application exit.
        PlayerPrefs.SetInt(SELECTED_RESOLUTION_INDEX, resolutionIndex);
        PlayerPrefs.Save(); 
    }

    private void LoadAndApplySavedResolution()
    {
        if (PlayerPrefs.HasKey(SELECTED_RESOLUTION_INDEX) && uniqueResolutions.Count > 0)
        {
            int savedResolutionIndex = PlayerPrefs.GetInt(SELECTED_RESOLUTION_INDEX);
            if (savedResolutionIndex >= 0 && savedResolutionIndex < uniqueResolutions.Count)
            {
                Resolution savedResolution = uniqueResolutions[savedResolutionIndex];

                // Switches only when the saved mode differs from the current one, avoiding a
                // needless mode change at startup.
                if (savedResolution.width != Screen.currentResolution.width ||
                    savedResolution.height != Screen.currentResolution.height ||
                    savedResolution.refreshRateRatio.value != Screen.currentResolution.refreshRateRatio.value)
                {
                    Screen.SetResolution(savedResolution.width, savedResolution.height,
                        Screen.fullScreenMode, savedResolution.refreshRateRatio);
                }
                resolutionDropdown.value = savedResolutionIndex;
                resolutionDropdown.RefreshShownValue();
            }
            else
            {
                // A stale index, such as 5 when only 3 modes remain, is deleted so it is not
                // retried.
                PlayerPrefs.DeleteKey(SELECTED_RESOLUTION_INDEX);
            }
        }
    }
}
