// Stand-in for the ad service (Facebook and AdMob banners, Facebook interstitials): it shows no ad,
// keeps and prints which one would be showing, and shows none once PlayerPrefs "RemoveAds" is 1.
using UnityEngine;

public static class Ads
{
    public static bool FacebookBannerShown { get; private set; }

    public static int InterstitialsShown { get; private set; }

    public static void _showFacebookBanner()
    {
        if (PlayerPrefs.GetInt("RemoveAds", 0) == 0)
        {
            FacebookBannerShown = true;
            Debug.Log("Ads: Facebook banner shown");
        }
    }

    public static void _hideFacebookBanner()
    {
        FacebookBannerShown = false;
    }

    /// <summary>The game never shows an AdMob banner, so there is none to hide.</summary>
    public static void _hideBannerAdmob()
    {
    }

    public static void _showFacebookInterstitial()
    {
        if (PlayerPrefs.GetInt("RemoveAds", 0) == 0)
        {
            InterstitialsShown++;
            Debug.Log("Ads: Facebook interstitial shown");
        }
    }

    internal static void Reset()
    {
        FacebookBannerShown = false;
        InterstitialsShown = 0;
    }
}
