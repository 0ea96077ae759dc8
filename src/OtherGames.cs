/*
 * Fills two home-screen buttons with the other two game versions and opens their store links on
 * tap. Start reads links from the "ANDROID" array's "ALL" fields and picks sprites and link
 * indices from uiSetup's language and versionNo. The tap handlers then open links at those
 * indices.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class OtherGames : MonoBehaviour {
    public Image game1, game2;
    public UISetup uiSetup;
    public List<string> links;
    int link1, link2;
    Sprite game1Sp, game2Sp;
	// Use this for initialization
	void Start () {
        // Indices 0 to 2 are used for French and 3 to 5 for other languages, each ordered family,
        // hot, drink by the sprites chosen below.
        links = ReturnJSON.ReadingJSon("JSON/All/links", "ANDROID", "ALL");
        if (uiSetup.language.Equals("FR"))
        {
            if (uiSetup.versionNo == 0)
            {
                game1Sp = Resources.Load<Sprite>("Sprites/All/home/frHot");
                game2Sp = Resources.Load<Sprite>("Sprites/All/home/frDrink");
                // Each version shows the other two: versionNo 0 (family) links to 1 and 2. A
                // versionNo outside 0 to 2 leaves both sprites null and both indices at 0.
                link1 = 1;
                link2 = 2;
            }
            else if (uiSetup.versionNo == 1)
            {
                game1Sp = Resources.Load<Sprite>("Sprites/All/home/frFamily");
                game2Sp = Resources.Load<Sprite>("Sprites/All/home/frDrink");
                link1 = 0;
                link2 = 2;
            }
            else if (uiSetup.versionNo == 2)
            {
                game1Sp = Resources.Load<Sprite>("Sprites/All/home/frFamily");
                game2Sp = Resources.Load<Sprite>("Sprites/All/home/frHot");
                link1 = 0;
                link2 = 1;
            }
        }
        else
        {
            if (uiSetup.versionNo == 0)
            {
                game1Sp = Resources.Load<Sprite>("Sprites/All/home/enHot");
                game2Sp = Resources.Load<Sprite>("Sprites/All/home/enDrink");
                link1 = 4;
                link2 = 5;
            }
            else if (uiSetup.versionNo == 1)
            {
                game1Sp = Resources.Load<Sprite>("Sprites/All/home/enFamily");
                game2Sp = Resources.Load<Sprite>("Sprites/All/home/enDrink");
                link1 = 3;
                link2 = 5;
            }
            else if (uiSetup.versionNo == 2)
            {
                game1Sp = Resources.Load<Sprite>("Sprites/All/home/enFamily");
                game2Sp = Resources.Load<Sprite>("Sprites/All/home/enHot");
                link1 = 3;
                link2 = 4;
            }
        }

        game1.sprite = game1Sp;
        game2.sprite = game2Sp;
    }

    public void _firstAppLink() {

        // Throws if links has fewer elements than the chosen index.
        Application.OpenURL(links[link1]);
    }

    public void _secondAppLink()
    {

        Application.OpenURL(links[link2]);
    }

    // Update is called once per frame
    void Update () {
	
	}
}
