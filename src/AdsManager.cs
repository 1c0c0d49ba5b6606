using UnityEngine;
using GoogleMobileAds.Api;
using ChartboostSDK;

/// <summary>
/// Singleton kept across scenes that shows the AdMob interstitial on every Nth counter call and the
/// Chartboost interstitial on a return to the main menu.
/// </summary>
public class AdsManager : MonoBehaviour
{
    public static AdsManager adsManager; //static instance of AdsManager

    public string interstitialAdUnitId;
    public int interstitialAdsFrequency = 3;  //an interstitial is shown on every Nth counter call
    public int interstitialAdsCounter;

    private InterstitialAd interstitial;

	//instance of AdsManager
	public static AdsManager Instance{
		get{
			return adsManager;
		}
	}

	//Awake is called when the script object is initialised
	void Awake ()
    {
        // The first instance is kept, and any copy from a reloaded scene destroys itself.
        if (adsManager == null)
            adsManager = this;
        else if (adsManager != this)
            Destroy(gameObject);

        DontDestroyOnLoad(gameObject);
    }

	void Start()
	{
        RequestInterstitial();
        Chartboost.cacheInterstitial(CBLocation.Default);
    }

    void RequestInterstitial()
    {
        interstitial = new InterstitialAd(interstitialAdUnitId);
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    /// <summary>
    /// Counts each call; every Nth one shows the loaded interstitial and loads the next.
    /// </summary>
    public void showInterstitialAdsInCounter()
    {
        interstitialAdsCounter++;

        if (interstitialAdsCounter % interstitialAdsFrequency == 0 && interstitial.IsLoaded())
        {
            interstitial.Show();
            RequestInterstitial();
        }
    }

    /// <summary>
    /// Shows a cached interstitial, else caches one for the next call.
    /// </summary>
    public void showChartBoostInterstitial()
    {
        if (Chartboost.hasInterstitial(CBLocation.Default))
            Chartboost.showInterstitial(CBLocation.Default);
        else
            Chartboost.cacheInterstitial(CBLocation.Default);
    }
}
