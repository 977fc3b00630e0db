// The host: it does Unity's part. It registers the Menu and Levels scenes, loads Menu, runs its
// first frames, prints the screen, then plays each line of standard input as a button press,
// frames, a key, a touch or a trigger.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    public const float FrameTime = 0.02f;

    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene("Menu");
        Frames(5);
        Execute("look");
        string line;
        while ((line = Console.ReadLine()) != null) Execute(line);
        PlayerPrefs.Save();
    }

    public static void Frames(int n)
    {
        for (int i = 0; i < n; i++) Engine.Step(FrameTime);
    }

    /// <summary>Plays one line of input.</summary>
    public static void Execute(string line)
    {
        string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#")) return;
        switch (w[0])
        {
            case "frames": Frames(int.Parse(w[1])); return;
            case "key": Input.PressKey(Enum.Parse<KeyCode>(w[1])); Frames(1); return;
            case "touch":
                Input.SetTouches(new Touch
                {
                    position = new Vector2(float.Parse(w[1]), float.Parse(w[2])),
                    deltaPosition = new Vector2(float.Parse(w[3]), float.Parse(w[4])),
                    phase = TouchPhase.Moved
                });
                Frames(1);
                return;
            case "trigger": Active(w[1])?.SendMessage("OnTriggerEnter", Active(w[2])?.GetComponent<Collider>()); return;
            case "look": Look(); return;
            case "prefs":
                foreach (var p in PlayerPrefs.All) Console.WriteLine("  " + p.Key + " = " + p.Value);
                return;
        }
        if (w.Length < 2) { Console.WriteLine("? " + line); return; }
        GameObject target = Active(w[0]);
        if (target == null) return;
        object arg = w.Length < 3 ? null : int.TryParse(w[2], out int n) ? n : (object)w[2];
        target.SendMessage(w[1], arg);
    }

    static GameObject Active(string name)
    {
        GameObject g = GameObject.Find(name);
        if (g == null) Console.WriteLine("no active object " + name);
        return g;
    }

    /// <summary>The widgets on the screen: active objects with a visible UI component, and what their Text shows.</summary>
    static void Look()
    {
        Console.WriteLine("[" + Application.loadedLevelName + "]");
        foreach (Graphic g in UnityEngine.Object.FindObjectsOfType<Graphic>().Where(g => g.enabled && g.color.a > 0))
            Console.WriteLine("  " + g.name + (g is Text t && t.text != "" ? ": " + t.text : ""));
    }
}
