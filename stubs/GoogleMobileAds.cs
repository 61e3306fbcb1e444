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
        protected bool loaded;

        public event EventHandler<EventArgs> AdLoaded, AdOpened, AdClosing, AdClosed, AdLeftApplication;
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            UnityEngine.Debug.Log("Ad loaded: " + this);
            AdLoaded?.Invoke(this, EventArgs.Empty);
        }
    }

    public class BannerView : Ad
    {
        readonly string adUnitId;
        readonly AdSize size;
        readonly AdPosition position;

        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.size = size;
            this.position = position;
        }

        public void Hide()
        {
            UnityEngine.Debug.Log("Ad hidden: " + this);
        }

        public override string ToString() => size + " " + adUnitId + " at " + position;
    }

    // An interstitial is shown once for each load.
    public class InterstitialAd : Ad
    {
        readonly string adUnitId;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public bool IsLoaded() => loaded;

        public void Show()
        {
            loaded = false;
            UnityEngine.Debug.Log("Ad shown: " + this);
        }

        public override string ToString() => "Interstitial " + adUnitId;
    }
}
