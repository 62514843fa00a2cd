// Stand-in for the Google Mobile Ads SDK (not its code): no ad network is reached. Ads load at
// once, and showing one prints what a device would display.
using System;

namespace GoogleMobileAds.Api
{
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

    public class Reward : EventArgs
    {
    }

    /// <summary>A banner is shown as soon as it has loaded, as the SDK does, until it is hidden.</summary>
    public class BannerView
    {
        readonly AdPosition position;

        public BannerView(string adUnitId, AdSize size, AdPosition position) { this.position = position; }

        public void LoadAd(AdRequest request) { Console.WriteLine("[ad] banner shown at the " + position.ToString().ToLower()); }
        public void Hide() { Console.WriteLine("[ad] banner hidden"); }
    }

    public class InterstitialAd
    {
        bool loaded;

        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request) { loaded = true; }
        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            Console.WriteLine("[ad] interstitial shown");
            loaded = false;
        }
    }

    /// <summary>One video for the whole app; watching it to the end raises OnAdRewarded.</summary>
    public class RewardBasedVideoAd
    {
        public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();
        bool loaded;

        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId) { loaded = true; }
        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            Console.WriteLine("[ad] rewarded video shown");
            loaded = false;
            if (OnAdRewarded != null)
                OnAdRewarded(this, new Reward());
        }
    }
}
