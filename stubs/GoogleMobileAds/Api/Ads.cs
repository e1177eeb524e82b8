// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): there is no ad network here. A load
// completes at once with a blank ad, unless a test sets AdNetwork.LoadError; showing and hiding
// print what a player would see. Only the members that GoogleMobileAdsScript calls.
using System;

namespace GoogleMobileAds.Api
{
    public static class AdNetwork
    {
        /// <summary>Null: every load succeeds. Set by a test: every load fails with this message.</summary>
        public static string LoadError;

        internal static bool Load(object ad, EventHandler<AdFailedToLoadEventArgs> failed)
        {
            if (LoadError == null)
                return true;
            if (failed != null)
                failed(ad, new AdFailedToLoadEventArgs { Message = LoadError });
            return false;
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition { Bottom }

    public class BannerView
    {
        readonly AdPosition position;
        bool shown;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { this.position = position; }

        /// <summary>A loaded banner shows at once, as the SDK's does.</summary>
        public void LoadAd(AdRequest request)
        {
            if (AdNetwork.Load(this, OnAdFailedToLoad))
                Show();
        }

        public void Show()
        {
            if (!shown)
                Console.WriteLine("banner shown at the " + position.ToString().ToLower() + ": blank ad");
            shown = true;
        }

        public void Hide()
        {
            if (shown)
                Console.WriteLine("banner hidden");
            shown = false;
        }
    }

    public class InterstitialAd
    {
        bool loaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request) { loaded = AdNetwork.Load(this, OnAdFailedToLoad); }
        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            if (loaded)
                Console.WriteLine("interstitial shown: blank ad");
            loaded = false;
        }
    }
}
