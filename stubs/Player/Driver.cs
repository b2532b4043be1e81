// Stands in for the player's input and frame clock: taps buttons, types, lets game time pass and reads the screen.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public class Driver
{
    public GameManager Game;
    private readonly float step;
    private bool isPaused;

    public Driver(float step = 0.1f)
    {
        this.step = step;
        Game = GameManager.gameManagerInsta;
    }

    /// <summary>
    /// Builds a fresh scene and runs its first frame.
    /// </summary>
    public static Driver Start(float step = 0.1f)
    {
        GameManager game = Scene.Build();
        Driver driver = new Driver(step);
        driver.Game = game;
        driver.Frame();
        return driver;
    }

    public void Frame()
    {
        EngineLoop.Frame(step);
    }

    // A paused app gets no frames, so no game time passes until it resumes.
    public void Wait(float seconds)
    {
        if (isPaused)
        {
            return;
        }
        // Game time passes only in whole frames of step seconds, rounded up. With step 0.1, wait
        // 0.25 runs 3 frames and wait 0 runs none. The 1e-4 keeps wait 0.3 at 3 frames, because
        // 0.3f / 0.1f computed in double comes out just above 3.
        int frames = (int)Math.Ceiling(seconds / (double)step - 1e-4);
        for (int i = 0; i < frames; i++)
        {
            Frame();
        }
    }

    public void Pause(bool paused)
    {
        isPaused = paused;
        EngineLoop.ApplicationPause(paused);
    }

    public void Quit()
    {
        Application.Quit();
    }

    public bool Click(string path, out string why)
    {
        Button button = Resolve<Button>(path, out why);
        if (button == null)
        {
            return false;
        }
        if (Game.zhiDaoPanel.gameObject.activeInHierarchy && !PathOf(button.gameObject).StartsWith(PathOf(Game.zhiDaoPanel.gameObject) + "/")
            && !Guide().EndsWith(" -> " + PathOf(button.gameObject)))
        {
            why = "the guide covers the screen; only its step's target takes a tap: " + Guide();
            return false;
        }
        // In Unity a Button that is disabled or not interactable ignores taps. Here onClick is
        // invoked without checking either, and then one frame runs.
        button.onClick.Invoke();
        Frame();
        return true;
    }

    public bool Type(string path, string text, out string why)
    {
        InputField inputField = Resolve<InputField>(path, out why);
        if (inputField == null)
        {
            return false;
        }
        // Only the text is assigned, and unlike Click no frame runs, so a later click or wait is
        // what advances the game after typing.
        inputField.text = text;
        return true;
    }

    /// <summary>
    /// Path and text of every Text active in the hierarchy, in scene order.
    /// </summary>
    public List<KeyValuePair<string, string>> Screen()
    {
        List<KeyValuePair<string, string>> texts = new List<KeyValuePair<string, string>>();
        foreach (Text text in All<Text>(true))
        {
            texts.Add(new KeyValuePair<string, string>(PathOf(text.gameObject), text.text));
        }
        return texts;
    }

    public List<string> Buttons()
    {
        List<string> paths = new List<string>();
        foreach (Button button in All<Button>(true))
        {
            paths.Add(PathOf(button.gameObject));
        }
        return paths;
    }

    /// <summary>
    /// The guide step on screen and what it points at ("" when none).
    /// </summary>
    public string Guide()
    {
        foreach (PreZhiDaoItem item in Game.zhiDaoPanel.zhiDaoItemList)
        {
            if (item.gameObject.activeInHierarchy)
            {
                return PathOf(item.gameObject) + " -> " + (item.clickButtonGo == null ? "?" : PathOf(item.clickButtonGo));
            }
        }
        return string.Empty;
    }

    public string PathOf(GameObject go)
    {
        string path = null;
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            int index = 0;
            foreach (Transform sibling in Siblings(t))
            {
                if (sibling == t)
                {
                    break;
                }
                if (sibling.gameObject.name == t.gameObject.name)
                {
                    index++;
                }
            }
            string name = index == 0 ? t.gameObject.name : t.gameObject.name + "[" + index + "]";
            path = path == null ? name : name + "/" + path;
        }
        return path;
    }

    public GameObject Find(string path)
    {
        List<Transform> level = Children(null);
        Transform found = null;
        foreach (string part in path.Split('/'))
        {
            string name = part;
            int index = 0;
            Match match = Regex.Match(part, @"^(.*)\[(\d+)\]$");
            if (match.Success)
            {
                name = match.Groups[1].Value;
                index = int.Parse(match.Groups[2].Value);
            }
            found = null;
            foreach (Transform t in level)
            {
                if (t.gameObject.name == name && index-- == 0)
                {
                    found = t;
                    break;
                }
            }
            if (found == null)
            {
                return null;
            }
            level = Children(found);
        }
        return found == null ? null : found.gameObject;
    }

    // The component at path, or the only one on screen whose path ends with it.
    private T Resolve<T>(string path, out string why) where T : Component
    {
        why = null;
        GameObject go = Find(path);
        if (go != null)
        {
            T component = go.GetComponent<T>();
            if (component == null)
            {
                why = "no " + typeof(T).Name + " at " + path;
                return null;
            }
            if (!go.activeInHierarchy)
            {
                why = path + " is not on screen";
                return null;
            }
            return component;
        }
        List<T> matches = new List<T>();
        bool isHidden = false;
        foreach (T component in All<T>(false))
        {
            string p = PathOf(component.gameObject);
            if (p.EndsWith("/" + path))
            {
                if (component.gameObject.activeInHierarchy)
                {
                    matches.Add(component);
                }
                else
                {
                    isHidden = true;
                }
            }
        }
        if (matches.Count == 1)
        {
            return matches[0];
        }
        if (matches.Count > 1)
        {
            List<string> paths = matches.ConvertAll(c => PathOf(c.gameObject));
            why = path + " is ambiguous: " + string.Join(", ", paths);
        }
        else
        {
            why = path + (isHidden ? " is not on screen" : " not found");
        }
        return null;
    }

    // Components of type T in scene order; only those on screen (active, enabled) when onScreen.
    private List<T> All<T>(bool onScreen) where T : Component
    {
        List<T> found = new List<T>();
        Stack<Transform> stack = new Stack<Transform>();
        List<Transform> roots = Children(null);
        for (int i = roots.Count - 1; i >= 0; i--)
        {
            stack.Push(roots[i]);
        }
        while (stack.Count > 0)
        {
            Transform t = stack.Pop();
            if (onScreen && !t.gameObject.activeInHierarchy)
            {
                continue;
            }
            foreach (Component component in t.gameObject.GetComponents())
            {
                if (component is T c && (!onScreen || !(c is Behaviour b) || b.enabled))
                {
                    found.Add(c);
                }
            }
            for (int i = t.childCount - 1; i >= 0; i--)
            {
                stack.Push(t.GetChild(i));
            }
        }
        return found;
    }

    private static List<Transform> Children(Transform parent)
    {
        List<Transform> children = new List<Transform>();
        if (parent == null)
        {
            foreach (GameObject root in EngineLoop.Roots)
            {
                children.Add(root.transform);
            }
        }
        else
        {
            for (int i = 0; i < parent.childCount; i++)
            {
                children.Add(parent.GetChild(i));
            }
        }
        return children;
    }

    private static List<Transform> Siblings(Transform t)
    {
        return Children(t.parent);
    }
}
