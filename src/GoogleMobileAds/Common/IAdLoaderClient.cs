/*
 * Ad loading contract: LoadAd takes a request, and results arrive through the failure and
 * custom-template events.
 */
using System;
using GoogleMobileAds.Api;
namespace GoogleMobileAds.Common
{
	public interface IAdLoaderClient
	{
		event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;
		void LoadAd(AdRequest request);
	}
}
