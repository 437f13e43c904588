/*
 * Tracks a player's level progress, coin payouts and achievements. AddAircraft counts each handled
 * aircraft and pays the collected value as coins in batches of five. It pays a 300-coin bonus
 * instead when the level's aircraft target is reached. AddMissed counts misses from level 2 up and
 * fails the level when too many occur. LevelAdd and LevelFail block further counting until Clear
 * resets them; payouts, counted misses and level changes are saved through MainVars. Session
 * counters and flags feed checkAchievements, which reports progress or unlocks achievements
 * through MainVars.
 */
using UnityEngine;

[System.Serializable]
public class LevelData
{
    public   int   CurrentLevel;
    public   int   TotalAircrafts;
    public   int   LevelAircrafts;
    public   int   CurrentAircrafts;
    public   int   CurrentMissed;
    public   int   MaxMissed;
    public   int   MaxAircraft;
    public   int   TotalNoMissed;
    public   bool   LevelAdd;
    public   bool   LevelFail;
    public   bool   FreeMissed;
    public   int   weatherState;
    public   int   weatherLights;
    public   int   aircraftLights;
    public   float   weatherTime;
    public   AchievementData[]   achievementList;
    /// <summary>
    /// Aircraft left before the next batch payout; counts down from 5.
    /// </summary>
    private   int   discardAircraft;
    /// <summary>
    /// Value of aircraft handled since the last payout, paid out as whole coins.
    /// </summary>
    private   float   accumulatedCash;
    /// <summary>
    /// oneGameAircraft, oneGameLevel, oneGameDelay and speedUp feed checkAchievements; Clear resets
    /// them.
    /// </summary>
    private   int   oneGameAircraft;
    private   bool   oneGameMissed;
    private   bool   oneGameDelay;
    private   int   oneGameLevel;
    private   bool   speedUp;
    public LevelData ()
    {
        CurrentLevel = 1;
        discardAircraft = 3;
        DataReset ();
    }
    public virtual  void  DataReset (){
        CurrentLevel = 1;
        TotalAircrafts = 0;
        LevelAircrafts = 0;
        CurrentAircrafts = 0;
        CurrentMissed = 0;
        // Limits scale with level: level 2 allows 5 misses and needs 6 aircraft, and from level 6
        // on MaxMissed stays at 1.
        MaxAircraft = CurrentLevel * 3;
        MaxMissed = 7 - CurrentLevel;
        if (MaxMissed < 1) {
            MaxMissed = 1;
        }
        weatherState = 0;
        weatherLights = 0;
        weatherTime = 0;
        aircraftLights = 0;
        Clear ();
    }
    /// <summary>
    /// Adopts achList only when no list is held yet, and marks as completed each entry whose
    /// androidID matches a completed entry in MainVars.AchievementList; later calls just run Clear.
    /// </summary>
    public virtual  void  Clear ( AchievementData[]  achList  ){
        if (achievementList == null && MainVars.AchievementList != null && achList != null) {
            achievementList = achList;
            for (int i = 0; i < MainVars.AchievementList.Length; i++) {
                if (MainVars.AchievementList[i].completed) {
                    for (int j = 0; j < achievementList.Length; j++) {
                        string tID = achievementList[j].androidID;
                        if (MainVars.AchievementList[i].id == tID) {
                            achievementList[j].completed = true;
                            break;
                        }
                    }
                }
            }
        }
        Clear ();
    }
    /// <summary>
    /// Starts a fresh session: unbanked aircraft and unpaid value are dropped and session counters
    /// and flags reset, while CurrentLevel, LevelAircrafts and CurrentMissed are kept.
    /// </summary>
    public virtual  void  Clear (){
        MaxAircraft = CurrentLevel * 3;
        MaxMissed = 7 - CurrentLevel;
        if (MaxMissed < 1) {
            MaxMissed = 1;
        }
        discardAircraft = 5;
        accumulatedCash = 0;
        CurrentAircrafts = 0;
        oneGameAircraft = 0;
        oneGameLevel = 0;
        oneGameMissed = false;
        oneGameDelay = false;
        LevelAdd = false;
        LevelFail = false;
        speedUp = false;
    }
    /// <summary>
    /// Only recomputes the level limits; all counters are untouched.
    /// </summary>
    public virtual  void  Reset (){
        MaxAircraft = CurrentLevel * 3;
        MaxMissed = 7 - CurrentLevel;
        if (MaxMissed < 1) {
            MaxMissed = 1;
        }
    }
    /// <summary>
    /// Ignored once the level is passed or failed. Example at level 2 (target 6): the fifth
    /// aircraft empties discardAircraft, pays the collected value and banks 5 into LevelAircrafts.
    /// The sixth makes 5 + 1 reach 6 and, with levelPass true, calls AddLevel.
    /// </summary>
    public virtual  void  AddAircraft ( float  tValue,   bool  levelPass  ){
        if (!LevelAdd && !LevelFail) {
            TotalAircrafts++;
            // The no-miss streak stops counting at 100000.
            if (TotalNoMissed < 100000) {
                TotalNoMissed++;
            }
            CurrentAircrafts++;
            oneGameAircraft++;
            accumulatedCash += tValue;
            // With levelPass false the target is not checked, and counting carries on in batches.
            if (LevelAircrafts + CurrentAircrafts >= MaxAircraft && levelPass != false) {
                AddLevel ();
            } else {
                discardAircraft--;
                if (discardAircraft <= 0) {
                    MainVars.giveItem ("currency_coins", (int) accumulatedCash);
                    LevelAircrafts += CurrentAircrafts;
                    discardAircraft = 5;
                    accumulatedCash = 0;
                    CurrentAircrafts = 0;
                    saveVars ();
                }
                // AddLevel runs its own check, so each counted aircraft triggers one achievement
                // check.
                checkAchievements ();
            }
        }
    }
    public virtual  void  AddMissed (){
        // Misses at level 1 are not counted.
        if (!LevelFail && CurrentLevel > 1) {
            CurrentMissed++;
            TotalNoMissed = 0;
            oneGameMissed = true;
            // Going past MaxMissed pins the count at the maximum and fails the level.
            if (CurrentMissed > MaxMissed) {
                CurrentMissed = MaxMissed;
                FailLevel ();
            }
            saveVars ();
        }
    }
    /// <summary>
    /// Breaks the no-miss streak without counting a miss.
    /// </summary>
    public virtual  void  resetNoMissed (){
        TotalNoMissed = 0;
        oneGameMissed = true;
    }
    /// <summary>
    /// speedUp, like oneGameDelay, stays set until Clear and blocks achievement types 3 to 5 for
    /// the session.
    /// </summary>
    public virtual  void  setSpeedUp (){
        speedUp = true;
    }
    public virtual  void  setDelay (){
        if (!oneGameDelay) {
            oneGameDelay = true;
        }
    }
    /// <summary>
    /// Drops the aircraft and value not yet paid out; LevelFail then blocks AddAircraft and
    /// AddMissed.
    /// </summary>
    public virtual  void  FailLevel (){
        CurrentAircrafts = 0;
        accumulatedCash = 0;
        LevelFail = true;
    }
    /// <summary>
    /// Clears the session before MainVars saves the score and variables.
    /// </summary>
    public virtual  void  SaveLevel (){
        Clear ();
        MainVars.saveScore ();
        MainVars.saveVars ();
    }
    private   void  saveVars (){
        MainVars.saveVars ();
    }
    /// <summary>
    /// The level stops rising at 90, but the 300 bonus is still paid. Example: at level 3 with 120
    /// collected, 420 coins are paid, and level 4 then needs 12 aircraft and allows 3 misses.
    /// </summary>
    private   void  AddLevel (){
        discardAircraft = 5;
        if (CurrentLevel < 90) {
            CurrentLevel++;
            oneGameLevel++;
        }
        accumulatedCash += 300;
        MainVars.giveItem ("currency_coins", (int) accumulatedCash);
        MaxAircraft = CurrentLevel * 3;
        MaxMissed = 7 - CurrentLevel;
        if (MaxMissed < 1) {
            MaxMissed = 1;
        }
        accumulatedCash = 0;
        LevelAircrafts = 0;
        CurrentAircrafts = 0;
        CurrentMissed = 0;
        LevelAdd = true;
        checkAchievements ();
        saveVars ();
    }
    /// <summary>
    /// Skips completed entries. dataType 0 reports percent progress of TotalAircrafts, e.g. 25 of
    /// 100 gives 25, with maxValue 0 counting as done. Types 1 to 6 unlock once a count reaches
    /// maxValue: 1 the no-miss streak, 2 aircraft this session, 3 the same without speed-up, 4
    /// without delay, 5 without either, 6 levels gained this session. Other types are ignored.
    /// </summary>
    private   void  checkAchievements (){
        if (achievementList != null) {
            for (int i = 0; i < achievementList.Length; i++) {
                if (!achievementList[i].completed) {
                    float torig = 0;
                    float tval = 0;
                    string tID = achievementList[i].androidID;
                    int atype = achievementList[i].dataType;
                    if (atype == 0) {
                        tval = TotalAircrafts;
                        if (tval >= achievementList[i].maxValue || achievementList[i].maxValue == 0) {
                            torig = 100;
                        } else {
                            torig = (tval * 100) / achievementList[i].maxValue;
                        }
                        if (torig >= 100) {
                            torig = 100;
                        }
                        if (torig == 100) {
                            achievementList[i].completed = true;
                        }
                        MainVars.setAchievementValue (tID, torig);
                    } else if (atype == 1) {
                        if (TotalNoMissed >= achievementList[i].maxValue) {
                            achievementList[i].completed = true;
                            MainVars.unlockAchievement (tID);
                        }
                    } else if (atype == 2) {
                        if (oneGameAircraft >= achievementList[i].maxValue) {
                            achievementList[i].completed = true;
                            MainVars.unlockAchievement (tID);
                        }
                    } else if (atype == 3) {
                        if (oneGameAircraft >= achievementList[i].maxValue && !speedUp) {
                            achievementList[i].completed = true;
                            MainVars.unlockAchievement (tID);
                        }
                    } else if (atype == 4) {
                        if (oneGameAircraft >= achievementList[i].maxValue && !oneGameDelay) {
                            achievementList[i].completed = true;
                            MainVars.unlockAchievement (tID);
                        }
                    } else if (atype == 5) {
                        if (oneGameAircraft >= achievementList[i].maxValue && !oneGameDelay && !speedUp) {
                            achievementList[i].completed = true;
                            MainVars.unlockAchievement (tID);
                        }
                    } else if (atype == 6) {
                        if (oneGameLevel >= achievementList[i].maxValue) {
                            achievementList[i].completed = true;
                            MainVars.unlockAchievement (tID);
                        }
                    }
                }
            }
        }
    }
}
