// The player: does the engine's part for Digit Drop. It registers the scenes, loads the first,
// then reads commands from standard input, one a line: show, swipe, click, key, wait (README).
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Player
{
    public static void Main()
    {
        Engine.UsePrefsFile("playerprefs.txt");
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("Bad command: " + line + " (" + e.Message + ")");
            }
        }
    }

    public static void Start()
    {
        Scenes.Register();
        SceneManager.LoadScene("StartScene");
        Frame();
    }

    public static void Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "show":
                Show();
                break;
            case "swipe":
                Swipe(words.Skip(1).ToArray());
                break;
            case "click":
                Click(words[1], words.Length > 2 ? int.Parse(words[2]) : (int?)null);
                break;
            case "key":
                Engine.PressKey(Enum.Parse<KeyCode>(words[1], true));
                Frame();
                break;
            case "wait":
                for (int i = (int)Math.Round(float.Parse(words[1]) * 60); i > 0; i--)
                    Frame();
                break;
            default:
                Console.WriteLine("Unknown command: " + words[0]);
                break;
        }
    }

    // One frame; when it loads a scene, that scene's first frame too, as the screen would show it
    static void Frame()
    {
        do
            Engine.Step();
        while (Engine.sceneLoaded);
    }

    // The scene, its texts, the board's digits top row first, and the images shown
    static void Show()
    {
        Console.WriteLine("Scene: " + Engine.sceneName);
        foreach (Text text in Object.FindObjectsOfType(typeof(Text)))
            if (text.GetComponent<Number>() == null && text.text.Trim() != "")
                Console.WriteLine(text.gameObject.name + ": " + text.text.Trim());
        var numbers = Object.FindObjectsOfType(typeof(Number)).Cast<Number>().ToList();
        for (int y = 3; y >= 0 && numbers.Count > 0; y--)
            Console.WriteLine(string.Join(" ", Enumerable.Range(0, 4).Select(x =>
                numbers.FirstOrDefault(n => n.xIndex == x && n.yIndex == y)?.value.ToString() ?? ".")));
        foreach (Image image in Object.FindObjectsOfType(typeof(Image)))
            if (image.enabled)
                Console.WriteLine(image.gameObject.name + ": " + (image.sprite == null ? "shown" : image.sprite.name));
    }

    // A finger on each tile "(x,y)" for a frame, then lifted
    static void Swipe(string[] cells)
    {
        foreach (var cell in cells)
        {
            var tile = Object.FindObjectsOfType(typeof(Tile)).FirstOrDefault(t => ((Tile)t).gameObject.name == "(" + cell + ")") as Tile;
            if (tile == null)
            {
                Console.WriteLine("No tile (" + cell + ")");
                break;
            }
            Engine.Touch(tile.transform.position);
            Frame();
        }
        Engine.Lift();
        Frame();
    }

    // A tap off the board, and the button's method on the scene's script
    static void Click(string button, int? number)
    {
        var name = button.Split('.');
        var type = typeof(App).Assembly.GetType(name[0]);
        var script = type == null ? null : Object.FindObjectOfType(type);
        var method = script == null || name.Length < 2 ? null : type.GetMethod(name[1]);
        if (method == null)
        {
            Console.WriteLine("No button " + button + " on this screen");
            return;
        }
        Engine.Touch(new Vector2(100f, 100f));
        Frame();
        Engine.Lift();
        try
        {
            method.Invoke(script, number == null ? null : new object[] { number.Value });
        }
        catch (TargetInvocationException e)
        {
            Debug.LogException(e.InnerException);
        }
        Frame();
    }
}
