// Stand-in for the Soomla store's catalogue lookup: the items read from the IStoreAssets given to SoomlaStore.Initialize.
using System;
using System.Collections.Generic;

namespace Soomla.Store {
	public static class StoreInfo {
		private static readonly Dictionary<string, VirtualItem> items = new Dictionary<string, VirtualItem>();

		public static VirtualItem GetItemByItemId(string itemId) {
			if (!SoomlaStore.Initialized) {
				throw new InvalidOperationException("The store is not initialized; call SoomlaStore.Initialize first.");
			}
			VirtualItem item;
			if (itemId == null || !items.TryGetValue(itemId, out item)) {
				throw new VirtualItemNotFoundException(itemId);
			}
			return item;
		}

		internal static void Load(IStoreAssets assets) {
			Dictionary<string, VirtualItem> loaded = new Dictionary<string, VirtualItem>();
			Add(loaded, assets.GetCurrencies());
			Add(loaded, assets.GetGoods());
			Add(loaded, assets.GetCurrencyPacks());
			items.Clear();
			foreach (KeyValuePair<string, VirtualItem> pair in loaded) {
				items.Add(pair.Key, pair.Value);
			}
		}

		internal static void Clear() {
			items.Clear();
		}

		private static void Add(Dictionary<string, VirtualItem> into, VirtualItem[] list) {
			if (list == null) {
				return;
			}
			foreach (VirtualItem item in list) {
				if (item == null || string.IsNullOrEmpty(item.ItemId)) {
					throw new ArgumentException("A store item has no item id.");
				}
				if (into.ContainsKey(item.ItemId)) {
					throw new ArgumentException("The store catalogue holds the item id '" + item.ItemId + "' twice.");
				}
				into.Add(item.ItemId, item);
			}
		}
	}
}
