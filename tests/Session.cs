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

    public string Prefs => File.Exists(Path.Combine(Data, "prefs.txt")) ? File.ReadAllText(Path.Combine(Data, "prefs.txt")) : "";

    public T Find<T>(string name) => UnityEngine.Engine.Objects.First(o => o.name == name).GetComponent<T>();

    public string Show(string name) => Run($"show {name}").Split('\n')[1].Trim();

    public static string Record(int clicks, params int[] unlocked) =>
        $"{{\"totalCount\":{clicks},\"stageCount\":0,\"burpCount\":0,\"fartCount\":0,\"enlargeCount\":0,\"boomCount\":0," +
        $"\"achievements\":[{string.Join(",", Enumerable.Range(0, 50).Select(i => unlocked.Contains(i) ? "true" : "false"))}]}}";

    public void Dispose()
    {
        Console.SetOut(console);
        Directory.Delete(Data, true);
    }
}
