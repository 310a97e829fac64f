// Stand-in for Google Mobile Ads (AdMob), which can't run here: no network, so an ad loads at once,
// unless a test's own call sets failLoads; a loaded banner and a shown interstitial print a line with their unit id.
using System;

namespace GoogleMobileAds.Api;

public class AdRequest
{
    public class Builder
    {
        public Builder AddTestDevice(string deviceId) => this;
        public AdRequest Build() => new AdRequest();
    }
}

public class AdSize { public static readonly AdSize SmartBanner = new AdSize(); }

public enum AdPosition { Bottom }

public class AdFailedToLoadEventArgs : EventArgs { }

public class BannerView
{
    readonly string adUnitId;
    public BannerView(string adUnitId, AdSize adSize, AdPosition position) => this.adUnitId = adUnitId;
    public void LoadAd(AdRequest request) => Console.WriteLine("AdMob: banner " + adUnitId);
}

public class InterstitialAd
{
    readonly string adUnitId;
    bool loaded;
    public static bool failLoads;
    public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
    public InterstitialAd(string adUnitId) => this.adUnitId = adUnitId;
    public void LoadAd(AdRequest request)
    {
        if (failLoads) OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs());
        else loaded = true;
    }
    public bool IsLoaded() => loaded;
    public void Show() => Console.WriteLine("AdMob: interstitial " + adUnitId);
    public void Destroy() => loaded = false;
}
