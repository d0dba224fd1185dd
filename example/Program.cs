// The example: plays Unity's part for the game's scripts. It registers the scenes, loads Logo and
// reads one command a line from standard input, each followed by one frame.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public const string Usage = "commands: tap NAME | key escape | touch began|moved|ended FINGER X Y | wait N | pause | show | quit";

    public static void Main()
    {
        Start("PlayerPrefs.prefs");
        Console.WriteLine(Usage);
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
            if (!Run(line))
                break;
    }

    /// <summary>A fresh engine with the game's scenes, started at Logo and run on to the title.</summary>
    public static void Start(string prefsPath)
    {
        Engine.Reset(prefsPath);
        Scenes.Register();
        Engine.LoadScene(Constants.LOGO_SCENE);
        Engine.Frame();
        Engine.Frame();
    }

    /// <summary>Runs one command and its frame; false on quit.</summary>
    public static bool Run(string line)
    {
        string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        string command = w.Length > 0 ? w[0] : "";
        if (command == "quit")
            return false;
        int loads = Engine.sceneLoads;
        if (command == "tap" && w.Length == 2)
            Engine.Frame(() => Tap(w[1]));
        else if (command == "key" && w.Length == 2 && w[1] == "escape")
        {
            Input.PressKey(KeyCode.Escape);
            Engine.Frame();
        }
        else if (command == "touch" && w.Length == 5)
        {
            TouchPhase phase = w[1] == "began" ? TouchPhase.Began : w[1] == "moved" ? TouchPhase.Moved : TouchPhase.Ended;
            Input.AddTouch(int.Parse(w[2]), phase, new Vector2(Number(w[3]), Number(w[4])));
            Engine.Frame();
        }
        else if (command == "wait" && w.Length == 2)
        {
            for (int i = int.Parse(w[1]); i > 0; i--)
                Engine.Frame();
        }
        else if (command == "pause")
            Engine.Frame(() => Engine.Send("OnApplicationPause", true));
        else if (command == "show")
        {
            foreach (GameObject go in Engine.Objects)
                if (go.transform.parent == null)
                    Show(go.transform, "");
            Engine.Frame();
        }
        else
            Console.WriteLine(Usage);
        // A scene that this command loaded shows its first frame before the next input.
        if (Engine.sceneLoads != loads)
            Engine.Frame();
        return true;
    }

    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    /// <summary>The active object of that name, or null.</summary>
    public static GameObject Find(string name)
    {
        foreach (GameObject go in Engine.Objects)
            if (go.name == name && go.activeInHierarchy)
                return go;
        return null;
    }

    static void Tap(string name)
    {
        foreach (GameObject go in Engine.Objects)
            if (go.name == name && go.activeInHierarchy && go.GetComponent<Button>() != null)
            {
                go.GetComponent<Button>().onClick.Invoke();
                return;
            }
        Console.WriteLine("no active button " + name);
    }

    // Each active object with its text, or its sprite and a colour other than white.
    static void Show(Transform t, string indent)
    {
        if (!t.gameObject.activeSelf)
            return;
        string line = indent + t.gameObject.name;
        Text text = t.GetComponent<Text>();
        Image image = t.GetComponent<Image>();
        SpriteRenderer sprite = t.GetComponent<SpriteRenderer>();
        if (text != null)
            line += " \"" + text.text + "\"";
        if (image != null)
            line += Look(image.sprite, image.color);
        if (sprite != null)
            line += Look(sprite.sprite, sprite.color);
        if (t.GetComponent<Rigidbody2D>() != null)
            line += " at " + (Vector2)t.position;
        Console.WriteLine(line);
        for (int i = 0; i < t.childCount; i++)
            Show(t.GetChild(i), indent + "  ");
    }

    static string Look(Sprite sprite, Color color)
    {
        string s = sprite != null ? " [" + sprite.name + "]" : "";
        if (color.r != 1 || color.g != 1 || color.b != 1 || color.a != 1)
            s += " " + color;
        return s;
    }
}
