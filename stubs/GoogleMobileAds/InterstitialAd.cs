// Stand-in for Google Mobile Ads (GoogleMobileAds.Api): no ad network is here. LoadAd loads a
// blank ad; Show writes a line and closes it at once, raising OnAdClosed; Destroy unloads it.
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

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
        }

        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded)
                return;
            Console.WriteLine("Ad shown: " + adUnitId);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy()
        {
            loaded = false;
        }
    }
}
