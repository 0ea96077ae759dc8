// The editor's part: builds the splash scene (0) and the game scene (1) with the objects, names,
// inspector fields and button clicks that the game's scripts expect.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>Registers both scenes for a language (EN/FR) and an edition, as the player settings would.</summary>
    public static void Register(string language, UISetup.EnumGameMods gameMod)
    {
        // The edition's numeric value indexes this array, so both arrays must keep the enum's
        // order; for example, FR with Hot (value 1) gives com.sylavik.actionouverite_hot.
        string[] editions = language == "FR"
            ? new[] { "actionouverite_family", "actionouverite_hot", "actionouverite_picole" }
            : new[] { "truthordare_family", "truthordare_hot", "truthordare_drinking" };
        Application.bundleIdentifier = "com.sylavik." + editions[(int)gameMod];
        EngineHost.RegisterScene(0, BuildSplash);
        // The lambda captures the language and edition, so whenever scene 1 is loaded later, it is
        // rebuilt with the same choices.
        EngineHost.RegisterScene(1, () => BuildGame(language, gameMod));
    }

    private static void BuildSplash()
    {
        GameObject splash = new GameObject("Splash");
        splash.AddComponent<NextScene>();
        splash.AddComponent<OneSignalScript>();
        Img("img_splash", splash.transform);
    }

    private static void BuildGame(string language, UISetup.EnumGameMods gameMod)
    {
        GameObject canvas = new GameObject("Canvas");
        // The four game scripts share the Canvas object. EditImage relies on this, because it
        // reaches UISetup through GetComponent on its own object.
        UISetup ui = canvas.AddComponent<UISetup>();
        Functionality game = canvas.AddComponent<Functionality>();
        canvas.AddComponent<EditImage>();
        Purchaser purchaser = canvas.AddComponent<Purchaser>();
        ui.language = language;
        ui.GameMod = gameMod;
        ui.backGround = Img("background", canvas.transform);
        // The order in these arrays is the order the scripts index them by, so rules_family must
        // stay first and background_truth before background_dare.
        ui.rulesAndRate = new[] { Art("rules_family"), Art("rules_hot"), Art("rules_picole") };
        ui.backgrounds = new[] { Art("background_truth"), Art("background_dare") };
        ui.buttonBackgrounds = new[] { Art("button_truth"), Art("button_dare") };

        Transform home = Panel("Home", canvas.transform, true);
        game._Home = home.gameObject;
        ui.img_background = Img("img_background", home);
        ui.img_logo = Img("img_logo", home);
        // The third argument names the label child. The click listeners that follow are added in
        // the order given.
        ui.btn_play = Btn("btn_play", home, "Text", game._ShowChoosePlayer);
        ui.btn_rules = Btn("btn_rules", home, "txt_removeAds", game._ShowRules);
        ui.btn_rate = Btn("btn_rate", home, "Text", game._rateUs);
        // Both listeners run on one click, BuyValentine first and then BuyExtraPack. Label reads
        // the text from the button's first child.
        ui.txt_unlockVal = Label(Btn("btn_packVal", home, "txt_unlockVal", purchaser.BuyValentine, purchaser.BuyExtraPack));
        ui.txt_valUnlocked = Label(Btn("btn_packValDONE", home, "txt_valUnlocked"));
        // The label's parent is the btn_packValDONE button, so this hides the unlocked button at
        // start while leaving its text reachable through ui.txt_valUnlocked.
        ui.txt_valUnlocked.transform.parent.gameObject.SetActive(false);
        Button removeAds = Btn("btn_removeAds", home, "txt_removeAds", purchaser.BuyRemoveAds);
        Label(removeAds).text = language == "FR" ? "Supprimer\nla pub" : "Remove ads";
        // RemoveAdsText sits on the button's own object, not on the Canvas, so it is handed the
        // UISetup reference directly.
        removeAds.gameObject.AddComponent<RemoveAdsText>().uiSetup = ui;
        Button restore = Btn("btn_restore", home, "txt_restorePurchases", purchaser.RestorePurchases);
        restore.gameObject.AddComponent<HideForAndroid>();
        ui.txt_restorePurchases = Label(restore);

        Transform corousel = Panel("corousel", canvas.transform, true);
        ui.corousel = corousel.gameObject;
        OtherGames otherGames = corousel.gameObject.AddComponent<OtherGames>();
        otherGames.uiSetup = ui;
        ui.txt_otherApps = Txt("txt_otherApps", corousel);
        // The game buttons have no label. Their Image exists because Btn builds every button on an
        // Img.
        otherGames.game1 = Btn("game1", corousel, null, otherGames._firstAppLink).GetComponent<Image>();
        otherGames.game2 = Btn("game2", corousel, null, otherGames._secondAppLink).GetComponent<Image>();

        // Panels are created in the order Find and Look walk them, so this call order sets which
        // of two same-named active objects counts as the first.
        BuildRules(canvas.transform, game, ui);
        BuildChoosePlayer(canvas.transform, game, ui);
        BuildPlay(canvas.transform, game, ui);

        Transform finish = Panel("Finish", canvas.transform, false);
        game._Finish = finish.gameObject;
        ui.img_player_finalScreen1 = Img("img_player_finalScreen1", finish);
        ui.img_player_finalScreen2 = Img("img_player_finalScreen2", finish);
        ui.txt_nameFinalScreen = Txt("txt_nameFinalScreen", finish);
        ui.txt_descriptionFinalScreen = Txt("txt_descriptionFinalScreen", finish);
        ui.btn_SharewithFriends = Btn("btn_SharewithFriends", finish, "Text", game._Share);

        Transform valentine = Panel("ValentinePopUp", canvas.transform, false);
        game._ValentinePopUp = valentine.gameObject;
        ui.txt_valPack = Txt("txt_valPack", valentine);
        ui.txt_valDescription = Txt("txt_valDescription", valentine);
        ui.txt_playVall = Label(Btn("btn_playVal", valentine, "txt_playVall", game._playValentines));
        ui.txt_allPack = Txt("txt_allPack", valentine);
        ui.txt_allDescription = Txt("txt_allDescription", valentine);
        ui.txt_playAll = Label(Btn("btn_playAll", valentine, "txt_playAll", game._playAll));

        Transform error = Panel("PopUpError", canvas.transform, false);
        game._PopUpError = error.gameObject;
        ui.txt_titleError = Txt("txt_titleError", error);
        ui.txt_messageError = Txt("txt_messageError", error);
        // The OK button only hides its own popup and calls no game script.
        ui.txt_btnReloadError = Label(Btn("btn_ok", error, "txt_btnReloadError", () => error.gameObject.SetActive(false)));

        Transform error2 = Panel("PopUpError2Buttons", canvas.transform, false);
        game._PopUpError2Buttons = error2.gameObject;
        ui.error2ButtonTitle = Txt("error2ButtonTitle", error2);
        ui.error2ButtonMessage = Txt("error2ButtonMessage", error2);
        // Yes goes home, while No calls _show2ButtonPopUpError, which is wired here as the way to
        // dismiss the two-button popup.
        ui.error2ButtonYes = Label(Btn("btn_homeYes", error2, "error2ButtonYes", game._ShowHomeScreen));
        ui.error2ButtonNo = Label(Btn("btn_homeNo", error2, "error2ButtonNo", game._show2ButtonPopUpError));

        Transform rateUs = Panel("image_rateUs", canvas.transform, false);
        ui.image_rateUs = rateUs.gameObject;
        RateMe rateMe = rateUs.gameObject.AddComponent<RateMe>();
        rateMe.uiSetup = ui;
        Img("img_boy_avatar", rateUs);
        Img("img_girl_avatar", rateUs);
        rateMe.txt_enjoy = Txt("txt_enjoy", rateUs, "Enjoying our game?");
        rateMe.txt_description1 = Txt("txt_description1", rateUs);
        rateMe.txt_description2 = Txt("txt_description2", rateUs);
        // These three buttons get no click listeners here. RateMe receives them and their labels
        // as fields instead.
        rateMe.btn_yes = Btn("btn_rateYes", rateUs, "txt_yes");
        rateMe.btn_later = Btn("btn_rateLater", rateUs, "txt_later");
        rateMe.btn_never = Btn("btn_rateNever", rateUs, "txt_never");
        rateMe.txt_yes = Label(rateMe.btn_yes);
        rateMe.txt_later = Label(rateMe.btn_later);
        rateMe.txt_never = Label(rateMe.btn_never);
        // These English texts are set in the scene, unlike the other RateMe texts, which start
        // empty.
        rateMe.txt_yes.text = "Yes, let's go! :-)";
        rateMe.txt_later.text = "Later";
        rateMe.txt_never.text = "Never";
    }

    private static void BuildRules(Transform canvas, Functionality game, UISetup ui)
    {
        Transform rules = Panel("Rules", canvas, false);
        game._Rules = rules.gameObject;
        // Rules gets the UISetup reference directly because it sits on the Rules panel, not on the
        // Canvas.
        rules.gameObject.AddComponent<Rules>().uiSetup = ui;
        ui.title = Txt("title", rules);
        ui.rules = Txt("rules", rules);
        Transform bloc1 = Img("img_bloc1", rules).transform;
        Transform bloc2 = Img("img_bloc2", rules).transform;
        Transform bloc3 = Img("img_bloc3", rules).transform;
        // The scene holds the French block texts; Rules.Start writes the English ones.
        Txt("txt_1", bloc1, "Entrez le nom des joueurs");
        Txt("txt_2", bloc1, "(alias le Roi de la Montagne)");
        Txt("txt_3", bloc2, "Chaque joueur reçoit son tour automatiquement, puis il/elle doit faire un choix");
        Txt("txt_4", bloc2, "(Attention ! Les conséquences\npeuvent être hilarantes, et elles le seront)");
        Txt("txt_5", bloc3, "Un joueur doit choisir entre Action ou Vérité. Le « Gage » est une 3e option si un joueur refuse de faire l’Action ou de dire la Vérité.");
        // Txt returns the Text, so its transform nests txt_7 inside txt_6, with the same words in
        // both. txt_9 and txt_8 below are nested the same way.
        Txt("txt_7", Txt("txt_6", bloc3, "SIMPLE COMME BONJOUR !").transform, "SIMPLE COMME BONJOUR !");
        Txt("txt_9", Txt("txt_8", bloc3, "ET MAINTENANT, JOUONS").transform, "ET MAINTENANT, JOUONS");
        // The back button has no label child, so Label must not be used on it.
        Btn("back", rules, null, game._ShowHomeScreenFromRules);
    }

    private static void BuildChoosePlayer(Transform canvas, Functionality game, UISetup ui)
    {
        Transform choose = Panel("ChoosePlayer", canvas, false);
        game._ChoosePlayer = choose.gameObject;
        ui.img_smallLogo = Img("img_smallLogo", choose);
        ui.txt_whoIsPlaying = Txt("txt_whoIsPlaying", choose);
        ui.user_content = Panel("user_content", choose, true);
        // The add button lives inside user_content, the active container that holds the player
        // rows.
        ui.addPanel = Btn("ADDUser", ui.user_content, null, ui._addPlayer).gameObject;
        // The lambda passes 0 to _ShowFirstPlay, while the Settings resume button passes 1 to the
        // same method.
        ui.txt_buttonContinue = Label(Btn("btn_continue", choose, "txt_buttonContinue", () => game._ShowFirstPlay(0)));

        // The player row prefab: inactive and outside the panels, copied for each player.
        GameObject row = new GameObject("USER");
        // The prefab is inactive and has no parent. Its scripts get no Awake while it waits, and
        // Find and Look never list it. Copies keep the inactive flag until something activates
        // them.
        row.SetActive(false);
        Txt("Placeholder", row.transform);
        InputField input = row.AddComponent<InputField>();
        // The input's text is the second child, named Text. Placeholder stays first, so
        // Label-style GetChild(0) lookups would not find the typed name here.
        input.textComponent = Txt("Text", row.transform);
        ScrollController scroll = row.AddComponent<ScrollController>();
        scroll.selectedText = input.textComponent;
        // The listener targets this prefab's ScrollController. EngineHost.CopyTree rebinds it to
        // the copy's own ScrollController, because the target lies inside the copied tree.
        row.AddComponent<Button>().onClick.AddListener(scroll._onPointerUp);
        Img("user_picture", row.transform);
        // btn_picture must stay a direct child of the row beside user_picture. EditImage goes from
        // UISetup.tempPlayerBtn to its parent and then looks up user_picture there.
        Btn("btn_picture", row.transform, null, game._TakePictureAndStore);
        Btn("btn_remove", row.transform, null, ui._removePlayers);
        ui.userPanel = row;

        ui.choosePicturePanel = Panel("choosePicturePanel", choose, false);
        Btn("btn_takePicture", ui.choosePicturePanel, "txt_takePicture", ui._takeANewPicture);
        Btn("btn_gallery", ui.choosePicturePanel, "txt_gallery", ui._takePictureFromGallery);
        Btn("btn_cancel", ui.choosePicturePanel, "txt_cancel", ui._showChoosePicturePanel);
        Btn("btn_editname", ui.choosePicturePanel, "txt_editname", ui._OpenKeyBoard);

        ui.removePlayerPanel = Panel("removePlayerPanel", choose, false);
        // removeBox is active inside a hidden panel, so showing removePlayerPanel alone is enough
        // to show the box.
        Transform removeBox = Panel("removeBox", ui.removePlayerPanel, true);
        Txt("error_title", removeBox);
        Txt("error_message", removeBox);
        Btn("btn_no", removeBox, "txt_dont_delete_player", ui._removePlayerNo);
        Btn("btn_yes", removeBox, "txt_delete_player", ui._removePlayerYes);

        ui.editPicture = Panel("editPicture", choose, false);
        ui.spr_user_picture = Img("spr_user_picture", ui.editPicture);
        ui.img_player = Img("img_player", ui.editPicture);
        ui.imgIos = Img("imgIos", ui.editPicture).gameObject;
        ui.txt_pinch = Txt("txt_pinch", ui.editPicture);
        ui.txt_rotate = Txt("txt_rotate", ui.editPicture);
        ui.txt_confirm_img = Txt("txt_confirm_img", ui.editPicture);
        ui.txt_waiting = Txt("txt_waiting", ui.editPicture);
        ui.txt_waiting2 = Txt("txt_waiting2", ui.editPicture);
    }

    private static void BuildPlay(Transform canvas, Functionality game, UISetup ui)
    {
        Transform play = Panel("Play", canvas, false);
        game._Play = play.gameObject;
        // Play and Settings each carry an Animator, which their Functionality handlers can reach
        // through the panel objects.
        play.gameObject.AddComponent<Animator>();
        ui.img_background_play = Img("img_background_play", play);
        Transform firstRound = Panel("firstRound", play, true);
        ui.txt_roundNo = Txt("txt_roundNo", firstRound);
        ui.txt_name = Txt("txt_name", firstRound);
        ui.txt_OnYourTurn = Txt("txt_OnYourTurn", firstRound);
        ui.txt_buttonTruth = Label(Btn("btn_truth", firstRound, "txt_buttonTruth", game._showSecondRoundT));
        ui.txt_or = Txt("txt_or", firstRound);
        ui.txt_buttonDare = Label(Btn("btn_dare", firstRound, "txt_buttonDare", game._showSecondRoundD));
        Btn("btn_settings", firstRound, null, game._ShowSettings);
        Transform secondRound = Panel("secondRound", play, true);
        ui.txt_typeOfGame = Txt("txt_typeOfGame", secondRound);
        ui.txt_thruth1 = Txt("txt_thruth1", secondRound);
        ui.txt_dare1 = Txt("txt_dare1", secondRound);
        ui.txt_up = Txt("txt_up", secondRound);
        Transform card = Panel("card", secondRound, true);
        ui.txt_down = Txt("txt_down", card);
        Btn("btn_gage", card, "Text", game._showGag);
        // One click runs _showFinishPanel and then _showFirstRound, in that order. The forfeit
        // button below likewise runs _showGag before _showFirstRound.
        ui.btnNextPlayer = Btn("btnNextPlayer", secondRound, null, game._showFinishPanel, game._showFirstRound);
        ui.txt_doneWithTruthOrDare = Label(Btn("btn_forfeitDone", secondRound, "txt_doneWithTruthOrDare", game._showGag, game._showFirstRound));

        Transform settings = Panel("Settings", canvas, false);
        game._Settings = settings.gameObject;
        settings.gameObject.AddComponent<Animator>();
        Btn("btn_close", settings, null, game._HideSettings);
        Btn("btn_resume", settings, null, () => game._ShowFirstPlay(1));
        Btn("btn_home", settings, null, game._GoBackToHomeScreen);
    }

    private static Transform Panel(string name, Transform parent, bool active)
    {
        GameObject panel = new GameObject(name);
        // The object is parented before it is hidden, so its own flag decides its state under the
        // parent. Awake can't fire yet, because EngineHost.Awaken returns while a scene is
        // loading.
        panel.transform.SetParent(parent, false);
        panel.SetActive(active);
        return panel.transform;
    }

    private static Text Txt(string name, Transform parent, string text = "")
    {
        // Every label is its own active child object named as given, with empty text unless a text
        // is passed.
        Text label = Panel(name, parent, true).gameObject.AddComponent<Text>();
        label.text = text;
        return label;
    }

    private static Image Img(string name, Transform parent)
    {
        return Panel(name, parent, true).gameObject.AddComponent<Image>();
    }

    /// <summary>A button with an image, an optional label child, and its clicks in order.</summary>
    private static Button Btn(string name, Transform parent, string label, params UnityAction[] clicks)
    {
        // Each button is built on an Img, so it has an Image of its own alongside the Button.
        Button button = Img(name, parent).gameObject.AddComponent<Button>();
        if (label != null)
        {
            // The label becomes the button's first child, which is the child Label reads.
            Txt(label, button.transform);
        }
        foreach (UnityAction click in clicks)
        {
            button.onClick.AddListener(click);
        }
        return button;
    }

    private static Text Label(Button button)
    {
        return button.transform.GetChild(0).GetComponent<Text>();
    }

    private static Sprite Art(string name)
    {
        // The sprite carries only a name, which is what Look prints for an image.
        return new Sprite { name = name };
    }
}
