// A plain stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api), not an ad service: only the
// members that GoogleAds.cs uses. Loading an ad marks it loaded; showing one prints that it is shown.
using System;

namespace GoogleMobileAds.Api
{
  public class AdRequest
  {
    public class Builder
    {
      public Builder TagForChildDirectedTreatment(bool tagForChildDirectedTreatment) => this;
      public AdRequest Build() => new AdRequest();
    }
  }

  public class AdFailedToLoadEventArgs : EventArgs
  {
    public string Message { get; set; }
  }

  public class AdSize
  {
    public static readonly AdSize Banner = new AdSize();
  }

  public enum AdPosition { Top }

  public class BannerView
  {
    public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }
    public void LoadAd(AdRequest request) { }
  }

  public class InterstitialAd
  {
    private readonly string adUnitId;
    private bool loaded;

    //Never raised: the stand-in's ads always load
    #pragma warning disable CS0067
    public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
    #pragma warning restore CS0067

    public InterstitialAd(string adUnitId)
    {
      this.adUnitId = adUnitId;
    }

    public void LoadAd(AdRequest request) => loaded = true;
    public bool IsLoaded() => loaded;
    public void Show() => Console.WriteLine("[ad stand-in] interstitial shown: " + adUnitId);

    public void Destroy()
    {
      loaded = false;
      Console.WriteLine("[ad stand-in] interstitial destroyed");
    }
  }
}
