/*
 * Sets up and handles in-app purchases through Unity IAP for several builds of the game, and picks
 * the product IDs from the bundle identifier. Awake fills the static product IDs and the flags for
 * which optional products exist. Start then builds the catalog and starts store initialization,
 * with this object as the listener. OnInitialized stores the controller and extension provider in
 * static fields that every instance shares, and IsInitialized checks them before any buy or
 * restore. ProcessPurchase matches the bought product ID, sets a PlayerPrefs flag that the Buy
 * methods read, and reports the sale with FB.LogPurchase.
 */
using System;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;

public class Purchaser : MonoBehaviour, IStoreListener
{

    /// <summary>
    /// Flags for which optional products this build sells. They decide the catalog entries, whether
    /// the Buy methods act, and whether ProcessPurchase handles a match. Both stay false when no
    /// bundle identifier in Awake matches.
    /// </summary>
    private bool hasValentine = false, hasExtraPack = false;
    /// <summary>
    /// The product IDs are static and are overwritten by each instance's Awake. An empty ID marks a
    /// product the build does not offer.
    /// </summary>
    public static string kProductRemoveAds = "";
    public static string kProductValentine = "";
    public static string kProductExtraPack = "";
    /// <summary>
    /// Static, so the store stays initialized across scene loads and new instances, and Start skips
    /// initialization once these are set.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;
    

    private static Action<bool> ep;

    /// <summary>
    /// Each pair of checks accepts the identifier written with either a hyphen or an underscore.
    /// The blocks are independent ifs with distinct identifiers, so at most one matches. If none
    /// matches, the IDs keep their previous values and both flags stay false.
    /// </summary>
    void Awake()
    {
        if (Application.bundleIdentifier.Equals("com.sylavik.actionouverite-family") || Application.bundleIdentifier.Equals("com.sylavik.actionouverite_family"))
        {
            hasValentine = false;
            hasExtraPack = true;
            kProductRemoveAds = "com.sylavik.actionouveritefamille.removeads";
            kProductValentine = string.Empty;
            kProductExtraPack = "com.sylavik.actionouveritefamille.packextra";

        }

        if (Application.bundleIdentifier.Equals("com.sylavik.actionouverite-hot") || Application.bundleIdentifier.Equals("com.sylavik.actionouverite_hot"))
        {
            hasValentine = true;
            hasExtraPack = false;
            kProductRemoveAds = "com.sylavik.actionouveritehot.removeads";
            kProductValentine = "com.sylavik.actionouveritehot.unlockcategory";
        }

        if (Application.bundleIdentifier.Equals("com.sylavik.actionouverite-picole") || Application.bundleIdentifier.Equals("com.sylavik.actionouverite_picole"))
        {
            hasValentine = false;
            hasExtraPack = false;
            kProductRemoveAds = "com.sylavik.actionouveritepicole.removeads";
            kProductValentine = string.Empty;
        }

        if (Application.bundleIdentifier.Equals("com.sylavik.truthordare-family") || Application.bundleIdentifier.Equals("com.sylavik.truthordare_family"))
        {
            hasValentine = false;
            hasExtraPack = true;
            kProductRemoveAds = "com.sylavik.truthordarefamily.removeads";
            kProductValentine = string.Empty;
            kProductExtraPack = "com.sylavik.truthordarefamily.extrapack";
        }

        if (Application.bundleIdentifier.Equals("com.sylavik.truthordare-hot") || Application.bundleIdentifier.Equals("com.sylavik.truthordare_hot"))
        {
            hasValentine = true;
            hasExtraPack = false;
            kProductRemoveAds = "com.sylavik.truthordarehot.removeads";
            kProductValentine = "com.sylavik.truthordarehot.unlockcategory";
        }

        if (Application.bundleIdentifier.Equals("com.sylavik.truthordare-drinking") || Application.bundleIdentifier.Equals("com.sylavik.truthordare_drinking"))
        {
            hasValentine = false;
            hasExtraPack = false;
            kProductRemoveAds = "com.sylavik.truthordaredrinking.removeads";
            kProductValentine = string.Empty;
        }

    }
    /// <summary>
    /// Initialization runs only if no earlier instance completed it. Awake has already chosen the
    /// product IDs by this point.
    /// </summary>
    void Start()
    {
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Remove-ads is registered for every build. Valentine and extra pack are registered only
        // when their flag is set.
        builder.AddProduct(kProductRemoveAds, ProductType.NonConsumable);

        if (hasValentine)
        {
            builder.AddProduct(kProductValentine, ProductType.NonConsumable);
        }

        if (hasExtraPack)
        {
            builder.AddProduct(kProductExtraPack, ProductType.NonConsumable);
        }

        // Initialization is asynchronous: OnInitialized or OnInitializeFailed is called back
        // later. A buy attempted before that callback finds the store not initialized and only
        // logs.
        UnityPurchasing.Initialize(this, builder);
    }


    /// <summary>
    /// Both references are set together in OnInitialized, so this effectively asks whether that
    /// callback has run.
    /// </summary>
    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }


    public void BuyRemoveAds()
    {
        // The flag set in ProcessPurchase blocks a second purchase. A value of 0, the default,
        // means not bought yet.
        if (PlayerPrefs.GetInt("RemoveAds", 0) == 0)
        {
            BuyProductID(kProductRemoveAds);
        }
    }

    public void BuyValentine()
    {
        // Also requires hasValentine, so builds without this product never look up its ID.
        if (PlayerPrefs.GetInt("Valentine2017", 0) == 0 && hasValentine)
        {
            BuyProductID(kProductValentine);
        }
    }

    public void BuyExtraPack()
    {
        if (PlayerPrefs.GetInt("ExtraPack2017", 0) == 0 && hasExtraPack)
        {
            BuyProductID(kProductExtraPack);
        }
        
    }

    /// <summary>
    /// Looks the product up in the initialized catalog. An ID not registered in
    /// InitializePurchasing yields null and only logs. The result of a started purchase arrives
    /// later through ProcessPurchase or OnPurchaseFailed.
    /// </summary>
    void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);

            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    /// <summary>
    /// Restoring is only done explicitly on Apple platforms. Restored products are delivered again
    /// through ProcessPurchase, which sets their PlayerPrefs flags again.
    /// </summary>
    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }
        
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");

            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // The result only tells whether the restore request ran. The products themselves come
            // through ProcessPurchase.
            apple.RestoreTransactions((result) => {
                Debug.Log("RestorePurchases continuing: " + result +
                    ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }

    }

    /// <summary>
    /// Called by Unity IAP when initialization succeeds. From here on, BuyProductID and
    /// RestorePurchases go ahead.
    /// </summary>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");

        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }

    /// <summary>
    /// Failure leaves the static fields null, so later buys and restores only log. A later
    /// instance's Start would call InitializePurchasing again because the controller is still null.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    /// <summary>
    /// Compares the bought ID with each static ID in turn, using ordinal comparison. Valentine and
    /// extra pack are acted on only when their flag is set, so a match in a build without them
    /// changes nothing.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (String.Equals(args.purchasedProduct.definition.id, kProductValentine, StringComparison.Ordinal))
        {
            if (hasValentine)
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

                // Persisting this flag is what makes BuyValentine refuse a second purchase.
                PlayerPrefs.SetInt("Valentine2017", 1);

                Dictionary<string, object> dic = new Dictionary<string, object>();
                dic["bundleIdentifier"] = Application.bundleIdentifier;
                dic["valentine"] = "valentinePack";

                // localizedPrice is a decimal, so it is cast to float for the log call.
                // Concatenating with an empty string turns a null currency code into an empty
                // string instead of passing null.
                float valueToSum = (float)args.purchasedProduct.metadata.localizedPrice;
                string currency = "" + args.purchasedProduct.metadata.isoCurrencyCode;

                FB.LogPurchase(
                    valueToSum,
                    currency,
                    dic
                    );
            }
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductRemoveAds, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            // Banners are hidden at once, so the current screen loses them without a restart. The
            // RemoveAds flag then blocks BuyRemoveAds and makes RemoveAdsText mark its button as
            // purchased.
            Ads._hideFacebookBanner();
            Ads._hideBannerAdmob();
            PlayerPrefs.SetInt("RemoveAds", 1);
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic["bundleIdentifier"] = Application.bundleIdentifier;
            dic["valentine"] = "removeAds";

            float valueToSum = (float)args.purchasedProduct.metadata.localizedPrice;
            string currency = "" + args.purchasedProduct.metadata.isoCurrencyCode;

            FB.LogPurchase(
                valueToSum,
                currency,
                dic
                );
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductExtraPack, StringComparison.Ordinal))
        {
            if (hasExtraPack)
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

                Ads._hideFacebookBanner();
                Ads._hideBannerAdmob();
                PlayerPrefs.SetInt("ExtraPack2017", 1);
                Dictionary<string, object> dic = new Dictionary<string, object>();
                dic["bundleIdentifier"] = Application.bundleIdentifier;
                dic["extrapack"] = "ExtraPack2017";

                float valueToSum = (float)args.purchasedProduct.metadata.localizedPrice;
                string currency = "" + args.purchasedProduct.metadata.isoCurrencyCode;

                FB.LogPurchase(
                    valueToSum,
                    currency,
                    dic
                    );

            }
        }
        else
        {
            

            // Unknown IDs are only logged, and no flag is set.
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }



        // Complete is returned for every product, matched or not. This tells Unity IAP the
        // transaction is finished, so it is not delivered again.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        
        // Logs the store-specific ID. No PlayerPrefs flag is set, so the matching Buy method can
        // be tried again.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
