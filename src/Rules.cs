/*
 * Sets up the rules screen. Awake caches its three blocks and, when the device name contains
 * "iPad", shrinks them and repositions the second and third blocks. Start then fills the nine text
 * labels with English wording, but only when the language is EN. Other languages keep the text set
 * in the scene, and the Text fields are looked up only in the EN branch.
 */
using UnityEngine;
using UnityEngine.UI;

public class Rules : MonoBehaviour {

    public UISetup uiSetup;

    private GameObject bloc1, bloc2, bloc3;

    private Text txt_1, txt_2, txt_3, txt_4, txt_5, txt_6, txt_7, txt_8, txt_9;

	// Use this for initialization
	void Awake () {
        // FindChild returns null for a missing child, so these lines throw if the block names in
        // the scene change.
        bloc1 = transform.FindChild("img_bloc1").gameObject;
        bloc2 = transform.FindChild("img_bloc2").gameObject;
        bloc3 = transform.FindChild("img_bloc3").gameObject;

        if (SystemInfo.deviceName.Contains("iPad"))
        {
            bloc1.GetComponent<RectTransform>().localScale = new Vector3(0.8f, 0.8f, 1);
            bloc2.GetComponent<RectTransform>().localScale = new Vector3(0.8f, 0.8f, 1);
            bloc3.GetComponent<RectTransform>().localScale = new Vector3(0.8f, 0.8f, 1);

            // anchoredPosition is a Vector2, so the z value of 1 is dropped by the implicit
            // conversion and only x and y are used.
            bloc2.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, -317, 1);
            bloc3.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, -605, 1);
        }
	}

    void Start()
    {
        if (uiSetup.language.Equals("EN"))
        {
            txt_1 = bloc1.transform.FindChild("txt_1").GetComponent<Text>();
            txt_2 = bloc1.transform.FindChild("txt_2").GetComponent<Text>();
            txt_3 = bloc2.transform.FindChild("txt_3").GetComponent<Text>();
            txt_4 = bloc2.transform.FindChild("txt_4").GetComponent<Text>();
            txt_5 = bloc3.transform.FindChild("txt_5").GetComponent<Text>();

            // txt_7 and txt_9 are children of txt_6 and txt_8 and get the same strings as their
            // parents, so each pair shows matching text.
            txt_6 = bloc3.transform.FindChild("txt_6").GetComponent<Text>();
            txt_7 = txt_6.transform.FindChild("txt_7").GetComponent<Text>();

            txt_8 = bloc3.transform.FindChild("txt_8").GetComponent<Text>();
            txt_9 = txt_8.transform.FindChild("txt_9").GetComponent<Text>();

            txt_1.text = "Enter the players’ names";
            txt_2.text = "(a.k.a. King of the Mountain)";
            txt_3.text = "A player automatically is assigned a turn and then he/she has to make a choice";
            txt_4.text = "(Be careful! The consequences\ncan and will be hilarious)";
            txt_5.text = "A player has to decide between Truth or Dare. “Gamble” is a 3rd option if a player refuses to complete the Dare or to tell the Truth.";
            txt_6.text = "EASY-PEASY!";
            txt_7.text = "EASY-PEASY!";
            txt_8.text = "AND NOW LET’S PLAY";
            txt_9.text = "AND NOW LET’S PLAY";
        }
    }

    // Update is called once per frame
    void Update () {
	
	}
}
