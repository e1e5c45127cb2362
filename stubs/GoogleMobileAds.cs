// Stand-in for the Google Mobile Ads SDK (an ad service, not rebuilt): a load succeeds when the ad
// unit id is not empty and fails through OnAdFailedToLoad when it is; Show writes the ad to the
// console and raises the events that a shown ad raises.
using System;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Bottom }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class Reward : EventArgs { }

    public static class MobileAds
    {
        public static void Initialize(string appId) => Console.WriteLine("Google Mobile Ads initialised: " + appId);
    }

    public class Ad
    {
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        protected string adUnitId;
        readonly string kind;

        protected Ad(string kind, string adUnitId)
        {
            this.kind = kind;
            this.adUnitId = adUnitId;
        }

        /// <summary>
        /// Answers at once, before LoadAd returns, and fails only on an empty id, while the SDK
        /// requests the ad over the network and raises the event later.
        /// </summary>
        public void LoadAd(AdRequest request)
        {
            if (string.IsNullOrEmpty(adUnitId))
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No ad unit id" });
            else
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public virtual void Show()
        {
            Console.WriteLine("Google " + kind + " shown: " + adUnitId);
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            Play();
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void Play() { }
    }

    public class BannerView : Ad
    {
        readonly AdPosition position;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) : base("banner", adUnitId)
        {
            this.position = position;
        }

        public override void Show() => Console.WriteLine("Google banner shown at " + position + ": " + adUnitId);
    }

    public class InterstitialAd : Ad
    {
        public InterstitialAd(string adUnitId) : base("interstitial", adUnitId) { }
    }

    public class RewardBasedVideoAd : Ad
    {
        public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;

        RewardBasedVideoAd() : base("rewarded video", null) { }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            this.adUnitId = adUnitId;
            LoadAd(request);
        }

        /// <summary>
        /// Start and reward are raised at once, between opening and closing, while in the SDK they
        /// follow playback of the video.
        /// </summary>
        protected override void Play()
        {
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            OnAdRewarded?.Invoke(this, new Reward());
        }
    }
}
