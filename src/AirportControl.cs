/*
 * Runs an airport traffic-control scene: on the first Update it seeds parked aircraft at gates,
 * then every frame it polls each AircraftControl in acfData. It reacts to their status changes
 * with voice messages, scoring and crash handling, spawns new arrivals on a timer, and routes
 * touch input to camera modes, control keys and gate pads. acfData is the master aircraft list,
 * and showList holds indices into it for the on-screen list, so calcList must keep flightIndex and
 * showList in step when it removes aircraft. Camera state is cameraType (0 fixed, 1 look-at, 2
 * follow, 3 interior) together with cameraIndex into camData. Start wires the window callbacks,
 * and nothing runs unless MainVars.started is set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

[System.Serializable]
public class AirportControl : MonoBehaviour {
	/// <summary>
	/// Scene objects that the first Update enables only when their sceneComplexity is at or below
	/// MainVars.densityStatic, and disables otherwise.
	/// </summary>
	public SceneComplexity[] complexityList;
	public AchievementData[] achievementData;
	public Sounds2D sounds2D;
	public Camera mainCamera, windowCamera;
	public SceneData Liveries;
	public GameObject[] mainMeshes;
	public DayControl weather;
	public GameObject binocularMask;
	/// <summary>
	/// Read in order by checkGates, which stops at the first entry whose Level exceeds the current
	/// level, so entries must be sorted by ascending Level.
	/// </summary>
	public GateTable[] gateTable;
	public GateList gates;
	public RoadControl roadControl;
	public GateWindow gateVars;
	public GateBuyWindow gateBuy;
	public RainVars rainVars;
	public Animator rainAnimator;
	public PurchaseWindow wndPurchase;
	public PauseWindow wndPause;
	public MoreGatesWindow wndNeeded;
	public LevelPass wndLevel;
	public TryAgainWindow wndTry;
	public VoiceControl wndVoice;
	public FadeControl fadeControl;
	public TitleBar titleBar;
	public VerticalList3D listVars;
	public LoadingBar loadingBar;
	public MenuLabel camLabel;
	public AudioSource cashSnd, coinsSnd, dangerSnd, crashSnd;
	/// <summary>
	/// Fixed camera spots indexed by cameraIndex; getCamera may switch to the nearest entry marked
	/// isAutoSelectable.
	/// </summary>
	public CameraData[] camData;
	public MenuCam menuVars;
	/// <summary>
	/// Parallel to controlKeysScript: a raycast hit on controlKeys[n] by name presses
	/// controlKeysScript[n]. In controlCheck, n is 0 to cycle cameras, 1 zoom, 2 time acceleration,
	/// 3 follow, 4 first camera, 5 interior; menuCheck indexes entries 1 to 5.
	/// </summary>
	public GameObject[] controlKeys;
	public MenuButton pauseButton;
	public ControlButton[] controlKeysScript;
	public Monitor2Engine towerMonitor2;
	public Monitor3Engine towerMonitor3;
	public FadeText msgCrash, msgMissed, msgDanger, msgNose;
	/// <summary>
	/// When true, a status-14 event never runs the danger check and always scores the aircraft.
	/// </summary>
	public bool noDanger = false;
	/// <summary>
	/// Only the object matching the chosen runway is active.
	/// </summary>
	public GameObject ALS0, ALS1;
	InputData inputData = new InputData(true, true);
	/// <summary>
	/// Every spawned aircraft; calcList is the only place entries are removed, and its removal
	/// shifts the indices held by flightIndex and showList.
	/// </summary>
	List<AircraftControl> acfData = new List<AircraftControl>();
	/// <summary>
	/// Pool of aircraft/livery index pairs built by gateFill, from which calcStart picks new
	/// arrivals.
	/// </summary>
	List<LiveryList> liveryList = new List<LiveryList>();
	/// <summary>
	/// Indices into acfData for listed aircraft, built from highest to lowest, so list row v shows
	/// acfData[showList[v]].
	/// </summary>
	List<int> showList = new List<int>();
	bool isInit = false;
	AsyncOperation async;
	/// <summary>
	/// oldCash starts at -1 so the first poll always refreshes the title bar, without a coin sound
	/// because oldCash is not positive.
	/// </summary>
	float currentCash = 0, oldCash = -1;
	/// <summary>
	/// touchFinger 0 means a drag is in progress and -1 means none; padSelected and controlSelected
	/// hold the pressed gate pad or key (99 is the pause button), -1 for none. tchX..tchH bound the
	/// touch area.
	/// </summary>
	float touchX, touchY, touchFinger = -1, padSelected = -1, controlSelected = -1, tchX, tchY, tchW, tchH;
	SmoothLookAt camLook;
	SmoothFollow camFollow;
	WindowView camInterior;
	/// <summary>
	/// 0 or 1, chosen at random at start; it picks the active ALS object, the wind direction range
	/// and the runway passed to flightStart and darkStart.
	/// </summary>
	int runway = 0;
	/// <summary>
	/// windHeading eases toward windDir at 5 degrees per second; windTime counts down to the next
	/// random wind change.
	/// </summary>
	float windSpeed = 0, windHeading = 0, windDir, windTime;
	/// <summary>
	/// minTime is the base gap in seconds between arrivals. incomeFactor scales each aircraft's
	/// incomeLand and is clamped to 1..5 in readAircraftSelected.
	/// </summary>
	float minTime = 1, incomeFactor = 1;
	/// <summary>
	/// clickIndex is a per-frame snapshot of flightIndex, so menuClick only acts on the aircraft
	/// that was selected when the frame began.
	/// </summary>
	int clickIndex = -1, flightIndex = -1;
	bool flightFocus;
	int cameraIndex, cameraType;
	bool cameraZoom, refreshList;
	float lastFlightTime;
	int maxAircrafts = 16;
	/// <summary>
	/// Both are aggregated from all aircraft during one frame and pushed back to them on the next
	/// frame's loop.
	/// </summary>
	bool noShort, forceMissed;
	/// <summary>
	/// gateCount is the number of unlocked gates; gateNeeded holds the gate count the current level
	/// requires while that exceeds gateCount, otherwise 0.
	/// </summary>
	int gateBuyIndex, gateCount = 0, gateNeeded = 0;
	/// <summary>
	/// crashAction starts a countdown of crashTime seconds in crashTimer; crashWindow is set once
	/// the try-again window has opened and freezes the simulation block.
	/// </summary>
	bool crashAction, crashWindow;
	float crashTime = 6, crashTimer;
	int exitMode;
	/// <summary>
	/// exitCount is seconds until a scene load, -1 when idle. currentAbort counts down to enable
	/// aborts and is reset to abortTime after each abort message. timeAccel is seconds of
	/// accelerated play left before setSpeedUp is recorded.
	/// </summary>
	float exitCount = -1, abortTime = 1200, currentAbort = 250, timeAccel = 10;
	/// <summary>
	/// rainControl latches rainVars.isRaining so rain start and stop are each handled once;
	/// corruptedOpen makes the corrupted-data fade-out happen once.
	/// </summary>
	bool rainControl, crashed, noseCrash, corruptedOpen, canCorrupted;
	/// <summary>
	/// When true, gateFill adds every default livery whenever fewer than 2 owned liveries are
	/// selected, instead of topping up per gate type.
	/// </summary>
	bool permitEmptyTerminal;
	/// <summary>
	/// Cycles 0..20, so work gated on controlCount == 0 runs once every 21 frames.
	/// </summary>
	int controlCount;
	/// <summary>
	/// Cycles 0..3 after each spawn attempt; calcStart only considers aircraft types whose
	/// landingType equals it, so types take turns.
	/// </summary>
	int sortIndex;
	// Use this for initialization
	public virtual void Start() {
		// Time.timeScale is global and survives scene loads, so it is reset here along with the
		// pause flag.
		Time.timeScale = 1;
		MainVars.GamePaused = false;
		// Without MainVars.started the intro scene is loaded instead, and Update does nothing.
		if(MainVars.started) {
			QualitySettings.SetQualityLevel(MainVars.graphicsQuality, true);
			QualitySettings.anisotropicFiltering = AnisotropicFiltering.Enable;
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
			Resources.UnloadUnusedAssets();
			AudioListener.volume = 1;
			// Audio is paused outright when the master volume is zero.
			AudioListener.pause = (MainVars.masterVolume == 0);
			MainVars.isRaining = false;
			MainVars.isLoud = false;
			// Callbacks: the fade-out ends in exitGame, the try-again window in reloadGame, the
			// loading bar polls dataLoad, the gate window passes the chosen gate to gateAssign,
			// and the buy window calls gateBuyStore.
			fadeControl.setFunction(exitGame);
			wndTry.setFunction(reloadGame);
			loadingBar.setFunction(dataLoad);
			gateVars.setFunction(gateAssign);
			gateBuy.setFunction(gateBuyStore);
			tchX = 0;
			tchY = 0;
			// The touch area is the left 75% and top 85% of the screen, measured from the top
			// because controlCheck flips y; on a 1920x1080 screen it is 1440 by 918 pixels.
			tchW = Screen.width * 0.75f;
			tchH = Screen.height * 0.85f;
		} else SceneManager.LoadScene("intro_message");
	}

	public virtual void Update() {
		if(MainVars.started) {
			// Either crash kind freezes input, spawning and scoring for the rest of the scene.
			bool crashState = crashed || noseCrash;
			// One-time setup on the first Update; gateFill at its end spawns the initial aircraft
			// and focuses acfData[0].
			if(!isInit) {
				isInit = true;
				if(complexityList != null) {
					for(int n = 0; n < complexityList.Length; n++) if(complexityList[n].sceneObject != null) complexityList[n].sceneObject.SetActive((complexityList[n].sceneComplexity <= MainVars.densityStatic));
				}
				// Random.Range(0, 100) yields 0..99, so values 51..99 (49 of 100) choose runway 1.
				if(Random.Range(0, 100) > 50) runway = 1;
				// The arrival gap shrinks with level: level 4 gives 180 seconds, and level 34 or
				// more hits the 30-second floor.
				minTime = 200 - MainVars.AirportData[MainVars.CurrentAirport].CurrentLevel * 5;
				if(minTime < 30) minTime = 30;
				menuVars.SetProcess(menuClick);
				// These camera components are fetched by name and must exist on mainCamera, since
				// the camera methods use them without null checks.
				camLook = (SmoothLookAt)mainCamera.transform.GetComponent("SmoothLookAt");
				camFollow = (SmoothFollow)mainCamera.gameObject.transform.GetComponent("SmoothFollow");
				camInterior = (WindowView)mainCamera.gameObject.transform.GetComponent("WindowView");
				listVars.SetProcess(aircraftClick, aircraftItem, null);
				if(ALS0 != null) ALS0.SetActive(runway == 0);
				if(ALS1 != null) ALS1.SetActive(runway == 1);
				exitCount = -1;
				// Level data is cleared before gateFill so checkGates and the first scoring start
				// from fresh values.
				MainVars.AirportData[MainVars.CurrentAirport].Clear(achievementData);
				weather.startWeather();
				titleBar.setValues();
				gateFill();
				// Blocks the corruption check on the first cash poll, where oldCash jumps from -1
				// to the real balance; it becomes true after the first slow tick.
				canCorrupted = false;
			}
			controlCount++;
			if(controlCount > 20) controlCount = 0;
			// exitGame sets exitCount to 2, so the scene load starts about 2 scaled seconds later;
			// exitMode 0 loads the main menu, otherwise the airport scene is reloaded, for example
			// "Airport03" when CurrentAirport is 3.
			if(exitCount >= 0) {
				exitCount -= Time.deltaTime;
				if(exitCount <= 0) {
					exitCount = -1;
					if(exitMode == 0) async = SceneManager.LoadSceneAsync("main_menu");
					else async = SceneManager.LoadSceneAsync("Airport" + MainVars.CurrentAirport.ToString("00"));
					loadingBar.Open();
				}
			}
			if(controlCount == 0) {
				// Cash is polled only on the slow tick.
				currentCash = MainVars.getCash();
				if(currentCash != oldCash) {
					// A rise of more than 100000 between polls flags the save as corrupted; a
					// smaller rise from a positive balance plays the coin sound.
					if(currentCash - oldCash > 100000 && canCorrupted) MainVars.setCorrupted();
					else if(coinsSnd != null && oldCash < currentCash && oldCash > 0) coinsSnd.Play();
					titleBar.setValues();
					oldCash = currentCash;
				}
				if(MainVars.isCorrupted && !corruptedOpen) {
					corruptedOpen = true;
					// The fade's callback is exitGame, so a corrupted state ends the session.
					fadeControl.fadeOut();
				}
				canCorrupted = true;
			}
			// Touch input stops after any crash or once the try-again window is up; controlCheck
			// itself clears touch state while paused.
			if(!crashState && !crashWindow) controlCheck();
			if(!MainVars.GamePaused && !crashWindow) {
				bool listChanged = false;
				bool exitLocked = false;
				bool permitNewAircraft = true;
				bool onRunway = false;
				bool canAbort = false;
				bool isDelayed = false;
				// From level 4 on, currentAbort counts down from its initial 250 seconds; at zero
				// every listed aircraft gets canAbort for that frame until an abort message resets
				// it to abortTime.
				if(!crashState && MainVars.AirportData[MainVars.CurrentAirport].CurrentLevel > 3) {
					currentAbort -= Time.deltaTime;
					if(currentAbort <= 0) {
						canAbort = true;
						currentAbort = 0;
					}
				}
				// After a crash, the try-again window opens once crashTime (6 seconds) has
				// elapsed; aborts stay disabled during the countdown.
				if(crashAction && !crashWindow) {
					crashTimer -= Time.deltaTime;
					if(crashTimer < 0) {
						crashWindow = true;
						exitMode = 0;
						wndTry.WindowOpen();
						crashTimer = 0;
					}
					canAbort = false;
				}
				// Keeps the more-gates window open exactly while checkGates reports a shortfall.
				if(gateNeeded > 0 && !wndNeeded.isOpened()) wndNeeded.WindowOpen(gateNeeded);
				else if(gateNeeded == 0 && wndNeeded.isOpened()) wndNeeded.WindowClose();
				clickIndex = flightIndex;
				rainCheck();
				windCheck();
				// Only aircraft with listShow are processed; the flags below are gathered across
				// them and applied after the loop.
				for(int count = 0; count < acfData.Count; count++) {
					if(acfData[count].listShow) {
						int acfIndex = getIndex(count);
						// The list timer is pushed only when it has drifted more than one second
						// from the last shown value, which limits list updates.
						if(acfIndex >= 0 && Mathf.Abs(acfData[count].serviceTime - acfData[count].serviceTimeShow) > 1) {
							listVars.setTimer(acfIndex, acfData[count].aircraftStatus, acfData[count].serviceTime, acfData[count].serviceMaxTime);
							acfData[count].serviceTimeShow = acfData[count].serviceTime;
						}
						// Lighting and smoke are refreshed on the slow tick only.
						if(controlCount == 0) acfData[count].setEnvironment(weather.lightStatus(), weather.aircraftLights(), weather.smokeColor());
						// Follow and interior views fall back to the look-at camera once the
						// selected aircraft stops allowing a view.
						if(flightIndex == count) if(cameraType == 2 || cameraType == 3) if(!acfData[count].canView) setCamLook(flightIndex);
						if(flightIndex == count && !acfData[count].canGate && gateVars.isOpened()) gateVars.WindowClose();
						if(acfData[count].exitLocked) exitLocked = true;
						if(!acfData[count].permitNewAircraft) permitNewAircraft = false;
						// An aircraft counts as occupying the runway when it is on it, or at
						// status 10 with clearance to line up.
						if(acfData[count].onRunway || (acfData[count].aircraftStatus == 10 && acfData[count].canAlign)) onRunway = true;
						acfData[count].timeLocked = rainVars.isDanger;
						acfData[count].canShortLand = !noShort;
						acfData[count].forceMissed = forceMissed;
						acfData[count].canAbort = canAbort;
						if(count == flightIndex && cameraType == 3 && sounds2D != null) sounds2D.setParams(acfData[flightIndex].EngineType, camInterior.wndIndex, acfData[count].currentSpeed, acfData[count].engines.engines[0].runPitch, acfData[count].onFlight, acfData[count].engines.engines[0].runFactor, false);
						// A forcedToView aircraft pulls the look-at camera to itself unless the
						// list is rebuilding or a crash happened; if it is already selected, it
						// only does so while the interior view is active.
						if(acfData[count].forcedToView && !listVars.refreshing && !crashState) if(count != flightIndex || (cameraType == 3 && (!crashState || !crashWindow))) {
							Time.timeScale = 1;
							cameraZoom = false;
							setCamLook(count);
							acfData[count].forcedToView = false;
							setIndexPosition();
						}
						// Alert and delay flags are sent to the list only when they change, and
						// skipped while the list is rebuilding.
						if(acfIndex >= 0 && !listVars.refreshing) {
							bool bAlert = acfData[count].getAlert();
							if(bAlert != acfData[count].isAlert) listVars.setAlert(acfIndex, bAlert);
							acfData[count].isAlert = bAlert;
							if(acfData[count].isDelayed != acfData[count].delayedShow) {
								acfData[count].delayedShow = acfData[count].isDelayed;
								listVars.setFlightStatus(acfIndex, acfData[count].isDelayed);
							}
						}
						if(acfData[count].isDelayed) isDelayed = true;
						// Brakes hold whenever trafficDetection finds another aircraft ahead, and
						// on every aircraft after a crash.
						acfData[count].setBrakes(trafficDetection(count) || crashed || noseCrash);
						// An abort message is spoken once, then the abort cooldown restarts at
						// abortTime.
						if(acfData[count].abortMsg) {
							wndVoice.playMessage(acfData[count].landingType == 3, acfData[count].pilotVoice, acfData[count].companyCode, acfData[count].flightCode, 12);
							acfData[count].abortMsg = false;
							currentAbort = abortTime;
						}
						// newStatus is a one-shot flag: it is cleared first, the list row is
						// updated, and the switch plays the voice message for the new status.
						if(acfData[count].newStatus) {
							acfData[count].newStatus = false;
							if(acfIndex >= 0 && !listVars.refreshing) listVars.setFlightFlag(acfIndex, acfData[count].aircraftStatus, acfData[count].canLand, acfData[count].gateName);
							switch(acfData[count].aircraftStatus) {
							case 0: break;
							case 1:
								wndVoice.playMessage(acfData[count].landingType == 3, acfData[count].pilotVoice, acfData[count].companyCode, acfData[count].flightCode, 1);
								// Status 1 counts as a missed flight unless a crash has already
								// happened.
								if(!crashState) {
									MainVars.AirportData[MainVars.CurrentAirport].AddMissed();
									titleBar.setValues();
								}
								break;
							case 2:
								wndVoice.playMessage(acfData[count].landingType == 3, acfData[count].pilotVoice, acfData[count].companyCode, acfData[count].flightCode, 11);
								break;
							case 3:
								wndVoice.playMessage(acfData[count].landingType == 3, acfData[count].pilotVoice, acfData[count].companyCode, acfData[count].flightCode, 14);
								break;
							case 4:
								wndVoice.playMessage(acfData[count].landingType == 3, acfData[count].pilotVoice, acfData[count].companyCode, acfData[count].flightCode, 2);
								break;
							case 5: break;
							case 6:
								// Status 6 refreshes the list timer at once, without waiting for
								// the one-second drift check above.
								listVars.setTimer(acfIndex, acfData[count].aircraftStatus, acfData[count].serviceTime, acfData[count].serviceMaxTime);
								wndVoice.playMessage(acfData[count].landingType == 3, acfData[count].pilotVoice, acfData[count].companyCode, acfData[count].flightCode, 3);
								break;
							case 7: break;
							case 8:
								wndVoice.playMessage(acfData[count].landingType == 3, acfData[count].pilotVoice, acfData[count].companyCode, acfData[count].flightCode, 4);
								break;
							case 9: break;
							case 10:
								wndVoice.playMessage(acfData[count].landingType == 3, acfData[count].pilotVoice, acfData[count].companyCode, acfData[count].flightCode, 5);
								break;
							case 11: break;
							case 12: break;
							case 13: break;
							case 14:
								// For status 14, if any listed aircraft is still at status 0 and
								// not in flight, the event is treated as danger: there is no
								// credit, the no-missed record is reset, and the camera jumps to
								// this aircraft. Otherwise the aircraft is scored with its
								// cycleValue and a flag telling whether all required gates are
								// owned.
								if(!crashState) {
									bool dangerCheck = false;
									if(!noDanger) {
										for(int chkAcf = 0; chkAcf < acfData.Count; chkAcf++) {
											if(acfData[chkAcf].aircraftStatus == 0 && !acfData[chkAcf].onFlight && acfData[chkAcf].listShow) {
												dangerCheck = true;
												break;
											}
										}
									}
									if(dangerCheck) {
										Time.timeScale = 1;
										cameraZoom = false;
										if(dangerSnd != null) dangerSnd.Play();
										msgDanger.msgStart(4);
										MainVars.AirportData[MainVars.CurrentAirport].resetNoMissed();
										setCamLook(count);
									} else {
										MainVars.AirportData[MainVars.CurrentAirport].AddAircraft(acfData[count].cycleValue, gateNeeded == 0);
										// Scoring can raise the level, and with it the number of
										// gates required.
										checkGates();
										titleBar.setValues();
									}
								}
								break;
							// Status 15 marks an aircraft for removal; calcList deletes it once
							// refreshList is acted on.
							case 15: listChanged = true; break;
							case 16: //Crash
								// Both crash kinds can be recorded, but only the first crash plays
								// the sound, shows the message, moves the camera and starts the
								// countdown.
								if(acfData[count].crashed) crashed = true;
								if(acfData[count].noseCrash) noseCrash = true;
								if(!crashAction) {
									Time.timeScale = 1;
									cameraZoom = false;
									if(crashSnd != null) crashSnd.Play();
									if(crashed) msgCrash.msgStart(0);
									else if(noseCrash) msgNose.msgStart(0);
									setCamLook(count);
									setIndexPosition();
									crashAction = true;
									crashTimer = crashTime;
								}
								break;
							}
						}
					}
				}
				// These take effect when the next frame's loop assigns them to each aircraft.
				noShort = exitLocked;
				forceMissed = onRunway;
				// calcStart spawns only after this goes negative and resets it after each spawn.
				lastFlightTime -= Time.deltaTime;
				if(isDelayed) MainVars.AirportData[MainVars.CurrentAirport].setDelay();
				// Time.deltaTime is already scaled, so at timeScale 4 the 10-second budget runs
				// out after about 2.5 real seconds; setSpeedUp is recorded once until key 2 resets
				// timeAccel.
				if(timeAccel > 0 && Time.timeScale > 1) {
					timeAccel -= Time.deltaTime;
					if(timeAccel < 0) {
						timeAccel = 0;
						MainVars.AirportData[MainVars.CurrentAirport].setSpeedUp();
					}
				}
				if(listChanged) refreshList = true;
				// Spawning is tried on slow ticks only, below the aircraft cap and when no
				// aircraft forbids new traffic.
				if(acfData.Count < maxAircrafts) {
					if(permitNewAircraft && !crashState && controlCount == 0) calcStart();
				}
				// A list rebuild waits while the list is still animating a refresh, since
				// refreshList stays true until calcList runs.
				if(refreshList && !listVars.refreshing && !crashState) calcList();
				// The level-up animation plays once per LevelAdd flag, and only if no crash
				// happened.
				if(MainVars.AirportData[MainVars.CurrentAirport].LevelAdd && !crashed && !noseCrash) {
					MainVars.AirportData[MainVars.CurrentAirport].LevelAdd = false;
					closeWindows();
					wndLevel.startAnimation(MainVars.AirportData[MainVars.CurrentAirport].CurrentLevel);
				}
				// A failed level reuses the crash countdown with the missed-flights message, which
				// leads to the try-again window.
				if(MainVars.AirportData[MainVars.CurrentAirport].LevelFail && !crashState) {
					closeWindows();
					if(crashSnd != null) crashSnd.Play();
					crashed = true;
					crashAction = true;
					crashTimer = crashTime;
					msgMissed.msgStart(0);
				}
				if(!crashed && !crashState && !noseCrash) menuCheck();
			}
		}
	}

	/// <summary>
	/// Returns to the fixed camera at camData[cameraIndex]; does nothing if already fixed and
	/// unfocused. flightIndex is kept, but clearing flightFocus lets a click on the same aircraft
	/// select it again.
	/// </summary>
	void setCamNull() {
		if(cameraType > 0 || flightFocus) {
			camLabel.setText(camData[cameraIndex].getTitle());
			closeWindows();
			cameraType = 0;
			if(camFollow.target != null) camFollow.target = null;
			if(camLook.target != null) camLook.target = null;
			camInterior.clear();
			if(sounds2D != null) sounds2D.setMute();
			mainCamera.transform.position = camData[cameraIndex].camPosition;
			flightFocus = false;
		}
	}
	void setCamLook(int tIndex) { setCamLook(tIndex, true); }
	/// <summary>
	/// camSelect false keeps the current cameraIndex, which the camera-cycling and first-camera
	/// keys need. Out-of-range indices, including -1, are ignored.
	/// </summary>
	void setCamLook(int tIndex, bool camSelect) {
		if(tIndex >= 0 && tIndex < acfData.Count) {
			if(MainVars.control3x) Time.timeScale = 1; //Reset timeScale on aircraft selects...
			if(MainVars.controlZoom) cameraZoom = false; //And the zoom also...
			// With controlNear on, aircraft in statuses 2..12 move the view to the nearest
			// auto-selectable camera.
			if(MainVars.controlNear) {
				if(camSelect && acfData[tIndex].aircraftStatus > 1 && acfData[tIndex].aircraftStatus < 13) cameraIndex = getCamera(acfData[tIndex].mainObject.transform.position); //And need to search near landing or takeoffs...
			}
			camLabel.setText(camData[cameraIndex].getTitle());
			closeWindows();
			cameraType = 1;
			flightIndex = tIndex;
			mainCamera.transform.position = camData[cameraIndex].camPosition;
			if(camFollow.target != null) camFollow.target = null;
			camInterior.clear();
			if(sounds2D != null) sounds2D.setMute();
			camLook.target = acfData[tIndex].mainObject.transform;
			flightFocus = true;
		}
	}
	/// <summary>
	/// Puts the camera 10 units above the aircraft, then SmoothFollow takes over with that
	/// aircraft's distance and height.
	/// </summary>
	void setCamFollow(int tIndex) {
		if(tIndex >= 0 && tIndex < acfData.Count) {
			Time.timeScale = 1;
			cameraZoom = false;
			camLabel.setText(acfData[tIndex].flightCode);
			Vector3 position = acfData[tIndex].mainObject.transform.position;
			position.y += 10;
			closeWindows();
			cameraType = 2;
			flightIndex = tIndex;
			if(camLook.target != null) camLook.target = null;
			camInterior.clear();
			if(sounds2D != null) sounds2D.setMute();
			mainCamera.transform.position = position;
			camFollow.distance = acfData[tIndex].camDistance;
			camFollow.height = acfData[tIndex].camHeight; ;
			camFollow.target = acfData[tIndex].mainObject.transform;
			flightFocus = true;
		}
	}
	/// <summary>
	/// Interior view uses the aircraft's panel and window layout, and the 2D engine sound is
	/// re-primed with the final argument true.
	/// </summary>
	void setCamInterior(int tIndex) {
		if(tIndex >= 0 && tIndex < acfData.Count) {
			Time.timeScale = 1;
			cameraZoom = false;
			camLabel.setText(acfData[tIndex].flightCode);
			closeWindows();
			cameraType = 3;
			flightIndex = tIndex;
			if(camLook.target != null) camLook.target = null;
			if(camFollow.target != null) camFollow.target = null;
			camInterior.setWindow(acfData[tIndex].PanelType, acfData[tIndex].WindowType, acfData[tIndex].interiorView);
			if(sounds2D != null) sounds2D.setParams(acfData[flightIndex].EngineType, camInterior.wndIndex, acfData[tIndex].currentSpeed, acfData[tIndex].engines.engines[0].runPitch, acfData[tIndex].onFlight, acfData[tIndex].engines.engines[0].runFactor, true);
			flightFocus = true;
		}
	}

	/// <summary>
	/// Closed before every camera change so no gate or purchase window stays bound to a previously
	/// selected aircraft.
	/// </summary>
	void closeWindows() {
		gateVars.WindowClose();
		gateBuy.WindowClose();
		wndPurchase.WindowClose();
	}

	/// <summary>
	/// Compares the gate price with the cash from the last slow tick; if short, the purchase window
	/// shows the shortfall, for example a price of 500 with 320 cash shows 180. Otherwise the gate
	/// unlocks only if buyProduct succeeds.
	/// </summary>
	void gateBuyStore() {
		float consume = MainVars.getPrice(gates.gateList[gateBuyIndex].storeName);
		if(consume > currentCash) {
			wndPurchase.WindowOpen(consume - currentCash);
		} else if(MainVars.buyProduct(gates.gateList[gateBuyIndex].storeName)) {
			if(cashSnd != null) cashSnd.Play();
			gateUnlock(gateBuyIndex);
		}
	}
	/// <summary>
	/// The voice confirmation is skipped at status 4; setGate always runs for the selected
	/// aircraft.
	/// </summary>
	void gateAssign(int gateNum) {
		if(flightIndex >= 0) {
			if(acfData[flightIndex].aircraftStatus != 4) wndVoice.playMessage((acfData[flightIndex].landingType == 3), acfData[flightIndex].pilotVoice, acfData[flightIndex].companyCode, acfData[flightIndex].flightCode, 9);
			acfData[flightIndex].setGate(gateNum, true);
		}
	}

	/// <summary>
	/// statusCheck[i] and eventCheck[i] correspond to menuClick index i, so both arrays must keep 7
	/// entries in that order.
	/// </summary>
	void menuCheck() {
		bool[] statusCheck = new bool[7];
		bool[] eventCheck = new bool[7];
		bool viewCheck = false;
		int intCount = 0;
		// The menu is built only when the list has entries and the selection is valid; otherwise
		// every entry is sent as off with status 0.
		if(showList.Count > 0 && flightIndex >= 0 && flightIndex < acfData.Count) {
			statusCheck[0] = (!acfData[flightIndex].canLand && acfData[flightIndex].aircraftStatus == 0);
			statusCheck[1] = acfData[flightIndex].canGate;
			statusCheck[2] = (!acfData[flightIndex].canPushback && acfData[flightIndex].aircraftStatus == 6);
			statusCheck[3] = (!acfData[flightIndex].canTaxi && acfData[flightIndex].aircraftStatus == 8);
			statusCheck[4] = (!acfData[flightIndex].canAlign && acfData[flightIndex].aircraftStatus == 10);
			// The hold-short entry covers statuses 10..12, while the line-up entry is offered only
			// at status 10.
			statusCheck[5] = (!acfData[flightIndex].canTakeoff && (acfData[flightIndex].aircraftStatus >= 10 && acfData[flightIndex].aircraftStatus <= 12));
			statusCheck[6] = (acfData[flightIndex].canWait && acfData[flightIndex].aircraftStatus != 7 && acfData[flightIndex].aircraftStatus != 8);
			eventCheck[0] = true;
			eventCheck[1] = (acfData[flightIndex].currentGate < 0);
			eventCheck[2] = true;
			eventCheck[3] = true;
			eventCheck[4] = true;
			eventCheck[5] = true;
			eventCheck[6] = acfData[flightIndex].isWaiting;
			menuVars.SetMenu(acfData[flightIndex].aircraftStatus, statusCheck, eventCheck, rainVars.isDanger);
		} else {
			statusCheck[0] = false;
			statusCheck[1] = false;
			statusCheck[2] = false;
			statusCheck[3] = false;
			statusCheck[4] = false;
			statusCheck[5] = false;
			statusCheck[6] = false;
			eventCheck[0] = false;
			eventCheck[1] = false;
			eventCheck[2] = false;
			eventCheck[3] = false;
			eventCheck[4] = false;
			eventCheck[5] = false;
			eventCheck[6] = false;
			menuVars.SetMenu(0, statusCheck, eventCheck, rainVars.isDanger);
		}
		if(flightIndex >= 0) {
			if(acfData[flightIndex].canView) viewCheck = true;
			intCount = acfData[flightIndex].interiorView.Count;
		}
		// Zoom and time acceleration are available only in the fixed and look-at views; follow
		// needs canView; interior needs at least one interior view from follow, or more than one
		// to cycle from inside.
		controlKeysScript[1].setEnabled(cameraType < 2);
		controlKeysScript[2].setEnabled(cameraType < 2);
		controlKeysScript[3].setEnabled((cameraType < 2 || cameraType == 3) && viewCheck);
		controlKeysScript[4].setEnabled(cameraIndex > 0 || cameraType == 2 || cameraType == 3);
		controlKeysScript[5].setEnabled(cameraType == 2 && intCount > 0 || (cameraType == 3 && intCount > 1));
		controlKeysScript[1].setChecked(cameraZoom);
		controlKeysScript[2].setChecked(Time.timeScale > 1);
		// The binocular mask and field of view (10 zoomed, 60 normal) change only when the zoom
		// state flips.
		if(binocularMask.activeSelf && !cameraZoom) {
			binocularMask.SetActive(false);
			mainCamera.fieldOfView = 60;
		} else if(!binocularMask.activeSelf && cameraZoom) {
			binocularMask.SetActive(true);
			mainCamera.fieldOfView = 10;
		}
	}

	void menuClick(int index) {
		// Menu actions apply only if the selection is unchanged since this frame's snapshot, so a
		// late click cannot hit a newly selected aircraft.
		if(flightIndex == clickIndex && flightIndex < acfData.Count) {
			switch(index) {
			case 0: // Allow landing
				wndVoice.playMessage((acfData[flightIndex].landingType == 3), acfData[flightIndex].pilotVoice, acfData[flightIndex].companyCode, acfData[flightIndex].flightCode, 15);
				acfData[flightIndex].canLand = true;
				int listIndex = getIndex(flightIndex);
				if(listIndex >= 0) listVars.setFlightFlag(listIndex, acfData[flightIndex].aircraftStatus, acfData[flightIndex].canLand, acfData[flightIndex].gateName);
				break;
			case 1: // Assign gate
				for(int gC = 0; gC < gates.gateList.Length; gC++) {
					// Gate codes: 3 usable, 1 wrong type, 2 full, 0 locked. Later checks override
					// earlier ones, so locked beats full, which beats wrong type; a full type-0
					// gate offered to a landingType 2 aircraft shows 2.
					int gateCheck = 3;
					// Gate type 0 takes landingType 0 or 1, type 1 takes 1 or 2, and type 2 takes
					// only 3.
					switch(gates.gateList[gC].gateType) {
					case 0:
						if((acfData[flightIndex].landingType != 0) && (acfData[flightIndex].landingType != 1)) gateCheck = 1;
						break;
					case 1:
						if((acfData[flightIndex].landingType != 1) && (acfData[flightIndex].landingType != 2)) gateCheck = 1;
						break;
					case 2:
						if(acfData[flightIndex].landingType != 3) gateCheck = 1;
						break;
					}
					if(gates.gateList[gC].gateFull()) gateCheck = 2;
					if(gates.gateList[gC].gateLocked()) gateCheck = 0;
					gateVars.setGate(gC, gateCheck);
				}
				gateVars.WindowOpen(MainVars.correctString("GATE TO", "PORTÃO PARA", "PARKING PARA") + " " + acfData[flightIndex].flightCode);
				break;
			case 2: // Permit pushback
				if(!rainVars.isDanger) {
					wndVoice.playMessage((acfData[flightIndex].landingType == 3), acfData[flightIndex].pilotVoice, acfData[flightIndex].companyCode, acfData[flightIndex].flightCode, 10);
					acfData[flightIndex].canPushback = true;
				}
				break;
			case 3: // Start taxiing off
				wndVoice.playMessage((acfData[flightIndex].landingType == 3), acfData[flightIndex].pilotVoice, acfData[flightIndex].companyCode, acfData[flightIndex].flightCode, 9);
				// Taxi clearance is granted only once a gate has been assigned, though the message
				// plays either way.
				if(acfData[flightIndex].currentGate >= 0) acfData[flightIndex].canTaxi = true;
				break;
			case 4: // Set for takeoff
				if(!rainVars.isDanger) {
					wndVoice.playMessage((acfData[flightIndex].landingType == 3), acfData[flightIndex].pilotVoice, acfData[flightIndex].companyCode, acfData[flightIndex].flightCode, 13);
					// Line-up without takeoff clearance, whereas case 5 sets both flags.
					acfData[flightIndex].canTakeoff = false;
					acfData[flightIndex].canAlign = true;
				}
				break;
			case 5: // Setf for hold
				// During dangerous weather this is still allowed once the aircraft is past status
				// 10.
				if(!rainVars.isDanger || acfData[flightIndex].aircraftStatus > 10) {
					wndVoice.playMessage((acfData[flightIndex].landingType == 3), acfData[flightIndex].pilotVoice, acfData[flightIndex].companyCode, acfData[flightIndex].flightCode, 6);
					acfData[flightIndex].canTakeoff = true;
					acfData[flightIndex].canAlign = true;
				}
				break;
			case 6: // Hold flight
				// Toggles holding; resuming at status 3 also grants permission to cross.
				if(acfData[flightIndex].isWaiting) {
					wndVoice.playMessage((acfData[flightIndex].landingType == 3), acfData[flightIndex].pilotVoice, acfData[flightIndex].companyCode, acfData[flightIndex].flightCode, 8);
					if(acfData[flightIndex].aircraftStatus == 3 && !acfData[flightIndex].canCross) acfData[flightIndex].canCross = true;
					acfData[flightIndex].isWaiting = false;
				} else {
					wndVoice.playMessage((acfData[flightIndex].landingType == 3), acfData[flightIndex].pilotVoice, acfData[flightIndex].companyCode, acfData[flightIndex].flightCode, 7);
					acfData[flightIndex].isWaiting = true;
				}
				break;
			}
		}
	}

	/// <summary>
	/// Linear search of showList; returns the list row of an acfData index, or -1 when it is not
	/// listed.
	/// </summary>
	int getIndex(int acfID) {
		int result = -1;
		for(int v = 0; v < showList.Count; v++) {
			if(showList[v] == acfID) {
				result = v;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Tears down lights, aircraft, list, monitor, gates and road traffic after saving the level,
	/// then arms the two-second exit countdown that Update turns into a scene load chosen by
	/// exitMode.
	/// </summary>
	public virtual void exitGame() {
		weather.clearLights();
		setCamNull();

		MainVars.AirportData[MainVars.CurrentAirport].SaveLevel();
		for(int count = 0; count < acfData.Count; count++) acfData[count].killAll();
		listVars.Clear();
		if(towerMonitor3 != null) towerMonitor3.dataClear();
		if(gates != null) gates.killAll();
		if(roadControl != null) roadControl.killAll = true;
		exitCount = 2;
	}
	/// <summary>
	/// Only sets the mode and resets the camera; the scene load itself happens when exitGame runs
	/// the countdown.
	/// </summary>
	public virtual void reloadGame() {
		weather.clearLights();
		setCamNull();
		exitMode = 1;
	}
	/// <summary>
	/// Polled by the loading bar; it needs the async load that Update starts before it opens the
	/// bar.
	/// </summary>
	public virtual void dataLoad() { loadingBar.setValue(async.progress); }

	void calcList() {
		bool bCheck = false;
		int tmpIndex;
		List<int> chkList = new List<int>();
		// The old order is copied so the rebuild can tell whether the visible list changed.
		for(tmpIndex = 0; tmpIndex < showList.Count; tmpIndex++) chkList.Add(showList[tmpIndex]);
		showList.Clear();
		// Removal runs from the highest index down so RemoveAt never shifts an entry not yet
		// visited. A removed lower entry shifts the selection: with flightIndex 5, removing index
		// 2 makes it 4; removing the selected aircraft itself clears it to -1.
		for(tmpIndex = acfData.Count - 1; tmpIndex >= 0; tmpIndex--) {
			if(acfData[tmpIndex].aircraftStatus == 15) {
				if(flightIndex == tmpIndex) {
					flightIndex = -1;
					setCamNull();
				} else if(flightIndex > tmpIndex) flightIndex--;
				acfData[tmpIndex].killAll();
				acfData.RemoveAt(tmpIndex);
			}
		}
		// Rebuilt in descending index order, so the most recently added aircraft appear first.
		for(tmpIndex = acfData.Count - 1; tmpIndex >= 0; tmpIndex--) if(acfData[tmpIndex].listShow && (acfData[tmpIndex].aircraftStatus != 15)) showList.Add(tmpIndex);
		bCheck = (chkList.Count != showList.Count);
		if(!bCheck) for(tmpIndex = 0; tmpIndex < showList.Count; tmpIndex++) if(showList[tmpIndex] != chkList[tmpIndex]) {
				bCheck = true;
				break;
			}
		// The list and the tower monitor are refilled only when the order or count changed;
		// ListFill then calls aircraftItem for each row.
		if(bCheck) {
			if(towerMonitor3 != null) towerMonitor3.dataClear();
			listVars.ListFill(showList.Count, false);
		}
		refreshList = false;
	}
	void setIndexPosition() {
		int tmpID = getIndex(flightIndex);
		if(tmpID >= 0) listVars.setPosition(tmpID);
	}
	/// <summary>
	/// Row callback from the list: fills row index from acfData[showList[index]] and adds the same
	/// flight to the tower monitor.
	/// </summary>
	void aircraftItem(int index) {
		listVars.setName(index, acfData[showList[index]].flightCode);
		listVars.setModel(index, acfData[showList[index]].AircraftName);
		listVars.setCompany(index, acfData[showList[index]].livery.Icon);
		listVars.setFlightFlag(index, acfData[showList[index]].aircraftStatus, acfData[showList[index]].canLand, acfData[showList[index]].gateName);
		listVars.setFlightStatus(index, acfData[showList[index]].isDelayed);
		listVars.setAlert(index, acfData[showList[index]].getAlert());
		listVars.setIndex(index, (flightIndex == showList[index]));
		listVars.setTimer(index, acfData[showList[index]].aircraftStatus, acfData[showList[index]].serviceTime, acfData[showList[index]].serviceMaxTime);
		if(towerMonitor3 != null) towerMonitor3.dataAdd(acfData[showList[index]].flightCode, acfData[showList[index]].flightCode, acfData[showList[index]].livery.Icon, acfData[showList[index]].aircraftStatus, acfData[showList[index]].canLand, acfData[showList[index]].gateName, acfData[showList[index]].isDelayed);
	}
	void aircraftClick(int index) {
		// List clicks are ignored after a crash or if the row points past acfData.
		if(index < showList.Count && !crashed && !noseCrash && showList[index] < acfData.Count) {
			setCamLook(showList[index]);
			listVars.setPosition(index);
		}
	}

	void calcStart() {
		// Free gates are counted per type among unlocked, empty gates, then reduced by aircraft
		// still needing one (statuses 0, 2, 3, 4). A landingType 1 aircraft takes one from both
		// the land and over counts. For example, with one free type-0 gate and one landingType-0
		// aircraft at status 0, landFree drops to 0 and nothing of that type spawns.
		if(lastFlightTime < 0) {
			List<int> tmpList = new List<int>();
			int landFree = 0, overFree = 0, takeFree = 0;
			tmpList.Clear();
			for(int counter = 0; counter < gates.gateList.Length; counter++) if(!gates.gateList[counter].gateLocked() && gates.gateList[counter].gateFree()) switch(gates.gateList[counter].gateType) {
					case 0: landFree++; break;
					case 1: overFree++; break;
					case 2: takeFree++; break;
					}
			for(int counter = 0; counter < acfData.Count; counter++) if((acfData[counter].aircraftStatus == 0) || (acfData[counter].aircraftStatus == 2) || (acfData[counter].aircraftStatus == 3) || (acfData[counter].aircraftStatus == 4)) switch(acfData[counter].landingType) {
					case 0:
						if(landFree > 0) landFree--;
						break;
					case 1:
						if(landFree > 0) landFree--;
						if(overFree > 0) overFree--;
						break;
					case 2:
						if(overFree > 0) overFree--;
						break;
					case 3:
						if(takeFree > 0) takeFree--;
						break;
					}
			if((landFree > 0) || (overFree > 0) || (takeFree > 0)) {
				// Only liveries whose landingType equals sortIndex are candidates, and only if a
				// matching free count remains.
				for(int counter = 0; counter < liveryList.Count; counter++) if(Liveries.aircraftData[liveryList[counter].aircraft].landingType == sortIndex) switch(Liveries.aircraftData[liveryList[counter].aircraft].landingType) {
						case 0:
							if(landFree > 0) tmpList.Add(counter);
							break;
						case 1:
							if((landFree > 0) || (overFree > 0)) tmpList.Add(counter);
							break;
						case 2:
							if(overFree > 0) tmpList.Add(counter);
							break;
						case 3:
							if(takeFree > 0) tmpList.Add(counter);
							break;
						}
				if(tmpList.Count > 0) {
					Resources.UnloadUnusedAssets();

					int rndIndex = Random.Range(0, tmpList.Count);
					if(rndIndex > tmpList.Count - 1) rndIndex = tmpList.Count - 1;
					int selIndex = tmpList[rndIndex];
					float landIncome = Liveries.aircraftData[liveryList[selIndex].aircraft].incomeLand * incomeFactor;
					GameObject tmpObject = Instantiate(mainMeshes[Liveries.aircraftData[liveryList[selIndex].aircraft].meshIndex]);
					tmpObject.SetActive(true);
					AircraftControl acfScript = (AircraftControl)tmpObject.GetComponent("AircraftControl");
					acfScript.create(Liveries.aircraftData[liveryList[selIndex].aircraft].liveries[liveryList[selIndex].livery], Liveries.aircraftData[liveryList[selIndex].aircraft].landingType, landIncome, getFlight(Liveries.aircraftData[liveryList[selIndex].aircraft].liveries[liveryList[selIndex].livery]), Liveries.aircraftData[liveryList[selIndex].aircraft].camDistance, Liveries.aircraftData[liveryList[selIndex].aircraft].camHeight, Liveries.aircraftData[liveryList[selIndex].aircraft].lightMap, Liveries.aircraftData[liveryList[selIndex].aircraft].landingMap);
					acfData.Add(acfScript);
					acfScript.pilotVoice = wndVoice.getVoice();
					acfScript.companyCode = Liveries.aircraftData[liveryList[selIndex].aircraft].liveries[liveryList[selIndex].livery].CompanyCode;
					acfScript.flightStart(runway);
					// Each spawn shortens the base gap by 1%, down to 30 seconds; the next gap is
					// drawn from minTime to 1.5 times minTime, so 180 becomes 178.2 and the gap
					// falls between 178.2 and 267.3 seconds.
					minTime *= 0.99f;
					if(minTime < 30) minTime = 30;
					lastFlightTime = Random.Range(minTime, minTime * 1.5f);
					wndVoice.playMessage(acfScript.landingType == 3, acfScript.pilotVoice, acfScript.companyCode, acfScript.flightCode, 0);
					refreshList = true;
				}
			}
			// Advances even when nothing spawned, so the next slow tick tries the next aircraft
			// type.
			sortIndex++;
			if(sortIndex > 3) sortIndex = 0;
		}
	}

	void gateFill() {
		int tmpCount = 0, timeCount = 0, i;
		List<int> chkLand = new List<int>();
		List<int> chkOver = new List<int>();
		List<int> chkTake = new List<int>();
		List<int> tLand = new List<int>();
		List<int> tOver = new List<int>();
		List<int> tTake = new List<int>();
		List<LiveryList> tmpList = new List<LiveryList>();
		// Selection flags and incomeFactor must be set before the pools are built.
		readAircraftSelected();
		tLand.Clear();
		tOver.Clear();
		tTake.Clear();
		chkLand.Clear();
		chkOver.Clear();
		chkTake.Clear();
		liveryList.Clear();
		tmpList.Clear();
		gateCount = 0;
		for(int tIndex = 0; tIndex < Liveries.aircraftData.Count; tIndex++) {
			for(int chkIndex = 0; chkIndex < Liveries.aircraftData[tIndex].liveries.Count; chkIndex++) {
				// Liveries whose productID ends in "_0" go to the default pool tmpList; others
				// enter liveryList only when selected and owned. The t* and chk* lists hold
				// per-type indices into those two pools, and landingType 1 is listed as both land
				// and over.
				if(Liveries.aircraftData[tIndex].liveries[chkIndex].productID.Substring(Liveries.aircraftData[tIndex].liveries[chkIndex].productID.Length - 2).CompareTo("_0") == 0) {
					tmpList.Add(new LiveryList(tIndex, chkIndex));
					switch(Liveries.aircraftData[tIndex].landingType) {
					case 0: tLand.Add(tmpList.Count - 1); break;
					case 1:
						tLand.Add(tmpList.Count - 1);
						tOver.Add(tmpList.Count - 1);
						break;
					case 2: tOver.Add(tmpList.Count - 1); break;
					case 3: tTake.Add(tmpList.Count - 1); break;
					}
				} else if(Liveries.aircraftData[tIndex].liveries[chkIndex].Selected) if(MainVars.isOwn(Liveries.aircraftData[tIndex].liveries[chkIndex].productID)) {
						liveryList.Add(new LiveryList(tIndex, chkIndex));
						switch(Liveries.aircraftData[tIndex].landingType) {
						case 0: chkLand.Add(liveryList.Count - 1); break;
						case 1:
							chkLand.Add(liveryList.Count - 1);
							chkOver.Add(liveryList.Count - 1);
							break;
						case 2: chkOver.Add(liveryList.Count - 1); break;
						case 3: chkTake.Add(liveryList.Count - 1); break;
						}
					}
			}
		}
		// Default liveries are appended after the owned ones, so their type indices are shifted by
		// lPos; with 3 owned entries, tLand position 0 becomes liveryList index 3.
		int lPos = liveryList.Count;
		if(permitEmptyTerminal) {
			if(liveryList.Count < 2) {
				for(i = 0; i < tmpList.Count; i++) liveryList.Add(tmpList[i]);
				for(i = 0; i < tLand.Count; i++) chkLand.Add(tLand[i] + lPos);
				for(i = 0; i < tOver.Count; i++) chkOver.Add(tOver[i] + lPos);
				for(i = 0; i < tTake.Count; i++) chkTake.Add(tTake[i] + lPos);
			}
		} else {
			// When fewer than 2 owned liveries can use land or over gates, all default
			// land-capable liveries are appended, and those also listed as over go into chkOver
			// too.
			if((chkLand.Count < 2) || (chkOver.Count < 2)) if(tLand.Count > 0) for(i = 0; i < tLand.Count; i++) {
						liveryList.Add(tmpList[tLand[i]]);
						chkLand.Add(i + lPos);
						if(tOver.Contains(tLand[i])) chkOver.Add(i + lPos);
					}
			lPos = liveryList.Count;
			// Default takeoff-type liveries are added only when fewer than 2 owned ones exist.
			if(chkTake.Count < 2 && tTake.Count > 0) for(i = 0; i < tTake.Count; i++) {
						liveryList.Add(tmpList[tTake[i]]);
						chkTake.Add(i + lPos);
					}
		}
		List<float> chkTimes = new List<float>();
		List<float> gateTimes = new List<float>();
		List<int> gateUsed = new List<int>();
		// At most maxAircrafts - 2 aircraft (14 by default) are parked at start, leaving room for
		// arrivals.
		int aircraftCounter = maxAircrafts - 2;
		// The first departure is 15..19 seconds in, since the integer Random.Range excludes its
		// maximum.
		float factStart = Random.Range(15, 20);
		for(int gateCounter = 0; gateCounter < gates.gateList.Length; gateCounter++) {
			int aircraftIndex = -1;
			// Counts every unlocked gate, whether or not an aircraft was placed, for gateCount.
			if(!gates.gateList[gateCounter].gateLocked()) tmpCount++;
			switch(gates.gateList[gateCounter].gateType) {
			case 0:
				if(chkLand.Count > 0) aircraftIndex = chkLand[Random.Range(0, chkLand.Count)];
				break;
			case 1:
				if(chkOver.Count > 0) aircraftIndex = chkOver[Random.Range(0, chkOver.Count)];
				break;
			case 2:
				if(chkTake.Count > 0) aircraftIndex = chkTake[Random.Range(0, chkTake.Count)];
				break;
			}
			if(aircraftIndex >= 0 && aircraftCounter > 0) {
				if(aircraftIndex > liveryList.Count - 1) aircraftIndex = liveryList.Count - 1;
				float landIncome = Liveries.aircraftData[liveryList[aircraftIndex].aircraft].incomeLand * incomeFactor;
				// Locked gates get a parked aircraft only at densityStatic 3; such aircraft
				// receive no departure time.
				if(!gates.gateList[gateCounter].gateLocked() || (gates.gateList[gateCounter].gateLocked() && MainVars.densityStatic == 3)) {
					GameObject tmpObject = Instantiate(mainMeshes[Liveries.aircraftData[liveryList[aircraftIndex].aircraft].meshIndex]);
					tmpObject.SetActive(true);
					AircraftControl acfScript = (AircraftControl)tmpObject.GetComponent("AircraftControl");
					acfScript.create(Liveries.aircraftData[liveryList[aircraftIndex].aircraft].liveries[liveryList[aircraftIndex].livery], Liveries.aircraftData[liveryList[aircraftIndex].aircraft].landingType, landIncome, getFlight(Liveries.aircraftData[liveryList[aircraftIndex].aircraft].liveries[liveryList[aircraftIndex].livery]), Liveries.aircraftData[liveryList[aircraftIndex].aircraft].camDistance, Liveries.aircraftData[liveryList[aircraftIndex].aircraft].camHeight, Liveries.aircraftData[liveryList[aircraftIndex].aircraft].lightMap, Liveries.aircraftData[liveryList[aircraftIndex].aircraft].landingMap);
					acfData.Add(acfScript);
					acfScript.pilotVoice = wndVoice.getVoice();
					acfScript.companyCode = Liveries.aircraftData[liveryList[aircraftIndex].aircraft].liveries[liveryList[aircraftIndex].livery].CompanyCode;
					// gateUsed runs parallel to the gate array, holding the acfData index or -1.
					gateUsed.Add(acfData.Count - 1);
					if(!gates.gateList[gateCounter].gateLocked()) {
						timeCount++;
						gateTimes.Add(factStart);
						// Each later departure is spaced 0.7 to 1.3 times minTime after the
						// previous one.
						factStart += Random.Range(minTime * 0.7f, minTime * 1.3f);
					}
					aircraftCounter--;
				} else gateUsed.Add(-1);
			} else gateUsed.Add(-1);
		}
		// Shuffles the departure times by drawing a random remaining entry each pass, so departure
		// order does not follow gate order.
		for(int gateCounter = 0; gateCounter < timeCount; gateCounter++) {
			int rndPos = 0;
			if(gateTimes.Count > 1) rndPos = Random.Range(0, gateTimes.Count);
			chkTimes.Add(gateTimes[rndPos]);
			gateTimes.RemoveAt(rndPos);
		}
		gateCount = tmpCount;
		int tmpTimePos = 0;
		// Times are handed out in gate order; their count matches because a time was created only
		// for unlocked gates that received an aircraft.
		for(int gateCounter = 0; gateCounter < gates.gateList.Length; gateCounter++) if(gateUsed[gateCounter] >= 0) if(!gates.gateList[gateCounter].gateLocked()) {
					acfData[gateUsed[gateCounter]].darkStart(runway, gateCounter, chkTimes[tmpTimePos], true);
					tmpTimePos++;
				} else if(gateUsed[gateCounter] >= 0) acfData[gateUsed[gateCounter]].darkStart(runway, gateCounter, 0, false);
		checkGates();
		calcList();
		// Focuses the first aircraft; setCamLook ignores index 0 when nothing was spawned.
		setCamLook(0);
	}
	void gateUnlock(int gateIndex) {
		gates.gateList[gateIndex].gateUnlock();
		gateCount++;
		checkGates();
		// An aircraft parked at a gate while it was locked is restarted with a departure delay of
		// minTime to 1.5 times minTime.
		if(gates.gateList[gateIndex].gateFull()) {
			for(int counter = 0; counter < acfData.Count; counter++) if(acfData[counter].currentGate == gateIndex) {
					float factStart = Random.Range(minTime, minTime * 1.5f);
					acfData[counter].darkStart(runway, gateIndex, factStart, true);
				}
			calcList();
		}
	}
	void checkGates() {
		int needGates = 0;
		if(gateTable != null) {
			for(int counter = 0; counter < gateTable.Length; counter++) {
				// Keeps the Gates value of the last entry whose Level is at or below the current
				// level; with entries (1,2), (3,4), (6,6) at level 4 it needs 4 gates, so with 3
				// unlocked gateNeeded becomes 4.
				if(gateTable[counter].Level > MainVars.AirportData[MainVars.CurrentAirport].CurrentLevel) break;
				needGates = gateTable[counter].Gates;
			}
		}
		if(needGates > gateCount) gateNeeded = needGates;
		else gateNeeded = 0;
	}

	string getFlight(AircraftLiveries livery) {
		string result = string.Empty;
		while(result.Length == 0) {
			// The ICAO code is followed by four digits, each 1..8 because the integer maximum is
			// exclusive; the loop retries until no existing aircraft has that code.
			result = livery.ICAO + Random.Range(1, 9).ToString("0") + Random.Range(1, 9).ToString("0") + Random.Range(1, 9).ToString("0") + Random.Range(1, 9).ToString("0");
			for(int tIndex = 0; tIndex < acfData.Count; tIndex++) {
				if(acfData[tIndex].flightCode == result) {
					result = string.Empty;
					break;
				}
			}
		}
		return result;
	}
	void readAircraftSelected() {
		// The file name ends in the two-digit, one-based airport number, so CurrentAirport 0 gives
		// "01".
		int airportNum = MainVars.CurrentAirport + 1;
		string readFile = "1A20B0C8D1EF0" + airportNum.ToString("00");
		List<string> chkSelected = new List<string>();
		chkSelected.Clear();
		float gateValue = 0;
		if(MainVars.checkFile(readFile)) {
			BinaryFile vFile = new BinaryFile(readFile);
			string tmpStr = string.Empty;
			if(vFile.fileOk()) {
				// Stored as a count followed by that many encrypted product ids; only ids the
				// player owns are kept.
				int airCount = vFile.readWord();
				for(int airIndex = 0; airIndex < airCount; airIndex++) {
					tmpStr = vFile.readEncryptString();
					if(MainVars.isOwn(tmpStr)) chkSelected.Add(tmpStr);
				}
			}
			vFile.Close();
		}
		for(int tIndex = 0; tIndex < Liveries.aircraftData.Count; tIndex++) {
			for(int chkIndex = 0; chkIndex < Liveries.aircraftData[tIndex].liveries.Count; chkIndex++) {
				// With a saved selection, defaults are selected only when fewer than 2 owned ids
				// were saved, and each other livery is selected if its id is listed; gateValue
				// counts those matches. Without one, only defaults are selected.
				if(chkSelected.Count > 0) {
					Liveries.aircraftData[tIndex].liveries[chkIndex].Selected = false;
					if(Liveries.aircraftData[tIndex].liveries[chkIndex].productID.Substring(Liveries.aircraftData[tIndex].liveries[chkIndex].productID.Length - 2).CompareTo("_0") == 0) {
						if(chkSelected.Count < 2) Liveries.aircraftData[tIndex].liveries[chkIndex].Selected = true;
					} else for(int selIndex = 0; selIndex < chkSelected.Count; selIndex++) if(chkSelected[selIndex].CompareTo(Liveries.aircraftData[tIndex].liveries[chkIndex].productID) == 0) {
								Liveries.aircraftData[tIndex].liveries[chkIndex].Selected = true;
								gateValue += 1;
								break;
							}
				} else {
					if(Liveries.aircraftData[tIndex].liveries[chkIndex].productID.Substring(Liveries.aircraftData[tIndex].liveries[chkIndex].productID.Length - 2).CompareTo("_0") == 0) Liveries.aircraftData[tIndex].liveries[chkIndex].Selected = true;
					else Liveries.aircraftData[tIndex].liveries[chkIndex].Selected = false;
				}
			}
		}
		// More selected liveries raise income: 3 matches give 1.0, 8 give 2.0, and 23 or more
		// reach the cap of 5; fewer than 3 stay at 1.
		incomeFactor = (gateValue + 2) / 5;
		if(incomeFactor < 1) incomeFactor = 1;
		if(incomeFactor > 5) incomeFactor = 5;
	}
	/// <summary>
	/// Returns true when another slow aircraft's stop sensor lies within range and inside the
	/// sensor cone in front of this aircraft's first sensor. The larger sensorRadius of the pair
	/// sets the range.
	/// </summary>
	public virtual bool trafficDetection(int colIndex) {
		bool result = false;
		int flightStatus = acfData[colIndex].aircraftStatus;
		if(flightStatus < 15 && !acfData[colIndex].isWaiting) {
			int currGate = acfData[colIndex].currentGate;
			bool onFlight = acfData[colIndex].onFlight;
			// Only aircraft in these statuses and moving below speed 3 are checked.
			if((flightStatus == 0 && !onFlight) || flightStatus == 2 || flightStatus == 9 || flightStatus == 11 || flightStatus == 13) {
				if(acfData[colIndex].currentSpeed < 3) {
					Vector3 myForward = acfData[colIndex].stopSensors[0].transform.forward;
					Vector3 myPosition = acfData[colIndex].stopSensors[0].transform.position;
					float maxAngle = acfData[colIndex].sensorAngle;
					for(int colCount = 0; colCount < acfData.Count; colCount++) {
						int chkStatus = acfData[colCount].aircraftStatus;
						if(chkStatus < 15 && colCount != colIndex && acfData[colCount].currentSpeed < 3) {
							float currentDist = acfData[colIndex].sensorRadius;
							int chkGate = acfData[colCount].currentGate;
							float tmpDist = acfData[colCount].sensorRadius;
							if(tmpDist > currentDist) currentDist = tmpDist;
							// For this aircraft at status 2, others at 2..4 block it. Given the
							// statuses admitted above, the second clause reduces to the other
							// aircraft being at status 2 with a gate, or at 7..13.
							if(
								(flightStatus == 2 && (chkStatus == 2 || chkStatus == 3 || chkStatus == 4)) ||
								(!((flightStatus != 2 || currGate < 0) && (flightStatus == 3 || flightStatus == 4)) && ((chkStatus == 2 && chkGate >= 0) || (chkStatus >= 7 && chkStatus <= 13)))
							) {
								// Sensors are scanned from last to first and stop at the first
								// hit, so the nose check runs only when no higher sensor of that
								// aircraft is already in range.
								for(int sensorCount = acfData[colCount].stopSensors.Length - 1; sensorCount >= 0; sensorCount--) {
									Vector3 selPosition = acfData[colCount].stopSensors[sensorCount].transform.position;
									if(Vector3.Distance(myPosition, selPosition) < currentDist) {
										float diffAngle = Mathf.Abs(Vector3.Angle(myForward, selPosition - myPosition));
										if(diffAngle < maxAngle) {
											result = true;
											// A hit on the other aircraft's first sensor while it
											// also faces back within its own sensorAngle counts as
											// a head-on meeting, and both aircraft are flagged
											// with setNoseCrash.
											if(sensorCount == 0) {
												Vector3 chkForward = acfData[colCount].stopSensors[0].transform.forward;
												float diffPoint = Mathf.Abs(Vector3.Angle(chkForward, myPosition - selPosition));
												float posDist = Vector3.Distance(selPosition, myPosition);
												if(posDist < currentDist && diffPoint < acfData[colCount].sensorAngle) {
													acfData[colIndex].setNoseCrash();
													acfData[colCount].setNoseCrash();
												}
											}
										}
									}
									if(result) break;
								}
							}
						}
						if(result) break;
					}
				}
			}
		}
		return result;
	}

	void windCheck() {
		windTime -= Time.deltaTime;
		if(windTime < 0) {
			// Every 50..99 seconds a new speed of 5..15 is drawn, with direction 250..289 for
			// runway 1 or 70..119 otherwise.
			windTime = Random.Range(50, 100);
			windSpeed = Random.Range(5, 16);
			if(runway == 1) windDir = Random.Range(250, 290);
			else windDir = Random.Range(70, 120);
		}
		// Heading moves 5 degrees per second toward the target, so going from 80 to 100 takes
		// about 4 seconds; the next lines wrap it into [0, 360).
		if(windHeading < windDir) windHeading += 5 * Time.deltaTime;
		if(windHeading > windDir) windHeading -= 5 * Time.deltaTime;
		if(windHeading < 0) windHeading += 360;
		if(windHeading >= 360) windHeading -= 360;
		if(towerMonitor2 != null) towerMonitor2.setWind(windHeading, windSpeed, runway);

	}

	void rainCheck() {
		// Weather events start only from level 2 on.
		if(MainVars.AirportData[MainVars.CurrentAirport].CurrentLevel >= 2) {
			if(!rainVars.isRaining && !rainControl) {
				// Each frame draws one of 150000 values, and only the listed cases start weather,
				// so each has a 1-in-150000 chance per frame. The storm case needs level 5 and is
				// skipped for CurrentAirport 3, which uses the Snow trigger instead.
				int getCondition = Random.Range(0, 150000);
				switch(getCondition) {
				case 2225:
					if(towerMonitor2 != null) towerMonitor2.precipitation(1);
					weather.startRain();
					if(MainVars.CurrentAirport == 3) rainAnimator.SetTrigger("Snow");
					else rainAnimator.SetTrigger("Light");
					break;
				case 4780:
					if(towerMonitor2 != null) towerMonitor2.precipitation(1);
					weather.startRain();
					if(MainVars.CurrentAirport == 3) rainAnimator.SetTrigger("Snow");
					else rainAnimator.SetTrigger("Medium");
					break;
				case 6366:
					if(MainVars.AirportData[MainVars.CurrentAirport].CurrentLevel >= 5 && MainVars.CurrentAirport != 3) {
						if(towerMonitor2 != null) towerMonitor2.precipitation(2);
						weather.startRain();
						rainAnimator.SetTrigger("Storm");
					}
					break;
				case 8774:
					if(towerMonitor2 != null) towerMonitor2.precipitation(1);
					weather.startRain();
					if(MainVars.CurrentAirport == 3) rainAnimator.SetTrigger("Snow");
					else rainAnimator.SetTrigger("Continuous");
					break;
				}
			} else if(rainVars.isRaining && !rainControl) {
				rainControl = rainVars.isRaining;
			} else if(!rainVars.isRaining && rainControl) {
				rainControl = rainVars.isRaining;
				weather.stopRain();
				if(towerMonitor2 != null) towerMonitor2.precipitation(0);
			}
		}
	}

	/// <summary>
	/// Starts from the current camera's distance, so it switches only when an auto-selectable
	/// camera is strictly closer to the aircraft.
	/// </summary>
	int getCamera(Vector3 acfPos) {
		int result = cameraIndex;
		float compDistance = Vector3.Distance(acfPos, camData[cameraIndex].camPosition);
		for(int index = 0; index < camData.Length; index++) {
			if(camData[index].isAutoSelectable) {
				float chkDistance = Vector3.Distance(acfPos, camData[index].camPosition);
				if(chkDistance < compDistance) {
					result = index;
					compDistance = chkDistance;
				}
			}
		}
		return result;
	}

	void controlCheck() {
		// Locked windows or pause cancel any drag or pending press.
		if(MainVars.WindowLocked || MainVars.GamePaused) {
			touchFinger = -1;
			padSelected = -1;
			controlSelected = -1;
		} else {
			bool wndSelected = false;
			Vector3 eulerAngles = new Vector3();
			Vector3 currPos = inputData.getPosition();
			float currx = currPos.x;
			// y is flipped to a top-left origin to match the touch rectangle; movement is measured
			// from the previous touch before it is updated.
			float curry = Screen.height - currPos.y;
			float movex = currx - touchX;
			float movey = curry - touchY;
			if(inputData.getButtonDown()) { //Down
				// Presses outside the touch rectangle are ignored entirely.
				if(currx >= tchX && currx < tchX + tchW && curry >= tchY && curry < tchY + tchH) {
					Ray ray = mainCamera.ScreenPointToRay(currPos);
					Ray wndRay = windowCamera.ScreenPointToRay(currPos);
					RaycastHit hit = new RaycastHit();
					// The window camera is tested first, so control keys and the pause button take
					// priority over gate pads and aircraft in the scene.
					if(Physics.Raycast(wndRay.origin, wndRay.direction, out hit, 1000)) {
						for(int n = 0; n < controlKeysScript.Length; n++) if(hit.transform.name == controlKeys[n].name && controlKeysScript[n].getState() > 0 && controlKeysScript[n].canSelect) {
								controlKeysScript[n].setPressed();
								controlSelected = n;
								touchFinger = -1;
								break;
							}
						if(controlSelected < 0 && hit.transform.name == pauseButton.name && pauseButton.getState() == 0) {
							pauseButton.setState(1);
							controlSelected = 99;
							touchFinger = -1;
						}
					}
					if(Physics.Raycast(ray.origin, ray.direction, out hit, 1000)) {
						if(controlSelected < 0) {
							// Gate pads are matched by object name "Pad" plus the gate index.
							for(int gCount = 0; gCount < gates.gateList.Length; gCount++) if(hit.transform.name == "Pad" + gCount.ToString("0")) {
									padSelected = gCount;
									touchFinger = -1;
									break;
								}
						}
						if(controlSelected < 0 && padSelected < 0) {
							// Aircraft are matched by object name against their flight code;
							// clicking the already-focused aircraft does nothing, and in follow or
							// interior view a viewable aircraft is followed rather than looked at.
							for(int acfCount = 0; acfCount < showList.Count; acfCount++) if(hit.transform.name == acfData[showList[acfCount]].flightCode && showList[acfCount] < acfData.Count) if(showList[acfCount] != flightIndex || !flightFocus) {
									if((cameraType == 2 || cameraType == 3) && acfData[showList[acfCount]].canView) setCamFollow(showList[acfCount]);
									else setCamLook(showList[acfCount]);
									setIndexPosition();
									wndSelected = true;
								}
						}
					}
					// A press that hits nothing starts a camera drag.
					if(controlSelected < 0 && padSelected < 0 && !wndSelected) {
						touchX = currx;
						touchY = curry;
						movex = 0;
						movey = 0;
						touchFinger = 0;
					}
				}
			} else if(inputData.getButtonUp()) { //Up
				touchFinger = -1;
				// Releasing a pad opens the buy window; gateBuyIndex is then used by gateBuyStore.
				if(padSelected >= 0) {
					gateBuyIndex = (int)padSelected;
					gateBuy.WindowOpen(gates.gateList[gateBuyIndex].storeName, gates.gateList[gateBuyIndex].gateName);
				}
				switch((int)controlSelected) {
				case 0:
					// Camera cycling changes cameraIndex only in the fixed and look-at views; with
					// no selection setCamLook ignores -1.
					if(cameraType < 2) {
						cameraIndex++;
						if(cameraIndex >= camData.Length) cameraIndex = 0;
					}
					setCamLook(flightIndex, false);
					break;
				case 1:
					Time.timeScale = 1;
					cameraZoom = !cameraZoom;
					break;
				case 2:
					cameraZoom = false;
					// Toggles between normal speed and 4x, but speeds up only while no voice
					// message is playing; each toggle restarts the 10-second acceleration budget.
					timeAccel = 10;
					if(Time.timeScale > 1) Time.timeScale = 1;
					else if(!wndVoice.isTalking) Time.timeScale = 4;
					break;
				case 3:
					if(flightIndex >= 0) setCamFollow(flightIndex);
					break;
				case 4:
					cameraIndex = 0;
					if(flightIndex >= 0) setCamLook(flightIndex, false);
					else setCamNull();
					break;
				case 5:
					if(flightIndex >= 0) {
						cameraZoom = false;
						if(cameraType != 3) setCamInterior(flightIndex);
						else {
							//Go to next window...
							camInterior.addIndex();
							if(sounds2D != null) sounds2D.setParams(acfData[flightIndex].EngineType, camInterior.wndIndex, acfData[flightIndex].currentSpeed, acfData[flightIndex].engines.engines[0].runPitch, acfData[flightIndex].onFlight, acfData[flightIndex].engines.engines[0].runFactor, false);
						}
					}
					break;
				case 99:
					exitMode = 0;
					closeWindows();
					wndPause.WindowOpen();
					break;
				}
				// Every key returns to its unpressed state on release, whether or not it triggered
				// an action.
				for(int n = 0; n < controlKeysScript.Length; n++) controlKeysScript[n].setUnpressed();
				pauseButton.setState(0);

				padSelected = -1;
				controlSelected = -1;
			} else if(touchFinger >= 0) { //Move
				touchX = currx;
				touchY = curry;
				if(cameraType != 3) {
					eulerAngles = mainCamera.transform.localEulerAngles;
					// Dragging in look-at view first drops to the fixed view, so the camera can be
					// turned freely.
					if(cameraType == 1) setCamNull();
					if(cameraType < 2) //Only Free look...
						if(MainVars.reverseCommand) { //Reverse...
							if(cameraZoom) {
								// A drag across the full touch width turns the camera 80 degrees,
								// or 15 when zoomed; reverseCommand flips the direction.
								eulerAngles.x += movey * 15f / tchH;
								eulerAngles.y += movex * 15f / tchW;
							} else {
								eulerAngles.x += movey * 80f / tchH;
								eulerAngles.y += movex * 80f / tchW;
							}
						} else {
							if(cameraZoom) {
								eulerAngles.x -= movey * 15f / tchH;
								eulerAngles.y -= movex * 15f / tchW;
							} else {
								eulerAngles.x -= movey * 80f / tchH;
								eulerAngles.y -= movex * 80f / tchW;
							}
						}
					else {
						// In follow view the drag always turns in the reversed direction at the
						// unzoomed rate.
						eulerAngles.x += movey * 80f / tchH;
						eulerAngles.y += movex * 80f / tchW;
					}
					// Angles are wrapped into [0, 360) before clamping, so pitch stays between 70
					// degrees down and 15 degrees up: 75 becomes 70 and 300 becomes 345.
					if(eulerAngles.x < 0) eulerAngles.x += 360;
					if(eulerAngles.y < 0) eulerAngles.y += 360;
					if(eulerAngles.x >= 360) eulerAngles.x -= 360;
					if(eulerAngles.y >= 360) eulerAngles.y -= 360;
					if(eulerAngles.x <= 180 && eulerAngles.x > 70) eulerAngles.x = 70;
					if(eulerAngles.x > 180 && eulerAngles.x < 345) eulerAngles.x = 345;
					mainCamera.transform.localEulerAngles = eulerAngles;
				}
			}
		}
	}

}
