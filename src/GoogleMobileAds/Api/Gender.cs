/*
 * Gender values for ad requests, with Unknown = 0 as the default.
 */
namespace GoogleMobileAds.Api
{
	public enum Gender
	{
		Unknown,
		Male,
		Female
	}
}
