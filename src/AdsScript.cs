/*
 * Keeps one persistent object that loads and shows Google Mobile Ads interstitial and banner ads.
 * Awake keeps the first instance across scene loads, and Start initializes the SDK and issues both
 * requests. Other code sets the static showAds flag; Update then shows the interstitial once it
 * has loaded, and the close handler clears the flag and reloads the current scene.
 */
using GoogleMobileAds.Api;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AdsScript : MonoBehaviour
{
    string adInterstitialUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
    string adBannerUnitId = "YOUR_BANNER_AD_UNIT_ID";

    /* Amazon */
    string adInterstitialUnitId_Amazon = "YOUR_AMAZON_INTERSTITIAL_AD_UNIT_ID";
    string adBannerUnitId_Amazon = "YOUR_AMAZON_BANNER_AD_UNIT_ID";

    string appId = "YOUR_ADMOB_APP_ID";

    private InterstitialAd interstitial;
    private BannerView bannerView;
    private AdRequest request, requestBanner;

    public static int showAdsCount = 0;

    /// <summary>
    /// Set to true elsewhere to ask for an interstitial; Update polls it every frame and
    /// HandleAdClosed resets it.
    /// </summary>
    public static bool showAds = false;


    private static AdsScript instance;

    public static AdsScript Instance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// A second copy, such as one created when the scene holding this object reloads, destroys
    /// itself so only the first instance and its ads remain.
    /// </summary>
    void Awake()
    {
        // singleton pattern
        if (instance != null && instance != this)
        {
            GameObject.Destroy(this.gameObject);
            return;
        }

        instance = this;

        DontDestroyOnLoad(this.gameObject);
    }

    // Use this for initialization
    void Start()
    {
        MobileAds.Initialize(appId);

        RequestInterstitial();
        RequestBanner();

    }

    // Update is called once per frame
    void Update()
    {
        // While showAds is true, each frame shows the interstitial once it reports loaded; while
        // false, an unloaded interstitial is requested again with a plain request.
        if (showAds)
        {
            if (interstitial.IsLoaded())
            {
                interstitial.Show();
            }
        }
        else
        {
            if (!interstitial.IsLoaded())
            {
                request = new AdRequest.Builder().Build();
                interstitial.LoadAd(request);
            }

        }
    }


    /// <summary>
    /// Subscribed in RequestInterstitial; reloads the ad, clears the flag so Update stops showing,
    /// then restarts the active scene.
    /// </summary>
    public void HandleAdClosed(object sender, EventArgs args)
    {
        interstitial.LoadAd(request);
        showAds = false;

        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    private void RequestInterstitial()
    {
        interstitial = new InterstitialAd(adInterstitialUnitId);
        interstitial.OnAdClosed += HandleAdClosed;

        request = new AdRequest.Builder()
            .TagForChildDirectedTreatment(true)
            .AddExtra("max_ad_content_rating", "PG")
            .Build();

        interstitial.LoadAd(request);
    }

    private void RequestBanner()
    {
        bannerView = new BannerView(adBannerUnitId, AdSize.SmartBanner, AdPosition.Bottom);

        requestBanner = new AdRequest.Builder()
            .TagForChildDirectedTreatment(true)
            .AddExtra("max_ad_content_rating", "PG")
            .Build();

        bannerView.LoadAd(requestBanner);
    }
    public void ShowBanner()
    {
        // Creates and loads the banner on demand if it does not exist yet.
        if (bannerView == null)
        {
            RequestBanner();
        }
        bannerView.Show();
    }

    public void HideBanner()
    {
        if (bannerView == null)
        {
            RequestBanner();
        }
        bannerView.Hide();
    }
}
