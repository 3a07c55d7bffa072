using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The console host: does the engine's part. It builds the scene, loads it, and takes one command a
/// line: click, set, wait, look, pause, resume, quit. A click or a slider move happens in a frame.
/// </summary>
public static class Program
{
    const float FrameTime = 0.1f;

    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string answer = Run(line);
            if (answer.Length > 0) Console.WriteLine(answer);
            if (answer == "quit") return;
        }
        Engine.Quit();
    }

    /// <summary>Starts the game as a new process would: a fresh scene, loaded, and its first frame.</summary>
    public static void Start()
    {
        Engine.Clear();
        Scene.Build();
        Engine.Load();
        Engine.Step(FrameTime);
    }

    /// <summary>Runs one command and returns what the host answers.</summary>
    public static string Run(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        string rest = string.Join(" ", words.Skip(1));
        try
        {
            switch (words[0])
            {
                case "click": return Click(rest);
                case "set": return Set(rest);
                case "wait": return Wait(float.Parse(rest, CultureInfo.InvariantCulture));
                case "look": return Look(rest);
                case "pause": Engine.Pause(true); return "paused";
                case "resume": Engine.Pause(false); return "resumed";
                case "quit": Engine.Quit(); return "quit";
            }
        }
        catch (FormatException)
        {
        }
        return "commands: click NAME [N], set NAME VALUE, wait SECONDS, look [NAME], pause, resume, quit";
    }

    static IEnumerable<T> Active<T>(string name) where T : Component
    {
        return ((T[])UnityEngine.Object.FindObjectsOfType(typeof(T))).Where(c => c.name == name);
    }

    // "click NAME [N]": the N-th (from 1) active button of that name; names may hold spaces.
    static string Click(string rest)
    {
        string[] words = rest.Split(' ');
        int n = 1;
        if (words.Length > 1 && int.TryParse(words[words.Length - 1], out n))
            rest = string.Join(" ", words.Take(words.Length - 1));
        else
            n = 1;
        Button button = Active<Button>(rest).Skip(n - 1).FirstOrDefault();
        if (button == null) return "no active button " + rest + (n > 1 ? " " + n : "");
        if (!button.interactable) return rest + " is not interactable";
        button.onClick.Invoke();
        Engine.Step(FrameTime);
        return "clicked " + rest;
    }

    static string Set(string rest)
    {
        int space = rest.LastIndexOf(' ');
        string name = space < 0 ? rest : rest.Substring(0, space);
        Slider slider = Active<Slider>(name).FirstOrDefault();
        if (slider == null || space < 0) return "no active slider " + name;
        slider.value = float.Parse(rest.Substring(space + 1), CultureInfo.InvariantCulture);
        Engine.Step(FrameTime);
        return name + " set to " + slider.value;
    }

    public static string Wait(float seconds)
    {
        for (int frame = 0; frame < Math.Round(seconds / FrameTime); frame++)
            Engine.Step(FrameTime);
        return "";
    }

    // "look [NAME]": each enabled text on an active object (under NAME), "path: text".
    static string Look(string name)
    {
        var lines = new List<string>();
        foreach (Text text in (Text[])UnityEngine.Object.FindObjectsOfType(typeof(Text)))
        {
            string path = text.name;
            bool under = name.Length == 0 || text.name == name;
            for (Transform t = text.transform.parent; t != null; t = t.parent)
            {
                path = t.name + "/" + path;
                under |= t.name == name;
            }
            if (under && text.enabled)
                lines.Add(path + ": " + text.text.Replace("\n", " | "));
        }
        return string.Join("\n", lines);
    }
}
