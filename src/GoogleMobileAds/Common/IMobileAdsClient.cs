/*
 * Client hooks for starting the ads SDK with an app id and controlling its sound.
 */
namespace GoogleMobileAds.Common
{
	public interface IMobileAdsClient
	{
		void Initialize(string appId);
		void SetApplicationVolume(float volume);
		void SetApplicationMuted(bool muted);
	}
}
