/*
 * Runs the panel flow of a truth-or-dare game. It switches between the home, rules, player setup,
 * play, settings and finish panels, loads truth and dare lists into the shared UISetup component,
 * and steps the play panel's Animator through turns and gags. Turn order, the interstitial counter
 * and the purchase flags live in PlayerPrefs (PlayerNumber, ShowInt, Valentine2017,
 * ExtraPack2017). gagStep and the pressedT/pressedD flags carry state between button calls and
 * coroutines. Methods that touch uiSetup need Start to have run first, because Start is where it
 * is fetched.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;
using Facebook.Unity;

public class Functionality : MonoBehaviour {
    /// <summary>
    /// Panel references assigned in the inspector; each screen switch below turns one of the six
    /// main panels on and the others off, while the three pop-ups are toggled on their own.
    /// </summary>
    public GameObject _Home, _Rules, _ChoosePlayer, _Play, _Finish, _Settings, _ValentinePopUp,_PopUpError,_PopUpError2Buttons;
    /// <summary>
    /// Sibling component on the same GameObject, fetched in Start; it holds the truth/dare lists,
    /// language, turn counters and player data.
    /// </summary>
    UISetup uiSetup;
    //game mechanics
    int gagStep;
    /// <summary>
    /// Set the moment the truth or dare button is pressed, and cleared 0.7 seconds later; while
    /// both are set, neither choice is played.
    /// </summary>
    bool pressedT;
    bool pressedD;

    float timer = 0;
  

  
  /// <summary>
  /// Starts the Facebook SDK if needed and reports an app activation on every launch of this scene.
  /// </summary>
  void Awake() {

        if (FB.IsInitialized) {
            FB.ActivateApp();
        } else {
            //Handle FB.Init
            FB.Init(() => {
                FB.ActivateApp();
            });
        }
    }

    /// <summary>
    /// pauseStatus is false when the app returns to the foreground, so activation is reported again
    /// on each resume.
    /// </summary>
    void OnApplicationPause(bool pauseStatus) {
        if (!pauseStatus) {
            // app resume
            if (FB.IsInitialized) {
                FB.ActivateApp();
            } else {
                //Handle FB.Init
                FB.Init(() => {
                    FB.ActivateApp();
                });
            }
        }
    }

    /// <summary>
    /// The interstitial counter restarts at 0 every time this scene starts, not only on first
    /// install.
    /// </summary>
    void Start () {
        //resets the interstitial counter

        PlayerPrefs.SetInt("ShowInt", 0);
        //sets gag step to 0
        gagStep = 0;
        //gets the UISetup panel
        uiSetup = GetComponent<UISetup>();

    }


    //valentine pop up to choose btw packs to play
    public void _ShowHideValentinePopUp()
    {
        // Same button opens and closes the pack-choice pop-up.
        if (_ValentinePopUp.activeInHierarchy)
        {
            _ValentinePopUp.SetActive(false);
        }
        else {
            _ValentinePopUp.SetActive(true);
        }
    }
    //set the jsons to read accordingly
    public void _chooseJsonVal()
    {
        // Assigns fresh lists, so only the Valentine truths and dares remain in play.
        List<string> jsonPackFirstVal = ReturnJSON.ReadingJSon("JSON/" + uiSetup.language + "/hot/valentine/Verites_Valentine", "verites", "hot");
        List<string> jsonPackSecVal = ReturnJSON.ReadingJSon("JSON/" + uiSetup.language + "/hot/valentine/Actions_Valentine", "actions", "hot");
        uiSetup.thruth = new List<string>();
        uiSetup.dare = new List<string>();
        foreach (string str in jsonPackFirstVal)
        {
            uiSetup.thruth.Add(str);
        }
        foreach (string str in jsonPackSecVal)
        {
            uiSetup.dare.Add(str);
        }
    }

    public void _chooseJsonAll()
    {
        // Unlike _chooseJsonVal, this appends to whatever lists uiSetup already holds, so calling
        // it twice adds the Valentine entries twice.
        List<string> jsonPackFirstVal = ReturnJSON.ReadingJSon("JSON/" + uiSetup.language + "/hot/valentine/Verites_Valentine", "verites", "hot");
       
        foreach (string str in jsonPackFirstVal)
        {
            uiSetup.thruth.Add(str);
        }
       
        List<string> jsonPackSecVal = ReturnJSON.ReadingJSon("JSON/" + uiSetup.language + "/hot/valentine/Actions_Valentine", "actions", "hot");
        foreach (string str in jsonPackSecVal)
        {
            uiSetup.dare.Add(str);
        }
    }

    public void _playExtraPack() {
        // Family extra pack: reads the "extra_verites" and "extra_actions" arrays, taking each
        // entry's "normal" field, and appends them to the current lists.
        List<string> jsonPackFirstVal = ReturnJSON.ReadingJSon("JSON/" + uiSetup.language + "/family/extra/extra_pack_verites", "extra_verites", "normal");
        foreach (string str in jsonPackFirstVal)
        {
            uiSetup.thruth.Add(str);
        }
        List<string> jsonPackSecVal = ReturnJSON.ReadingJSon("JSON/" + uiSetup.language + "/family/extra/extra_pack_actions", "extra_actions", "normal");
        foreach (string str in jsonPackSecVal)
        {
            uiSetup.dare.Add(str);
        }
    }

    /// <summary>
    /// Order matters: the lists are filled before player setup starts, and the pop-up is closed
    /// before the panels switch.
    /// </summary>
    public void _playAll() {
        _chooseJsonAll();
        _ShowHideValentinePopUp();
        _AfterValentinePopUpOrPlay();
    }

    public void _playValentines() {
        _chooseJsonVal();
        _ShowHideValentinePopUp();
        _AfterValentinePopUpOrPlay();
    }

    //check for purchase to hide the gotta pack button
    public void _checkForPurchase() {
        // Called every frame from Update; either purchase flag at 1 swaps the buy button for its
        // purchased version.
        if (PlayerPrefs.GetInt("Valentine2017", 0) == 1 || PlayerPrefs.GetInt("ExtraPack2017", 0) == 1)
        {


            // Children are looked up by name, so renaming btn_packVal or btn_packValDONE in the
            // scene breaks this silently.
            _Home.transform.FindChild("btn_packVal").gameObject.SetActive(false);
            _Home.transform.FindChild("btn_packValDONE").gameObject.SetActive(true);
        }

    }
    
    //shows rules
    public void _ShowRules() {
        
        _Home.SetActive(false);
        _Rules.SetActive(true);
        _ChoosePlayer.SetActive(false);
        _Play.SetActive(false);
        _Settings.SetActive(false);
        _Finish.SetActive(false);
        uiSetup.corousel.SetActive(false);
        
    }

    //shows home
    public void _ShowHomeScreenFromRules() {
        // Banners are hidden and the carousel is restored because _ShowRules turned it off.
        Ads._hideBannerAdmob();
        Ads._hideFacebookBanner();
        _Home.SetActive(true);
        _Rules.SetActive(false);
        _ChoosePlayer.SetActive(false);
        _Play.SetActive(false);
        _Settings.SetActive(false);
        _Finish.SetActive(false);
        uiSetup.corousel.SetActive(true);

    }

    public void _ShowHomeScreen() {
        // Reloads the scene at build index 0 instead of switching panels; the banner calls after
        // it still run, since LoadScene completes on the next frame.
        SceneManager.LoadScene(0);
        Ads._hideBannerAdmob();
        Ads._hideFacebookBanner();
    }

    //hides pop up error & goes back to home screen
    public void _GoBackToHomeScreen() {
        // Only toggles the two-button pop-up; it switches no panel itself.
        _show2ButtonPopUpError();
    }

    //shows choose players
    public void _AfterValentinePopUpOrPlay() {
        // Starts a fresh game: turn counters and gagStep go back to 0 before the player setup
        // panel opens.
        uiSetup.turnPerAll = 0;
        uiSetup.turnPerPlayer = 0;
        uiSetup.corousel.SetActive(false);
        gagStep = 0;
        Ads._hideBannerAdmob();
        Ads._hideFacebookBanner();
        // Both banners are hidden first, so only the Facebook banner stays visible.
        Ads._showFacebookBanner();
        uiSetup._changeTextToAddRemove();
        uiSetup._setPictureAndName();
        _Home.SetActive(false);
        _Rules.SetActive(false);
        _ChoosePlayer.SetActive(true);
        _Play.SetActive(false);
        _Settings.SetActive(false);
        _Finish.SetActive(false);
        // Adds one player now and a second one 0.5 seconds later, so setup opens with two player
        // slots.
        uiSetup._addPlayer();
        Invoke("_addPlayer",0.5f);

    }

    /// <summary>
    /// Target of Invoke by string name; renaming this method breaks the delayed second player
    /// without any compile error.
    /// </summary>
    void _addPlayer()
    {
        uiSetup._addPlayer();
    }

    public void _ShowChoosePlayer() {
        // Without the Valentine purchase the game goes straight to player setup, with the extra
        // pack appended first if it is owned; with it, the pack-choice pop-up appears instead.
        if (PlayerPrefs.GetInt("Valentine2017", 0) == 0)
        {
            if (PlayerPrefs.GetInt("ExtraPack2017", 0) == 1)
            {
                _playExtraPack();
            }
            _AfterValentinePopUpOrPlay();
        }
        else {
            _ShowHideValentinePopUp();
        }
        
           

    }
    //shows first play then the round per say
    public void _ShowFirstPlay(int continuePlay =0) {
        
        // 0 means setup is valid; 1, 2 and 3 open the error pop-up for player count, name and
        // picture; any other value does nothing.
        int continueNecessary = uiSetup.continueToTheNextScreen();
    
        if (continueNecessary == 0){
        
            _Home.SetActive(false);
        _Rules.SetActive(false);
        _ChoosePlayer.SetActive(false);
        _Play.SetActive(true);
        _Settings.SetActive(false);
            // continuePlay 0 starts a new round with turn counters reset; any other value resumes
            // through ContinueFirstRound without touching the counters.
            if (continuePlay == 0)
            {
                uiSetup.turnPerAll = 0;
                uiSetup.turnPerPlayer = 0;
            _showFirstRound();
        }
            else
            {
                _continueFirstRound();
            }
            uiSetup._saveNames();
        _Finish.SetActive(false);
        
        }

        else if (continueNecessary == 1){
            _showPopUpError("player");
        }
        else if (continueNecessary == 2){
            _showPopUpError("name");
        }
        else if (continueNecessary == 3) {
            _showPopUpError("sprite");
        }
        
    }
    //shows settings
    public void _ShowSettings() {
       
        StartCoroutine(ShowSettings());

    }
    //hides settings
    public void _HideSettings() {
        StartCoroutine(HideSettings());


    }
    //hides all panels
    public void _ShowAddPlayers() {
        
        _Home.SetActive(false);
        _Rules.SetActive(false);
        _ChoosePlayer.SetActive(false);
        _Play.SetActive(false);
        _Settings.SetActive(false);
        _Finish.SetActive(false);
    }
    
    //hides all panels
    public void _ShowRemovePlayers() {
        _Home.SetActive(false);
        _Rules.SetActive(false);
        _ChoosePlayer.SetActive(false);
        _Play.SetActive(false);
        _Settings.SetActive(false);
        _Finish.SetActive(false);
    }
    
    public void _showFirstRound() {
        StartCoroutine(ShowFirstRound());


    }
    public void _continueFirstRound()
    {
        StartCoroutine(ContinueFirstRound());


    }

    //chooses truth
    public void _showSecondRoundT() {
        // Guards against pressing truth and dare together: a second finger, or the dare flag
        // already set, blocks the round, and a clash clears both flags after 0.7 seconds.
        pressedT = true;
        if (Input.touchCount <= 1 && !pressedD)
        {
            StartCoroutine(_roundPlay(0));

            
        }
        if(pressedD)
        {
            StartCoroutine(_waitAWhileD());            
        }


    }

    //chooses dare
    public void _showSecondRoundD() {
        
        pressedD = true;
        if (Input.touchCount <= 1 && !pressedT)
        {
            StartCoroutine(_roundPlay(1));

            
        }
        if (pressedT)
        {
            StartCoroutine(_waitAWhileT());
        }


    }

    IEnumerator _waitAWhileT()
    {
        yield return new WaitForSecondsRealtime(0.7f);
        pressedT = false;
        pressedD = false;
    }
//this is the same as above 
    IEnumerator _waitAWhileD()
    {
        yield return new WaitForSecondsRealtime(0.7f);
        pressedT = false;
        pressedD = false;
    }

    //animation of round play after user chooses truth/dare
    IEnumerator _roundPlay(int no) {
        // Short window in which a near-simultaneous press on the other button can still cancel the
        // choice: the branch runs unless both flags are set.
        yield return new WaitForSecondsRealtime(0.1f);
        if (no == 1)
        {
            if (!pressedD || !pressedT)
            {
                // Each pick adds 1 until the counter reaches 10: picks 1 to 10 raise it from 0 to
                // 10, and pick 11 sees 10, resets it and shows an interstitial, so one ad appears
                // every 11 picks.
                if (PlayerPrefs.GetInt("ShowInt", 0) >= 10)
                {
                    PlayerPrefs.SetInt("ShowInt", 0);
                    Ads._showFacebookInterstitial(); 

                }
                else
                {
                    PlayerPrefs.SetInt("ShowInt", PlayerPrefs.GetInt("ShowInt", 0) + 1);
                }

                // Play1 drives the card animation; the other three states are cleared so they
                // don't conflict.
                Animator animPlay = _Play.GetComponent<Animator>();
                animPlay.SetBool("Play1", true);
                animPlay.SetBool("Play2", false);
                animPlay.SetBool("Gag1", false);
                animPlay.SetBool("Gag2", false);
                _Finish.SetActive(false);
                // playMethod 1 marks a dare and 0 a truth for UISetup's text selection.
                uiSetup.playMethod = 1;
                
                uiSetup._changeGameModeD();
                uiSetup._ChangeThruthOrDare();
            }
        }
        else if(!pressedD || !pressedT)
        {
            if (PlayerPrefs.GetInt("ShowInt", 0) >= 10)
            {
                PlayerPrefs.SetInt("ShowInt", 0);
                Ads._showFacebookInterstitial();

            }
            else
            {
                PlayerPrefs.SetInt("ShowInt", PlayerPrefs.GetInt("ShowInt", 0) + 1);
            }
            Animator animPlay = _Play.GetComponent<Animator>();
            animPlay.SetBool("Play1", true);
            animPlay.SetBool("Play2", false);
            animPlay.SetBool("Gag1", false);
            animPlay.SetBool("Gag2", false);
            _Finish.SetActive(false);
            uiSetup.playMethod = 0;
            
            uiSetup._changeGameModeT();
            uiSetup._ChangeThruthOrDare();
            
        }
        
        // Flags stay set 0.7 seconds after a choice, so presses during the animation are ignored.
        yield return new WaitForSecondsRealtime(0.7f);
        pressedT = false;
        pressedD = false;
    }

    public void _showGag()
    {
        // With 0 the call sets 1 and plays the gag. With 1 it sets 2 and advances the turn, and
        // the third check then returns it to 0 within the same call.
        if (gagStep == 1) {
            gagStep = 2;
            _showFinishPanel();
        }
        if (gagStep == 0) {
            gagStep = 1;
            StartCoroutine(ShowGag());
        }
        if (gagStep == 2) {
            gagStep = 0;
        }
     
    }

    public void _showFinishPanel()
    {
        // Advances to the next player, or wraps to 1 after the last. With 3 players, PlayerNumber
        // 2 becomes 3 (3 <= 3), and 3 becomes 1 (4 > 3).
        if (PlayerPrefs.GetInt("PlayerNumber") + 1 <= uiSetup.getPlayerCount())
        {
            PlayerPrefs.SetInt("PlayerNumber", PlayerPrefs.GetInt("PlayerNumber", 1) + 1);
        }
        else
        {
            
            PlayerPrefs.SetInt("PlayerNumber", 1);
        }

        // Wrapping back to player 1 means every player has had a turn, so the round counter goes
        // up.
        if (PlayerPrefs.GetInt("PlayerNumber", 1) == 1) {
            uiSetup.round++;
        }

    }
 
    
    public void _showPopUpError(string error)
    {
      
        // The text is updated before the toggle, so a call while the pop-up is open closes it.
        uiSetup.updateErrorPanel(error);
        if (_PopUpError.activeInHierarchy)
        {
            _PopUpError.SetActive(false);
        }
        else
        {
            _PopUpError.SetActive(true);
        }
    }

    public void _show2ButtonPopUpError()
    {
        
        if (_PopUpError2Buttons.activeInHierarchy)
        {
            _PopUpError2Buttons.SetActive(false);
        }
        else
        {
            _PopUpError2Buttons.SetActive(true);
        }
    }

    public void _TakePictureAndStore() {
        uiSetup._showChoosePicturePanel();
    }

    //ANIMATIONS

    IEnumerator HideSettings()
    {
        // Clears the play panel's Gag2 and Play2 states, then waits 0.5 seconds so the settings
        // close animation finishes before the panels switch.
        Animator animPlay = _Play.GetComponent<Animator>();
        animPlay.SetBool("Gag2", false);
        animPlay.SetBool("Play2", false);
        Animator animSettings = _Settings.GetComponent<Animator>();
        animSettings.SetBool("CloseSettings", true);
        animSettings.SetBool("OpenSettings", false);
        // Scaled time here, unlike the realtime waits used for truth/dare choices, so a time scale
        // of 0 would stall this.
        yield return new WaitForSeconds(0.5f);
        _Home.SetActive(false);
        _Rules.SetActive(false);
        _ChoosePlayer.SetActive(false);
        _Play.SetActive(true);
        _Settings.SetActive(false);
        _Finish.SetActive(false);

    }
    IEnumerator ShowSettings()
    {

        Animator animSettings = _Settings.GetComponent<Animator>();
        animSettings.SetBool("OpenSettings", true);
        animSettings.SetBool("CloseSettings", false);
        yield return new WaitForSeconds(0.5f);
        _Home.SetActive(false);
        _Rules.SetActive(false);
        _ChoosePlayer.SetActive(false);
        _Play.SetActive(true);
        // The play panel stays active under settings, so the game shows behind it.
        _Settings.SetActive(true);
        _Finish.SetActive(false);

    }
    IEnumerator ContinueFirstRound()
    {
        Animator animPlay = _Play.GetComponent<Animator>();
        animPlay.SetBool("Play1", false);
        if (gagStep != 2)
        {
            animPlay.SetBool("Play2", true);
        }
        else
        {
            animPlay.SetBool("Gag2", true);
        }
        animPlay.SetBool("Gag1", false);
        animPlay.SetBool("Gag2", true);
        _Finish.SetActive(false);
        // Yields once before refreshing the round, but only when the secondRound child is active.
        if (_Play.transform.FindChild("secondRound").gameObject.activeInHierarchy)
        {
            yield return new WaitForSeconds(0);
        }
        uiSetup.updateEveryRound();
        yield return null;
    }

    IEnumerator ShowFirstRound()
    {
        // turnPerAll only counts when the first player is up, so it tracks full rounds, while
        // turnPerPlayer counts every turn.
        if (PlayerPrefs.GetInt("PlayerNumber", 1) == 1)
        {
            uiSetup.turnPerAll++;
        }
        uiSetup.turnPerPlayer++;
        Animator animPlay = _Play.GetComponent<Animator>();
        animPlay.SetBool("Play1", false);
        if (gagStep != 2 )
        {
        animPlay.SetBool("Play2", true);
        }
        else
        {
            animPlay.SetBool("Gag2", true);
        }
        animPlay.SetBool("Gag1", false);
        animPlay.SetBool("Gag2", true);
        _Finish.SetActive(false);
        if (_Play.transform.FindChild("secondRound").gameObject.activeInHierarchy)
        {
            yield return new WaitForSeconds(0);
        }
        uiSetup.updateEveryRound();
        yield return null;
    }

    IEnumerator ShowGag()
    {
        // Switches the animator to the gag state, then after 0.6 seconds refreshes the round and
        // picks a new gag.
        Animator animPlay = _Play.GetComponent<Animator>();
        animPlay.SetBool("Play1", false);
        animPlay.SetBool("Play2", false);
        animPlay.SetBool("Gag1", true);
        animPlay.SetBool("Gag2", false);
        yield return new WaitForSeconds(0.6f);
        uiSetup.updateEveryRound();
        uiSetup._changeGag();
    }

    public void _rateUs() {
        // The store page depends on language ("FR" or anything else) and versionNo, where 0 and 1
        // pick their own page and the else branch covers 2 and any other value.
        if (uiSetup.language.Equals("FR")) {
            if (uiSetup.versionNo == 0)
            {
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.sylavik.actionouverite_family");
            }
            else if (uiSetup.versionNo == 1)
            {
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.sylavik.actionouverite_hot");
            }
            else {
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.sylavik.actionouverite_picole");
            }
        }
        else
        {
            if (uiSetup.versionNo == 0)
            {
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.sylavik.truthordare_family");
            }
            else if (uiSetup.versionNo == 1)
            {
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.sylavik.truthordare_hot");
            }
            else
            {
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.sylavik.truthordare_drinking");
            }
        }
    }

    public void _Share()   { 
       
    }
    //checks for purchases and the back button
    void Update() {
        // Runs every frame: the purchase check follows PlayerPrefs changes as they happen, and
        // Escape on the rules panel reloads the home scene.
        _checkForPurchase();
        //checks for if back buttons has been pressed
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if(_Rules.activeInHierarchy == true)
            {
                uiSetup.corousel.SetActive(true);
                _ShowHomeScreen();
            }
            
        }
	}
}
