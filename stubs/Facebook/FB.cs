// Stand-in for the Facebook SDK's entry point: initialises locally and records app activations in the log.
using System;
using UnityEngine;

namespace Facebook.Unity {
	public delegate void InitDelegate();

	public delegate void HideUnityDelegate(bool isUnityShown);

	public static class FB {
		private static bool initialized;

		public static bool IsInitialized {
			get { return initialized; }
		}

		public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity, string authResponse) {
			initialized = true;
			Debug.Log("[Facebook stand-in] SDK initialised locally");
			if (onInitComplete != null) {
				onInitComplete();
			}
		}

		public static void ActivateApp() {
			if (!initialized) {
				throw new InvalidOperationException("FB.Init has not been called.");
			}
			Debug.Log("[Facebook stand-in] app activation logged");
		}

		internal static void ResetStandIn() {
			initialized = false;
		}
	}
}
