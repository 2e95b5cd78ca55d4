/*
 * Loads a Google Mobile Ads interstitial when the scene starts and decides on each PlayAd call
 * whether to show it. A show happens at random, only when the ad is loaded, and never on two calls
 * in a row; an unloaded ad triggers a fresh request instead. Both paths are skipped while
 * App.endlessMode equals 31.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;


public class AdManager : MonoBehaviour
{
    private InterstitialAd interstitial;
    /// <summary>
    /// True right after PlayAd showed an ad; the next PlayAd call resets it without showing, which
    /// keeps shows at least one call apart.
    /// </summary>
    public bool playedAdLast;

    private App GameManager;

    void Awake()
    {
        GameManager = FindObjectOfType<App>();
    }

    void Start()
    {
        playedAdLast = false;
        if (GameManager.endlessMode != 31)
        {
            this.RequestInterstitial();
        }
    }


    private void RequestInterstitial()
    {
        string adUnitId = "YOUR_AD_UNIT_ID";

        // Initialize an InterstitialAd.
        this.interstitial = new InterstitialAd(adUnitId);
        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the interstitial with the request.
        this.interstitial.LoadAd(request);
        this.interstitial.OnAdClosed += HandleOnAdClosed;
    }




    private void Update()
    {
        
    }


    public void HandleOnAdClosed(object sender, EventArgs args)
    {
        this.interstitial.Destroy();
    }

    public void PlayAd()
    {
        if (GameManager.endlessMode != 31)
        {
            if (this.interstitial.IsLoaded() && !playedAdLast)
            {
                // Range(1, 100) yields 1 to 99, so 63 of 99 eligible calls show the ad.
                int randomNum = UnityEngine.Random.Range(1, 100);
                if (randomNum <= 63)
                {
                    this.interstitial.Show();

                    playedAdLast = true;
                }

            } else if (!this.interstitial.IsLoaded())
            {
                playedAdLast = false;

                RequestInterstitial();

            } else
            {
                playedAdLast = false;
            }
        }
    }

}
