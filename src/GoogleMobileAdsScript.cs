using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Shows the bottom banner and the interstitial. Kept across scene loads like
/// VolumeSingletonScript: the first instance is kept and later copies are destroyed.
/// </summary>
public class GoogleMobileAdsScript : MonoBehaviour
{
    public static GoogleMobileAdsScript adinstance;

    // Google's published test ad units.
    const string BannerId = "ca-app-pub-3940256099942544/6300978111";
    const string InterstitialId = "ca-app-pub-3940256099942544/1033173712";

    BannerView bannerView;
    InterstitialAd interstitial;

    void Awake()
    {
        if (adinstance == null)
        {
            DontDestroyOnLoad(gameObject);
            adinstance = this;
        }
        else if (adinstance != this)
            Destroy(gameObject);
    }

    /// <summary>
    /// The banner is loaded once and kept hidden until ShowBanner.
    /// </summary>
    void Start()
    {
        bannerView = new BannerView(BannerId, AdSize.Banner, AdPosition.Bottom);
        bannerView.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        bannerView.LoadAd(new AdRequest.Builder().Build());
        bannerView.Hide();
    }

    public void ShowBanner()
    {
        bannerView.Show();
    }

    public void HideBanner()
    {
        bannerView.Hide();
    }

    /// <summary>
    /// Each request loads a new interstitial; ShowInterstitial shows it only once it has loaded.
    /// </summary>
    public void ReqInter()
    {
        interstitial = new InterstitialAd(InterstitialId);
        interstitial.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    public void ShowInterstitial()
    {
        if (interstitial != null && interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }

    void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.Log("Ad failed to load: " + args.Message);
    }
}
