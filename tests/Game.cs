// Drives the game as a person would: the example's scenes, clicks and frames through the engine host.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
    /// <summary>A fresh install and process: starts at the splash and waits for the home screen.</summary>
    public static void Start(string language, UISetup.EnumGameMods edition)
    {
        EngineHost.Reset();
        foreach (string field in new[] { "m_StoreController", "m_StoreExtensionProvider" })
        {
            typeof(Purchaser).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }
        Scenes.Register(language, edition);
        EngineHost.LoadScene(0);
        EngineHost.RunSeconds(1.5);
    }

    public static UISetup UI { get { return EngineHost.Find("Canvas").GetComponent<UISetup>(); } }

    public static void Click(string name, int n = 1, double seconds = 1)
    {
        GameObject target = EngineHost.Find(name, n);
        Assert.True(target != null, "no active " + name);
        EngineHost.Click(target);
        EngineHost.RunSeconds(seconds);
    }

    public static void Type(string text)
    {
        EngineHost.Type(text);
        EngineHost.RunSeconds(0.5);
    }

    public static bool Shown(string name)
    {
        return EngineHost.Find(name) != null;
    }

    public static string Text(string name)
    {
        return EngineHost.Find(name).GetComponent<Text>().text;
    }

    public static string Label(string button)
    {
        return EngineHost.Find(button).transform.GetChild(0).GetComponent<Text>().text;
    }

    public static Sprite Picture(string name, int n = 1)
    {
        return EngineHost.Find(name, n).GetComponent<Image>().sprite;
    }

    /// <summary>The names in the player rows, in order.</summary>
    public static List<string> Rows()
    {
        List<string> names = new List<string>();
        for (int i = 0; i < UI.user_content.childCount; i++)
        {
            if (UI.user_content.GetChild(i).name == "USER")
            {
                names.Add(UI.user_content.GetChild(i).FindChild("Text").GetComponent<Text>().text);
            }
        }
        return names;
    }

    /// <summary>From home through choosing players to the first turn, with the two default players.</summary>
    public static void ToFirstTurn()
    {
        Click("btn_play");
        Click("btn_continue");
    }

    public static string LastUrl()
    {
        return EngineHost.Output.FindLast(line => line.StartsWith("OpenURL ")).Substring(8);
    }
}
