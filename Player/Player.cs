// The start: stands in for the Unity player. It lays out the scenes (Layout.cs), runs the stand-in
// engine's frames and feeds its input from typed commands, one a line.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Player
{
    public Player(string dataFolder)
    {
        Directory.CreateDirectory(dataFolder);
        Engine.SceneLayout = new Layout().Build;
        Engine.Start(dataFolder);
        Engine.Frame();
    }

    public bool Quit => Engine.QuitRequested;

    public static void Main(string[] args)
    {
        int at = Array.IndexOf(args, "--data");
        string data = at >= 0 && at + 1 < args.Length ? args[at + 1]
            : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".clicker");
        var player = new Player(data);
        string line;
        while (!player.Quit && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length > 0) player.Run(line);
        }
    }

    public void Run(string command)
    {
        Console.WriteLine($"> {command}");
        string[] words = command.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string name = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "click":
                int times = words.Length > 2 ? int.Parse(words[2]) : 1;
                for (int i = 0; i < times && !Quit; i++)
                {
                    GameObject target = Find(name, true);
                    if (target == null) { Console.WriteLine($"no active {name}"); break; }
                    Input.mousePosition = Center(target);
                    Input.PressMouse();
                    target.GetComponent<Button>()?.onClick.Invoke();
                    Engine.Frame();
                    Input.ReleaseMouse();
                    Engine.Frame();
                }
                break;
            case "hover":
                GameObject over = Find(name, true);
                if (over == null) { Console.WriteLine($"no active {name}"); break; }
                Input.mousePosition = Center(over);
                Engine.Frame();
                break;
            case "key":
                Input.PressKey(Enum.Parse<KeyCode>(name));
                Engine.Frame();
                break;
            case "select":
                TMP_Dropdown dropdown = Find(name, true)?.GetComponent<TMP_Dropdown>();
                if (dropdown == null) { Console.WriteLine($"no active dropdown {name}"); break; }
                dropdown.value = int.Parse(words[2]);
                dropdown.RefreshShownValue();
                Engine.Frame();
                break;
            case "wait":
                int frames = (int)Math.Round(float.Parse(name, CultureInfo.InvariantCulture) / Engine.FrameTime);
                for (int i = 0; i < frames && !Quit; i++) Engine.Frame();
                break;
            case "pause":
                Engine.Broadcast("OnApplicationPause", true);
                break;
            case "show":
                GameObject shown = Find(name, false);
                Console.WriteLine(shown == null ? $"no {name}" : Describe(shown));
                break;
            case "list":
                Console.WriteLine("objects: " + string.Join(", ", Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.name)));
                break;
            default:
                Console.WriteLine($"unknown command {words[0]}");
                break;
        }
    }

    /// <summary>The active object of that name (or its copy's), else with activeOnly unset an inactive one.</summary>
    static GameObject Find(string name, bool activeOnly)
    {
        var named = Engine.Objects.Where(o => o.name == name || o.name == name + "(Clone)").ToList();
        return named.FirstOrDefault(o => o.activeInHierarchy) ?? (activeOnly ? null : named.LastOrDefault());
    }

    static Vector3 Center(GameObject go)
    {
        Vector3 position = go.transform.position;
        PolygonCollider2D shape = go.GetComponent<PolygonCollider2D>();
        if (shape == null || shape.points.Length == 0) return position;
        return new Vector3(position.x + shape.points.Average(p => p.x), position.y + shape.points.Average(p => p.y), 0);
    }

    static string Describe(GameObject go)
    {
        string text = $"{go.name}: {(go.activeInHierarchy ? "active" : go.activeSelf ? "active in an inactive parent" : "inactive")}";
        if (go.transform is not RectTransform) text += $" at {go.transform.position}";
        if (go.transform.localScale.x != 1 || go.transform.localScale.y != 1) text += $" scale {go.transform.localScale}";
        if (go.transform is RectTransform rect && go.GetComponent<Button>() == null) text += $" at {rect.anchoredPosition}";
        if (go.GetComponent<TMP_Text>() is TMP_Text label) text += $" text \"{label.text.Replace("\n", "\\n")}\"";
        if (go.GetComponent<Image>() is Image image) text += $" sprite {image.sprite?.name ?? "none"}";
        if (go.GetComponent<TMP_Dropdown>() is TMP_Dropdown list)
            text += $" value {list.value} \"{list.captionText}\" options [{string.Join(", ", list.options.Select(o => o.text))}]";
        if (go.GetComponent<Animator>() is Animator animator && animator.runtimeAnimatorController != null)
            text += $" controller {animator.runtimeAnimatorController.name}";
        if (go.GetComponent<PolygonCollider2D>() is PolygonCollider2D shape && shape.points.Length > 0)
            text += $" shape {shape.points.Max(p => p.x) - shape.points.Min(p => p.x):0.##} x {shape.points.Max(p => p.y) - shape.points.Min(p => p.y):0.##}";
        return text;
    }
}
