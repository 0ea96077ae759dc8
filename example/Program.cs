// Starts the game as the engine would and lets a person play it with typed commands.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static int Main(string[] args)
    {
        // The language comes from the first argument in upper case, so "fr" works too, and it is
        // EN when no argument is given.
        string language = args.Length > 0 ? args[0].ToUpperInvariant() : "EN";
        // The edition name is matched without regard to case and is Family when missing. Any
        // language other than EN or FR, or an edition that doesn't parse, prints the usage line
        // and exits with 1.
        if (language != "EN" && language != "FR"
            || !Enum.TryParse(args.Length > 1 ? args[1] : "Family", true, out UISetup.EnumGameMods edition))
        {
            Console.WriteLine("usage: dotnet run --project example -- EN|FR Family|Hot|Picole");
            return 1;
        }
        Scenes.Register(language, edition);
        EngineHost.LoadScene(0);
        // Lets the splash scene run for 1.5 seconds before the first look, which is 30 frames of
        // EngineHost.Step (0.05 s).
        EngineHost.RunSeconds(1.5);
        Look();
        Console.WriteLine("commands: click NAME [N], type TEXT, key Escape, pause, resume, wait SECONDS, look, quit");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Splitting into at most two parts keeps the rest of the line whole, so "type Anna
            // Marie" passes "Anna Marie" to Type.
            string[] words = line.Trim().Split(' ', 2);
            string rest = words.Length > 1 ? words[1] : string.Empty;
            try
            {
                switch (words[0])
                {
                    case "quit":
                        return 0;
                    case "click":
                        string[] target = rest.Split(' ');
                        // "click btn_yes 2" picks the second active object named btn_yes in
                        // hierarchy order. A number that doesn't parse throws, and the catch below
                        // reports it.
                        GameObject found = EngineHost.Find(target[0], target.Length > 1 ? int.Parse(target[1]) : 1);
                        if (found == null)
                        {
                            Console.WriteLine("no active object " + rest);
                            continue;
                        }
                        EngineHost.Click(found);
                        break;
                    case "type":
                        EngineHost.Type(rest);
                        break;
                    case "key":
                        EngineHost.PressKey(Enum.Parse<KeyCode>(rest, true));
                        break;
                    case "pause":
                    case "resume":
                        EngineHost.Pause(words[0] == "pause");
                        break;
                    case "wait":
                        EngineHost.RunSeconds(double.Parse(rest, CultureInfo.InvariantCulture));
                        break;
                    case "look":
                        Look();
                        continue;
                    case "":
                        continue;
                    default:
                        Console.WriteLine("unknown command " + words[0]);
                        continue;
                }
                // Each command that acts on the game is followed by one second (20 frames) so its
                // effects show. The continue branches (look, a blank line, an unknown command, a
                // missing object) skip this.
                EngineHost.RunSeconds(1);
            }
            catch (Exception e)
            {
                // Errors from parsing or thrown by the game's scripts are printed, and the loop
                // reads the next command.
                Console.WriteLine("error: " + e);
            }
        }
        return 0;
    }

    /// <summary>Prints each active text and each active image's sprite, in hierarchy order.</summary>
    private static void Look()
    {
        foreach (GameObject gameObject in EngineHost.ActiveObjects())
        {
            Text text = gameObject.GetComponent<Text>();
            Image image = gameObject.GetComponent<Image>();
            if (text != null)
            {
                // Line breaks inside a text become " / ", so each text prints on one line.
                Console.WriteLine(gameObject.name + ": " + text.text.Replace("\n", " / "));
            }
            if (image != null)
            {
                Console.WriteLine(gameObject.name + " [" + (image.sprite == null ? "no picture" : image.sprite.name) + "]");
            }
        }
    }
}
