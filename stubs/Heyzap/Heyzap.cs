// Stand-in for the Heyzap ads SDK: no network and no real ads. Fetch makes an ad available, Show
// tells the listener "show" then "hide"; nobody watches a rewarded ad, so it is incomplete.
using System;
using UnityEngine;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;

        public static void Start(string publisherId, int options)
        {
            // This stub only logs here, while the Heyzap SDK starts its ad networks for the
            // publisher.
            Debug.Log("Heyzap: started for " + publisherId);
        }

        public static void ShowMediationTestSuite()
        {
            Debug.Log("Heyzap: mediation test suite");
        }
    }

    /// <summary>
    /// One kind of ad: its availability and its display listener.
    /// </summary>
    internal class AdUnit
    {
        private readonly string kind;
        private readonly string[] shownStates;
        private bool available;
        public Action<string, string> listener;

        public AdUnit(string kind, params string[] shownStates)
        {
            this.kind = kind;
            this.shownStates = shownStates;
        }

        public bool IsAvailable() { return available; }

        public void Fetch()
        {
            available = true;
            Tell("available");
        }

        public void Show()
        {
            available = false;
            Debug.Log("Heyzap: " + kind + " ad shown");
            // The listener is called inside Show, before it returns; with the SDK these calls come
            // later, as the ad opens and closes.
            foreach (string state in shownStates) Tell(state);
        }

        private void Tell(string adState)
        {
            if (listener != null) listener(adState, "default");
        }
    }

    public static class HZInterstitialAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);

        private static readonly AdUnit unit = new AdUnit("interstitial", "show", "hide");

        public static void SetDisplayListener(AdDisplayListener listener) { unit.listener = (state, tag) => listener(state, tag); }
        public static void Fetch() { unit.Fetch(); }
        public static bool IsAvailable() { return unit.IsAvailable(); }
        public static void Show() { unit.Show(); }
    }

    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);

        private static readonly AdUnit unit = new AdUnit("incentivized", "show", "incentivized_result_incomplete", "hide");

        public static void SetDisplayListener(AdDisplayListener listener) { unit.listener = (state, tag) => listener(state, tag); }
        public static void Fetch() { unit.Fetch(); }
        public static bool IsAvailable() { return unit.IsAvailable(); }
        public static void Show() { unit.Show(); }
    }
}
