// Stand-in for Play Games' saved-game metadata update and its builder: the description and played time to write on commit.
using System;

namespace GooglePlayGames.BasicApi.SavedGame {
	public class SavedGameMetadataUpdate {
		private readonly string description;
		private readonly TimeSpan? playedTime;

		private SavedGameMetadataUpdate(string description, TimeSpan? playedTime) {
			this.description = description;
			this.playedTime = playedTime;
		}

		public string UpdatedDescription {
			get { return description; }
		}

		public TimeSpan? UpdatedPlayedTime {
			get { return playedTime; }
		}

		public class Builder {
			private string description;
			private TimeSpan? playedTime;

			public Builder WithUpdatedDescription(string newDescription) {
				description = newDescription;
				return this;
			}

			public Builder WithUpdatedPlayedTime(TimeSpan newPlayedTime) {
				playedTime = newPlayedTime;
				return this;
			}

			public SavedGameMetadataUpdate Build() {
				return new SavedGameMetadataUpdate(description, playedTime);
			}
		}
	}
}
