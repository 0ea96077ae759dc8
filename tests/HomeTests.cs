using System.IO;
using Facebook.Unity;
using UnityEngine;
using Xunit;
using static Game;

public class HomeTests
{
    [Fact]
    public void SplashLoadsTheGameAfterOneSecondRegistersPushAndActivatesFacebook()
    {
        // Game.Start is not used here because it would already run 1.5 s, past the splash.
        // Resetting by hand lets the test watch the first second.
        EngineHost.Reset();
        Scenes.Register("EN", UISetup.EnumGameMods.Family);
        EngineHost.LoadScene(0);
        // 0.9 s and then 0.2 s more bracket the one-second splash. Home must appear between the
        // two checks and not before.
        EngineHost.RunSeconds(0.9);
        Assert.True(Shown("Splash"));
        Assert.False(Shown("Home"));
        EngineHost.RunSeconds(0.2);
        Assert.True(Shown("Home"));
        Assert.False(Shown("Splash"));
        Assert.NotNull(OneSignal.Registered.notificationReceived);
        Assert.Equal(OneSignal.OSInFocusDisplayOption.Notification, OneSignal.Registered.inFocusDisplay);
        Assert.Equal(1, FB.Activations);
        // Pausing reports no activation, and resuming reports one more, so the count goes 1, 1, 2.
        EngineHost.Pause(true);
        Assert.Equal(1, FB.Activations);
        EngineHost.Pause(false);
        Assert.Equal(2, FB.Activations);
    }

    [Theory]
    [InlineData("EN", "Play", "Rules", "Rate us", "Other games", "Enter the players’ names")]
    [InlineData("FR", "Jouer", "Règles", "Note-nous", "Autres jeux", "Entrez le nom des joueurs")]
    public void HomeIsInTheChosenLanguageAndEdition(string language, string play, string rules, string rate, string otherGames, string firstRule)
    {
        Start(language, UISetup.EnumGameMods.Hot);
        Assert.Equal(play, Label("btn_play"));
        Assert.Equal(rules, Label("btn_rules"));
        Assert.Equal(rate, Label("btn_rate"));
        Assert.Equal(otherGames, Text("txt_otherApps"));
        // Assert.Same holds because Resources.Load caches by type and path. The game's load and
        // this one therefore return the same Sprite object.
        Assert.Same(Resources.Load<Sprite>("Sprites/" + language + "/HOT/UI/logo"), Picture("img_logo"));
        Assert.Same(Resources.Load<Sprite>("Sprites/All/background_HOT"), Picture("img_background"));
        Assert.Equal("rules_hot", Picture("btn_rules").name);
        // The expected rules are read straight from the language's file beside the test assembly,
        // so edits to that file need no change here.
        string rulesFile = File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "Resources", "rules_" + language + ".txt"));
        Assert.Equal(rulesFile, UI.rules.text);
        Assert.Equal(rules, UI.title.text);
        Click("btn_rules");
        Assert.Equal(firstRule, Text("txt_1"));
    }

    [Fact]
    public void RulesOpenAndGoBackAndEscapeOnlyActsOnTheRules()
    {
        Start("EN", UISetup.EnumGameMods.Family);
        // Escape on Home changes nothing. On the rules page further down, it sends the game back
        // to the splash, and Home returns a second later.
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.RunSeconds(0.5);
        Assert.True(Shown("Home"));
        Click("btn_rules");
        Assert.True(Shown("Rules"));
        Assert.False(Shown("Home"));
        Assert.False(Shown("corousel"));
        Assert.Equal("Enter the players’ names", Text("txt_1"));
        Assert.Equal("AND NOW LET’S PLAY", Text("txt_9"));
        Click("back");
        Assert.True(Shown("Home"));
        Assert.True(Shown("corousel"));
        Assert.False(Shown("Rules"));
        Click("btn_rules");
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.RunSeconds(0.5);
        Assert.True(Shown("Splash"));
        EngineHost.RunSeconds(1);
        Assert.True(Shown("Home"));
    }

    [Theory]
    [InlineData("FR", UISetup.EnumGameMods.Hot, "frFamily", "frDrink", "actionouverite_family", "actionouverite_picole")]
    [InlineData("EN", UISetup.EnumGameMods.Family, "enHot", "enDrink", "truthordare_hot", "truthordare_drinking")]
    public void OtherGamesShowTheOtherTwoEditionsOfTheLanguage(string language, UISetup.EnumGameMods edition, string first, string second, string firstPage, string secondPage)
    {
        Start(language, edition);
        Assert.Equal(first, Picture("game1").name);
        Assert.Equal(second, Picture("game2").name);
        Click("game1");
        // Each link is checked only by its ending, the package id after "id=".
        Assert.EndsWith("id=com.sylavik." + firstPage, LastUrl());
        Click("game2");
        Assert.EndsWith("id=com.sylavik." + secondPage, LastUrl());
    }
}
