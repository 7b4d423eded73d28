// Stand-in for the in-app store plug-in (Soomla.Store): keeps the catalogue and asks a pretend market, which
// answers a purchase on the next frame: unpaid (cancelled) unless a test's own call has set it to pay.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Soomla.Store {

	public static class SoomlaStore {
		internal static IStoreAssets catalogue;

		public static void Initialize(IStoreAssets storeAssets) {
			if (storeAssets == null) throw new ArgumentNullException("storeAssets");
			catalogue = storeAssets;
			Debug.Log("store: catalogue v" + storeAssets.GetVersion() + ", " + count(storeAssets.GetCurrencyPacks())
				+ " packs, " + count(storeAssets.GetGoods()) + " goods");
		}

		public static void StartIabServiceInBg() {
			Debug.Log("store: billing service started");
		}

		public static void StopIabServiceInBg() {
			Debug.Log("store: billing service stopped");
		}

		private static int count(Array items) {
			return items == null ? 0 : items.Length;
		}
	}

	/// <summary>
	/// The handlers the store calls; each is one delegate, replaced by assignment.
	/// </summary>
	public static class StoreEvents {
		public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;
		public static Action<PurchasableVirtualItem> OnMarketPurchaseCancelled;
		public static Action<string> OnUnexpectedErrorInStore;
	}

	public static class StoreInventory {
		private static bool marketPays;

		/// <summary>
		/// Test hook: whether the market completes purchases (paid) rather than cancelling them. False
		/// until a test sets it.
		/// </summary>
		public static void setMarketPays(bool pays) {
			marketPays = pays;
		}

		/// <summary>
		/// Asks the market for the item; its answer arrives at the start of the next frame.
		/// </summary>
		public static void BuyItem(string itemId) {
			PurchasableVirtualItem item = find(itemId);
			PurchaseWithMarket market = item == null ? null : item.PurchaseType as PurchaseWithMarket;
			Debug.Log("store: buy " + itemId + (market == null ? "" : " (" + market.ProductId + ", "
				+ market.Price.ToString("0.00", CultureInfo.InvariantCulture) + ")"));
			bool pays = marketPays;
			Host.post(() => answer(itemId, item, pays));
		}

		private static void answer(string itemId, PurchasableVirtualItem item, bool pays) {
			if (item == null) {
				string message = SoomlaStore.catalogue == null ? "the store has no catalogue"
					: "no item " + itemId + " in the catalogue";
				Debug.Log("store: error: " + message);
				if (StoreEvents.OnUnexpectedErrorInStore != null) StoreEvents.OnUnexpectedErrorInStore(message);
			} else if (pays) {
				Debug.Log("store: market paid for " + item.ItemId);
				if (StoreEvents.OnMarketPurchase != null) {
					StoreEvents.OnMarketPurchase(item, "", new Dictionary<string, string>());
				}
			} else {
				Debug.Log("store: market cancelled " + item.ItemId);
				if (StoreEvents.OnMarketPurchaseCancelled != null) StoreEvents.OnMarketPurchaseCancelled(item);
			}
		}

		private static PurchasableVirtualItem find(string itemId) {
			IStoreAssets catalogue = SoomlaStore.catalogue;
			if (catalogue == null) return null;
			List<PurchasableVirtualItem> items = new List<PurchasableVirtualItem>();
			if (catalogue.GetCurrencyPacks() != null) items.AddRange(catalogue.GetCurrencyPacks());
			if (catalogue.GetGoods() != null) items.AddRange(catalogue.GetGoods());
			foreach (PurchasableVirtualItem item in items) {
				if (item != null && item.ItemId == itemId) return item;
			}
			return null;
		}
	}
}
