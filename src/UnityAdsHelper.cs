/*
 * Unity Ads calls: CanUse asks whether an ad is ready, ShowAd shows one and calls the callback
 * that matches how it ended.
 */
using System;
using UnityEngine.Advertisements;

public static class UnityAdsHelper
{
    public static bool CanUse()
    {
        return Advertisement.IsReady();
    }

    public static void ShowAd(string placement, Action finished, Action skipped, Action failed)
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = result =>
        {
            switch (result)
            {
                case ShowResult.Finished:
                    finished();
                    break;
                case ShowResult.Skipped:
                    skipped();
                    break;
                case ShowResult.Failed:
                    failed();
                    break;
            }
        };
        Advertisement.Show(placement, options);
    }
}
