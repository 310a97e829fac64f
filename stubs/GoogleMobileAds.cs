// Stand-in for Google Mobile Ads (AdMob), which can't run here: no network, so an ad loads at once;
// a loaded banner and a shown interstitial print a line with their unit id.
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
    public InterstitialAd(string adUnitId) => this.adUnitId = adUnitId;
    public void LoadAd(AdRequest request) => loaded = true;
    public bool IsLoaded() => loaded;
    public void Show() => Console.WriteLine("AdMob: interstitial " + adUnitId);
}
