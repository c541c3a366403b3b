// The host: does the engine's part of starting the game. It loads scene 0, runs frames, then plays
// the player's typed commands, one a line, until input ends or the game quits.
using System;
using System.Globalization;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        // Register must come first: it fills EngineHost.Scenes and sets AfterFrame, and Load(0)
        // indexes that list, so loading before it would throw on an empty list.
        Scenes.Register();
        EngineHost.Load(0);
        // Two seconds of frames let the first scene's Start methods and coroutines get going
        // before any command is read.
        EngineHost.Run(2);
        string line;
        // QuitRequested is tested before ReadLine, so no further line is read once a command has
        // made the game quit. A null from ReadLine ends the loop at the end of input.
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            // A failing command, such as a tap with a missing or non-numeric coordinate, is
            // printed to standard error, and the loop carries on with the next line.
            try { Command(line); }
            catch (Exception e) { Console.Error.WriteLine(e); }
        }
        if (EngineHost.QuitRequested) Console.WriteLine("quit");
    }

    /// <summary>Plays one command, then a frame more, so a scene it loads has started.</summary>
    public static void Command(string line)
    {
        // RemoveEmptyEntries makes runs of spaces harmless. A blank line gives no words, so
        // FirstOrDefault yields null and the switch falls to the help text.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Parsed with the invariant culture, so "0.5" means a half on every machine. A missing
        // word throws an out-of-range exception, which Main catches.
        float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        switch (words.FirstOrDefault())
        {
            case "click":
                // The optional third word picks among same-named active buttons, counting from 0,
                // so "click Close 1" takes the second. An index past the end makes
                // ElementAtOrDefault return null, which is reported below.
                Button button = Buttons(words[1]).ElementAtOrDefault(words.Length > 2 ? (int)Number(2) : 0);
                if (button == null) Console.WriteLine("no active button " + string.Join(" ", words.Skip(1)));
                else button.onClick.Invoke();
                EngineHost.Frame();
                break;
            case "swipe" when words.Length > 1 && (words[1] == "red" || words[1] == "blue"):
                bool red = words[1] == "red";
                // Red swipes along the line at a quarter of the screen height, from 90% to 10% of
                // the width. Blue swipes at three quarters of the height, the other way. On an
                // 800-wide screen red goes from x 720 to x 80.
                float y = Screen.height * (red ? 0.25f : 0.75f), left = Screen.width * 0.1f, right = Screen.width * 0.9f;
                // The Began touch also counts as a mouse press. Each phase gets its own frame, so
                // the game sees the start and the end of the swipe separately.
                EngineHost.Touch(new Touch { position = new Vector2(red ? right : left, y), phase = TouchPhase.Began });
                EngineHost.Frame();
                EngineHost.Touch(new Touch { position = new Vector2(red ? left : right, y), phase = TouchPhase.Ended });
                EngineHost.Frame();
                break;
            case "tap":
                EngineHost.Click(Number(1), Number(2));
                EngineHost.Frame();
                break;
            case "key" when words.Length > 1 && words[1] == "escape":
                EngineHost.Key(KeyCode.Escape);
                EngineHost.Frame();
                break;
            case "wait":
                EngineHost.Run(Number(1));
                break;
            case "show":
                Console.Write(Show());
                // show and the help text return without the closing frame, so looking at the
                // screen never advances the game.
                return;
            default:
                Console.WriteLine("commands: click NAME [N], swipe red|blue, tap X Y, key escape, wait SECONDS, show");
                return;
        }
        // Every acting command ends with this extra frame, so wait SECONDS runs one frame beyond
        // its span.
        EngineHost.Frame();
    }

    /// <summary>The enabled Buttons on active objects of that name, in hierarchy order.</summary>
    public static Button[] Buttons(string name) => EngineHost.Hierarchy()
        .Where(g => g.name == name && g.activeInHierarchy)
        .Select(g => g.GetComponent<Button>()).Where(b => b != null && b.enabled).ToArray();

    /// <summary>The screen: scene, banner, every active Text, Slider and sprite-holding Image, GUI labels.</summary>
    public static string Show()
    {
        var screen = new System.Text.StringBuilder();
        screen.AppendLine("scene: " + SceneManager.GetActiveScene().name);
        screen.AppendLine("banner: " + (BannerView.IsShown ? "shown" : "hidden"));
        foreach (GameObject g in EngineHost.Hierarchy().Where(g => g.activeInHierarchy))
        {
            if (g.GetComponent<Text>() is Text text && text.enabled)
                screen.AppendLine($"Text {g.name}: {text.text}");
            if (g.GetComponent<Slider>() is Slider slider)
                screen.AppendLine($"Slider {g.name}: {slider.value.ToString("0.00", CultureInfo.InvariantCulture)}");
            if (g.GetComponent<Image>() is Image image && image.enabled && image.sprite != null)
            {
                // A sprite from Sprite.Create has an empty name, so it is listed by its texture's
                // size, for example "texture 512x256".
                string sprite = image.sprite.name != "" ? image.sprite.name : $"texture {image.sprite.texture.width}x{image.sprite.texture.height}";
                // Colour and scale are printed only when they differ from white and 1.
                string color = image.color.Equals(Color.white) ? "" : " color " + image.color;
                string scale = g.transform.localScale.x == 1 ? "" : " scale " + g.transform.localScale.x.ToString("0.00", CultureInfo.InvariantCulture);
                screen.AppendLine($"Image {g.name}: {sprite}{color}{scale}");
            }
        }
        // GuiLabels is cleared at the start of each frame, so this lists only what OnGUI drew in
        // the latest frame.
        foreach (string label in EngineHost.GuiLabels) screen.AppendLine("label: " + label);
        return screen.ToString();
    }
}
