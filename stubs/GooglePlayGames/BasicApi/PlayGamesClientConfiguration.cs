// Stand-in for Play Games' client configuration and its builder.
namespace GooglePlayGames.BasicApi {
	public class PlayGamesClientConfiguration {
		private readonly bool savedGamesEnabled;

		private PlayGamesClientConfiguration(bool savedGamesEnabled) {
			this.savedGamesEnabled = savedGamesEnabled;
		}

		public bool SavedGamesEnabled {
			get { return savedGamesEnabled; }
		}

		public class Builder {
			private bool savedGames;

			public Builder EnableSavedGames() {
				savedGames = true;
				return this;
			}

			public PlayGamesClientConfiguration Build() {
				return new PlayGamesClientConfiguration(savedGames);
			}
		}
	}
}
