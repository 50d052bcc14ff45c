/*
 * Handles successful Unity IAP purchases. Awake stores the instance in a static field. onSuccess
 * routes on the purchased product id, and for most products sets a PlayerPrefs flag and calls
 * IAPManager.instance to grant the content. After any id, matched or not, it raises "InappStatus"
 * through EventManager.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class InAppResults : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it holds whichever instance woke last.
    /// </summary>
    public static InAppResults Instance;

    public Action<int> InAppFired;

    private void Awake()
    {
        Instance = this;
    }

    public void onSuccess(PurchaseEventArgs args)
    {
        Debug.Log("On Success Call");
        // The null check only guards the log. A null id matches no case below, so nothing is
        // granted and the status event still fires.
        if (args.purchasedProduct.definition.id!=null)
        {
            Debug.Log(args.purchasedProduct.definition.id + "???????????????????????");
        }


        // Product ids not listed fall through without granting anything.
        switch (args.purchasedProduct.definition.id)
        {
            case "com.fs.unlockgearbox1":
                PlayerPrefs.SetInt("UnlockGear1", 1);
                // Each gear box passes a zero-based gear index, so box 1 maps to UnlockGear(0).
                IAPManager.instance.UnlockGear(0);
                break;
            case "com.fs.unlockgearbox2":
                PlayerPrefs.SetInt("UnlockGear2", 1);
                IAPManager.instance.UnlockGear(1);
                break;
            case "com.fs.unlockgearbox3":
                PlayerPrefs.SetInt("UnlockGear3", 1);
                IAPManager.instance.UnlockGear(2);
                break;
            case "com.fs.unlockgearbox4":
                PlayerPrefs.SetInt("UnlockGear4", 1);
                IAPManager.instance.UnlockGear(3);
                break;
            case "com.fs.unlockgearbox5":
                PlayerPrefs.SetInt("UnlockGear5", 1);
                IAPManager.instance.UnlockGear(4);
                break;
            case "com.fs.unlockallgears":
                IAPManager.instance.UnlockAllGear();
                PlayerPrefs.SetInt("UnlockAllGear", 1);
                break;
            case "com.fs.unlockallanglers":
                PlayerPrefs.SetInt("UnlockAllAnglers", 1);
                IAPManager.instance.UnlockAllAnglers();
                break;
            case "com.fs.unlockallfishtanks":
                PlayerPrefs.SetInt("UnlockAllFishTank", 1);
                IAPManager.instance.UnlockAllFishTanks();
                break;
            // The bundle also sets the remove-ads flag alongside its own flag.
            case "com.fs.unlockall":
                PlayerPrefs.SetInt("UnlockAll", 1);
                PlayerPrefs.SetInt(AdsPlugin._RemoveAdPrefs, 1);
                IAPManager.instance.UnlockAll();
                break;
            // Currency packs set no PlayerPrefs flag; the amount given is only the argument passed
            // to IAPManager.
            case "com.fs.buygoldcoins10000":
                IAPManager.instance.CoinsPurchased(10000);
                break;
            case "com.fs.buygoldcoins100000":
                IAPManager.instance.CoinsPurchased(100000);
                break;
            case "com.fs.buygems1000":
                IAPManager.instance.GemPurchased(200);
                break;
            case "com.fs.buygems10000":
                IAPManager.instance.GemPurchased(1000);
                break;
            case "com.fs.unlockallislands":
                PlayerPrefs.SetInt("UnlockAllIslands", 1);
                IAPManager.instance.SetIslanPurchased();
                break;
            // Remove-ads hides the banner immediately, and it is the only case that calls
            // PlayerPrefs.Save itself.
            case "com.fs.rm":
                Debug.Log("******Removing Ads********");
                AdsPlugin.Instance.hideBannerAd();
                PlayerPrefs.SetInt(AdsPlugin._RemoveAdPrefs, 1);
                PlayerPrefs.Save();
                break;
        }
        // InvokeEvents components re-check their purchase flags now that this one is granted.
        EventManager.TriggerEvent("InappStatus");
    }
}
