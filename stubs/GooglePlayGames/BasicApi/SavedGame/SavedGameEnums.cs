// Stand-in for Play Games' saved-game enums: request status, where to read from, and conflict handling.
namespace GooglePlayGames.BasicApi.SavedGame {
	public enum SavedGameRequestStatus {
		Success,
		TimeoutError,
		AuthenticationError,
		BadInputError,
		InternalError
	}

	public enum DataSource {
		ReadCacheOrNetwork,
		ReadNetworkOnly
	}

	public enum ConflictResolutionStrategy {
		UseLongestPlaytime,
		UseOriginal,
		UseUnmerged
	}
}
