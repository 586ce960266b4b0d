/*
 * Wraps Google Mobile Ads. Enabling the component registers it as the static instance, initializes
 * the SDK and preloads an interstitial. Banners are built by InitializeAds, shown once they load,
 * and rebuilt when loading fails. The interstitial is shown on demand, or reloaded if it is not
 * yet ready.
 */
using GoogleMobileAds.Api;
using UnityEngine;

public class AdMob : MonoBehaviour {

    private static string appId = "YOUR_ADMOB_APP_ID";
    private static string bannerId = "YOUR_ADMOB_BANNER_ID";
    private static string insterstitialID = "YOUR_ADMOB_INTERSTITIAL_ID";

    private InterstitialAd interstitial;
    private BannerView bannerView;

    /// <summary>
    /// Set in OnEnable, so it is null before the first enabled instance and then points at the last
    /// one enabled.
    /// </summary>
    public static AdMob instance;

    public void OnEnable()
        {
        instance = this;
            MobileAds.Initialize(appId);
          LoadInteristital();
         
          Debug.Log("InitializeAds");

            
	}
    void RequestBanner()
    {
        // Create a 320x50 banner at the top of the screen.
        bannerView = new BannerView(bannerId, AdSize.Banner, AdPosition.Top);
        AdRequest request = new AdRequest.Builder().Build();
        bannerView.OnAdLoaded += Banner_OnAdLoaded;
        bannerView.LoadAd(request);
    }

    void LoadInteristital()
    {
        // Any previous interstitial is destroyed before it is replaced, so only one ad object is
        // held.
        if (interstitial != null) interstitial.Destroy();
        interstitial = new InterstitialAd(insterstitialID);
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.OnAdLoaded += Interistial_OnAdLoaded;
        interstitial.LoadAd(request);
    }

    public void InitializeAds()
    {
        Debug.Log("initialize");
        // Each call tears down the old banner first, so only the newest banner view is kept.
        if (bannerView != null) bannerView.Destroy();
        bannerView = new BannerView(bannerId, AdSize.Banner, AdPosition.Top);

        // Register for ad events.
        AdRequest request = new AdRequest.Builder().Build();
        bannerView.OnAdLoaded += Banner_OnAdLoaded;
        bannerView.OnAdFailedToLoad += Banner_OnAdFailedToLoad;
        // Load a banner ad.
        bannerView.LoadAd(request);

        
    }

    private void Banner_OnAdLoaded(object sender, System.EventArgs e)
    {
        ShowBanner();
    }
    private void Interistial_OnAdLoaded(object sender, System.EventArgs e)
    {
        Debug.Log("Ads Loaded..............Ready To Use");
    }
    private void Banner_OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
    {
        // A failed load starts over with a fresh banner and a new request.
        InitializeAds();
    }

    /// <summary>
    /// When the ad is not ready, this call only starts a fresh load and shows nothing; a later call
    /// can show it.
    /// </summary>
    public void ShowInteristial()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        else
        {
            LoadInteristital();
        }
    }

    /// <summary>
    /// With no banner yet, this builds one, and its loaded event then calls back here to show it.
    /// </summary>
    public void ShowBanner()
    {
        if(bannerView != null)
        {
            bannerView.Show();
        }
        else
        {
            InitializeAds();
        }
        
    }

    public void HideBanner()
    {
        if(bannerView != null)
        {
            bannerView.Hide();
        }
       
    }

    public void DestroyBanner()
    {
        bannerView.Hide();
        bannerView.Destroy();
        interstitial.Destroy();
    }
    
}
