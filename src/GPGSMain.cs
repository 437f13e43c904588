/*
 * Connects the rest of the game to Google Play Games through PlayerPrefs. Other code writes a
 * request code under "GPFUNC" and its arguments under other keys. Update begins polling that code
 * every 0.5 s once a 10 s delay has passed, then dispatches to the leaderboard display, score
 * reporting, cloud load or cloud save. Results come back the same way: loaded text goes to
 * "14E7BC" and load progress to "DATAREAD" (1 while loading, 2 on success, 99 on failure). The
 * logged and logging flags hold the sign-in state, and a successful sign-in replays any pending
 * request 1 or 3 at once.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using System;
using System.Text;



public class GPGSMain : MonoBehaviour {

	public string[] leaderboard;
	private static System.Action<bool> gm;
	private bool logged;
	private bool logging;
	private float startLogTime = 10;
	private float funcCheckTime = 0.5f;
	private bool startLog;


	// Use this for initialization
	void Start () {
		// Clearing the request and data keys at startup keeps values left from an earlier run from
		// being acted on.
		PlayerPrefs.SetString ("14E7BC", string.Empty);
		PlayerPrefs.SetString ("21534A", string.Empty);
		PlayerPrefs.SetInt ("16498D", 0);
		PlayerPrefs.SetInt ("GPFUNC", 0);

		// EnableSavedGames provides the SavedGame client that saveData and readData use. Activate
		// makes this platform Social.Active, which ShowLeaderBoard and LogOut cast back to
		// PlayGamesPlatform.
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().EnableSavedGames().Build();
		PlayGamesPlatform.InitializeInstance(config);
		PlayGamesPlatform.DebugLogEnabled = true;
		PlayGamesPlatform.Activate ();
	}
	
	// Update is called once per frame
	void Update () {

		float deltaTime = Time.deltaTime;

		// The automatic sign-in runs once, after startLogTime (10 s) has elapsed since the first frame.
		if (!startLog) {
			startLogTime -= deltaTime;
			if (startLogTime <= 0f) {
				startLog = true;
				startLogTime = 0f;
				if (!logged) {
					LogIn ();
				} else {
					Debug.Log ("UATC: ALREDY LOGGED");
				}
			}
		}

		// Requests are polled every 0.5 s once sign-in has been tried; checkFunction signs in again
		// for a leaderboard or load request while signed out.
		if (startLog) {
			funcCheckTime -= deltaTime;
			if (funcCheckTime < 0f) {
				funcCheckTime = 0.5f;
				if (PlayerPrefs.GetInt ("GPFUNC") > 0) {
					checkFunction ();
				}
			}
		}
	}

	/// <summary>
	/// Codes 1 (leaderboard) and 3 (load) stay pending while signed out, so the next poll or the
	/// sign-in callback retries them. Codes 2 (score) and 99 (save) are cleared at once and dropped
	/// if not signed in.
	/// </summary>
	void checkFunction () {
		int func = PlayerPrefs.GetInt ("GPFUNC");
		switch (func) {
		case 1:
			if (logged) {
				PlayerPrefs.SetInt ("GPFUNC", 0);
				ShowLeaderBoard ();
			} else {
				if (!logging) {
					LogIn();
				}
			}
			break;
		case 2:
			PlayerPrefs.SetInt ("GPFUNC", 0);
			if (logged) {
				// A score is reported only when it is positive; "16498E" picks the leaderboard
				// index.
				if (PlayerPrefs.GetInt ("16498D") > 0) {
					AddScore ();
				}
			}
			break;
		case 3:
			if (logged) {
				PlayerPrefs.SetInt ("GPFUNC", 0);
				// A DATAREAD value of 1 marks the load as in progress until OnReadedData or
				// OnBinaryReaded sets 2 or 99.
				PlayerPrefs.SetInt ("DATAREAD", 1);
				readData ();
			} else if (!logging) {
				LogIn ();
			}
			break;
		case 99:
			PlayerPrefs.SetInt ("GPFUNC", 0);
			if (logged) { 
				if (PlayerPrefs.GetString ("21534A") != string.Empty) {
					saveData();
				}
			}
			break;
		}
	}



	/// <summary>
	/// saveData and readData open the same "UATCSAVE" slot and differ only in the callback that
	/// handles the result of the open.
	/// </summary>
	void saveData () {
		ISavedGameClient saved = PlayGamesPlatform.Instance.SavedGame;
		saved.OpenWithAutomaticConflictResolution ("UATCSAVE", DataSource.ReadCacheOrNetwork, ConflictResolutionStrategy.UseUnmerged, OnSavedData);
	}

	void readData () {
		ISavedGameClient saved = PlayGamesPlatform.Instance.SavedGame;
		saved.OpenWithAutomaticConflictResolution ("UATCSAVE", DataSource.ReadCacheOrNetwork, ConflictResolutionStrategy.UseUnmerged, OnReadedData);
	}

	/// <summary>
	/// After a successful open, the text in "21534A" is encoded as ASCII and committed. Played time
	/// is the number of seconds since the level loaded, so 90 s becomes 00:01:30.
	/// </summary>
	public void OnSavedData(SavedGameRequestStatus status, ISavedGameMetadata game) {
		if (status == SavedGameRequestStatus.Success) {
			TimeSpan totalTime = TimeSpan.FromSeconds (Time.timeSinceLevelLoad);
			string strdata = PlayerPrefs.GetString ("21534A");
			byte[] data = ASCIIEncoding.ASCII.GetBytes (strdata);
			ISavedGameClient saved = PlayGamesPlatform.Instance.SavedGame;
			var upd = new SavedGameMetadataUpdate.Builder ().WithUpdatedPlayedTime (totalTime).WithUpdatedDescription ("Last Saved").Build ();

			saved.CommitUpdate(game,upd,data,OnSavedGameWritten);
			Debug.Log ("UATC: Data Saved Block OK");
		} else {
			Debug.Log ("UATC: Data Saved Block FAIL");
		}
	}

	public void OnSavedGameWritten (SavedGameRequestStatus status, ISavedGameMetadata game) {
		// "21534A" is cleared whether or not the write succeeded.
		PlayerPrefs.SetString ("21534A", string.Empty);
		if (status == SavedGameRequestStatus.Success) {
			Debug.Log ("UATC: Data Saved OK");
		} else {
			Debug.Log ("UATC: Data Saved FAIL");
		}
	}

	public void OnReadedData (SavedGameRequestStatus status, ISavedGameMetadata game) {
		if (status == SavedGameRequestStatus.Success) {
			ISavedGameClient saved = PlayGamesPlatform.Instance.SavedGame;
			saved.ReadBinaryData (game, OnBinaryReaded);
			Debug.Log ("UATC: Data Download OK");
		} else {
			PlayerPrefs.SetInt ("DATAREAD", 99);
			Debug.Log ("UATC: Data Download FAIL");
		}
	}

	public void OnBinaryReaded (SavedGameRequestStatus status, byte[] readedData) {
		if (status == SavedGameRequestStatus.Success) {
			// With ASCII decoding, any byte above 127 comes back as '?'.
			string strData = ASCIIEncoding.ASCII.GetString (readedData);
			PlayerPrefs.SetString ("14E7BC", strData);
			Debug.Log ("UATC: Binary readed OK");
			PlayerPrefs.SetInt ("DATAREAD", 2);
		} else {
			PlayerPrefs.SetString ("14E7BC", string.Empty);
			PlayerPrefs.SetInt ("DATAREAD",99);
			Debug.Log ("UATC: Binary read FAIL");
		}
	}

	public void ShowLeaderBoard () {
		PlayGamesPlatform play = (PlayGamesPlatform)Social.Active;
		// "16498E" indexes the leaderboard array and is reset to 0 after use.
		play.ShowLeaderboardUI (leaderboard [PlayerPrefs.GetInt ("16498E")]);
		PlayerPrefs.SetInt ("16498E", 0);
		Debug.Log ("UATC: Leaderboard Show");
	}

	public void AddScore () {
		if (logged) {
			Social.ReportScore (PlayerPrefs.GetInt ("16498D"), leaderboard [PlayerPrefs.GetInt ("16498E")], (bool success) =>  {
				if (success) {
					// The score and index are cleared only on success, so a failed report keeps
					// its values.
					PlayerPrefs.SetInt ("16498D", 0);
					PlayerPrefs.SetInt ("16498E", 0);
					Debug.Log ("UATC: Score Added");
				} else {
					Debug.Log ("UATC: Score FAIL");
				}
			});
		}
	}

	void LogIn () {
		// Setting logging stops checkFunction from starting a second sign-in while this callback
		// is still pending.
		logging = true;
		Social.localUser.Authenticate ((bool success) => {
			if (success) {
				int func = PlayerPrefs.GetInt ("GPFUNC");
				Debug.Log ("UATC: LOGON OK");
				logged = true;
				logging = false;
				// Pending requests 1 and 3 run straight away instead of waiting for the next 0.5 s
				// poll.
				if (func == 1 || func == 3) {
					checkFunction ();
				}
			} else {
				logging = false;
				Debug.Log ("UATC: LOGON FAIL");
			}
		});
	}

	public void LogOut () {
		PlayGamesPlatform play = (PlayGamesPlatform)Social.Active;
		play.SignOut ();
	}

}
