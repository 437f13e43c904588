// Stand-in for Play Games' saved-game metadata: what is known about one saved game.
using System;

namespace GooglePlayGames.BasicApi.SavedGame {
	public interface ISavedGameMetadata {
		bool IsOpen { get; }
		string Filename { get; }
		string Description { get; }
		TimeSpan TotalTimePlayed { get; }
	}
}
