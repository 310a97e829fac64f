/*
 * Shows ads on a persistent object: at start it initializes Unity Ads, loads a bottom AdMob banner
 * and requests an AdMob interstitial. Show and ShowAlternating display a full-screen ad on every
 * other call, and ShowAlternating switches between the AdMob interstitial and AppAcheAds each
 * time. After each interstitial is shown or fails to load, a fresh one is requested.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;


public class ADS : MonoBehaviour
{

    string GameID = "YOUR_UNITY_ADS_GAME_ID";

    string BannerID = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
    string InterstitialID = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";
    string AppacheID = "YOUR_APPACHE_SPACE_ID";

    string TestDeviceID = "YOUR_TEST_DEVICE_ID";

    public InterstitialAd interstitial;
    public int countADS, count;
    bool interstitialFailed;
    void Awake()
    {
        // Starting both counters at 2 makes the first call show an ad, and the first alternating
        // ad AdMob.
        countADS = 2;
        count = 2;
        // Keeps counters and loaded ads across scene loads.
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        if (Advertisement.isSupported && !Advertisement.isInitialized)
        {
            Advertisement.Initialize(GameID);
        }
        RequestInterstitial();
        RequestBanner();
    }

    private void RequestBanner()
    {
        BannerView bannerView = new BannerView(BannerID, AdSize.SmartBanner, AdPosition.Bottom);
        AdRequest request = new AdRequest.Builder().AddTestDevice(TestDeviceID).Build();
        bannerView.LoadAd(request);
    }
    private void RequestInterstitial()
    {
        // Initialize an InterstitialAd, releasing the one it replaces.
        this.interstitial?.Destroy();
        this.interstitial = new InterstitialAd(InterstitialID);
        // Cleared before the new load so showGoogle reacts only to this ad's failure.
        interstitialFailed = false;
        this.interstitial.OnAdFailedToLoad += (sender, args) => interstitialFailed = true;

        // Create an ad request.
        AdRequest request = new AdRequest.Builder().AddTestDevice(TestDeviceID).Build();

        this.interstitial.LoadAd(request);
    }
    public void Show()
    {
        // countADS resets to 0 and then becomes 1, so the next call skips (1 > 1 is false): ads
        // appear on calls 1, 3, 5 and so on.
        if (countADS > 1)
        {
            StartCoroutine(showGoogle());
            countADS = 0;
        }
        countADS++;
    }


    IEnumerator showGoogle()
    {
        // Polls every half second until the interstitial has loaded; a failed one is requested again for a later call.
        while (!interstitial.IsLoaded())
        {
            if (interstitialFailed)
            {
                RequestInterstitial();
                yield break;
            }
            yield return new WaitForSeconds(0.5f);

        }
        interstitial.Show();
        RequestInterstitial();

    }


    public void ShowAlternating()
    {
        if (countADS > 1)
        {
            // Even count picks AdMob, odd picks AppAche; count only advances when an ad is shown.
            if (count % 2 == 0)
            {
                StartCoroutine(showGoogle());

                count++;
                countADS = 0;
            }
            else
            {
                AppAcheAds.LoadAd(AppacheID, this);
                count++;
                countADS = 0;
            }
        }


        countADS++;
    }
}
