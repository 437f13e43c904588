// Stand-in for Play Games' achievement objects: a snapshot of one locally recorded achievement.
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {
	internal class PlayGamesAchievement : IAchievement {
		private readonly bool isHidden;

		internal PlayGamesAchievement(AchievementRecord record) {
			id = record.Id;
			percentCompleted = record.Percent;
			isHidden = record.Hidden;
		}

		public string id { get; set; }

		public double percentCompleted { get; set; }

		public bool completed {
			get { return percentCompleted >= 100.0; }
		}

		public bool hidden {
			get { return isHidden; }
		}
	}
}
