/*
 * Manages a single top-of-screen banner ad through the Google Mobile Ads plugin as a scene-wide
 * singleton. The SDK is initialized when the singleton is created. InitGoogleAD builds and
 * requests the banner unless the saved record reports a purchase. ShowGoogleAD, HideGoogleAD and
 * DestroyGoogleAD act on that banner only while it exists, and the handler methods only log its
 * lifecycle events.
 */
using UnityEngine;
using System;
using GoogleMobileAds.Api;
using Zalvora.Common;

[TMonoSingletonAttribute("[Tools]/GoogleAdsHelper")]
public class GoogleAdsHelper : TMonoSingleton<GoogleAdsHelper>
{
    /// <summary>
    /// Null until InitGoogleAD runs with no purchase recorded, and null again after
    /// DestroyGoogleAD; the show, hide and destroy methods check it before use.
    /// </summary>
    private BannerView bannerView;

    public override void OnSingletonInit()
    {
        base.OnSingletonInit();

        string id = "YOUR_ADMOB_APP_ID";
        MobileAds.Initialize(id);
    }

    public void InitGoogleAD()
    {
        // When a purchase is recorded no banner is built, so bannerView stays null and later show
        // and hide calls do nothing.
        if (TSingleton<DataRecord>.S.HasPurchase())
        {
            return;
        }

        string id = string.Empty;
        bool isReal = true;
        // Only a build whose bundle identifier matches this exact string requests the first unit
        // id; any other build loads the second one.
        if (!Application.bundleIdentifier.Equals("com.zalvora.game.jump"))
        {
            isReal = false;
        }

        if (isReal)
        {
            id = "YOUR_ADMOB_BANNER_UNIT_ID";
        }
        else
        {
            id = "ca-app-pub-3940256099942544/6300978111";
        }

        bannerView = new BannerView(id, AdSize.Banner, AdPosition.Top);
        bannerView.OnAdLoaded += HandleOnAdLoaded;
        bannerView.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        bannerView.OnAdOpening += HandleOnAdOpened;
        bannerView.OnAdClosed += HandleOnAdClosed;
        bannerView.OnAdLeavingApplication += HandleOnAdLeavingApplication;

        AdRequest request = new AdRequest.Builder().Build();

        bannerView.LoadAd(request);
        Log.i("Load googleads!!!");
    }

    public void DestroyGoogleAD()
    {
        if (bannerView != null)
        {
            bannerView.Destroy();

            bannerView = null;
        }
    }

    public void ShowGoogleAD()
    {
        // This check also covers a purchase made after the banner was loaded: the banner stays in
        // memory but is not shown.
        if(TSingleton<DataRecord>.S.HasPurchase())
        {
            return;
        }

        if (bannerView != null)
        {
            bannerView.Show();
        }
    }

    public void HideGoogleAD()
    {
        if (bannerView != null)
        {
            bannerView.Hide();
        }
    }

    public void HandleOnAdLoaded(object sender, EventArgs args)
    {
        Log.i("HandleAdLoaded event received");
    }

    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Log.i("HandleFailedToReceiveAd event received with message: " + args.Message);
    }

    public void HandleOnAdOpened(object sender, EventArgs args)
    {
        Log.i("HandleAdOpened event received");
    }

    public void HandleOnAdClosed(object sender, EventArgs args)
    {
        Log.i("HandleAdClosed event received");
    }

    public void HandleOnAdLeftApplication(object sender, EventArgs args)
    {
        Log.i("HandleAdLeftApplication event received");
    }

    public void HandleOnAdLeavingApplication(object sender, EventArgs args)
    {
        Log.i("HandleOnAdLeavingApplication event received");
    }
}
