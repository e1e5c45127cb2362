// Stand-in for the Audience Network SDK (an ad service, not rebuilt): a load succeeds when the
// placement id is not empty and fails through the failure callback when it is; Show writes the ad to
// the console and raises the callbacks that a shown ad raises.
using System;
using UnityEngine;

namespace AudienceNetwork
{
    public enum AdSize { BANNER_HEIGHT_50 }

    public enum AdPosition { BOTTOM }

    public class Ad
    {
        protected readonly string placementId;

        protected Ad(string placementId)
        {
            this.placementId = placementId;
        }

        public void Register(GameObject gameObject) { }

        /// <summary>
        /// Loads finish at once, calling back before LoadAd returns, while the SDK loads over the
        /// network and calls back later.
        /// </summary>
        protected void Load(Action didLoad, Action<string> didFail)
        {
            if (string.IsNullOrEmpty(placementId))
                didFail?.Invoke("No placement id");
            else
                didLoad?.Invoke();
        }
    }

    public class AdView : Ad
    {
        public Action AdViewDidLoad, AdViewWillLogImpression, AdViewDidClick;
        public Action<string> AdViewDidFailWithError;

        public AdView(string placementId, AdSize size) : base(placementId) { }

        public void LoadAd() => Load(AdViewDidLoad, AdViewDidFailWithError);

        public void Show(AdPosition position)
        {
            Console.WriteLine("Facebook banner shown at " + position + ": " + placementId);
            AdViewWillLogImpression?.Invoke();
        }
    }

    public class InterstitialAd : Ad
    {
        public Action InterstitialAdDidLoad, InterstitialAdWillLogImpression, InterstitialAdDidClick;
        public Action<string> InterstitialAdDidFailWithError;

        public InterstitialAd(string placementId) : base(placementId) { }

        public void LoadAd() => Load(InterstitialAdDidLoad, InterstitialAdDidFailWithError);

        public void Show()
        {
            Console.WriteLine("Facebook interstitial shown: " + placementId);
            InterstitialAdWillLogImpression?.Invoke();
        }
    }

    public class RewardedVideoAd : Ad
    {
        public Action RewardedVideoAdDidLoad, RewardedVideoAdComplete, RewardedVideoAdDidClose, RewardedVideoAdWillLogImpression, RewardedVideoAdDidClick;
        public Action<string> RewardedVideoAdDidFailWithError;

        public RewardedVideoAd(string placementId) : base(placementId) { }

        public void LoadAd() => Load(RewardedVideoAdDidLoad, RewardedVideoAdDidFailWithError);

        /// <summary>
        /// All three callbacks fire at once here, while in the SDK completion and closing follow
        /// the user watching and dismissing the video.
        /// </summary>
        public void Show()
        {
            Console.WriteLine("Facebook rewarded video shown: " + placementId);
            RewardedVideoAdWillLogImpression?.Invoke();
            RewardedVideoAdComplete?.Invoke();
            RewardedVideoAdDidClose?.Invoke();
        }
    }
}
