// Stand-in for the Soomla in-app store: catalogue from IStoreAssets, balances in a file, no real billing.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store {
	/// <summary>
	/// Imitates the store. Initialize copies currencies, goods and packs into StoreInfo once, and
	/// balances are kept in a records file, clamped at zero. Buying with a currency checks the
	/// price and takes it. A market purchase, unlike the real store, opens no billing and gives
	/// nothing unless TestBillingPays is set. A lifetime good is held at most once.
	/// </summary>
	public interface IStoreAssets {
		int GetVersion();
		VirtualCurrency[] GetCurrencies();
		VirtualGood[] GetGoods();
		VirtualCurrencyPack[] GetCurrencyPacks();
		VirtualCategory[] GetCategories();
	}

	public abstract class PurchaseType { }

	public class PurchaseWithVirtualItem : PurchaseType {
		public string TargetItemId;
		public int Amount;
		public PurchaseWithVirtualItem(string targetItemId, int amount) { TargetItemId = targetItemId; Amount = amount; }
	}

	public class PurchaseWithMarket : PurchaseType {
		public PurchaseWithMarket(string productId, double price) { }
	}

	// PurchaseType: what the item sells for (a currency has none).
	public abstract class VirtualItem {
		public string ID { get; private set; }
		public PurchaseType PurchaseType;
		protected VirtualItem(string itemId, PurchaseType purchaseType) { ID = itemId; PurchaseType = purchaseType; }
	}

	public class VirtualCurrency : VirtualItem {
		public VirtualCurrency(string name, string description, string itemId) : base(itemId, null) { }
	}

	public class VirtualGood : VirtualItem {
		public VirtualGood(string name, string description, string itemId, PurchaseType purchaseType) : base(itemId, purchaseType) { }
	}

	public class LifetimeVG : VirtualGood {
		public LifetimeVG(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType) { }
	}

	public class VirtualCurrencyPack : VirtualItem {
		public int CurrencyAmount;
		public string CurrencyItemId;
		public VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseType purchaseType)
			: base(itemId, purchaseType) { CurrencyAmount = currencyAmount; CurrencyItemId = currencyItemId; }
	}

	public class VirtualCategory { }

	public class VirtualItemNotFoundException : Exception {
		public VirtualItemNotFoundException(string itemId) : base("No store item '" + itemId + "'") { }
	}

	public class InsufficientFundsException : Exception {
		public InsufficientFundsException(string itemId) : base("Not enough to buy '" + itemId + "'") { }
	}

	public static class SoomlaStore {
		public static bool Initialized { get; private set; }

		public static bool Initialize(IStoreAssets storeAssets) {
			if (Initialized) return false;
			foreach (VirtualItem[] list in new VirtualItem[][] { storeAssets.GetCurrencies(), storeAssets.GetGoods(), storeAssets.GetCurrencyPacks() })
				foreach (VirtualItem item in list) StoreInfo.items[item.ID] = item;
			return Initialized = true;
		}

		internal static void ResetStandIn() {
			Initialized = false;
			StoreInfo.items.Clear();
			StoreInventory.TestBillingPays = false;
		}
	}

	public static class StoreInfo {
		internal static readonly Dictionary<string, VirtualItem> items = new Dictionary<string, VirtualItem>();

		public static VirtualItem GetItemByItemId(string itemId) {
			VirtualItem item;
			if (!items.TryGetValue(itemId, out item)) throw new VirtualItemNotFoundException(itemId);
			return item;
		}
	}

	public static class StoreInventory {
		public const string BalanceFileName = "soomla_balances.txt";
		// set by a test only: real-money purchases are then paid
		public static bool TestBillingPays;

		public static int GetItemBalance(string itemId) {
			StoreInfo.GetItemByItemId(itemId);
			return Balance(itemId);
		}

		public static void GiveItem(string itemId, int amount) { Give(StoreInfo.GetItemByItemId(itemId), amount); }

		public static void BuyItem(string itemId) {
			VirtualItem item = StoreInfo.GetItemByItemId(itemId);
			PurchaseWithVirtualItem coins = item.PurchaseType as PurchaseWithVirtualItem;
			if (item is LifetimeVG && Balance(itemId) > 0) return;
			if (coins != null) {
				if (Balance(coins.TargetItemId) < coins.Amount) throw new InsufficientFundsException(itemId);
				Add(coins.TargetItemId, -coins.Amount);
			} else if (!TestBillingPays) {
				Debug.Log("[Soomla stand-in] '" + itemId + "' not paid: no billing here, nothing given");
				return;
			}
			Give(item, 1);
		}

		static void Give(VirtualItem item, int amount) {
			VirtualCurrencyPack pack = item as VirtualCurrencyPack;
			if (pack != null) Add(pack.CurrencyItemId, pack.CurrencyAmount * amount);
			else if (!(item is LifetimeVG)) Add(item.ID, amount);
			else if (amount > 0) Add(item.ID, 1 - Balance(item.ID));
		}

		static int Balance(string itemId) { return (int)RecordsFile.Get(BalanceFileName, itemId); }
		static void Add(string itemId, int amount) { RecordsFile.Set(BalanceFileName, itemId, Math.Max(0, Balance(itemId) + amount)); }
	}
}
