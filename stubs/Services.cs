// Stand-ins for the ad and billing services: AdsPlugin, MediationSettings and CPPlugin (ads),
// IAPPlugin and UnityEngine.Purchasing (billing), and the GoogleMobileAds types the mediation
// factories name. No ad is fetched and nothing is bought: the billing stand-in answers unpaid.
using System;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>Ad service: banners, interstitials and rectangles only log; a rewarded video, while one is
/// available, completes at once and raises onCompleteRewardedVideo.</summary>
public class AdsPlugin : MonoBehaviour
{
    public const string _RemoveAdPrefs = "RemoveAds";
    public static AdsPlugin Instance;
    public bool videoAvailable = true;
    public event Action onCompleteRewardedVideo;

    void Awake() { Instance = this; }

    public void showBannerAd() => Debug.Log("Ads: banner shown");
    public void hideBannerAd() => Debug.Log("Ads: banner hidden");
    public void requestInterstitialAd(string adUnitId) => Debug.Log("Ads: interstitial requested");
    public void showInterstitialAd(string adUnitId) => Debug.Log("Ads: interstitial shown");
    public void requestRectangleAd(GoogleMobileAds.Api.AdPosition position) => Debug.Log("Ads: rectangle requested");
    public void hideRectangleAd() => Debug.Log("Ads: rectangle hidden");
    public void destroyRectangleAd() => Debug.Log("Ads: rectangle destroyed");
    public void requestRewardedVideo(string adUnitId) => Debug.Log("Ads: rewarded video requested");
    public bool rewardedAvailable() => videoAvailable;
    public void showRewardedVideo()
    {
        if (!videoAvailable) { Debug.Log("Ads: no rewarded video available"); return; }
        Debug.Log("Ads: rewarded video completed");
        onCompleteRewardedVideo?.Invoke();
    }
}

public static class MediationSettings
{
    public static string interOnGpEndAdUnitId = "inter-gameplay-end";
    public static string interOnSelectionAdUnitId = "inter-selection";
    public static string rewardedAdUnitId = "rewarded";
}

/// <summary>Cross-promotion: ShowAdButton shows its button.</summary>
public class CPPlugin : MonoBehaviour
{
    public GameObject adButton;
    public void ShowAdButton() => adButton.SetActive(true);
}

/// <summary>Billing: every purchase is refused unless a test's own call has made it pay, in which case
/// the purchase goes to onPurchaseSucceeded (wired by the scene to InAppResults.onSuccess), as the
/// store would hand it on.</summary>
public class IAPPlugin : MonoBehaviour
{
    public static IAPPlugin instance;
    public UnityEngine.Events.UnityEvent<PurchaseEventArgs> onPurchaseSucceeded = new UnityEngine.Events.UnityEvent<PurchaseEventArgs>();
    bool payForTests;

    void Awake() { instance = this; }

    /// <summary>For tests only: the next purchases are paid.</summary>
    public void PayForTests() => payForTests = true;

    public void BuyProductID(string productId)
    {
        if (!payForTests)
        {
            Debug.Log("Billing: purchase of " + productId + " not paid");
            return;
        }
        onPurchaseSucceeded.Invoke(new PurchaseEventArgs(new Product(new ProductDefinition(productId))));
    }
}

namespace UnityEngine.Purchasing
{
    public class ProductDefinition { public ProductDefinition(string id) { this.id = id; } public string id { get; } }
    public class Product { public Product(ProductDefinition definition) { this.definition = definition; } public ProductDefinition definition { get; } }
    public class PurchaseEventArgs { public PurchaseEventArgs(Product product) { purchasedProduct = product; } public Product purchasedProduct { get; } }
}

namespace GoogleMobileAds.Api
{
    public enum AdPosition { TopLeft, BottomLeft }
}

namespace GoogleMobileAds.Common.Mediation.AppLovin { public interface IAppLovinClient { } }
namespace GoogleMobileAds.Common.Mediation.Chartboost { public interface IChartboostClient { } }
namespace GoogleMobileAds.Common.Mediation.IronSource { public interface IIronSourceClient { } }
namespace GoogleMobileAds.Common.Mediation.UnityAds { public interface IUnityAdsClient { } }
namespace GoogleMobileAds.Android.Mediation.AppLovin
{
    public class AppLovinClient : GoogleMobileAds.Common.Mediation.AppLovin.IAppLovinClient { public static AppLovinClient Instance { get; } = new AppLovinClient(); }
}
namespace GoogleMobileAds.Android.Mediation.Chartboost
{
    public class ChartboostClient : GoogleMobileAds.Common.Mediation.Chartboost.IChartboostClient { public static ChartboostClient Instance { get; } = new ChartboostClient(); }
}
namespace GoogleMobileAds.Android.Mediation.IronSource
{
    public class IronSourceClient : GoogleMobileAds.Common.Mediation.IronSource.IIronSourceClient { public static IronSourceClient Instance { get; } = new IronSourceClient(); }
}
namespace GoogleMobileAds.Android.Mediation.UnityAds
{
    public class UnityAdsClient : GoogleMobileAds.Common.Mediation.UnityAds.IUnityAdsClient { public static UnityAdsClient Instance { get; } = new UnityAdsClient(); }
}
