// Stand-in for the engine's Game Center platform: resetting achievements zeroes those kept by the local Play Games stand-in.
using System;

namespace UnityEngine.SocialPlatforms.GameCenter {
	public class GameCenterPlatform {
		public static void ResetAllAchievements(Action<bool> callback) {
			GooglePlayGames.PlayGamesPlatform.ResetAchievements();
			if (callback != null) callback(true);
		}
	}
}
