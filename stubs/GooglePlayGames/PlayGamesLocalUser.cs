// Stand-in for Play Games' signed-in player: a local player whose sign-in succeeds unless a test makes it fail.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {
	internal class PlayGamesLocalUser : ILocalUser {
		private bool signedIn;

		public bool authenticated {
			get { return signedIn; }
		}

		public string userName {
			get { return signedIn ? "Local Player" : string.Empty; }
		}

		public string id {
			get { return signedIn ? "local-player" : string.Empty; }
		}

		public void Authenticate(Action<bool> callback) {
			signedIn = !PlayGamesPlatform.TestSignInFails;
			if (PlayGamesPlatform.DebugLogEnabled) {
				Debug.Log(signedIn ? "[Play Games stand-in] signed in as the local player" : "[Play Games stand-in] sign-in failed (test switch)");
			}
			if (callback != null) {
				callback(signedIn);
			}
		}

		internal void SignOut() {
			signedIn = false;
		}
	}
}
