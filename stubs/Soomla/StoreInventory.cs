// Stand-in for the Soomla store's inventory: balances kept in a plain file under Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace Soomla.Store {
	public static class StoreInventory {
		public const string BalanceFileName = "soomla_balances.txt";

		public static bool TestBillingPays;

		private static readonly Dictionary<string, int> balances = new Dictionary<string, int>();

		public static int GetItemBalance(string itemId) {
			StoreInfo.GetItemByItemId(itemId);
			return Balance(itemId);
		}

		public static void GiveItem(string itemId, int amount) {
			VirtualItem item = StoreInfo.GetItemByItemId(itemId);
			Deliver(item, amount);
			SaveBalances();
		}

		public static void BuyItem(string itemId) {
			VirtualItem item = StoreInfo.GetItemByItemId(itemId);
			PurchasableVirtualItem purchasable = item as PurchasableVirtualItem;
			if (purchasable == null || purchasable.PurchaseType == null) {
				throw new InvalidOperationException("The item '" + itemId + "' is not for sale.");
			}
			if (item is LifetimeVG && Balance(itemId) > 0) {
				Debug.Log("[Soomla stand-in] '" + itemId + "' is already owned; not bought again");
				return;
			}

			PurchaseWithVirtualItem withItem = purchasable.PurchaseType as PurchaseWithVirtualItem;
			if (withItem != null) {
				StoreInfo.GetItemByItemId(withItem.TargetItemId);
				int have = Balance(withItem.TargetItemId);
				if (have < withItem.Amount) {
					throw new InsufficientFundsException(itemId, withItem.TargetItemId, withItem.Amount, have);
				}
				SetBalance(withItem.TargetItemId, have - withItem.Amount);
				Deliver(item, 1);
				SaveBalances();
				Debug.Log("[Soomla stand-in] bought '" + itemId + "' for " + withItem.Amount + " " + withItem.TargetItemId);
				return;
			}

			PurchaseWithMarket withMarket = purchasable.PurchaseType as PurchaseWithMarket;
			if (withMarket != null) {
				if (!TestBillingPays) {
					Debug.Log("[Soomla stand-in] purchase of '" + itemId + "' (product " + withMarket.ProductId + ", price "
						+ withMarket.Price.ToString(CultureInfo.InvariantCulture) + ") was not paid: no billing on this machine; nothing given");
					return;
				}
				Deliver(item, 1);
				SaveBalances();
				Debug.Log("[Soomla stand-in] purchase of '" + itemId + "' (product " + withMarket.ProductId + ") paid by the test billing");
				return;
			}

			throw new InvalidOperationException("The item '" + itemId + "' has a purchase type the store does not know.");
		}

		private static void Deliver(VirtualItem item, int amount) {
			VirtualCurrencyPack pack = item as VirtualCurrencyPack;
			if (pack != null) {
				StoreInfo.GetItemByItemId(pack.CurrencyItemId);
				SetBalance(pack.CurrencyItemId, Balance(pack.CurrencyItemId) + pack.CurrencyAmount * amount);
			}
			else if (item is LifetimeVG) {
				if (amount > 0) {
					SetBalance(item.ItemId, 1);
				}
			}
			else {
				SetBalance(item.ItemId, Balance(item.ItemId) + amount);
			}
		}

		private static int Balance(string itemId) {
			int value;
			return balances.TryGetValue(itemId, out value) ? value : 0;
		}

		private static void SetBalance(string itemId, int value) {
			balances[itemId] = Math.Max(0, value);
		}

		private static string BalancePath() {
			return Path.Combine(Application.persistentDataPath, BalanceFileName);
		}

		internal static void LoadBalances() {
			balances.Clear();
			string path = BalancePath();
			if (!File.Exists(path)) {
				return;
			}
			foreach (string line in File.ReadAllLines(path)) {
				int tab = line.LastIndexOf('\t');
				int value;
				if (tab > 0 && int.TryParse(line.Substring(tab + 1), NumberStyles.Integer, CultureInfo.InvariantCulture, out value)) {
					balances[line.Substring(0, tab)] = value;
				}
			}
		}

		internal static void ForgetBalances() {
			balances.Clear();
		}

		private static void SaveBalances() {
			string path = BalancePath();
			string folder = Path.GetDirectoryName(path);
			if (!string.IsNullOrEmpty(folder)) {
				Directory.CreateDirectory(folder);
			}
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> pair in balances) {
				lines.Add(pair.Key + "\t" + pair.Value.ToString(CultureInfo.InvariantCulture));
			}
			File.WriteAllLines(path, lines);
		}
	}
}
