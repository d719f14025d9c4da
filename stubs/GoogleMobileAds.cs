// Stand-in for the rest of the Google Mobile Ads plug-in (an ad service, not to be had here; the
// enums and client interfaces are in src/GoogleMobileAds). A banner loads at once and raises
// OnAdLoaded; showing, hiding and destroying it print what a device would do.
using System;

namespace GoogleMobileAds.Api
{
    public class MobileAds
    {
        public static void Initialize(string appId)
        {
            Console.WriteLine("MobileAds initialized: " + appId);
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(320, 50);

        public AdSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; private set; }
        public int Height { get; private set; }
    }

    public class AdRequest
    {
        private AdRequest()
        {
        }

        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }

    public class BannerView
    {
        private readonly string m_AdUnitId;
        private readonly AdPosition m_Position;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            m_AdUnitId = adUnitId;
            m_Position = position;
        }

        public void LoadAd(AdRequest request)
        {
            Console.WriteLine("Banner loaded: " + m_AdUnitId);
            if (OnAdLoaded != null)
            {
                OnAdLoaded(this, EventArgs.Empty);
            }
        }

        public void Show()
        {
            Console.WriteLine("Banner shown at " + m_Position);
        }

        public void Hide()
        {
            Console.WriteLine("Banner hidden");
        }

        public void Destroy()
        {
            Console.WriteLine("Banner destroyed");
        }
    }
}
