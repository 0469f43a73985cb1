// The example host: does the Unity player's part for the game. It builds the scene, starts the time
// server stand-in, runs frames in real time (about 20 a second) and takes a person's commands, one a
// line, from standard input. Its one optional argument names the PlayerPrefs file.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        PlayerPrefs.FilePath = args.Length > 0 ? args[0] : "PlayerPrefs.json";
        using (TimeServer server = new TimeServer())
        {
            Scene.Build(server.Url);
            BlockingCollection<string> lines = new BlockingCollection<string>();
            Thread reader = new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    lines.Add(line);
                }
                lines.CompleteAdding();
            });
            reader.IsBackground = true;
            reader.Start();

            Stopwatch clock = Stopwatch.StartNew();
            double last = 0;
            double waitUntil = 0;
            while (true)
            {
                double now = clock.Elapsed.TotalSeconds;
                Engine.Frame((float)(now - last));
                last = now;
                if (now >= waitUntil)
                {
                    if (lines.TryTake(out string line))
                    {
                        if (!Run(line.Trim(), now, ref waitUntil))
                        {
                            break;
                        }
                    }
                    else if (lines.IsCompleted)
                    {
                        break;
                    }
                }
                Thread.Sleep(50);
            }
            Engine.Quit();
        }
    }

    /// <summary>
    /// Carries out one command; false ends the game.
    /// </summary>
    static bool Run(string line, double now, ref double waitUntil)
    {
        int space = line.IndexOf(' ');
        string command = space < 0 ? line : line.Substring(0, space);
        string argument = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
        switch (command)
        {
            case "show":
                foreach (Text text in Engine.Roots[0].GetComponentsInChildren<Text>())
                {
                    Console.WriteLine(Scene.PathOf(text.gameObject) + " = " + text.text);
                }
                break;
            case "click":
                Button button = Shown<Button>(argument);
                try
                {
                    button?.onClick.Invoke();
                }
                catch (Exception e)
                {
                    UnityEngine.Debug.LogException(e);
                }
                break;
            case "toggle":
                Toggle toggle = Shown<Toggle>(argument);
                if (toggle != null)
                {
                    toggle.isOn = !toggle.isOn;
                }
                break;
            case "paste":
                GUIUtility.systemCopyBuffer = argument;
                break;
            case "copy":
                Console.WriteLine(GUIUtility.systemCopyBuffer);
                break;
            case "wait":
                waitUntil = now + double.Parse(argument, CultureInfo.InvariantCulture);
                break;
            case "quit":
                return false;
            case "":
                break;
            default:
                Console.WriteLine("commands: show, click PATH, toggle PATH, paste TEXT, copy, wait SECONDS, quit");
                break;
        }
        return true;
    }

    /// <summary>
    /// The component of type T at path if its object is shown; otherwise says there is none.
    /// </summary>
    static T Shown<T>(string path) where T : Component
    {
        GameObject target = Scene.Find(path);
        T component = target == null ? null : target.GetComponent<T>();
        if (component == null || !target.activeInHierarchy)
        {
            Console.WriteLine("no active " + typeof(T).Name + " at " + path);
            return null;
        }
        return component;
    }
}
