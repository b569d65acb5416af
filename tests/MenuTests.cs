/*
 * Checks the menu scene: starting on a given save and prefs, the Continue, NewGame, Exit, Settings
 * and Achievements buttons, the resolution dropdown, the pointer's gas particles, the typed title
 * and a dropdown sample. Session.Start restarts the Player on the same data folder, so several
 * tests check what a restart keeps, such as mute and the chosen resolution. Prefs reads prefs.txt,
 * or returns an empty string when the file is absent.
 */
using System.Globalization;
using System.IO;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Record(60, 0, 1) unlocks achievements 0 and 1. With FirstTime set, the start loads them into
    /// the panel slots, counts 2 and shows Continue, while Slot2 stays unknown.
    /// </summary>
    [Fact]
    public void StartLoadsTheSaveIntoThePanelAndShowsContinue()
    {
        using var session = new Session(Session.Record(60, 0, 1), "FirstTime=1\n");
        Assert.Contains("sound: classic", session.Started);
        Assert.Contains("Loaded", session.Started);
        Assert.EndsWith("sprite achievement-0", session.Show("Slot0"));
        Assert.EndsWith("sprite achievement-1", session.Show("Slot1"));
        Assert.EndsWith("sprite unknown", session.Show("Slot2"));
        Assert.Contains("text \"2\"", session.Show("AchievementCount"));
        Assert.Equal("Continue: active", session.Show("Continue"));
    }

    /// <summary>
    /// Without FirstTime the save is not loaded: slots stay unknown, Continue is hidden and
    /// record.json is deleted.
    /// </summary>
    [Fact]
    public void ContinueIsHiddenWithoutFirstTime()
    {
        using var session = new Session(Session.Record(60, 0, 1));
        Assert.Equal("Continue: inactive", session.Show("Continue"));
        Assert.EndsWith("sprite unknown", session.Show("Slot0"));
        Assert.False(File.Exists(Path.Combine(session.Data, "record.json")));
    }

    /// <summary>
    /// NewGame empties prefs, Music=0 included. The room opens between 0.1 and 0.22 seconds with a
    /// zero counter, and the saved achievements 4 and 5 that bring the Roach on Continue are not
    /// applied.
    /// </summary>
    [Fact]
    public void NewGameClearsThePrefsAndOpensAnEmptyRoom()
    {
        using var session = new Session(Session.Record(400, 4, 5), "FirstTime=1\nMusic=0\n");
        string clicked = session.Run("click NewGame");
        Assert.Contains("sound: button-click", clicked);
        Assert.Equal("", session.Prefs);
        Assert.DoesNotContain("scene: 1", session.Run("wait 0.1"));
        Assert.Contains("scene: 1", session.Run("wait 0.12"));
        Assert.Contains("text \"0\"", session.Show("Counter"));
        Assert.DoesNotContain("Roach(Clone)", session.Run("wait 0.5", "list"));
    }

    [Fact]
    public void ContinueOpensTheRoomWithTheSavedCountersAndReactions()
    {
        using var session = new Session(Session.Record(400, 4, 5), "FirstTime=1\n");
        string opened = session.Run("click Continue", "wait 0.3");
        Assert.Contains("scene: 1", opened);
        Assert.Contains("cursor: hoof-up", opened);
        Assert.Contains("text \"400\"", session.Show("Counter"));
        Assert.Contains("Roach(Clone)", session.Run("list"));
    }

    /// <summary>
    /// Exit quits only after its animation, between 0.2 and 0.3 seconds. After a restart, Escape in
    /// the menu quits at once.
    /// </summary>
    [Fact]
    public void ExitQuitsAfterItsAnimationAndEscapeQuitsAtOnce()
    {
        using var session = new Session();
        Assert.Contains("anim Exit: Exit", session.Run("click Exit", "wait 0.2"));
        Assert.False(session.Player.Quit);
        Assert.Contains("quit", session.Run("wait 0.1"));
        Assert.True(session.Player.Quit);

        session.Start();
        Assert.Contains("quit", session.Run("key Escape"));
        Assert.True(session.Player.Quit);
    }

    /// <summary>
    /// Muting writes Music=1 and silences its own click sound. After a restart nothing is heard,
    /// and the icon stays active under the closed settings panel. Unmuting after another restart
    /// makes the button click audible again.
    /// </summary>
    [Fact]
    public void SettingsOpenAndCloseAndMuteIsKeptAcrossARestart()
    {
        using var session = new Session();
        session.Run("click Settings");
        // Split drops the " at " position text so that only the active state is compared.
        Assert.Equal("SettingsPanel: active", session.Show("SettingsPanel").Split(" at ")[0]);
        string muted = session.Run("click Mute");
        Assert.DoesNotContain("sound:", muted);
        Assert.StartsWith("MutedIcon: active", session.Show("MutedIcon"));
        Assert.Contains("Music=1", session.Prefs);
        session.Run("click CloseSettings");
        Assert.StartsWith("SettingsPanel: inactive", session.Show("SettingsPanel"));

        string restarted = session.Start();
        Assert.DoesNotContain("sound:", restarted + session.Run("click Exit"));
        Assert.StartsWith("MutedIcon: active in an inactive parent", session.Show("MutedIcon"));
        session.Start();
        Assert.Contains("sound: button-click", session.Run("click Settings", "click Mute"));
    }

    [Fact]
    public void NothingIsHeardWhileMutedNotEvenTheCharacters()
    {
        // Music=1 and Sound=1 in prefs mute everything, so no line starts with sound: even while
        // the characters animate.
        using var session = new Session(Session.Record(3300, Session.UpTo(31)), "FirstTime=1\nMusic=1\nSound=1\n");
        string played = session.Run("click Continue", "wait 1", "click FatLady 2", "click Pig 2", "click Belly 4", "wait 9");
        Assert.Contains("anim FatLady(Clone): Fart", played);
        Assert.DoesNotContain("\nsound:", played);
    }

    /// <summary>
    /// The panel opens between 0.1 and 0.22 seconds after the click, and it closes within 0.22
    /// seconds of CloseAchievements.
    /// </summary>
    [Fact]
    public void AchievementsPanelOpensAndClosesAfterItsDelay()
    {
        using var session = new Session();
        session.Run("click Achievements", "wait 0.1");
        Assert.StartsWith("AchievementsPanel: inactive", session.Show("AchievementsPanel"));
        session.Run("wait 0.12");
        Assert.StartsWith("AchievementsPanel: active", session.Show("AchievementsPanel"));
        session.Run("click CloseAchievements", "wait 0.22");
        Assert.StartsWith("AchievementsPanel: inactive", session.Show("AchievementsPanel"));
    }

    /// <summary>
    /// The dropdown lists three sizes, largest first, and starts at value 0. Selecting index 1
    /// applies 1920 x 1080 at once and again on the next start, where the dropdown shows value 1.
    /// </summary>
    [Fact]
    public void ResolutionListsOneEntryPerWideSizeLargestFirstAndIsAppliedOnTheNextStart()
    {
        using var session = new Session();
        Assert.EndsWith("value 0 \"2560 x 1440\" options [2560 x 1440, 1920 x 1080, 1280 x 720]", session.Show("Resolution"));
        Assert.Contains("screen: 1920 x 1080 @ 144Hz", session.Run("click Settings", "select Resolution 1"));

        Assert.Contains("screen: 1920 x 1080 @ 144Hz", session.Start());
        Assert.Contains("value 1 \"1920 x 1080\"", session.Show("Resolution"));
    }

    /// <summary>
    /// Under de-DE the list must read the same. The finally block restores the thread's culture so
    /// later tests are not run under German formatting.
    /// </summary>
    [Fact]
    public void ResolutionListIsTheSameWhereTheCultureWritesADecimalComma()
    {
        var culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            using var session = new Session();
            Assert.EndsWith("options [2560 x 1440, 1920 x 1080, 1280 x 720]", session.Show("Resolution"));
        }
        finally { CultureInfo.CurrentCulture = culture; }
    }

    /// <summary>
    /// With three entries, index 3 is outside the list: nothing is applied and the pref is removed.
    /// </summary>
    [Fact]
    public void ASavedResolutionOutsideTheListIsDropped()
    {
        using var session = new Session(prefs: "SELECTED_RESOLUTION_INDEX=3\n");
        Assert.DoesNotContain("screen:", session.Started);
        Assert.DoesNotContain("SELECTED_RESOLUTION_INDEX", session.Prefs);
    }

    [Fact]
    public void SetResolutionIgnoresAnIndexOutsideTheList()
    {
        using var session = new Session();
        var manager = session.Find<ResolutionManager>("ResolutionManager");
        // Running no commands clears the captured output, so Printed then holds only what the
        // direct SetResolution calls print.
        session.Run();
        manager.SetResolution(3);
        manager.SetResolution(-1);
        Assert.DoesNotContain("screen:", session.Printed);
        manager.SetResolution(2);
        Assert.Contains("screen: 1280 x 720", session.Printed);
        Assert.Contains("SELECTED_RESOLUTION_INDEX=2", session.Prefs);
    }

    /// <summary>
    /// Hovering a button moves the particles to its position, and hovering the non-button Title
    /// turns them off. This works in both the menu and the room.
    /// </summary>
    [Fact]
    public void GasFollowsThePointerOverButtonsOnly()
    {
        using var session = new Session();
        session.Run("hover NewGame");
        Assert.Equal("GasParticles: active at (960, 700, 0)", session.Show("GasParticles"));
        session.Run("hover Title");
        Assert.StartsWith("GasParticles: inactive", session.Show("GasParticles"));
        session.Run("click NewGame", "wait 0.3", "hover Exit");
        Assert.Equal("GasParticles: active at (1800, 1000, 0)", session.Show("GasParticles"));
    }

    /// <summary>
    /// While the scale punch runs, a second click is ignored, so 0.3 seconds after the first click
    /// the button shows no scale.
    /// </summary>
    [Fact]
    public void AButtonPunchesItsScaleAndIgnoresClicksUntilThePunchEnds()
    {
        using var session = new Session();
        session.Run("click Achievements", "wait 0.1");
        Assert.Contains("scale", session.Show("Achievements"));
        session.Run("click Achievements", "wait 0.2");
        Assert.Equal("Achievements: active", session.Show("Achievements"));
    }

    /// <summary>
    /// The title shows "C" at start, "Click" after 0.4 seconds and the whole text by 2.4 seconds.
    /// </summary>
    [Fact]
    public void TitleTypesItselfOut()
    {
        using var session = new Session();
        Assert.Contains("text \"C\"", session.Show("Title"));
        session.Run("wait 0.4");
        Assert.Contains("text \"Click\"", session.Show("Title"));
        session.Run("wait 2");
        Assert.Contains("text \"Click the belly!\"", session.Show("Title"));
    }

    /// <summary>
    /// The expected string holds a backslash and n as two characters, as Show prints the text.
    /// </summary>
    [Fact]
    public void DropdownSampleAsksForASelectionThenReportsBothValues()
    {
        using var session = new Session();
        session.Run("click SampleButton");
        Assert.Contains("text \"Error: Please make a selection\"", session.Show("SampleText"));
        session.Run("select PlainDropdown 1", "select PlaceholderDropdown 2", "click SampleButton");
        Assert.Contains("text \"Selected values:\\n1 - 2\"", session.Show("SampleText"));
    }
}
