/*
 * Checks the visitors that milestone clicks bring: the rooster and radio, the broom rider, the
 * matches fly with its soot, and the finale after the last achievement. Most tests continue a save
 * one click below a milestone, click the belly, wait 6.1 seconds for the achievement popup to
 * pass, and then follow the visitor through further waits. Some tests call GameManager or read
 * SoundManager and transforms directly through Session.Find.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class VisitorAndFinaleTests
{
    /// <summary>
    /// 3000 clicks with achievements up to 27 bring a rooster. Within 5 seconds it lands, hits the
    /// radio and starts rooster-music-1 with the notes shown. By 12 seconds later it switches back
    /// to looping rooster-music-0 and does not return within the next 20 seconds.
    /// </summary>
    [Fact]
    public void TheRoosterHitsTheRadioThenComesBackToTurnItOff()
    {
        using var session = Session.Continue(Session.Record(2999, Session.UpTo(27)));
        session.Run("click Belly", "wait 6.1");
        string hit = session.Run("wait 5");
        Assert.Contains("anim Rooster(Clone): land", hit);
        Assert.Contains("anim Rooster(Clone): hit", hit);
        Assert.Contains("sound: rooster-music-1", hit);
        Assert.Contains("anim Radio(Clone): play", hit);
        Assert.StartsWith("Notes: active", session.Show("Notes"));

        string back = session.Run("wait 12");
        Assert.Contains("sound: rooster-music-0", back);
        Assert.StartsWith("Notes: inactive", session.Show("Notes"));
        AudioSource music = session.Find<SoundManager>("SoundManager").bgSource;
        Assert.True(music.loop);
        Assert.Equal("rooster-music-0", music.clip.name);
        Assert.DoesNotContain("sound: rooster-music", session.Run("wait 20"));
    }

    /// <summary>
    /// At 2700 with achievements up to 24 the rooster lands but never hits, plays no music and is
    /// gone within 10 seconds.
    /// </summary>
    [Fact]
    public void ARoosterThatWillNotHitFliesAway()
    {
        using var session = Session.Continue(Session.Record(2699, Session.UpTo(24)));
        session.Run("click Belly", "wait 6.1");
        string landed = session.Run("wait 10");
        Assert.Contains("anim Rooster(Clone): land", landed);
        Assert.DoesNotContain("hit", landed);
        Assert.DoesNotContain("rooster-music", landed);
        Assert.DoesNotContain("Rooster(Clone)", session.Run("list"));
    }

    [Fact]
    public void ClickingThePlayingRadioStopsItsMusic()
    {
        using var session = Session.Continue(Session.Record(2999, Session.UpTo(27)));
        // 6.1 plus 5 seconds leaves the radio playing. Clicking it restores rooster-music-0, and
        // no rooster lands in the next 15 seconds.
        session.Run("click Belly", "wait 11.1");
        Assert.Contains("sound: rooster-music-0", session.Run("click Radio"));
        Assert.StartsWith("Notes: inactive", session.Show("Notes"));
        Assert.DoesNotContain("Rooster(Clone): land", session.Run("wait 15"));
    }

    [Fact]
    public void ARoosterMusicNumberPastTheClipsPlaysTheLastClip()
    {
        using var session = Session.Continue(Session.Record(2600, Session.UpTo(24)));
        // Running no commands clears the captured output, so Printed holds only what the direct
        // call prints. Music number 9 falls back to the last clip, rooster-music-6.
        session.Run();
        session.Find<GameManager>("GameManager").RoosterTurnsMusicOn(9);
        Assert.Contains("sound: rooster-music-6", session.Printed);
    }

    /// <summary>
    /// At 3498 the broom rider comes with a laugh, is past x = 6 after 5 seconds and is gone after
    /// another 10.1 seconds. At 3536 the matches fly comes with a SootBoom and the soot layer,
    /// which burps on the fourth click; after 6 seconds both have gone.
    /// </summary>
    [Fact]
    public void TheBroomRiderAndTheMatchesFlyVisitAndLeave()
    {
        using (var session = Session.Continue(Session.Record(3497, Session.UpTo(33))))
        {
            Assert.Contains("sound: sinister-laugh", session.Run("click Belly"));
            session.Run("wait 5");
            Assert.True(session.Find<Transform>("BroomRider(Clone)").position.x > 6);
            Assert.DoesNotContain("BroomRider(Clone)", session.Run("wait 10.1", "list"));
        }
        using (var session = Session.Continue(Session.Record(3535, Session.UpTo(33))))
        {
            string came = session.Run("wait 1", "click Belly");
            Assert.Contains("sound: explosion", came);
            Assert.Contains("sound: bee-buzz", came);
            Assert.Contains("SootBoom(Clone)", session.Run("list"));
            Assert.StartsWith("Soot: active", session.Show("Soot"));
            Assert.Contains("anim Soot: Burp", session.Run("click Belly 4"));
            session.Run("wait 6");
            Assert.DoesNotContain("MatchesFly(Clone)", session.Run("list"));
            Assert.StartsWith("Soot: inactive", session.Show("Soot"));
        }
    }

    /// <summary>
    /// One click from each saved count brings its visitor's sound only when the achievement before
    /// it is unlocked: 33 for the laugh, 32 for the buzz.
    /// </summary>
    [Theory]
    [InlineData(3431, 32, "sinister-laugh", false)]
    [InlineData(3431, 33, "sinister-laugh", true)]
    [InlineData(3399, 31, "bee-buzz", false)]
    [InlineData(3399, 32, "bee-buzz", true)]
    public void VisitorsComeOnTheirPeriodOnlyAfterTheirAchievement(int clicks, int unlockedUpTo, string sound, bool comes)
    {
        using var session = Session.Continue(Session.Record(clicks, Session.UpTo(unlockedUpTo)));
        Assert.Equal(comes, session.Run("click Belly").Contains($"sound: {sound}"));
    }

    /// <summary>
    /// Continuing a save at 3500 clicks opens the room with no visitor sounds, no visitor clones
    /// and the soot layer off.
    /// </summary>
    [Fact]
    public void VisitorsBeforeTheGameHasStartedAreRemovedAtOnce()
    {
        using var session = new Session(Session.Record(3500, Session.UpTo(33)), "FirstTime=1\n");
        string opened = session.Run("click Continue", "wait 0.3");
        Assert.DoesNotContain("sinister-laugh", opened);
        Assert.DoesNotContain("bee-buzz", opened);
        string objects = session.Run("list");
        Assert.DoesNotContain("BroomRider(Clone)", objects);
        Assert.DoesNotContain("MatchesFly(Clone)", objects);
        Assert.DoesNotContain("Rooster(Clone)", objects);
        Assert.StartsWith("Soot: inactive", session.Show("Soot"));
    }

    /// <summary>
    /// At 5500 the last achievement starts the finale. After 6.1 seconds the run is reset and
    /// fireworks play. A second later the character is hidden. At 3.3 seconds more the curtain
    /// falls with rooster-music-6, and 2 seconds later the credits start at y = -540 and rise.
    /// After another 22 seconds the game returns to a menu with no save.
    /// </summary>
    [Fact]
    public void TheFinaleResetsTheRunThenShowsTheCurtainAndCreditsAndReturnsToTheMenu()
    {
        using var session = Session.Continue(Session.Record(5499, Session.UpTo(48), 9, 0, 0));
        session.Run("click Belly");
        string boom = session.Run("wait 6.1");
        Assert.Contains("sound: firework", boom);
        Assert.False(File.Exists(Path.Combine(session.Data, "record.json")));
        Assert.DoesNotContain("FirstTime", session.Prefs);
        Assert.Contains("text \"0\"", session.Show("Counter"));
        Assert.Contains("Firework3(Clone)", session.Run("wait 1", "list"));
        Assert.StartsWith("Character: inactive", session.Show("Character"));

        Assert.Contains("sound: rooster-music-6", session.Run("wait 3.3"));
        Assert.StartsWith("Curtain: active", session.Show("Curtain"));
        session.Run("wait 2");
        Assert.Equal("Credits: active at (0, -540) text \"Thanks for playing\"", session.Show("Credits"));
        session.Run("wait 11");
        Assert.True(session.Find<RectTransform>("Credits").anchoredPosition.y > -540);
        string end = session.Run("wait 11");
        Assert.Contains("sound: achievement-", end);
        Assert.Contains("scene: 0", end);
        Assert.Equal("Continue: inactive", session.Show("Continue"));
        Assert.Contains("text \"0\"", session.Show("AchievementCount"));
    }

    /// <summary>
    /// 10.5 seconds after the finale click the curtain is up, and its exit button returns to the
    /// menu within 0.3 seconds.
    /// </summary>
    [Fact]
    public void TheCurtainsExitReturnsToTheMenu()
    {
        using var session = Session.Continue(Session.Record(5499, Session.UpTo(48), 9, 0, 0));
        session.Run("click Belly", "wait 10.5");
        string left = session.Run("click CurtainExit", "wait 0.3");
        Assert.Contains("anim CurtainExit: Exit", left);
        Assert.Contains("scene: 0", left);
    }
}
