// Stand-in for the Facebook SDK (Facebook.Unity.FB): a sign-in and analytics service that can't be
// had here. It reports nothing anywhere: it keeps and prints what the game reported.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        /// <summary>How many times the app reported an activation.</summary>
        public static int Activations { get; private set; }

        /// <summary>Amount, currency and parameters of each purchase reported.</summary>
        public static readonly List<(float amount, string currency, Dictionary<string, object> parameters)> Purchases =
            new List<(float, string, Dictionary<string, object>)>();

        public static void Init(Action onInitComplete)
        {
            IsInitialized = true;
            onInitComplete?.Invoke();
        }

        public static void ActivateApp()
        {
            Activations++;
            Debug.Log("FB.ActivateApp");
        }

        public static void LogPurchase(float logPurchase, string currency, Dictionary<string, object> parameters)
        {
            Purchases.Add((logPurchase, currency, parameters));
            Debug.Log("FB.LogPurchase " + logPurchase + " " + currency + " " + string.Join(", ", parameters));
        }

        internal static void Reset()
        {
            IsInitialized = false;
            Activations = 0;
            Purchases.Clear();
        }
    }
}
