/*
 * Tests of what survives a restart: MainVars saving and reading progress, settings and coins,
 * converting an older save file, store prices and purchases, and sign-in with scores, achievements
 * and Facebook. They also cover merging a cloud save, GPGSMain serving requests passed through
 * PlayerPrefs, and the selected-liveries file. Restart imitates a new run on the same data folder.
 * Log captures console output, which the service classes write and the assertions search.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Facebook.Unity;
using GooglePlayGames;
using Soomla.Store;
using UnityEngine;
using Xunit;

public class SaveTests : GameTest {
	/// <summary>
	/// The main save's file name in dataPath, used as it stands. Tests edit or delete it to imitate
	/// an older build or a new install.
	/// </summary>
	const string SaveFile = "1A20D0C8D1EF000";

	// A second run of the game on the same data folder, its settings back at their defaults first.
	void Restart() {
		EngineHost.Reset(dataPath);
		// Setting these statics back before readVars means any value the assertions see afterwards
		// must come from the saved data, not from memory left by the first run.
		MainVars.reverseCommand = false;
		MainVars.pilotVoices = true;
		MainVars.densityTraffic = 3;
		MainVars.isCorrupted = false;
		MainVars.SavedAirport = 0;
		MainVars.AchievementList = null;
		MainVars.readVars();
	}

	static string Log(Action run) {
		// Output is captured by swapping Console.Out; finally puts the old writer back even when
		// run throws.
		TextWriter old = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try { run(); } finally { Console.SetOut(old); }
		return log.ToString();
	}

	static int[] Progress(LevelData data) {
		// Level, total aircraft and aircraft in the level, compared as one array.
		return new[] { data.CurrentLevel, data.TotalAircrafts, data.LevelAircrafts };
	}

	[Fact]
	public void ProgressSettingsAndCoinsComeBackAfterARestartUntilReset() {
		MainVars.readVars();
		LevelData data = MainVars.AirportData[0];
		data.CurrentLevel = 3;
		data.TotalAircrafts = 20;
		data.LevelAircrafts = 4;
		MainVars.AirportData[1].weatherState = 2;
		MainVars.SavedAirport = 1;
		MainVars.reverseCommand = true;
		MainVars.pilotVoices = false;
		MainVars.densityTraffic = 1;
		MainVars.giveItem("currency_coins", 700);
		MainVars.saveVars();
		Restart();
		Assert.Equal(new[] { 3, 20, 4 }, Progress(MainVars.AirportData[0]));
		Assert.Equal(2, MainVars.AirportData[1].weatherState);
		Assert.Equal(1, MainVars.CurrentAirport);
		Assert.True(MainVars.reverseCommand);
		Assert.False(MainVars.pilotVoices);
		Assert.Equal(1, MainVars.densityTraffic);
		Assert.Equal(700f, MainVars.getCash());
		// dataReset clears the progress, but the coins, held by the store, are expected to stay at
		// 700.
		MainVars.dataReset();
		Restart();
		Assert.Equal(new[] { 1, 0, 0 }, Progress(MainVars.AirportData[0]));
		Assert.Equal(700f, MainVars.getCash());
	}

	[Fact]
	public void OldVersionFileIsReadOnceThenDeleted() {
		// BinaryWriter writes the ints and shorts little-endian, in the order the old format's
		// reader takes them.
		using(BinaryWriter old = new BinaryWriter(File.Create(Path.Combine(dataPath, "1A20B0C8D1EF000")))) {
			foreach(int d in new[] { 0, 0, 0, 1 }) old.Write(d);
			// airport 0 at level 2, then five words of which the level's one (7) gives its aircraft
			foreach(short w in new short[] { 2, 0, 0, 7, 0, 0 }) old.Write(w);
			old.Write((byte)200);
			foreach(short w in new short[] { 0, 3, 0 }) old.Write(w);
		}
		// readVars converts the old file and deletes it. So after the restart, the progress and
		// CurrentAirport 3 can only come from the new save.
		MainVars.readVars();
		Assert.False(MainVars.checkFile("1A20B0C8D1EF000"));
		Restart();
		Assert.Equal(new[] { 2, 0, 14 }, Progress(MainVars.AirportData[0]));
		Assert.Equal(3, MainVars.CurrentAirport);
	}

	[Theory]
	[InlineData(false, 700)]
	[InlineData(true, 0)]
	public void AnOlderSaveOnAnEmptyStoreGivesBackCoinsUnlessCorrupted(bool corrupted, int coins) {
		// Coins and a plane are given, then written either by saveVars or by setCorrupted.
		MainVars.readVars();
		MainVars.giveItem("currency_coins", 700);
		MainVars.giveItem("e190_1", 1);
		if(corrupted) MainVars.setCorrupted(); else MainVars.saveVars();
		// the save as an older build wrote it (compilation 5), and the store's balances lost
		string save = Path.Combine(dataPath, SaveFile);
		byte[] bytes = File.ReadAllBytes(save);
		bytes[1028] = 5;
		File.WriteAllBytes(save, bytes);
		// Deleting the store's balance file loses its coins and items, as on a new install.
		File.Delete(Path.Combine(dataPath, StoreInventory.BalanceFileName));
		Restart();
		// If the save is not corrupted, its 700 coins are given back. If it is corrupted, the flag
		// survives the restart and no coins return. The plane is owned either way.
		Assert.Equal(corrupted, MainVars.isCorrupted);
		Assert.Equal((float)coins, MainVars.getCash());
		Assert.True(MainVars.isOwn("e190_1"));
	}

	[Fact]
	public void StoreAnswersPricesOwnershipAndPurchases() {
		MainVars.readVars();
		// gate_01 is owned from the start. gate_03 costs 1500 until bought and 0 after.
		Assert.True(MainVars.isOwn("gate_01"));
		Assert.False(MainVars.isOwn("gate_03"));
		Assert.Equal(1500f, MainVars.getPrice("gate_03"));
		// buyCoins reports success, yet no coins are expected to be credited.
		Assert.True(MainVars.buyCoins("coins_1000"));
		Assert.Equal(0f, MainVars.getCash());
		MainVars.giveItem("currency_coins", 2000);
		// 2000 − 1500 leaves 500.
		Assert.True(MainVars.buyProduct("gate_03"));
		Assert.Equal(500f, MainVars.getCash());
		Assert.True(MainVars.isOwn("gate_03"));
		Assert.Equal(0f, MainVars.getPrice("gate_03"));
		Assert.False(EngineHost.QuitCalled);
	}

	[Fact]
	public void AnUnknownProductQuitsTheGame() {
		MainVars.readVars();
		// An id the store does not know fails and sets EngineHost.QuitCalled.
		Assert.False(MainVars.buyProduct("b737_1"));
		Assert.True(EngineHost.QuitCalled);
	}

	[Fact]
	public void SignedInPlayerGetsScoresAchievementsAndFacebook() {
		// ACH_GAME_10 is registered with the platform before readVars and sign-in.
		PlayGamesPlatform.SetUpAchievements("ACH_GAME_10");
		MainVars.readVars();
		MainVars.cloudLogin();
		Assert.True(Social.localUser.authenticated);
		Assert.True(MainVars.setAchievementValue("ACH_GAME_10", 40));
		Assert.False(MainVars.unlockAchievement("ACH_NONE"));
		// The leaderboard is expected to show airport 0's TotalAircrafts, 25, as the best score.
		MainVars.AirportData[0].TotalAircrafts = 25;
		string log = Log(() => { MainVars.saveScore(); MainVars.showLeaderboard(); MainVars.showAchievements(); MainVars.FBStart(); });
		Assert.Contains("'LEADERBOARD_ID_0' (best 25)", log);
		Assert.Contains("ACH_GAME_10 40%", log);
		Assert.Contains("Facebook SDK Initialized", log);
		Assert.True(FB.IsInitialized);
		// resetAllAchievements brings ACH_GAME_10 back to 0%.
		MainVars.resetAllAchievements();
		Assert.Contains("ACH_GAME_10 0%", Log(MainVars.showAchievements));
		MainVars.cloudLogout();
		Assert.False(Social.localUser.authenticated);
	}

	[Fact]
	public void AFailedSignInLeavesCallsWaitingForLogin() {
		MainVars.readVars();
		// Each show call tries to sign in and fails. Two calls log "Login FAIL" twice, which
		// splits into three pieces, and nothing is shown.
		PlayGamesPlatform.TestSignInFails = true;
		string log = Log(() => { MainVars.showLeaderboard(); MainVars.showAchievements(); });
		Assert.Equal(3, log.Split("Login FAIL").Length);
		Assert.DoesNotContain("would show", log);
		// An achievement is not unlocked while signed out.
		Assert.False(MainVars.unlockAchievement("ACH_GAME_10"));
		PlayGamesPlatform.TestSignInFails = false;
		// Once sign-in works, the next call signs in and shows the leaderboard.
		Assert.Contains("would show leaderboard 'LEADERBOARD_ID_0'", Log(MainVars.showLeaderboard));
	}

	[Fact]
	public void ACloudSaveReadBackRestoresOnlyTheHigherProgress() {
		MainVars.readVars();
		LevelData data = MainVars.AirportData[0];
		data.CurrentLevel = 3;
		data.TotalAircrafts = 40;
		data.LevelAircrafts = 5;
		MainVars.giveItem("e190_1", 1);
		// the first sync finds no saved game and saves this one
		MainVars.cloudLogin();
		// a new install, further in total aircraft only
		File.Delete(Path.Combine(dataPath, SaveFile));
		File.Delete(Path.Combine(dataPath, StoreInventory.BalanceFileName));
		Restart();
		MainVars.AirportData[0].TotalAircrafts = 60;
		// The second sync merges the two. Level 3 and 5 aircraft in the level come from the cloud
		// save, and the higher local total of 60 stays. The owned plane comes back with it.
		MainVars.cloudLogin();
		Assert.Equal(new[] { 3, 60, 5 }, Progress(MainVars.AirportData[0]));
		Assert.True(MainVars.isOwn("e190_1"));
		// The merged values were also written locally, so another restart keeps them.
		Restart();
		Assert.Equal(new[] { 3, 60, 5 }, Progress(MainVars.AirportData[0]));
	}

	/// <summary>
	/// Sets the request code in GPFUNC and runs 0.6 s of 0.1 s frames. The served request is
	/// expected to set GPFUNC back to 0.
	/// </summary>
	void Request(int code) {
		PlayerPrefs.SetInt("GPFUNC", code);
		EngineHost.Run(0.6f, 0.1f);
		Assert.Equal(0, PlayerPrefs.GetInt("GPFUNC"));
	}

	[Fact]
	public void GPGSMainServesTheFourRequestsAfterSignIn() {
		GPGSMain main = new GameObject("GPGS").AddComponent<GPGSMain>();
		main.leaderboard = new[] { "LB_0", "LB_1" };
		// After GPGSMain's first frame, a load request (3) is still waiting after 9.5 s. It is
		// served, with DATAREAD 2, within half a second more.
		EngineHost.Frame(0.1f);
		PlayerPrefs.SetInt("GPFUNC", 3);
		EngineHost.Run(9.5f, 0.1f);
		Assert.Equal(3, PlayerPrefs.GetInt("GPFUNC"));
		EngineHost.Run(0.5f, 0.1f);
		Assert.Equal(2, PlayerPrefs.GetInt("DATAREAD"));
		// 16498E picks the leaderboard by index: 1 shows the second name, LB_1.
		PlayerPrefs.SetInt("16498E", 1);
		Assert.Contains("would show leaderboard 'LB_1'", Log(() => Request(1)));
		// Request 2 takes the value in 16498D and clears it.
		PlayerPrefs.SetInt("16498D", 120);
		Request(2);
		Assert.Equal(0, PlayerPrefs.GetInt("16498D"));
		// Request 99 takes the text in 21534A and clears it. Request 3 then reads that text back
		// into 14E7BC.
		PlayerPrefs.SetString("21534A", "UATC;4;");
		Request(99);
		Assert.Equal(string.Empty, PlayerPrefs.GetString("21534A"));
		Request(3);
		Assert.Equal("UATC;4;", PlayerPrefs.GetString("14E7BC"));
	}

	[Fact]
	public void GPGSMainSignsInAgainForALoadAndTellsWhenOpeningFails() {
		GPGSMain main = new GameObject("GPGS").AddComponent<GPGSMain>();
		PlayGamesPlatform.TestSignInFails = true;
		// Sign-in at startup fails and logs LOGON FAIL within 10 s.
		EngineHost.Frame(0.1f);
		Assert.Contains("LOGON FAIL", Log(() => EngineHost.Run(10f, 0.1f)));
		PlayGamesPlatform.TestSignInFails = false;
		// A load request then signs in again, succeeding this time, and reads the saved game:
		// DATAREAD 2.
		PlayerPrefs.SetInt("GPFUNC", 3);
		EngineHost.Run(0.6f, 0.1f);
		Assert.Equal(2, PlayerPrefs.GetInt("DATAREAD"));
		// signed out of the service since: the saved game does not open
		main.LogOut();
		// The failed open is reported as DATAREAD 99.
		Request(3);
		Assert.Equal(99, PlayerPrefs.GetInt("DATAREAD"));
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void TheSelectedLiveriesFileSelectsOwnedLiveriesOnly(bool ownA320) {
		// airport 0's file: a Word count, then each id as a Word length and its bytes rotated as the save does
		using(BinaryWriter file = new BinaryWriter(File.Create(Path.Combine(dataPath, "1A20B0C8D1EF001")))) {
			file.Write((short)2);
			foreach(string id in new[] { "e190_1", "a320_1" }) {
				file.Write((short)id.Length);
				for(int i = 0; i < id.Length; i++) file.Write((byte)(id[i] + "925163847817524"[i] - '0'));
			}
		}
		// e190_1 is always owned; a320_1 is owned only in the second case.
		MainVars.readVars();
		MainVars.giveItem("e190_1", 1);
		if(ownA320) MainVars.giveItem("a320_1", 1);
		AirportScene scene = AirportScene.Build();
		EngineHost.Frame(0.02f);
		List<AircraftData> data = scene.control.Liveries.aircraftData;
		Assert.True(data[0].liveries[1].Selected);
		Assert.Equal(ownA320, data[1].liveries[1].Selected);
		// the defaults stay only while fewer than two owned liveries are listed
		Assert.Equal(!ownA320, data[0].liveries[0].Selected);
	}
}
