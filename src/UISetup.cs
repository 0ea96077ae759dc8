/*
 * Drives the menus and play screens of a two-list party game in Unity. Awake resets the turn
 * counters and calls Setup. Setup loads a translation list, then loads the thruth, dare and
 * penalty lists for the chosen game mode, and writes localized text, sprites and colours onto the
 * scene's widgets. Player rows are children of user_content named "USER", next to one "ADDUser"
 * button; adding, saving and removing players works directly on that hierarchy.
 * continueToTheNextScreen copies the rows into playerName and playerImage. The 1-based PlayerPrefs
 * int "PlayerNumber" then picks the current player for the round and card methods, so
 * continueToTheNextScreen must run before them.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;
using System.IO;
using System.Text;
public class UISetup : MonoBehaviour {
    public Image img_player_finalScreen1;

    public Image img_player_finalScreen2;

    public Text txt_nameFinalScreen;

    public Text txt_descriptionFinalScreen;

    public Button btn_SharewithFriends;

    /// <summary>
    /// Read only by updateEveryRound's rate-prompt test; in the shown code it is only reset, in
    /// Awake.
    /// </summary>
    public int turnPerAll;

    /// <summary>
    /// Paired with turnPerAll in updateEveryRound: the prompt needs this to be a non-zero multiple
    /// of the player count.
    /// </summary>
    public int turnPerPlayer;

    public GameObject image_rateUs;

    public GameObject corousel;

    [HideInInspector]
    public int versionNo = 0;

    /// <summary>
    /// "FR" selects the French translations and texts; any other value falls back to English. It is
    /// also used unchanged as a folder segment in resource paths.
    /// </summary>
    public string language;

    public EnumGameMods GameMod;

    public Button btn_play;

    public Button btn_rules;

    public Button btn_rate;

    public Image img_logo;

    public Image img_background;

    private Sprite spr_logo;

    private Sprite sprite_background;

    public Sprite[] rulesAndRate;

    public Text title;

    public Text rules;

    public Image img_smallLogo;

    private Sprite spr_smallLogo;

    public Text txt_whoIsPlaying;

    public Text txt_buttonContinue;

    public Transform user_content;

    public GameObject addPanel;

    public GameObject userPanel;

    public Transform removePlayerPanel;

    public Transform editPicture;

    public Image img_background_play;

    public Image spr_user_picture;

    private Sprite spr_background_play_temp;

    public Text txt_thruth1;

    public Text txt_dare1;

    public Text txt_up;

    public Text txt_down;

    /// <summary>
    /// Hex colour taken from colorsForGames by versionNo; parsed with hexToColor in Setup.
    /// </summary>
    private string colorForThisGame;

    [HideInInspector]
    public int round;

    /// <summary>
    /// Read by fixed index throughout the class. The highest index used is 67, so the loaded list
    /// needs at least 68 entries, or indexing throws.
    /// </summary>
    private List<string> translations;

    public List<string> thruth;

    public List<string> dare;

    public List<string> gagesThruth;

    public List<string> gagesDare;

    private string rulesTemp = string.Empty;

    [HideInInspector]
    public int playMethod = 0;

    public Text txt_roundNo;

    public Text txt_name;

    public Text txt_OnYourTurn;

    public Text txt_buttonDare;

    public Text txt_buttonTruth;

    public Text txt_or;

    public Text txt_doneWithTruthOrDare;

    /// <summary>
    /// Rebuilt by continueToTheNextScreen and emptied by Setup. The current player is
    /// playerName[PlayerNumber - 1].
    /// </summary>
    private List<string> playerName;

    /// <summary>
    /// Kept parallel to playerName, one sprite per confirmed player, so that _setPictureAndName can
    /// index both lists with the same number.
    /// </summary>
    private List<Sprite> playerImage;

    private Sprite tempPlayerSprite;

    public Text txt_titleError;

    public Text txt_messageError;

    public Text txt_btnReloadError;

    public Transform choosePicturePanel;

    [HideInInspector]
    public Image backGround;

    private EditImage editImage;

    public Text txt_pinch;

    public Text txt_confirm_img;

    public Text txt_waiting;

    public Text txt_waiting2;

    public Text txt_rotate;

    public GameObject imgIos;

    public Image img_player;

    public Text error2ButtonTitle;

    public Text error2ButtonMessage;

    public Text error2ButtonYes;

    public Text error2ButtonNo;

    public Text txt_otherApps;

    public Text txt_restorePurchases;

    public Text txt_unlockVal;

    public Text txt_valUnlocked;

    public Text txt_playVall;

    public Text txt_playAll;

    public Text txt_valPack;

    public Text txt_allPack;

    public Text txt_valDescription;

    public Text txt_allDescription;

    public Text txt_typeOfGame;

    /// <summary>
    /// Indices of thruth already shown in the current cycle. _ChangeThruthOrDare empties it once
    /// every entry has been shown.
    /// </summary>
    public List<int> truthShown;

    public List<int> daresShown;

    /// <summary>
    /// Index 0 is used for thruth cards and index 1 for dare cards; buttonBackgrounds follows the
    /// same order.
    /// </summary>
    public Sprite[] backgrounds;

    public Sprite[] buttonBackgrounds;

    public Button btnNextPlayer;

    [HideInInspector]
    public GameObject tempPlayerBtn;

    /// <summary>
    /// Row picked by _removePlayers and destroyed by _removePlayerYes.
    /// </summary>
    private Transform tempPlayer;

    /// <summary>
    /// Ten player colours, indexed by PlayerNumber - 1 in updateEveryRound, so PlayerNumber must
    /// stay between 1 and 10 there.
    /// </summary>
    private string[] colors = new string[]
    {
        "ba2e3b",
        "962ee0",
        "764de0",
        "00c5ad",
        "eb3d29",
        "448a99",
        "754a8d",
        "5630ab",
        "652f97",
        "569fe2"
    };

    /// <summary>
    /// One colour per game mode, in the order of EnumGameMods.
    /// </summary>
    private string[] colorsForGames = new string[]
    {
        "f78822",
        "ad1330",
        "ed3955"
    };

    private string[] languageOptions = new string[]
    {
        "EN",
        "FR"
    };

    /// <summary>
    /// Folder names for each mode, indexed by versionNo; they are used both in JSON paths and in
    /// sprite paths.
    /// </summary>
    private string[] versionOptions = new string[]
    {
        "FAMILY",
        "HOT",
        "PICOLE"
    };

    /// <summary>
    /// Overwritten in Setup with versionOptions[versionNo] before any sprite path is built from it.
    /// </summary>
    private string version = "FAMILY";

    private TouchScreenKeyboard keyboard;

    /// <summary>
    /// True between _OpenKeyBoard and the frame in which Update sees keyboard.done.
    /// </summary>
    private bool iskeyboardOpen;

    private string nameFromKeyboard = string.Empty;

    private void Awake()
    {
        this.turnPerAll = 0;
        this.turnPerPlayer = 0;
        // Enum-to-int cast: Family gives 0, Hot gives 1, Picole gives 2.
        this.versionNo = (int)this.GameMod;
        this.truthShown = new List<int>();
        this.daresShown = new List<int>();
        this.Setup();
    }

    public int getPlayerCount()
    {
        // Counts the players confirmed by the last continueToTheNextScreen; it is 0 right after
        // Setup.
        return this.playerName.Count;
    }

    public void Setup()
    {
        // EditImage must be a component on this same GameObject, because the picture buttons call
        // it.
        this.editImage = base.gameObject.GetComponent<EditImage>();
        // Each Setup starts the game again from the first player.
        UnityEngine.PlayerPrefs.SetInt("PlayerNumber", 1);
        if (this.language.Equals("FR"))
        {
            this.translations = LanguageJSON.ReadingJSon("JSON/ALL/translations", "french", "FR");
        }
        else
        {
            this.translations = LanguageJSON.ReadingJSon("JSON/ALL/translations", "english", "EN");
        }

        this.txt_unlockVal.text = string.Empty + this.translations[61];
        this.txt_valUnlocked.text = string.Empty + this.translations[62];
        this.txt_playVall.text = string.Empty + this.translations[67];
        this.txt_playAll.text = string.Empty + this.translations[67];
        this.txt_valPack.text = string.Empty + this.translations[63];
        this.txt_allPack.text = string.Empty + this.translations[65];
        this.txt_valDescription.text = string.Empty + this.translations[64];
        this.txt_allDescription.text = string.Empty + this.translations[66];



        // Round numbering restarts at 1, and both player lists start empty until
        // continueToTheNextScreen fills them.
        this.round = 1;
        this.playerName = new List<string>();
        this.playerImage = new List<Sprite>();
        // For versionNo values other than 0 to 2, versionOptions[versionNo] on the following lines
        // throws. Those three values are the only supported ones.
        string file = "normal";
        if (this.versionNo == 0)
        {
            file = "normal";
            this.colorForThisGame = this.colorsForGames[0];
        }
        else if (this.versionNo == 1)
        {
            file = "hot";
            this.colorForThisGame = this.colorsForGames[1];
        }
        else if (this.versionNo == 2)
        {
            file = "fiesta";
            this.colorForThisGame = this.colorsForGames[2];
        }
        this.version = this.versionOptions[this.versionNo];
        // Worked example: language "EN" with versionNo 1 reads "JSON/EN/HOT/verites" with key
        // "verites" and file "hot".
        this.thruth = ReturnJSON.ReadingJSon("JSON/" + this.language + "/" + this.versionOptions[this.versionNo] + "/verites", "verites", file);
        this.dare = ReturnJSON.ReadingJSon("JSON/" + this.language + "/" + this.versionOptions[this.versionNo] + "/actions", "actions", file);
        this.gagesThruth = ReturnJSON.ReadingJSon("JSON/" + this.language + "/" + this.versionOptions[this.versionNo] + "/gages_verites", "gages_verites", file);
        this.gagesDare = ReturnJSON.ReadingJSon("JSON/" + this.language + "/" + this.versionOptions[this.versionNo] + "/gages_actions", "gages_actions", file);
        // Backgrounds are shared by both languages; the logos below are loaded per language and
        // per mode.
        this.sprite_background = Resources.Load<Sprite>("Sprites/All/background_" + this.versionOptions[this.versionNo]);
        this.spr_logo = Resources.Load<Sprite>("Sprites/" + this.language + "/" + this.version + "/UI/logo");
        this.spr_smallLogo = Resources.Load<Sprite>("Sprites/" + this.language + "/" + this.version + "/UI/logo_small_choose_player");
        // PlayerNumber was set to 1 a few lines earlier, so this always loads the "player1"
        // sprite.
        this.spr_background_play_temp = Resources.Load<Sprite>("Sprites/All/players/player" + UnityEngine.PlayerPrefs.GetInt("PlayerNumber", 1));
        this.addPanel.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/" + this.language + "/addPlayer");
        // The rules text is loaded once here and reused for the rules label.
        this.rulesTemp = this.readTextFromFileResources();
        this.img_background.sprite = this.sprite_background;
        this.backGround.sprite = this.sprite_background;
        this.img_logo.sprite = this.spr_logo;
        this.img_smallLogo.sprite = this.spr_smallLogo;
        this.img_background_play.sprite = this.spr_background_play_temp;
        // Both buttons get the same per-mode sprite.
        this.btn_rules.GetComponent<Image>().sprite = this.rulesAndRate[this.versionNo];
        this.btn_rate.GetComponent<Image>().sprite = this.rulesAndRate[this.versionNo];
        this.btn_play.transform.FindChild("Text").GetComponent<Text>().text = this.translations[5];
        this.title.text = this.translations[57];
        this.rules.text = this.rulesTemp;
        this.btn_rules.transform.FindChild("txt_removeAds").GetComponent<Text>().text = this.title.text;
        this.btn_rate.transform.FindChild("Text").GetComponent<Text>().text = this.translations[52];
        this.txt_whoIsPlaying.text = this.translations[60];
        this.txt_buttonContinue.text = this.translations[8];
        // Only rows that already exist at Setup time get the placeholder text and the input
        // settings applied here.
        List<Transform> rows = new List<Transform>();
        for (int i = 0; i < this.user_content.childCount; i++)
        {
            if (this.user_content.GetChild(i).name.Equals("USER"))
            {
                rows.Add(this.user_content.GetChild(i));
            }
        }
        foreach (Transform row in rows)
        {
            row.FindChild("Placeholder").GetComponent<Text>().text = this.translations[19];
            InputField inputField = row.GetComponent<InputField>();
            inputField.contentType = InputField.ContentType.Standard;
            inputField.characterLimit = 30;
            inputField.inputType = InputField.InputType.Standard;
            inputField.keyboardType = TouchScreenKeyboardType.ASCIICapable;
        }
        this.txt_OnYourTurn.text = this.translations[10];
        this.txt_buttonDare.text = this.translations[11];
        this.txt_buttonTruth.text = this.translations[12];
        this.txt_or.text = this.translations[15];
        // The shared error panel starts out showing the "internet" texts until updateErrorPanel is
        // called with another key.
        this.updateErrorPanel("internet");
        this.txt_doneWithTruthOrDare.text = this.translations[27];
        this.removePlayerPanel.GetChild(0).FindChild("error_title").GetComponent<Text>().text = string.Empty + this.translations[28];
        // The question gets a suffix in the current language; _removePlayers later rewrites this
        // message with the chosen player's name.
        this.removePlayerPanel.GetChild(0).FindChild("error_message").GetComponent<Text>().text = string.Empty + this.translations[29] + (this.language.Equals("FR") ? " cette personne ?" : " this person ?");
        this.removePlayerPanel.GetChild(0).FindChild("btn_no").FindChild("txt_dont_delete_player").GetComponent<Text>().text = string.Empty + this.translations[31];
        this.removePlayerPanel.GetChild(0).FindChild("btn_yes").FindChild("txt_delete_player").GetComponent<Text>().text = string.Empty + this.translations[30];
        this.choosePicturePanel.FindChild("btn_takePicture").FindChild("txt_takePicture").GetComponent<Text>().text = string.Empty + this.translations[33];
        this.choosePicturePanel.FindChild("btn_gallery").FindChild("txt_gallery").GetComponent<Text>().text = string.Empty + this.translations[34];
        this.choosePicturePanel.FindChild("btn_cancel").FindChild("txt_cancel").GetComponent<Text>().text = string.Empty + this.translations[35];
        this.choosePicturePanel.FindChild("btn_editname").FindChild("txt_editname").GetComponent<Text>().text = string.Empty + this.translations[43];
        this.btn_SharewithFriends.transform.FindChild("Text").GetComponent<Text>().text = this.translations[56];
        // Parsed once here and applied to the play button, the confirm label and the rotate label.
        Color colorThisGame = UISetup.hexToColor(this.colorForThisGame);
        this.btn_play.transform.FindChild("Text").GetComponent<Text>().color = colorThisGame;
        this.txt_confirm_img.text = this.translations[46];
        this.txt_waiting.text = this.translations[48];
        this.txt_waiting2.text = this.translations[47];
        this.txt_pinch.text = this.translations[45];
        this.txt_rotate.text = this.translations[44];
        this.txt_confirm_img.color = colorThisGame;
        this.txt_rotate.color = colorThisGame;
        this.error2ButtonTitle.text = this.translations[50];
        this.error2ButtonMessage.text = this.translations[51];
        this.error2ButtonYes.text = this.translations[30];
        this.error2ButtonNo.text = this.translations[31];
        this.txt_otherApps.text = this.translations[58];
        this.txt_restorePurchases.text = this.translations[59];
    }

    /// <summary>
    /// Draws a thruth or dare entry not yet shown in this cycle, records it, and fills the card,
    /// the final screen and the button sprite for the current player.
    /// </summary>
    public void _ChangeThruthOrDare()
    {
        if (this.playMethod == 0)
        {
            // Once every index has been shown, the record is cleared. Without this step the retry
            // loop below could never find a free index.
            if (this.truthShown.Count == this.thruth.Count)
            {
                this.truthShown = new List<int>();
            }
            // Random.Range with int bounds excludes the upper bound, so this draws 0 to Count - 1.
            // An empty list makes the later indexing throw.
            int num = UnityEngine.Random.Range(0, this.thruth.Count);
            // Retries until an unused index comes up; the more of the list has been shown, the
            // more draws this usually takes.
            while (this.truthShown.Contains(num))
            {
                num = UnityEngine.Random.Range(0, this.thruth.Count);
            }
            this.truthShown.Add(num);
            // PlayerNumber is 1-based, hence the -1. The name is wrapped in rich-text bold tags.
            this.txt_nameFinalScreen.text = "<b>" + this.playerName[UnityEngine.PlayerPrefs.GetInt("PlayerNumber", 1) - 1] + "</b> " + this.translations[53];
            this.txt_up.text = this.thruth[num];
            this.txt_down.text = string.Empty + this.translations[42];
            // Sprites at index 0 mark a thruth card; the dare branch uses index 1.
            this.img_background_play.sprite = this.backgrounds[0];
            this.btnNextPlayer.GetComponent<Image>().sprite = this.buttonBackgrounds[0];
        }
        else
        {
            if (this.daresShown.Count == this.dare.Count)
            {
                this.daresShown = new List<int>();
            }
            int num = UnityEngine.Random.Range(0, this.dare.Count);
            while (this.daresShown.Contains(num))
            {
                num = UnityEngine.Random.Range(0, this.dare.Count);
            }
            this.daresShown.Add(num);
            this.txt_nameFinalScreen.text = "<b>" + this.playerName[UnityEngine.PlayerPrefs.GetInt("PlayerNumber", 1) - 1] + "</b> " + this.translations[54];
            this.txt_up.text = this.dare[num];
            this.txt_down.text = string.Empty + this.translations[42];
            this.img_background_play.sprite = this.backgrounds[1];
            this.btnNextPlayer.GetComponent<Image>().sprite = this.buttonBackgrounds[1];
        }
        // The final screen shows the same text that was just placed on the card.
        this.txt_descriptionFinalScreen.text = this.txt_up.text;
    }

    /// <summary>
    /// Picks a penalty at random from the list that matches playMethod. Repeats are possible
    /// because no history is kept.
    /// </summary>
    public void _changeGag()
    {
        if (this.playMethod == 0)
        {
            int num = UnityEngine.Random.Range(0, this.thruth.Count);
            this.txt_nameFinalScreen.text = "<b>" + this.playerName[UnityEngine.PlayerPrefs.GetInt("PlayerNumber", 1) - 1] + "</b> " + this.translations[55];
            this.txt_down.text = this.gagesThruth[UnityEngine.Random.Range(0, this.gagesThruth.Count)];
        }
        else
        {
            // Both branches use the same translated suffix; only the source list differs.
            this.txt_nameFinalScreen.text = "<b>" + this.playerName[UnityEngine.PlayerPrefs.GetInt("PlayerNumber", 1) - 1] + "</b> " + this.translations[55];
            this.txt_down.text = this.gagesDare[UnityEngine.Random.Range(0, this.gagesDare.Count)];
        }
        // The final screen mirrors the penalty text instead of the card text.
        this.txt_descriptionFinalScreen.text = this.txt_down.text;
    }

    private string readTextFromFileResources()
    {
        // Loads the Resources text asset "rules_" + language, for example "rules_FR".
        TextAsset textAsset = Resources.Load<TextAsset>("rules_" + this.language);
        string text = string.Empty;
        try
        {
            if (textAsset != null)
            {
                // Reading line by line strips each original line ending and appends "\n", so a
                // non-empty result always ends with one newline.
                using (StreamReader streamReader = new StreamReader(new MemoryStream(textAsset.bytes)))
                {
                    while (!streamReader.EndOfStream)
                    {
                        text += streamReader.ReadLine();
                        text += "\n";
                    }
                }
            }
            else
            {
                // A missing asset only logs a message; the method then returns an empty string.
                Debug.Log("Element is null.");
            }
        }
        catch (FileNotFoundException ex)
        {
            Debug.Log(ex.Message);
            Debug.Log("Something went form when reading the file");
        }
        return text;
    }

    /// <summary>
    /// Reads a whole file from a file-system path with the platform default encoding. It returns an
    /// empty string when the file is not found; other IO errors propagate.
    /// </summary>
    private string readTextFromFile(string filename)
    {
        string text = string.Empty;
        try
        {
            using (StreamReader streamReader = new StreamReader(filename, Encoding.Default))
            {
                text = streamReader.ReadToEnd();
            }
        }
        catch (FileNotFoundException ex)
        {
            Debug.Log(ex.Message);
            Debug.Log("Something went form when reading the file");
        }
        return text;
    }

    /// <summary>
    /// Parses "rrggbb" or "rrggbbaa" hex text. Example: "f78822" gives Color32(247, 136, 34, 255),
    /// which the return converts to a Color with channels from 0 to 1.
    /// </summary>
    private static Color hexToColor(string hex)
    {
        // Fully opaque unless an 8-character string supplies an alpha pair. Strings shorter than 6
        // characters make Substring throw.
        byte a = 255;
        byte r = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
        byte g = byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
        byte b = byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
        if (hex.Length == 8)
            a = byte.Parse(hex.Substring(6, 2), System.Globalization.NumberStyles.HexNumber);
        return new Color32(r, g, b, a);
    }

    /// <summary>
    /// Refreshes the play screen for the current PlayerNumber: the round label, the player's
    /// background, name and colour, and the rate-us prompt.
    /// </summary>
    public void updateEveryRound()
    {
        // Example: with 3 players, turnPerAll 4 and turnPerPlayer 6, the prompt shows unless
        // "NeverRate" is non-zero. The modulo needs at least one player whenever the first two
        // tests pass.
        if (this.turnPerAll % 2 == 0 && this.turnPerPlayer != 0 && this.turnPerPlayer % this.playerName.Count == 0 && UnityEngine.PlayerPrefs.GetInt("NeverRate", 0) == 0)
        {
            this.image_rateUs.SetActive(true);
        }
        // English suffixes depend on the last digit, and 5 to 19 always take the "th"-style entry
        // 41. For example, round 12 uses 41 and round 23 uses 40.
        if (this.language.Equals("EN"))
        {
            if (this.round > 4 && this.round < 20)
            {
                this.txt_roundNo.text = this.round + this.translations[41];
            }
            else if (int.Parse(this.round.ToString().Substring(this.round.ToString().Length - 1, 1)) == 1)
            {
                this.txt_roundNo.text = this.round + this.translations[13];
            }
            else if (int.Parse(this.round.ToString().Substring(this.round.ToString().Length - 1, 1)) == 2)
            {
                this.txt_roundNo.text = this.round + this.translations[14];
            }
            else if (int.Parse(this.round.ToString().Substring(this.round.ToString().Length - 1, 1)) == 3)
            {
                this.txt_roundNo.text = this.round + this.translations[40];
            }
            else
            {
                this.txt_roundNo.text = this.round + this.translations[41];
            }
        }
        else if (this.round == 1)
        {
            this.txt_roundNo.text = this.round + this.translations[13];
        }
        else
        {
            this.txt_roundNo.text = this.round + this.translations[14];
        }
        // Reloads the background so it matches the player who is now current.
        this.spr_background_play_temp = Resources.Load<Sprite>("Sprites/All/players/player" + UnityEngine.PlayerPrefs.GetInt("PlayerNumber", 1));
        this.img_background_play.sprite = this.spr_background_play_temp;
        // This call has no default, unlike the other PlayerNumber reads, so a missing key reads as
        // 0.
        this.txt_name.text = this.playerName[UnityEngine.PlayerPrefs.GetInt("PlayerNumber") - 1];
        this.img_logo.sprite = this.spr_logo;
        this.img_background_play.sprite = this.spr_background_play_temp;
        // Colours the penalty button with the current player's colour from the ten-entry table.
        Color color = UISetup.hexToColor(this.colors[UnityEngine.PlayerPrefs.GetInt("PlayerNumber", 1) - 1]);
        // btn_gage is looked up as a sibling of txt_down under the same parent.
        this.txt_down.transform.parent.FindChild("btn_gage").GetComponent<Image>().color = color;
        this.txt_down.transform.parent.FindChild("btn_gage").FindChild("Text").GetComponent<Text>().text = string.Empty + this.translations[42];
    }

    /// <summary>
    /// Fills the shared error panel for a key: "player", "internet", "sprite" or "name". Any other
    /// key gets the generic message. The matching is case-sensitive.
    /// </summary>
    public void updateErrorPanel(string error)
    {
        if (error.Equals("player"))
        {
            this.txt_titleError.text = string.Empty + this.translations[22];
            this.txt_messageError.text = string.Empty + this.translations[26];
            this.txt_btnReloadError.text = string.Empty + this.translations[24];
        }
        else if (error.Equals("internet"))
        {
            this.txt_titleError.text = string.Empty + this.translations[21];
            this.txt_messageError.text = string.Empty + this.translations[25];
            this.txt_btnReloadError.text = string.Empty + this.translations[23];
        }
        else if (error.Equals("sprite"))
        {
            this.txt_titleError.text = string.Empty + this.translations[38];
            this.txt_messageError.text = string.Empty + this.translations[36];
            this.txt_btnReloadError.text = string.Empty + this.translations[23];
        }
        else if (error.Equals("name"))
        {
            this.txt_titleError.text = string.Empty + this.translations[38];
            this.txt_messageError.text = string.Empty + this.translations[32];
            this.txt_btnReloadError.text = string.Empty + this.translations[23];
        }
        else
        {
            this.txt_titleError.text = string.Empty + this.translations[38];
            this.txt_messageError.text = string.Empty + this.translations[37];
            this.txt_btnReloadError.text = string.Empty + this.translations[23];
        }
    }

    public void _addPlayer()
    {
        // Runs as a coroutine so the new row can be activated after a short delay.
        base.StartCoroutine(startPlayerEnum());
    }

    /// <summary>
    /// Adds a player row with the first free default name, restores any saved name for that
    /// position, and then saves all names.
    /// </summary>
    private IEnumerator startPlayerEnum()
    {
        GameObject addButton = null;
        List<GameObject> users = new List<GameObject>();
        // Splits the children into player rows and the ADDUser button; the button is moved back to
        // the end later.
        for (int i = 0; i < this.user_content.childCount; i++)
        {
            if (!this.user_content.transform.GetChild(i).name.Equals("ADDUser"))
            {
                users.Add(this.user_content.GetChild(i).gameObject);
            }
            else
            {
                addButton = this.user_content.GetChild(i).gameObject;
            }
        }
        List<string> names = new List<string>();
        for (int j = 0; j < users.Count; j++)
        {
            names.Add(users[j].transform.FindChild("Text").GetComponent<Text>().text);
        }
        bool found = false;
        int nPlayer = 1;
        // Finds the smallest free number. Example: rows "Player 1" and "Player 3" give nPlayer 2.
        while (!found)
        {
            if (this.language.Equals("FR"))
            {
                if (names.Contains("Joueur " + nPlayer))
                {
                    nPlayer++;
                    continue;
                }
                found = true;
                continue;
            }
            else
            {
                if (names.Contains("Player " + nPlayer))
                {
                    nPlayer++;
                    continue;
                }
                found = true;
                continue;
            }
        }
        GameObject tempUserPanel = UnityEngine.Object.Instantiate<GameObject>(this.userPanel, base.transform.position, Quaternion.identity);
        // The name "USER" is what Setup and continueToTheNextScreen use to recognize player rows.
        tempUserPanel.name = "USER";
        if (this.language.Equals("FR"))
        {
            tempUserPanel.transform.FindChild("Text").GetComponent<Text>().text = "Joueur " + nPlayer;
        }
        else
        {
            tempUserPanel.transform.FindChild("Text").GetComponent<Text>().text = "Player " + nPlayer;
        }
        this.addPanel.GetComponent<Button>().interactable = false;
        // The parent is kept in world space, so the scale is reset to one to undo any scaling
        // inherited from the canvas.
        tempUserPanel.transform.SetParent(this.user_content, true);
        tempUserPanel.GetComponent<RectTransform>().localScale = Vector3.one;
        this.addPanel.GetComponent<Button>().interactable = true;
        // After the pause the row is shown, and ADDUser is moved last so it stays below every
        // player row.
        yield return new WaitForSeconds(0.05f);
        tempUserPanel.SetActive(true);
        addButton.transform.SetAsLastSibling();
        users = new List<GameObject>();
        for (int i = 0; i < this.user_content.childCount; i++)
        {
            if (!this.user_content.transform.GetChild(i).name.Equals("ADDUser"))
            {
                users.Add(this.user_content.GetChild(i).gameObject);
            }
        }
        // Keys are 1-based positions: the third row checks "player3". A saved name overrides the
        // default set above.
        if (!UnityEngine.PlayerPrefs.GetString("player" + users.Count, string.Empty).Equals(string.Empty))
        {
            users[users.Count - 1].transform.FindChild("Text").GetComponent<Text>().text = UnityEngine.PlayerPrefs.GetString("player" + users.Count, string.Empty);
        }
        this._saveNames();
        yield break;
    }

    /// <summary>
    /// Writes each non-ADDUser row's displayed name to "player1", "player2" and so on, in hierarchy
    /// order. Keys above the current row count are left as they were.
    /// </summary>
    public void _saveNames()
    {
        List<GameObject> rows = new List<GameObject>();
        for (int i = 0; i < this.user_content.childCount; i++)
        {
            if (!this.user_content.transform.GetChild(i).name.Equals("ADDUser"))
            {
                rows.Add(this.user_content.GetChild(i).gameObject);
            }
        }
        List<string> names = new List<string>();
        for (int i = 0; i < rows.Count; i++)
        {
            names.Add(rows[i].transform.FindChild("Text").GetComponent<Text>().text);
        }
        for (int i = 0; i < names.Count; i++)
        {
            UnityEngine.PlayerPrefs.SetString("player" + (i + 1), names[i]);
        }
    }

    /// <summary>
    /// Rebuilds playerName and playerImage from the "USER" rows. It returns 0 when at least two
    /// players result and 1 otherwise, and brings PlayerNumber back into range.
    /// </summary>
    public int continueToTheNextScreen()
    {
        int result = 0;
        this.playerName = new List<string>();
        this.playerImage = new List<Sprite>();
        List<Transform> rows = new List<Transform>();
        for (int i = 0; i < this.user_content.childCount; i++)
        {
            if (this.user_content.GetChild(i).name.Equals("USER"))
            {
                rows.Add(this.user_content.GetChild(i));
            }
        }
        int n = 0;
        foreach (Transform row in rows)
        {
            // n is the 1-based position of the row among "USER" rows; it picks the default picture
            // for a blank row.
            n++;
            string text = row.FindChild("Text").GetComponent<Text>().text;
            // A row whose name is blank or only spaces is given the first free "Player n" name
            // ("Joueur n" in French), both in its field and in playerName.
            text = text.Trim();
            if (!text.Equals(string.Empty))
            {
                // The untrimmed text is stored; trimming only decides whether the row counts as
                // blank.
                this.playerName.Add(row.FindChild("Text").GetComponent<Text>().text);
                this.playerImage.Add(row.FindChild("user_picture").GetComponent<Image>().sprite);
            }
            else
            {
                int indexOfAddButton = 0;
                List<GameObject> users = new List<GameObject>();
                for (int i = 0; i < this.user_content.childCount; i++)
                {
                    if (!this.user_content.GetChild(i).name.Equals("ADDUser"))
                    {
                        users.Add(this.user_content.GetChild(i).gameObject);
                    }
                    else
                    {
                        indexOfAddButton = i;
                    }
                }
                List<string> names = new List<string>();
                for (int i = 0; i < users.Count; i++)
                {
                    // Taken names are read from each row's InputField, so defaults already
                    // assigned to earlier blank rows in this loop are counted as taken.
                    names.Add(users[i].GetComponent<InputField>().text);
                }
                string defaultName = this.language.Equals("FR") ? "Joueur " : "Player ";
                bool found = false;
                int nPlayer = 1;
                while (!found)
                {
                    if (names.Contains(defaultName + nPlayer))
                    {
                        nPlayer++;
                    }
                    else
                    {
                        found = true;
                    }
                }
                bool isSet = false;
                // Earlier blank rows were filled in previous iterations, so the first blank row
                // found here is normally the current one.
                for (int i = 0; i < this.user_content.childCount; i++)
                {
                    if (!this.user_content.GetChild(i).name.Equals("ADDUser"))
                    {
                        string rowName = this.user_content.transform.GetChild(i).GetComponent<InputField>().text.Trim();
                        if (!isSet && rowName.Equals(string.Empty))
                        {
                            isSet = true;
                            this.user_content.transform.GetChild(i).GetComponent<InputField>().text = defaultName + nPlayer;
                            this.playerImage.Add(Resources.Load<Sprite>("Sprites/All/players/player" + n));
                        }
                    }
                }
                this.playerName.Add(defaultName + nPlayer);
            }
        }
        // Blank rows are named rather than dropped, so the count normally equals the number of
        // "USER" rows.
        if (this.playerName.Count >= 2)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        // Example: a saved PlayerNumber of 5 with 3 players is reset to 1.
        if (UnityEngine.PlayerPrefs.GetInt("PlayerNumber", 1) < 1 || UnityEngine.PlayerPrefs.GetInt("PlayerNumber", 1) > this.playerName.Count)
        {
            UnityEngine.PlayerPrefs.SetInt("PlayerNumber", 1);
        }
        return result;
    }

    /// <summary>
    /// Remembers which button opened the panel, so that _OpenKeyBoard can find its row later, and
    /// toggles the picture-choice panel.
    /// </summary>
    public void _showChoosePicturePanel()
    {
        this.tempPlayerBtn = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;
        if (this.choosePicturePanel.gameObject.activeInHierarchy)
        {
            Ads._showFacebookBanner();
            this.choosePicturePanel.gameObject.SetActive(false);
        }
        else
        {
            this.choosePicturePanel.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Closes the choice panel and hands control to EditImage to capture a new picture.
    /// </summary>
    public void _takeANewPicture()
    {
        Ads._showFacebookBanner();
        this.choosePicturePanel.gameObject.SetActive(false);
        this.editImage.OpenCamera();
    }

    /// <summary>
    /// Same as _takeANewPicture, but EditImage opens the photo library.
    /// </summary>
    public void _takePictureFromGallery()
    {
        Ads._showFacebookBanner();
        this.choosePicturePanel.gameObject.SetActive(false);
        this.editImage.OpenLibrary();
    }

    /// <summary>
    /// The row to remove is the parent of the pressed button. The confirmation message names the
    /// player, or falls back to the generic wording when the name is blank.
    /// </summary>
    public void _removePlayers()
    {
        this.tempPlayer = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.transform.parent;
        if (!this.tempPlayer.FindChild("Text").GetComponent<Text>().text.Trim().Equals(string.Empty))
        {
            this.removePlayerPanel.GetChild(0).FindChild("error_message").GetComponent<Text>().text = string.Empty + this.translations[29] + " " + this.tempPlayer.FindChild("Text").GetComponent<Text>().text + " ?";
        }
        else
        {
            this.removePlayerPanel.GetChild(0).FindChild("error_message").GetComponent<Text>().text = string.Empty + this.translations[29] + (this.language.Equals("FR") ? " cette personne ?" : " this person ?");
        }
        if (!this.removePlayerPanel.gameObject.activeInHierarchy)
        {
            this.removePlayerPanel.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Closes the confirmation, destroys the chosen row and moves PlayerNumber to the next
    /// surviving player.
    /// </summary>
    public void _removePlayerYes()
    {
        if (this.removePlayerPanel.gameObject.activeInHierarchy)
        {
            this.removePlayerPanel.gameObject.SetActive(false);
        }
        // Unity delays Object.Destroy until the end of the frame, so the row below is still a
        // child here, so it is skipped. Only rows with a non-blank name are counted as remaining.
        UnityEngine.Object.Destroy(this.tempPlayer.gameObject);
        // PlayerNumber is re-pointed only once players have been confirmed by
        // continueToTheNextScreen.
        if (this.playerName.Count != 0)
        {
            List<string> names = new List<string>();
            List<Transform> rows = new List<Transform>();
            for (int i = 0; i < this.user_content.childCount; i++)
            {
                if (this.user_content.GetChild(i).name.Equals("USER") && this.user_content.GetChild(i) != this.tempPlayer)
                {
                    rows.Add(this.user_content.GetChild(i));
                }
            }
            foreach (Transform row in rows)
            {
                string text = row.FindChild("Text").GetComponent<Text>().text;
                text = text.Trim();
                if (!text.Equals(string.Empty))
                {
                    names.Add(row.FindChild("Text").GetComponent<Text>().text);
                }
            }
            bool found = false;
            // Searches forward from the current player for the first name that still exists, and
            // sets PlayerNumber to that name's position among the remaining rows. Example: with
            // [A, B, C], current B and B removed, this finds C at position 2.
            for (int j = UnityEngine.PlayerPrefs.GetInt("PlayerNumber", 1) - 1; j < this.playerName.Count; j++)
            {
                for (int k = 0; k < names.Count; k++)
                {
                    if (!found && this.playerName[j].Equals(names[k]))
                    {
                        found = true;
                        if (k + 1 <= names.Count)
                        {
                            UnityEngine.PlayerPrefs.SetInt("PlayerNumber", k + 1);
                        }
                        else
                        {
                            UnityEngine.PlayerPrefs.SetInt("PlayerNumber", 1);
                        }
                    }
                }
            }
            // Wraps around: if no later player survived, it searches from the first player up to
            // the current one.
            for (int j = 0; j < UnityEngine.PlayerPrefs.GetInt("PlayerNumber", 1) - 1; j++)
            {
                for (int k = 0; k < names.Count; k++)
                {
                    if (!found && this.playerName[j].Equals(names[k]))
                    {
                        found = true;
                        if (k + 1 <= names.Count)
                        {
                            UnityEngine.PlayerPrefs.SetInt("PlayerNumber", k + 1);
                        }
                        else
                        {
                            UnityEngine.PlayerPrefs.SetInt("PlayerNumber", 1);
                        }
                    }
                }
            }
            // If no surviving name matched, play restarts at the first player.
            if (!found || UnityEngine.PlayerPrefs.GetInt("PlayerNumber") < 1)
            {
                UnityEngine.PlayerPrefs.SetInt("PlayerNumber", 1);
            }
        }
    }

    /// <summary>
    /// Only closes the confirmation; tempPlayer stays set until the next _removePlayers.
    /// </summary>
    public void _removePlayerNo()
    {
        if (this.removePlayerPanel.gameObject.activeInHierarchy)
        {
            this.removePlayerPanel.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The heading changes only after players have been confirmed at least once.
    /// </summary>
    public void _changeTextToAddRemove()
    {
        if (this.playerName.Count > 0)
        {
            this.txt_whoIsPlaying.text = this.translations[39];
        }
    }

    public void _changeGameMode()
    {
    }

    /// <summary>
    /// Labels the game type with the same entry used on the thruth button; the D variant uses the
    /// dare button's entry.
    /// </summary>
    public void _changeGameModeT()
    {
        this.txt_typeOfGame.text = string.Empty + this.translations[12];
    }

    public void _changeGameModeD()
    {
        this.txt_typeOfGame.text = string.Empty + this.translations[11];
    }

    /// <summary>
    /// Each frame, shows or hides the add button by child count and copies text from an open touch
    /// keyboard into the edited row.
    /// </summary>
    private void Update()
    {
        // 11 children means ADDUser plus 10 rows, which matches the ten-entry colors table.
        // ADDUser must exist as a child, or FindChild returns null.
        if (this.user_content.childCount >= 11)
        {
            if (this.user_content.transform.FindChild("ADDUser").gameObject.activeInHierarchy)
            {
                this.user_content.transform.FindChild("ADDUser").gameObject.SetActive(false);
            }
        }
        else if (this.user_content.childCount < 11 && !this.user_content.transform.FindChild("ADDUser").gameObject.activeInHierarchy)
        {
            this.user_content.transform.FindChild("ADDUser").gameObject.SetActive(true);
        }
        // While the keyboard is open, its text replaces the edited row's InputField text every
        // frame.
        if (this.keyboard != null && this.iskeyboardOpen)
        {
            this.nameFromKeyboard = this.keyboard.text;
            this.tempPlayerBtn.transform.parent.GetComponent<InputField>().text = this.nameFromKeyboard;
        }
        // Once the keyboard reports done, mirroring stops; the keyboard reference is kept.
        if (this.keyboard != null && this.keyboard.done)
        {
            this.iskeyboardOpen = false;
        }
    }

    /// <summary>
    /// Writes playerName and playerImage back into the rows in hierarchy order. It does nothing
    /// while no players are confirmed.
    /// </summary>
    public void _setPictureAndName()
    {
        int num = 0;
        for (int i = 0; i < this.user_content.childCount; i++)
        {
            if (this.user_content.GetChild(i).name.Equals("ADDUser"))
            {
                // The decrement cancels the increment below, so ADDUser does not use up an index.
                // Example: row, row, ADDUser gives indices 0 and 1 to the rows.
                num--;
            }
            if (this.playerName.Count > 0)
            {
                if (!this.user_content.GetChild(i).name.Equals("ADDUser"))
                {
                    this.user_content.GetChild(i).GetComponent<InputField>().text = this.playerName[num];
                    this.user_content.GetChild(i).FindChild("user_picture").GetComponent<Image>().sprite = this.playerImage[num];
                }
                num++;
            }
        }
    }

    /// <summary>
    /// Opens a keyboard pre-filled with the selected row's current name, at most once until Update
    /// sees it done. It needs tempPlayerBtn set by _showChoosePicturePanel.
    /// </summary>
    public void _OpenKeyBoard()
    {
        if (!this.iskeyboardOpen)
        {
            this.nameFromKeyboard = string.Empty;
            this.choosePicturePanel.gameObject.SetActive(false);
            this.keyboard = TouchScreenKeyboard.Open(string.Empty + this.tempPlayerBtn.transform.parent.FindChild("Text").GetComponent<Text>().text, TouchScreenKeyboardType.ASCIICapable);
            this.iskeyboardOpen = true;
        }
    }
    /// <summary>
    /// Game modes whose int values, 0 to 2, index versionOptions, colorsForGames and rulesAndRate
    /// through versionNo.
    /// </summary>
    public enum EnumGameMods
    {
        Family,
        Hot,
        Picole
    }
}
