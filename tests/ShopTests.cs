/*
 * Exercises the shop buttons against the store helper, which completes a purchase only after
 * PayForTest has been called for that product ID. Each test reads the results from PlayerPrefs
 * flags, button labels, and the question lists loaded when play starts. Unpaid purchases fail and
 * leave everything unchanged. Paid ones set a flag that changes what the next game loads or shows.
 */
using Facebook.Unity;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;
using static Game;

public class ShopTests
{
    [Fact]
    public void RemoveAdsEndsUnpaidUnlessPaidThenRemovesTheAds()
    {
        Start("EN", UISetup.EnumGameMods.Family);
        // The store is asked for exactly these two products, in this order, for the family
        // edition, and the restore button stays hidden.
        Assert.Equal(new[] { "com.sylavik.truthordarefamily.removeads", "com.sylavik.truthordarefamily.extrapack" }, StoreStandIn.Offered);
        Assert.False(Shown("btn_restore"));
        Click("btn_removeAds");
        Assert.Contains(EngineHost.Output, line => line.StartsWith("OnPurchaseFailed: FAIL. Product: 'com.sylavik.truthordarefamily.removeads'"));
        // A failed purchase leaves the flag at 0 and the label unchanged, and the banner still
        // shows in play.
        Assert.Equal(0, PlayerPrefs.GetInt("RemoveAds"));
        Assert.Equal("Remove ads", Label("btn_removeAds"));
        ToFirstTurn();
        Assert.True(Ads.FacebookBannerShown);
        Click("btn_settings");
        Click("btn_home");
        Click("btn_homeYes", 1, 1.5);

        StoreStandIn.PayForTest("com.sylavik.truthordarefamily.removeads");
        Click("btn_removeAds");
        Assert.Equal(1, PlayerPrefs.GetInt("RemoveAds"));
        // A completed purchase sets the flag to 1 and logs a Facebook purchase event whose
        // "valentine" parameter names the product.
        Assert.Equal("removeAds", FB.Purchases[0].parameters["valentine"]);
        Assert.Equal("Purchased", Label("btn_removeAds"));
        // The bought button is relabelled and disabled so it cannot be bought twice.
        Assert.False(EngineHost.Find("btn_removeAds").GetComponent<Button>().interactable);
        Click("btn_play");
        Assert.False(Ads.FacebookBannerShown);
    }

    [Fact]
    public void ValentinePackPlaysAloneOrWithAllQuestions()
    {
        Start("EN", UISetup.EnumGameMods.Hot);
        Click("btn_packVal");
        Assert.Equal(0, PlayerPrefs.GetInt("Valentine2017"));
        StoreStandIn.PayForTest("com.sylavik.truthordarehot.unlockcategory");
        Click("btn_packVal");
        Assert.False(Shown("btn_packVal"));
        Assert.Equal("Unlocked", Label("btn_packValDONE"));
        Click("btn_play");
        // Once the pack is unlocked, play shows the pack choice popup before any player rows.
        Assert.True(Shown("ValentinePopUp"));
        Assert.False(Shown("ChoosePlayer"));
        Click("btn_playVal");
        Assert.False(Shown("ValentinePopUp"));
        Assert.Equal(new[] { "Player 1", "Player 2" }, Rows());
        // Playing the pack alone loads its three truths only, and dares come from the pack's own
        // action file.
        Assert.Equal(3, UI.thruth.Count);
        Assert.Contains("What was your best Valentine's gift?", UI.thruth);
        Click("btn_continue");
        Click("btn_dare");
        Assert.Contains(Text("txt_up"), ReturnJSON.ReadingJSon("JSON/EN/hot/valentine/Actions_Valentine", "actions", "hot"));

        Start("EN", UISetup.EnumGameMods.Hot);
        StoreStandIn.PayForTest("com.sylavik.truthordarehot.unlockcategory");
        Click("btn_packVal");
        Click("btn_play");
        Click("btn_playAll");
        // Playing everything gives seven truths, containing both a pack question and a regular
        // one.
        Assert.Equal(7, UI.thruth.Count);
        Assert.Contains("What was your best Valentine's gift?", UI.thruth);
        Assert.Contains("Who was your first kiss?", UI.thruth);
    }

    [Fact]
    public void ExtraPackJoinsTheFamilyGame()
    {
        Start("FR", UISetup.EnumGameMods.Family);
        StoreStandIn.PayForTest("com.sylavik.actionouveritefamille.packextra");
        Click("btn_packVal");
        Assert.Equal(1, PlayerPrefs.GetInt("ExtraPack2017"));
        // The extra pack sets its own flag and leaves the Valentine flag at 0, though the same
        // button buys it.
        Assert.Equal(0, PlayerPrefs.GetInt("Valentine2017"));
        Assert.True(Shown("btn_packValDONE"));
        Click("btn_play");
        // The family game then loads seven truths and seven dares, including a question from the
        // extra pack.
        Assert.Equal(7, UI.thruth.Count);
        Assert.Equal(7, UI.dare.Count);
        Assert.Contains("Quel animal aimerais-tu être ?", UI.thruth);
    }
}
