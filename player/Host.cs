// The host: does the Unity player's part for the scripts in src/ (opens a scene, runs its frames at
// 30 a second and passes on taps and button presses read from standard input).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Host
{
    const float Step = 1 / 30f;

    public static void Main(string[] args)
    {
        Open(args.Length > 0 ? args[0] : "Main Scene");
        for (string line; (line = Console.ReadLine()) != null;)
        {
            var words = line.Trim().Split(' ');
            var rest = string.Join(' ', words.Skip(1));
            try
            {
                switch (words[0])
                {
                    case "wait": Wait(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
                    case "tap": if (!Tap(rest)) Console.WriteLine("no object " + rest); break;
                    case "click": if (!Click(words[1], words[2])) Console.WriteLine($"no active {words[1]} with a method {words[2]}"); break;
                    case "show": Show(); break;
                    case "": break;
                    default: Console.WriteLine("unknown command: " + words[0]); break;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine($"{words[0]} failed: {(e.InnerException ?? e).Message}");
            }
        }
    }

    public static void Open(string scene)
    {
        Scenes.Prefabs();
        SceneManager.sceneBuilder = Scenes.Build;
        SceneManager.LoadScene(scene);
        Frame(0);
    }

    // After a scene load, a frame of no time runs the new scene's Start, as Unity does before it draws.
    static void Frame(float step)
    {
        if (PlayerLoop.RunFrame(step)) PlayerLoop.RunFrame(0);
    }

    public static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds * 30); i++) Frame(Step);
    }

    /// <summary>Taps, for one frame, the screen point of the first active object named or else tagged name.</summary>
    public static bool Tap(string name)
    {
        var target = GameObject.Find(name) ?? GameObject.FindGameObjectsWithTag(name).FirstOrDefault();
        if (target == null) return false;
        Input.mousePosition = Camera.main.WorldToScreenPoint(target.transform.position);
        Input.mouseDown = true;
        Frame(Step);
        return true;
    }

    /// <summary>Presses a button: calls the public method of the first active component of that type, then runs a frame.</summary>
    public static bool Click(string type, string method)
    {
        var found = typeof(StoreUserInfo).Assembly.GetType(type);
        var target = found == null ? null : Object.FindObjectsOfType(found).FirstOrDefault();
        var call = found?.GetMethod(method);
        if (target == null || call == null) return false;
        call.Invoke(target, null);
        Frame(Step);
        return true;
    }

    public static void Show()
    {
        Console.WriteLine("scene: " + Application.loadedLevelName);
        foreach (var text in Object.FindObjectsOfType<Text>())
            Console.WriteLine(text.gameObject.name + ": " + text.text?.Replace(Environment.NewLine, " "));
    }
}
