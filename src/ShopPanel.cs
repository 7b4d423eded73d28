/*
 * Handles in-app coin purchases through Soomla's StoreEvents. Start launches the billing service
 * in the background and assigns three handlers. A completed purchase that matches one of five coin
 * packages adds that package's amount to CURRENT_COINS, logs a Flurry event, updates the coin
 * label, plays a sound and hides processPanel. A cancellation or a store error leaves the panel
 * open and swaps its first child for its second.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Soomla.Store;

public class ShopPanel : MonoBehaviour {

    public Text coinText;

    public AudioSource buyCoin;

    public GameObject processPanel;

    void Start()
    {
        SoomlaStore.StartIabServiceInBg();
        // Assigning with = instead of += replaces any handler already set on these events.
        StoreEvents.OnMarketPurchase = onMarketPurchase;
        StoreEvents.OnMarketPurchaseCancelled = onMarketPurchaseCancelled;
        StoreEvents.OnUnexpectedErrorInStore = onUnexpectedErrorInStore;
    }

    public void onMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra)
    {
        // If the item id matches no package, nothing is added, but the coins are still saved, the
        // label refreshed, the sound played and the panel closed.
        int currentCoin = PlayerPrefs.GetInt("CURRENT_COINS");

        if (pvi.ItemId == MyStoreAssets.coinPackage1VCP.ItemId)
        {
            currentCoin += MyStoreAssets.coinPackage1VCP.CurrencyAmount;
            FlurryPlugin.logEvent("PurchasedCoinPackage1");
        }
        else if (pvi.ItemId == MyStoreAssets.coinPackage2VCP.ItemId)
        {
            currentCoin += MyStoreAssets.coinPackage2VCP.CurrencyAmount;
            FlurryPlugin.logEvent("PurchasedCoinPackage2");
        }
        else if (pvi.ItemId == MyStoreAssets.coinPackage3VCP.ItemId)
        {
            currentCoin += MyStoreAssets.coinPackage3VCP.CurrencyAmount;
            FlurryPlugin.logEvent("PurchasedCoinPackage3");
        }
        else if (pvi.ItemId == MyStoreAssets.coinPackage4VCP.ItemId)
        {
            currentCoin += MyStoreAssets.coinPackage4VCP.CurrencyAmount;
            FlurryPlugin.logEvent("PurchasedCoinPackage4");
        }
        else if (pvi.ItemId == MyStoreAssets.coinPackage5VCP.ItemId)
        {
            currentCoin += MyStoreAssets.coinPackage5VCP.CurrencyAmount;
            FlurryPlugin.logEvent("PurchasedCoinPackage5");
        }

        PlayerPrefs.SetInt("CURRENT_COINS", currentCoin);
        // Concatenating string.Empty with the int produces its decimal text, for example 1500.
        coinText.text = string.Empty + currentCoin;
        buyCoin.Play();

        processPanel.SetActive(false);
    }

    public void onMarketPurchaseCancelled(PurchasableVirtualItem pvi)
    {
        FlurryPlugin.logEventWithLevelNo("PaymentCancelled");
        // Child 0 and child 1 of processPanel are swapped, so the panel stays visible with
        // different content.
        processPanel.transform.GetChild(0).gameObject.SetActive(false);
        processPanel.transform.GetChild(1).gameObject.SetActive(true);
    }

    public void onUnexpectedErrorInStore(string message)
    {
        FlurryPlugin.logEventWithLevelNo("PaymentError");
        processPanel.transform.GetChild(0).gameObject.SetActive(false);
        processPanel.transform.GetChild(1).gameObject.SetActive(true);
    }
}
