/*
 * Checks the in-room game through Session. Each test writes a save with Session.Record, or starts
 * a new game, and reaches the room with Session.Continue or NewGame. It then sends click, wait,
 * key, pause and list commands and asserts on the lines they print, on what Show reports and on
 * the record.json and prefs files in the session's data folder. Many saves sit one click below a
 * milestone so that a single click crosses it. Timings are often checked by splitting waits so one
 * assertion falls just before an expected change and one just after.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class GameTests
{
    /// <summary>
    /// Regex.Escape makes characters such as parentheses literal, so this counts the
    /// non-overlapping plain occurrences of part in text.
    /// </summary>
    static int Count(string text, string part) => Regex.Matches(text, Regex.Escape(part)).Count;

    /// <summary>
    /// A fresh game takes 4 + 4 + 2 = 10 belly clicks, which the final Counter check confirms. The
    /// fourth click burps and shows BurpCloud for under a second, and the tenth click farts.
    /// </summary>
    [Fact]
    public void BellyClicksCountUpAndBurpThenFart()
    {
        using var session = new Session();
        // The 0.3 second wait covers the delay before the room scene opens after NewGame.
        session.Run("click NewGame", "wait 0.3");
        string burp = session.Run("click Belly 4");
        Assert.Equal(4, Count(burp, "sound: belly-hit"));
        Assert.Contains("anim Character: Burp", burp);
        Assert.Contains("sound: burp-", burp);
        Assert.StartsWith("BurpCloud: active", session.Show("BurpCloud"));
        session.Run("wait 1");
        Assert.StartsWith("BurpCloud: inactive", session.Show("BurpCloud"));
        session.Run("click Belly 4", "wait 1");
        string fart = session.Run("click Belly 2");
        Assert.Contains("anim Character: Fart", fart);
        Assert.Contains("sound: fart-", fart);
        Assert.Contains("text \"10\"", session.Show("Counter"));
    }

    /// <summary>
    /// The save has burpCount 3 and fartCount 8. The first click must give a burp with no fart, a
    /// click while that animation runs must not start a fart, and a click after a one-second wait
    /// does.
    /// </summary>
    [Fact]
    public void ABurpTakesPrecedenceAndARunningAnimationBlocksTheNext()
    {
        using var session = Session.Continue(Session.Record(100, Session.UpTo(2), 0, 3, 8));
        string first = session.Run("click Belly");
        Assert.Contains("anim Character: Burp", first);
        Assert.DoesNotContain("Fart", first);
        Assert.DoesNotContain("Fart", session.Run("click Belly"));
        Assert.Contains("anim Character: Fart", session.Run("wait 1", "click Belly"));
    }

    /// <summary>
    /// Each row saves a click count and then clicks once, so the count checked is one higher. Rows
    /// sit on both sides of a change in the Belly collider's first point: 849 still gives 1, while
    /// 850 gives the next shape. The 3119 and 3597 rows check that the value holds inside a range.
    /// </summary>
    [Theory]
    [InlineData(849, 1f)]
    [InlineData(850, 0.4554659f)]
    [InlineData(1598, 0.4554659f)]
    [InlineData(1599, 0.5486024f)]
    [InlineData(2298, 0.5486024f)]
    [InlineData(2299, 0.6304476f)]
    [InlineData(2818, 0.6304476f)]
    [InlineData(2819, 0.6395414f)]
    [InlineData(3119, 0.6395414f)]
    [InlineData(3597, 0.6395414f)]
    [InlineData(3598, 0.767433f)]
    [InlineData(3903, 0.767433f)]
    [InlineData(3904, 0.8796336f)]
    [InlineData(4248, 0.8796336f)]
    [InlineData(4249, 1.129025f)]
    [InlineData(5198, 1.129025f)]
    [InlineData(5199, 1.30413f)]
    public void TheBellyShapeStepsUpAtItsStageBoundaries(int clicks, float firstPointX)
    {
        using var session = Session.Continue(Session.Record(clicks));
        session.Run("click Belly");
        // The last argument compares the floats to 4 decimal places.
        Assert.Equal(firstPointX, session.Find<PolygonCollider2D>("Belly").points[0].x, 4);
    }

    /// <summary>
    /// 199 plus one click reaches 200 and unlocks the achievement after 0 to 3, shown with sprite
    /// achievement-4. For the next 5.5 seconds clicks make no belly-hit and leave the counter at
    /// 200. By 6 seconds the cursor is back, the popup is gone and a click counts again to 201.
    /// </summary>
    [Fact]
    public void AnAchievementShowsItsPopupIgnoresClicksThenRunsItsReaction()
    {
        using var session = Session.Continue(Session.Record(199, Session.UpTo(3)));
        string opened = session.Run("click Belly");
        Assert.Contains("sound: achievement-", opened);
        Assert.Contains("steam: achievement Gas_killer! unlocked", opened);
        Assert.Contains("text \"Gas killer!\"", session.Show("AchievementTitle"));
        Assert.Contains("sprite achievement-4", session.Show("AchievementImage"));
        Assert.DoesNotContain("belly-hit", session.Run("click Belly 3", "wait 5.5"));
        Assert.Contains("text \"200\"", session.Show("Counter"));
        Assert.Contains("cursor: hoof-up", session.Run("wait 0.5"));
        Assert.StartsWith("AchievementPopup: inactive", session.Show("AchievementPopup"));
        string held = session.Run("click Belly");
        Assert.Contains("cursor: hoof-down", held);
        Assert.Contains("text \"201\"", session.Show("Counter"));
    }

    /// <summary>
    /// Each block waits out the achievement popup after the milestone click. At 300 a Roach
    /// appears, at 850 the belly grows to controller belly-1, and at 1800 with saved stage 2 the
    /// character gets the sausage-coat controller.
    /// </summary>
    [Fact]
    public void ReactionsBringCharactersGrowTheBellyAndChangeTheDress()
    {
        using (var session = Session.Continue(Session.Record(299, Session.UpTo(4))))
        {
            session.Run("click Belly", "wait 6.1");
            Assert.Contains("Roach(Clone)", session.Run("list"));
        }
        using (var session = Session.Continue(Session.Record(849, Session.UpTo(10))))
        {
            string grown = session.Run("click Belly", "wait 6.7");
            Assert.Contains("sound: enlarge", grown);
            Assert.Contains("anim Belly: Grow", grown);
            Assert.Contains("controller belly-1", session.Show("Belly"));
        }
        using (var session = Session.Continue(Session.Record(1799, Session.UpTo(16), 2, 0, 0)))
        {
            session.Run("click Belly", "wait 6.1");
            Assert.Contains("controller sausage-coat", session.Show("Character"));
        }
    }

    /// <summary>
    /// A saved stage of 12 has no controller of its own, so the Belly shows belly-9.
    /// </summary>
    [Fact]
    public void AStageOutsideTheControllersShowsTheLastBelly()
    {
        using var session = Session.Continue(Session.Record(100, Session.UpTo(2), 12, 0, 0));
        Assert.Contains("controller belly-9", session.Show("Belly"));
    }

    /// <summary>
    /// 800 clicks with achievements up to 10 puts the FatLady in the room. Her clicks alternate
    /// burp, fart, burp, and the first one unlocks Lecher. 3 + 1247 = 1250 clicks make her explode:
    /// FatLady(Clone) is replaced by BoomLady, which is gone within 4.1 seconds.
    /// </summary>
    [Fact]
    public void TheLadyBurpsAndFartsInTurnAndExplodesAt1250()
    {
        using var session = Session.Continue(Session.Record(800, Session.UpTo(10)));
        string first = session.Run("click FatLady");
        Assert.Contains("steam: achievement Lecher! unlocked", first);
        Assert.Contains("anim FatLady(Clone): Burp", first);
        Assert.Contains("sound: lady-burp-1", first);
        string second = session.Run("click FatLady");
        Assert.Contains("anim FatLady(Clone): Fart", second);
        Assert.Contains("sound: lady-fart-1", second);
        Assert.Contains("sound: lady-burp-2", session.Run("click FatLady"));
        string last = session.Run("click FatLady 1247");
        Assert.Contains("steam: achievement Malodorous_Maestro unlocked", last);
        Assert.Contains("sound: firework", last);
        Assert.DoesNotContain("FatLady(Clone)", session.Run("list"));
        Assert.Contains("BoomLady", session.Run("list"));
        Assert.DoesNotContain("BoomLady", session.Run("wait 4.1", "list"));
    }

    [Fact]
    public void ThePigGigglesBurpsAndFartsInTurnAndExplodesAt1175()
    {
        // The Session is built directly, not through Continue, so that the giggle printed on
        // entering the room can be captured.
        using var session = new Session(Session.Record(3300, Session.UpTo(31)), "FirstTime=1\n");
        Assert.Contains("sound: pig-giggle-", session.Run("click Continue", "wait 0.3"));
        string first = session.Run("click Pig");
        Assert.Contains("steam: achievement You_swine! unlocked", first);
        Assert.Contains("sound: pig-burp-", first);
        Assert.Contains("sound: pig-fart-", session.Run("click Pig"));
        // 2 + 1173 = 1175 pig clicks. Bovine_Blaster must be printed exactly once over them.
        string rest = session.Run("click Pig 1173");
        Assert.Equal(1, Count(rest, "Bovine_Blaster"));
        Assert.Contains("steam: achievement Stink_Stalwart unlocked", rest);
        Assert.DoesNotContain("Pig(Clone)", session.Run("list"));
    }

    /// <summary>
    /// A click on the flies unlocks an achievement and plays Blast without reaching the belly. They
    /// are removed between 3.8 and 4.1 seconds later.
    /// </summary>
    [Fact]
    public void ClickedFliesBlastAndAreRemoved()
    {
        using var session = Session.Continue(Session.Record(100, Session.UpTo(2)));
        string clicked = session.Run("click Flies");
        Assert.Contains("steam: achievement Flies_fly_to_shit unlocked", clicked);
        Assert.Contains("anim Flies: Blast", clicked);
        Assert.DoesNotContain("belly-hit", clicked);
        Assert.Contains("Flies", session.Run("wait 3.8", "list"));
        Assert.DoesNotContain("Flies", session.Run("wait 0.3", "list"));
    }

    /// <summary>
    /// Over 24.2 seconds exactly three actor clones play act. Each lady act has a sigh sound and
    /// each cow act has a cow-fart sound. Each roach soot animation matches one line that begins
    /// with sound: roach- and a digit, which the Multiline anchor checks per line.
    /// </summary>
    [Fact]
    public void OneActorActsEachPeriod()
    {
        using var session = Session.Continue(Session.Record(1500, Session.UpTo(15)));
        string acted = session.Run("wait 24.2");
        Assert.Equal(3, Regex.Matches(acted, @"anim \w+\(Clone\): act").Count);
        Assert.Equal(Count(acted, "FatLady(Clone): act"), Count(acted, "sound: lady-sigh-"));
        Assert.Equal(Count(acted, "Cow(Clone): act"), Count(acted, "sound: cow-fart-"));
        Assert.Equal(Count(acted, "Roach(Clone): PlaySootAnimation"), Regex.Matches(acted, @"^sound: roach-\d", RegexOptions.Multiline).Count);
        Assert.True(Count(acted, "Roach(Clone): PlaySootAnimation") >= 7);
    }

    /// <summary>
    /// Twelve clicks save only 10, because the first achievement unlocks at 10 and its popup
    /// ignores the next two. The rest of the test continues the run for 10 + 3 = 13 and checks that
    /// Exit reaches the menu between 0.2 and 0.4 seconds.
    /// </summary>
    [Fact]
    public void LeavingSavesTheRunAndContinueShowsInTheMenu()
    {
        using var session = new Session();
        session.Run("click NewGame", "wait 0.3", "click Belly 12");
        Assert.Contains("scene: 0", session.Run("key Escape", "wait 0.1"));
        string record = File.ReadAllText(Path.Combine(session.Data, "record.json"));
        Assert.Contains("\"totalCount\":10", record);
        Assert.Contains("\"achievements\":[true,false", record);
        Assert.Equal("Continue: active", session.Show("Continue"));

        session.Run("click Continue", "wait 0.3", "wait 6", "click Belly 3", "click Exit");
        Assert.DoesNotContain("scene: 0", session.Run("wait 0.2"));
        Assert.Contains("scene: 0", session.Run("wait 0.2"));
        Assert.Contains("\"totalCount\":13", File.ReadAllText(Path.Combine(session.Data, "record.json")));
    }

    [Fact]
    public void APauseSavesTheRun()
    {
        using var session = Session.Continue(Session.Record(100, Session.UpTo(2)));
        session.Run("click Belly 2", "pause");
        Assert.Contains("\"totalCount\":102", File.ReadAllText(Path.Combine(session.Data, "record.json")));
    }

    /// <summary>
    /// Leaving a new game without a single click deletes record.json, removes FirstTime from prefs
    /// and hides Continue.
    /// </summary>
    [Fact]
    public void LeavingWithNoClicksRemovesTheSaveAndContinue()
    {
        using var session = new Session(Session.Record(100, 0), "FirstTime=1\n");
        session.Run("click NewGame", "wait 0.3", "key Escape", "wait 0.1");
        Assert.False(File.Exists(Path.Combine(session.Data, "record.json")));
        Assert.DoesNotContain("FirstTime", session.Prefs);
        Assert.Equal("Continue: inactive", session.Show("Continue"));
    }

    /// <summary>
    /// 5500 clicks with stage 9 unlock the last achievement. A pause straight after it leaves no
    /// save, no FirstTime and a counter of 0.
    /// </summary>
    [Fact]
    public void APauseAfterTheLastAchievementSavesAResetRun()
    {
        using var session = Session.Continue(Session.Record(5499, Session.UpTo(48), 9, 0, 0));
        session.Run("click Belly", "pause");
        Assert.False(File.Exists(Path.Combine(session.Data, "record.json")));
        Assert.DoesNotContain("FirstTime", session.Prefs);
        Assert.Contains("text \"0\"", session.Show("Counter"));
    }

    /// <summary>
    /// Steam reports each achievement only once within the same Player: after a new game the tenth
    /// click prints Achievement Number0 again but no steam line.
    /// </summary>
    [Fact]
    public void SteamUnlocksEachAchievementOnce()
    {
        using var session = Session.Continue(Session.Record(9));
        Assert.Contains("steam: achievement First_Fart! unlocked", session.Run("click Belly"));
        session.Run("wait 6.1", "key Escape", "wait 0.1", "click NewGame", "wait 0.3");
        string again = session.Run("click Belly 10");
        Assert.Contains("Achievement Number0", again);
        Assert.DoesNotContain("steam:", again);
    }
}
