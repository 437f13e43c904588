// Stand-in for the Facebook SDK's entry point: initialises locally and records app activations in the log.
using System;
using UnityEngine;

namespace Facebook.Unity
{
    /// <summary>Called when FB.Init has finished.</summary>
    public delegate void InitDelegate();

    /// <summary>Called when a Facebook dialog hides or shows the game; the stand-in shows no dialogs, so it is never called.</summary>
    public delegate void HideUnityDelegate(bool isUnityShown);

    public static class FB
    {
        private static bool initialized;

        public static bool IsInitialized
        {
            get { return initialized; }
        }

        /// <summary>Initialises at once and then calls <paramref name="onInitComplete"/>.</summary>
        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity, string authResponse)
        {
            initialized = true;
            Debug.Log("[Facebook stand-in] SDK initialised locally");
            if (onInitComplete != null)
            {
                onInitComplete();
            }
        }

        /// <summary>Logs an app activation; throws if Init has not been called.</summary>
        public static void ActivateApp()
        {
            if (!initialized)
            {
                throw new InvalidOperationException("FB.Init has not been called.");
            }
            Debug.Log("[Facebook stand-in] app activation logged");
        }

        /// <summary>Host reset: not initialised.</summary>
        internal static void ResetStandIn()
        {
            initialized = false;
        }
    }
}
