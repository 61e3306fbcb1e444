// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): there is no ad service here. An ad
// loads a placeholder at once and says so; showing or hiding it is printed. No ad is ever opened,
// closed or left, and none fails to load.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public enum AdSize
    {
        Banner
    }

    public enum AdPosition
    {
        BottomRight
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public abstract class Ad
    {
        readonly string description;
        protected bool loaded;

        public event EventHandler<EventArgs> AdLoaded, AdOpened, AdClosing, AdClosed, AdLeftApplication;
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

        protected Ad(string description)
        {
            this.description = description;
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            UnityEngine.Debug.Log("Ad loaded: " + this);
            AdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public override string ToString() => description;
    }

    public class BannerView : Ad
    {
        public BannerView(string adUnitId, AdSize size, AdPosition position) : base(size + " " + adUnitId + " at " + position)
        {
        }

        public void Hide()
        {
            UnityEngine.Debug.Log("Ad hidden: " + this);
        }
    }

    // An interstitial is shown once for each load.
    public class InterstitialAd : Ad
    {
        public InterstitialAd(string adUnitId) : base("Interstitial " + adUnitId)
        {
        }

        public bool IsLoaded() => loaded;

        public void Show()
        {
            loaded = false;
            UnityEngine.Debug.Log("Ad shown: " + this);
        }
    }
}
