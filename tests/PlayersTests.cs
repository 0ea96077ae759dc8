/*
 * Drives the player-choice screen through Game's static helpers: start a language and game mode,
 * click named buttons, type text, then read the row names, labels, pictures and panel visibility
 * back. Each test calls Start for a fresh game and replays one user path, so every assert depends
 * on all earlier clicks in the same method. The paths cover adding, renaming and removing rows,
 * picking a picture, the two-player minimum and changing players mid-game.
 */
using UnityEngine;
using Xunit;
using static Game;

public class PlayersTests
{
    [Fact]
    public void ChoosePlayersAddsRenamesRemovesAndRestoresSavedNames()
    {
        Start("FR", UISetup.EnumGameMods.Family);
        Click("btn_play");
        // A new game opens with two rows named by their player number in the chosen language.
        Assert.Equal(new[] { "Joueur 1", "Joueur 2" }, Rows());
        Assert.Equal("Qui joue ?", Text("txt_whoIsPlaying"));
        Click("USER", 1);
        Type("Anna");
        Click("USER", 2);
        Type("");
        // Typing an empty name into row 2 leaves its numbered default, while row 1 keeps the typed
        // name.
        Assert.Equal(new[] { "Anna", "Joueur 2" }, Rows());
        for (int i = 0; i < 8; i++)
        {
            Click("ADDUser", 1, 0.2);
        }
        // Eight adds on top of two rows give ten, and the add button is hidden at that count. The
        // new third row is "Joueur 1" because row 1 was renamed, so number 1 is free again.
        Assert.Equal(10, Rows().Count);
        Assert.Equal("Joueur 1", Rows()[2]);
        Assert.False(Shown("ADDUser"));
        Click("btn_remove", 3);
        Assert.Equal("Veux-tu supprimer Joueur 1 ?", Text("error_message"));
        Click("btn_no");
        Assert.False(Shown("removePlayerPanel"));
        // Answering no on the confirm panel closes it and leaves all ten rows.
        Assert.Equal(10, Rows().Count);
        Click("btn_remove", 3);
        Click("btn_yes");
        Assert.Equal(9, Rows().Count);
        Assert.DoesNotContain("Joueur 1", Rows());
        // Dropping to nine rows brings the add button back.
        Assert.True(Shown("ADDUser"));

        Click("btn_continue");
        Click("btn_settings");
        Click("btn_home");
        Click("btn_homeYes", 1, 1.5);
        Click("btn_play");
        // After going home and pressing play again, the game starts over with two rows, and row 1
        // still shows the name typed earlier.
        Assert.Equal(new[] { "Anna", "Joueur 2" }, Rows());
    }

    [Fact]
    public void PictureComesFromTheCameraOrTheGalleryIntoItsOwnRow()
    {
        Start("EN", UISetup.EnumGameMods.Family);
        Click("btn_play");
        Click("btn_picture", 2);
        Assert.True(Shown("choosePicturePanel"));
        Assert.Equal("Take a picture", Text("txt_takePicture"));
        Click("btn_takePicture");
        Assert.False(Shown("choosePicturePanel"));
        Assert.Equal("camera picture", Picture("user_picture", 2).name);
        // A picture lands only in the row whose picture button was pressed, so row 1 stays empty.
        Assert.Null(Picture("user_picture", 1));
        Click("btn_picture", 1);
        Click("btn_gallery");
        Assert.Equal("library picture", Picture("user_picture", 1).name);
        Assert.Equal("camera picture", Picture("user_picture", 2).name);
        Click("btn_picture", 1);
        Click("btn_cancel");
        Assert.False(Shown("choosePicturePanel"));
    }

    [Fact]
    public void StartNeedsTwoPlayersAndNamesABlankRowWithTheFirstFreePlayerNumber()
    {
        Start("EN", UISetup.EnumGameMods.Family);
        Click("btn_play");
        Click("btn_remove", 2);
        Click("btn_yes");
        Click("btn_continue");
        // With one row left, continue is refused with an error popup, and the choose-player screen
        // stays open underneath.
        Assert.True(Shown("PopUpError"));
        Assert.Equal("Too few players", Text("txt_titleError"));
        Click("btn_ok");
        Assert.False(Shown("PopUpError"));
        Assert.True(Shown("ChoosePlayer"));

        // Removing a player once names were collected.
        Click("ADDUser");
        Click("btn_remove", 1);
        Click("btn_yes");
        // Removing row 1 keeps the other row's numbered name, so "Player 2" stays rather than
        // being renumbered.
        Assert.Equal(new[] { "Player 2" }, Rows());
        Click("ADDUser");

        Click("btn_picture", 1);
        Click("btn_editname");
        Type("Zoe");
        Click("btn_picture", 2);
        Click("btn_editname");
        Type("");
        Assert.Equal(new[] { "Zoe", "" }, Rows());
        Click("btn_continue");
        // On continue, the blank row takes the lowest number not in use. "Player 2" became "Zoe",
        // so it gets "Player 1". The game then starts in round 1 with the first row's player.
        Assert.Equal(new[] { "Zoe", "Player 1" }, Rows());
        Assert.True(Shown("Play"));
        Assert.Equal("1st", Text("txt_roundNo"));
        Assert.Equal("Zoe", Text("txt_name"));
        Click("btnNextPlayer");
        Assert.Equal("Player 1", Text("txt_name"));
    }

    [Fact]
    public void ChangingPlayersDuringAGameKeepsTheirPicturesAndTheTurn()
    {
        Start("EN", UISetup.EnumGameMods.Family);
        Click("btn_play");
        Click("ADDUser");
        Click("btn_picture", 2);
        Click("btn_gallery");
        Click("btn_continue");
        Click("btnNextPlayer");
        Assert.Equal("Player 2", Text("txt_name"));

        // Back to choosing players mid-game, as the settings' add-or-remove button does.
        EngineHost.Find("Canvas").GetComponent<Functionality>()._ShowChoosePlayer();
        EngineHost.RunSeconds(1);
        Assert.Equal("Add or remove players", Text("txt_whoIsPlaying"));
        Assert.Equal("library picture", Picture("user_picture", 2).name);
        Click("btn_remove", 1);
        Click("btn_yes");
        Click("btn_continue");
        // Removing player 1 while player 2 holds the turn leaves the turn with player 2.
        Assert.Equal("Player 2", Text("txt_name"));
    }
}
