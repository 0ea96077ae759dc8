/*
 * Shows a rating prompt with three buttons, localizes its text from uiSetup.language, and records
 * the player's choice in PlayerPrefs. Yes and never both set NeverRate. Yes also sets
 * DoNotShowLater and opens a store page chosen from the language and uiSetup.versionNo. Later only
 * hides the panel and records nothing, so the prompt can appear again.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateMe : MonoBehaviour {

    public UISetup uiSetup;

    public Button btn_yes, btn_later, btn_never;

    public Text txt_enjoy, txt_description1, txt_description2;
    public Text txt_yes, txt_later, txt_never;

    // Use this for initialization
    void Awake()
    {

        // On devices whose model name contains "iPad", both avatars are shrunk to 80 percent.
        if (SystemInfo.deviceModel.Contains("iPad"))
        {
            transform.FindChild("img_boy_avatar").GetComponent<RectTransform>().localScale = new Vector3(0.8f, 0.8f, 0.8f);
            transform.FindChild("img_girl_avatar").GetComponent<RectTransform>().localScale = new Vector3(0.8f, 0.8f, 0.8f);
        }
        

        btn_yes.onClick.AddListener(_rateUs);
        btn_later.onClick.AddListener(_showLater);
        btn_never.onClick.AddListener(_neverShow);
    }

    // Use this for initialization
    void Start () {
        // French replaces every label. Any other language sets only the two description texts and
        // keeps the rest as they are set in the scene.
        if (uiSetup.language.Equals("FR"))
        {
            txt_enjoy.text = "Tu as aimé notre jeu?";
            txt_description1.text = "Nous faisons beaucoup d'efforts pour améliorer nos jeux à chaque mise à jour..";
            txt_description2.text = "Soutiens-nous en nous donnant une bonne note et ton avis ! Merci et peut-être que tu verras ta demande dans la prochaine version !";
            txt_yes.text = "Oui, allons-y ! :-)";
            txt_later.text = "Plus tard";
            txt_never.text = "Jamais";
        }
        else
        {
            txt_description1.text = "We work really hard to make out games better with every update. And you opinion does matter.";
            txt_description2.text = "So rate us, leave us a comment/suggestion and maybe you’ll see the desired feature in the new version!";
        }

    }
	
    void _showLater()
    {
        gameObject.SetActive(false);
    }

    void _neverShow()
    {
        // Only NeverRate is set here. DoNotShowLater stays as it was.
        PlayerPrefs.SetInt("NeverRate", 1);
        gameObject.SetActive(false);
    }

    public void _rateUs()
    {
        // The panel is hidden and both flags are saved before the store page opens.
        gameObject.SetActive(false);
        PlayerPrefs.SetInt("NeverRate", 1);
        PlayerPrefs.SetInt("DoNotShowLater", 1);
        if (uiSetup.language.Equals("FR"))
        {
            // In both languages, versionNo 0 and 1 select the first two store pages, and any other
            // value selects the third.
            if (uiSetup.versionNo == 0)
            {
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.sylavik.actionouverite_family");
            }
            else if (uiSetup.versionNo == 1)
            {
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.sylavik.actionouverite_hot");
            }
            else
            {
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

    
}
