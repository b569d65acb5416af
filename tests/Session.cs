using System;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A Player started on a fresh data folder, its printed lines captured.</summary>
public sealed class Session : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;
    public readonly string Data = Directory.CreateTempSubdirectory("clicker-test").FullName;
    public Player Player { get; private set; }
    /// <summary>What the first start printed.</summary>
    public readonly string Started;

    public Session(string record = null, string prefs = null)
    {
        if (record != null) File.WriteAllText(Path.Combine(Data, "record.json"), record);
        if (prefs != null) File.WriteAllText(Path.Combine(Data, "prefs.txt"), prefs);
        Console.SetOut(output);
        Started = Start();
    }

    /// <summary>Starts the Player (again) on the same data folder.</summary>
    public string Start()
    {
        output.GetStringBuilder().Clear();
        Player = new Player(Data);
        return output.ToString();
    }

    /// <summary>Runs the commands and returns what they printed.</summary>
    public string Run(params string[] commands)
    {
        output.GetStringBuilder().Clear();
        foreach (string command in commands) Player.Run(command);
        return output.ToString();
    }

    /// <summary>What was printed since the last command, by calls made from the test.</summary>
    public string Printed => output.ToString();

    public string Prefs => File.Exists(Path.Combine(Data, "prefs.txt")) ? File.ReadAllText(Path.Combine(Data, "prefs.txt")) : "";

    public T Find<T>(string name) => UnityEngine.Engine.Objects.First(o => o.name == name).GetComponent<T>();

    public string Show(string name) => Run($"show {name}").Split('\n')[1].Trim();

    public static string Record(int clicks, params int[] unlocked) => Record(clicks, unlocked, 0, 0, 0);

    public static string Record(int clicks, int[] unlocked, int stage, int burps, int farts) =>
        $"{{\"totalCount\":{clicks},\"stageCount\":{stage},\"burpCount\":{burps},\"fartCount\":{farts},\"enlargeCount\":0,\"boomCount\":0," +
        $"\"achievements\":[{string.Join(",", Enumerable.Range(0, 50).Select(i => unlocked.Contains(i) ? "true" : "false"))}]}}";

    /// <summary>Achievements 0 to last.</summary>
    public static int[] UpTo(int last) => Enumerable.Range(0, last + 1).ToArray();

    /// <summary>Starts on this save and continues it into the room.</summary>
    public static Session Continue(string record)
    {
        var session = new Session(record, "FirstTime=1\n");
        session.Run("click Continue", "wait 0.3");
        return session;
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Directory.Delete(Data, true);
    }
}
