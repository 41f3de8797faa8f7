// Stand-in for the interstitial ad SDK (GoogleMobileAds.Api) that AdsManager and Game_Manager call: an ad
// loads while the network is reachable, and showing it prints a line.
using System;
using UnityEngine;

namespace GoogleMobileAds.Common
{
    // Only has to exist for Game_Manager's using.
    class Placeholder { }
}

namespace GoogleMobileAds.Api
{
    public class AdRequest { }

    public class InterstitialAd
    {
        public static bool revive;
        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
        public void LoadAd(AdRequest request) => loaded = Application.internetReachability != NetworkReachability.NotReachable;
        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (loaded) Console.WriteLine("Interstitial ad shown: " + adUnitId);
            loaded = false;
        }
    }
}
