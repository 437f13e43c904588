// Stand-in for the Soomla store's entry point: loads the catalogue and the saved balances on this machine.
using System;
using UnityEngine;

namespace Soomla.Store {
	public static class SoomlaStore {
		private static bool initialized;

		public static bool Initialized {
			get { return initialized; }
		}

		public static bool Initialize(IStoreAssets storeAssets) {
			if (storeAssets == null) {
				throw new ArgumentNullException("storeAssets");
			}
			if (initialized) {
				Debug.Log("[Soomla stand-in] the store is already initialized");
				return false;
			}
			StoreInfo.Load(storeAssets);
			StoreInventory.LoadBalances();
			initialized = true;
			Debug.Log("[Soomla stand-in] store initialized (catalogue version " + storeAssets.GetVersion() + ")");
			return true;
		}

		internal static void ResetStandIn() {
			initialized = false;
			StoreInfo.Clear();
			StoreInventory.ForgetBalances();
			StoreInventory.TestBillingPays = false;
		}
	}
}
