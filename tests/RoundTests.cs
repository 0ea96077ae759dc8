/*
 * Plays rounds from the first turn on and checks what the play screen shows: truth, dare and
 * forfeit picks, whose turn it is, the round ordinal, the settings and home popups, and the rating
 * prompt. Each test starts a fresh game with two default players, and ToFirstTurn brings it to the
 * first turn. Later asserts rely on the exact number of earlier clicks, because picks, turns and
 * rounds are counted across the whole method.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Game;

public class RoundTests
{
    [Fact]
    public void TruthOrDareDrawsFromTheEditionWithoutRepeatsAndShowsAnInterstitialEveryEleventhPick()
    {
        Start("EN", UISetup.EnumGameMods.Picole);
        ToFirstTurn();
        // Picole mode loads an edition-specific truth list, which the test checks by one known
        // entry.
        Assert.Contains("What is your favourite cocktail?", UI.thruth);
        HashSet<string> truths = new HashSet<string>();
        for (int i = 0; i < UI.thruth.Count; i++)
        {
            Click("btn_truth");
            Assert.Contains(Text("txt_up"), UI.thruth);
            truths.Add(Text("txt_up"));
        }
        // One truth click per entry in the list gives as many distinct texts as the list holds, so
        // nothing repeats until the list is used up.
        Assert.Equal(UI.thruth.Count, truths.Count);
        Assert.Equal("Truth", Text("txt_typeOfGame"));
        Assert.Equal("<b>Player 1</b> must answer", UI.txt_nameFinalScreen.text);
        // Dare clicks continue until ten picks have been made in total, counting the earlier
        // truths.
        for (int pick = UI.thruth.Count; pick < 10; pick++)
        {
            Click("btn_dare");
        }
        Assert.Contains(Text("txt_up"), UI.dare);
        Assert.Equal("<b>Player 1</b> must do", UI.txt_nameFinalScreen.text);
        Assert.Equal(0, Ads.InterstitialsShown);
        Click("btn_dare");
        // No interstitial appears during the first ten picks. The eleventh pick shows one.
        Assert.Equal(1, Ads.InterstitialsShown);

        // A second tap while a pick plays is ignored.
        Click("btn_truth", 1, 0.2);
        Click("btn_dare");
        // The dare tap comes straight after the truth tap and does not replace it: the type stays
        // "Truth".
        Assert.Equal("Truth", Text("txt_typeOfGame"));
        Assert.Single(UI.truthShown);
        Assert.Equal(3, UI.daresShown.Count);
    }

    [Fact]
    public void ForfeitMatchesTheModeAndNextPlayerMovesTheTurnAndTheRound()
    {
        Start("EN", UISetup.EnumGameMods.Family);
        ToFirstTurn();
        Click("btn_truth");
        Click("btn_gage");
        // A forfeit after a truth comes from the truth forfeit list, and after a dare from the
        // dare list.
        Assert.Contains(Text("txt_down"), UI.gagesThruth);
        Assert.Equal("<b>Player 1</b> gets a forfeit", UI.txt_nameFinalScreen.text);
        Click("btn_forfeitDone");
        Assert.Equal("Player 2", Text("txt_name"));
        Assert.Equal("1st", Text("txt_roundNo"));
        Click("btn_dare");
        Click("btn_gage");
        Assert.Contains(Text("txt_down"), UI.gagesDare);
        Click("btn_forfeitDone");
        Assert.Equal("Player 1", Text("txt_name"));
        // With two players, finishing player 2's forfeit moves the turn to player 1 and the round
        // to the second.
        Assert.Equal("2nd", Text("txt_roundNo"));
        Click("btnNextPlayer");
        Assert.Equal("Player 2", Text("txt_name"));
    }

    [Theory]
    [InlineData("EN", "1st 2nd 3rd 4th 11th 12th 13th 21st 22nd 23rd")]
    [InlineData("FR", "1er 2e 3e 4e 11e 12e 13e 21e 22e 23e")]
    public void RoundOrdinals(string language, string expected)
    {
        Start(language, UISetup.EnumGameMods.Family);
        ToFirstTurn();
        List<string> seen = new List<string>();
        for (int round = 1; round <= 23; round++)
        {
            // Rebuilds the label from the round number plus whatever follows its digits, and
            // records it only if that text appears in the expected line. Example: round 4 shows
            // "4th", "4" + "th" is found, so it is recorded; "5th" is not, so round 5 is skipped.
            if (expected.Contains(round + Text("txt_roundNo").Substring(round.ToString().Length)))
            {
                seen.Add(Text("txt_roundNo"));
            }
            // Two next-player clicks with two players move the game on by exactly one round.
            Click("btnNextPlayer", 1, 0.1);
            Click("btnNextPlayer", 1, 0.1);
        }
        Assert.Equal(expected, string.Join(" ", seen));
    }

    [Fact]
    public void SettingsOpenCloseResumeAndGoHomeThroughThePopup()
    {
        Start("EN", UISetup.EnumGameMods.Family);
        ToFirstTurn();
        Click("btn_settings");
        Assert.True(Shown("Settings"));
        Click("btn_close");
        Assert.False(Shown("Settings"));
        // Close and resume both hide Settings without changing whose turn it is.
        Assert.True(Shown("Play"));
        Click("btnNextPlayer");
        Click("btn_settings");
        Click("btn_resume");
        Assert.False(Shown("Settings"));
        Assert.Equal("Player 2", Text("txt_name"));
        Click("btn_settings");
        Click("btn_home");
        Assert.True(Shown("PopUpError2Buttons"));
        Assert.Equal("Back to home", Text("error2ButtonTitle"));
        Click("btn_homeNo");
        Assert.False(Shown("PopUpError2Buttons"));
        Click("btn_home");
        Click("btn_homeYes", 1, 0.1);
        // Going home shows Splash first, and Home only after about a second has run.
        Assert.True(Shown("Splash"));
        EngineHost.RunSeconds(1.1);
        Assert.True(Shown("Home"));
    }

    [Fact]
    public void RatingPromptAfterAFullLapOnAnEvenRound()
    {
        Start("EN", UISetup.EnumGameMods.Hot);
        Click("btn_rate");
        // The rate button on the home screen opens the store page for the current game mode.
        Assert.Equal("https://play.google.com/store/apps/details?id=com.sylavik.truthordare_hot", LastUrl());
        ToFirstTurn();
        NextPlayers(3);
        // With two players, three next-player clicks end round 2 on player 2, and the prompt
        // appears.
        Assert.True(Shown("image_rateUs"));
        Click("btn_rateLater");
        Assert.False(Shown("image_rateUs"));
        NextPlayers(3);
        Assert.False(Shown("image_rateUs"));
        NextPlayers(1);
        // After "later", three more clicks reach round 4 with no prompt. The fourth click ends
        // round 4 and shows it again.
        Assert.True(Shown("image_rateUs"));
        EngineHost.Output.Clear();
        Click("btn_rateYes");
        Assert.Equal("https://play.google.com/store/apps/details?id=com.sylavik.truthordare_hot", LastUrl());
        NextPlayers(4);
        // Once the user has chosen to rate, no further prompt appears four clicks later.
        Assert.False(Shown("image_rateUs"));

        Start("FR", UISetup.EnumGameMods.Picole);
        ToFirstTurn();
        NextPlayers(3);
        Assert.Equal("Plus tard", Text("txt_later"));
        EngineHost.Output.Clear();
        Click("btn_rateNever");
        NextPlayers(4);
        Assert.False(Shown("image_rateUs"));
        // Choosing "never" stops any further prompt and opens no URL.
        Assert.DoesNotContain(EngineHost.Output, line => line.StartsWith("OpenURL"));
    }

    /// <summary>
    /// Clicks next player the given number of times, letting 0.1 s of engine time pass after each
    /// click.
    /// </summary>
    private static void NextPlayers(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Click("btnNextPlayer", 1, 0.1);
        }
    }
}
