using UnityEngine;
using GoogleMobileAds.Api;

public class GoogleAds : MonoBehaviour
{
  private static InterstitialAd interstitial;

  void Awake()
  {
    //Don't allow our Ads GameObject to get destroyed when a new scene loads.
    DontDestroyOnLoad(gameObject);
  }

  private static void RequestBanner()
  {
    #if UNITY_ANDROID
        string adUnitId = "ca-app-pub-3940256099942544/1033173712";
    #elif UNITY_IPHONE
        string adUnitId = "INSERT_IOS_PUBLISHER_KEY_HERE";
    #else
        string adUnitId = "unexpected_platform";
    #endif

    // Create a 320x50 banner at the top of the screen.
    BannerView bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Top);

    // Create an empty ad request.
    AdRequest request = new AdRequest.Builder().Build();

    // Load the banner with the request.
    bannerView.LoadAd(request);
  }
  private static void RequestInterstitial()
  {
    #if UNITY_ANDROID
    string adUnitId = "INSERT_ANDROID_INTERSTITIAL_UNIT_ID_HERE";
    #elif UNITY_IPHONE
        string adUnitId = "INSERT_IOS_INTERSTITIAL_UNIT_ID_HERE";
    #else
        string adUnitId = "unexpected_platform";
    #endif

    if (Application.isEditor || !Application.isMobilePlatform)
    {
      adUnitId = "ca-app-pub-3940256099942544/1033173712";
    }

    interstitial = new InterstitialAd(adUnitId);
    if (interstitial == null)
    {
      return;
    }

    interstitial.OnAdFailedToLoad += HandleOnAdFailedToLoad;
    // Create an empty ad request.
    AdRequest request = new AdRequest.Builder().TagForChildDirectedTreatment(true).Build();
    // Load the interstitial with the request.
    interstitial.LoadAd(request);
  }

  public static void DisplayAd()
  {
    if (interstitial == null)
    {
      return;
    }
    if (interstitial.IsLoaded())
    {
      interstitial.Show();
    }
  }

  public static void DestroyAd()
  {
    if (interstitial == null)
    {
      return;
    }
    interstitial.Destroy();
  }

  public static void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
  {
    Debug.Log("Interstitial Failed to Load: " + args.Message);
  }

  // Use this for initialization
  void Start()
  {
    RequestInterstitial();
  }

  // Update is called once per frame
  void Update()
  {

  }
}
