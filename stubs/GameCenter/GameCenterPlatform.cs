// Stand-in for the engine's Game Center platform: resetting achievements clears those kept by the local Play Games stand-in.
using System;

namespace UnityEngine.SocialPlatforms.GameCenter {
	public class GameCenterPlatform {
		public static void ResetAllAchievements(Action<bool> callback) {
			GooglePlayGames.LocalPlayGamesStore.ResetAchievements();
			Debug.Log("[Game Center stand-in] all achievements reset");
			if (callback != null) {
				callback(true);
			}
		}
	}
}
