// Stands in for the Unity player: runs the scene and plays it from commands read one a line on standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Program
{
    const string help = "commands: click PATH | type PATH TEXT | wait SECONDS | pause | resume | show | buttons | quit | help\n"
        + "PATH: names from the root joined by \"/\" (\"[1]\" for the 2nd of same-named siblings), or a unique end of one";

    static Dictionary<string, string> shown = new Dictionary<string, string>();
    static string shownGuide = string.Empty;
    static string shownPanels = string.Empty;

    public static int Main(string[] args)
    {
        Console.OutputEncoding = Encoding.UTF8;
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--prefs")
            {
                PlayerPrefs.filePath = args[++i];
            }
        }
        try
        {
            Driver driver = Driver.Start();
            Print(driver, true);
            string line;
            // Unlike the Unity player, which runs frames on its own, no game time passes between
            // commands here. Frames run only as commands cause them, such as the one after a click
            // or those of wait.
            while (!Application.isQuitting && (line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0)
                {
                    continue;
                }
                Console.WriteLine("> " + line);
                bool isShowAll = false;
                try
                {
                    isShowAll = Run(driver, line);
                }
                catch (Exception e)
                {
                    Console.WriteLine("[error] " + e.GetType().Name + ": " + e.Message);
                    Console.Error.WriteLine(e);
                }
                Print(driver, isShowAll);
            }
            if (!Application.isQuitting)
            {
                // End of input closes the player, which quits the application as Unity does on closing.
                driver.Quit();
                Print(driver, false);
            }
        }
        finally
        {
            Console.Out.Flush();
        }
        return 0;
    }

    // Runs one command; true when the whole screen is to be printed.
    static bool Run(Driver driver, string line)
    {
        string[] words = line.Split(new[] { ' ' }, 2);
        string rest = words.Length > 1 ? words[1].Trim() : string.Empty;
        string why;
        switch (words[0])
        {
            case "click":
                if (!driver.Click(rest, out why))
                {
                    Console.WriteLine("refused: " + why);
                }
                break;
            case "type":
                string[] pathAndText = rest.Split(new[] { ' ' }, 2);
                if (!driver.Type(pathAndText[0], pathAndText.Length > 1 ? pathAndText[1] : string.Empty, out why))
                {
                    Console.WriteLine("refused: " + why);
                }
                break;
            case "wait":
                float seconds;
                if (float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) && seconds >= 0)
                {
                    driver.Wait(seconds);
                }
                else
                {
                    Console.WriteLine("refused: wait takes seconds of game time, e.g. wait 2.5");
                }
                break;
            case "pause":
                driver.Pause(true);
                break;
            case "resume":
                driver.Pause(false);
                break;
            case "show":
                return true;
            case "buttons":
                foreach (string path in driver.Buttons())
                {
                    Console.WriteLine(path);
                }
                break;
            case "quit":
                driver.Quit();
                break;
            case "help":
                Console.WriteLine(help);
                break;
            default:
                Console.WriteLine("refused: unknown command " + words[0] + "; " + help);
                break;
        }
        return false;
    }

    // Prints the texts that changed since the last print (all when isShowAll), what left the screen, the panels shown,
    // the guide step and the stand-ins' log.
    static void Print(Driver driver, bool isShowAll)
    {
        Dictionary<string, string> now = new Dictionary<string, string>();
        foreach (KeyValuePair<string, string> kv in driver.Screen())
        {
            string text = Clean(kv.Value);
            now[kv.Key] = text;
            if (isShowAll || !shown.TryGetValue(kv.Key, out string old) || old != text)
            {
                Console.WriteLine(kv.Key + ": " + text);
            }
        }
        List<string> hiddens = new List<string>();
        foreach (string path in shown.Keys)
        {
            if (!now.ContainsKey(path))
            {
                string hidden = HiddenPart(driver, path);
                if (!hiddens.Contains(hidden))
                {
                    hiddens.Add(hidden);
                    Console.WriteLine("(hidden) " + hidden);
                }
            }
        }
        shown = now;
        List<string> panels = new List<string>();
        foreach (GameObject root in EngineLoop.Roots)
        {
            if (root.activeSelf && root != driver.Game.gameObject)
            {
                panels.Add(root.name);
            }
        }
        string panelsText = string.Join(", ", panels);
        if (isShowAll || panelsText != shownPanels)
        {
            Console.WriteLine("[panels] " + panelsText);
        }
        shownPanels = panelsText;
        string guide = driver.Guide();
        if (guide != string.Empty && (isShowAll || guide != shownGuide))
        {
            Console.WriteLine("[guide] " + guide);
        }
        shownGuide = guide;
        foreach (string line in StandInLog.Drain())
        {
            Console.WriteLine("[stand-in] " + line);
        }
        Console.Out.Flush();
    }

    // The outermost part of path that is gone or switched off.
    static string HiddenPart(Driver driver, string path)
    {
        string[] names = path.Split('/');
        for (int i = 1; i <= names.Length; i++)
        {
            string part = string.Join("/", names, 0, i);
            GameObject go = driver.Find(part);
            if (go == null || !go.activeSelf)
            {
                return part;
            }
        }
        return path;
    }

    static string Clean(string text)
    {
        text = Regex.Replace(text ?? string.Empty, @"</?(color|b|i|size|material|quad)(=[^>]*)?>", string.Empty);
        return text.Replace("\r\n", " / ").Replace("\n", " / ").Replace("\r", " / ");
    }
}
