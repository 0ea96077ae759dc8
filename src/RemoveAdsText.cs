/*
 * Each frame, once the RemoveAds flag set by a purchase is 1, relabels the child txt_removeAds as
 * purchased in French or English and disables this object's button.
 */
using UnityEngine;
using UnityEngine.UI;

public class RemoveAdsText : MonoBehaviour {

    public UISetup uiSetup;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Checked every frame, so the label changes as soon as ProcessPurchase sets the flag.
        if (PlayerPrefs.GetInt("RemoveAds", 0) == 1)
        {
            if (uiSetup.language.Equals("FR"))
            {
                transform.FindChild("txt_removeAds").GetComponent<Text>().text = "Déjà\nacheté";
            }
            else
            {
                transform.FindChild("txt_removeAds").GetComponent<Text>().text = "Purchased";
            }
            this.GetComponent<Button>().interactable = false;
        }
    }
}
