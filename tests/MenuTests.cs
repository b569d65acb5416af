using Xunit;

public class MenuTests
{
    [Fact]
    public void StartLoadsTheSaveIntoThePanelAndShowsContinue()
    {
        using var session = new Session(Session.Record(60, 0, 1), "FirstTime=1\n");
        string started = session.Started;
        Assert.Contains("sound: classic", started);
        Assert.Contains("Loaded", started);
        Assert.EndsWith("sprite achievement-0", session.Show("Slot0"));
        Assert.EndsWith("sprite achievement-1", session.Show("Slot1"));
        Assert.EndsWith("sprite unknown", session.Show("Slot2"));
        Assert.Contains("text \"2\"", session.Show("AchievementCount"));
        Assert.Equal("Continue: active", session.Show("Continue"));
    }
}
