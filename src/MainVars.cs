/*
 * Keeps the game's global state in static fields and saves it in three places. A padded binary
 * file under the persistent data path holds progress, coins and flags. PlayerPrefs hold settings
 * and per-airport weather. A Google Play Games saved game holds an encrypted text copy of progress
 * and owned products. readVars must run first: it allocates the per-airport records, migrates an
 * older file, loads both local stores and starts Play Games, while saveVars writes both local
 * stores back. Cloud work runs as a chain of callbacks that takes remote progress only where it is
 * ahead, and the store helpers wrap Soomla inventory calls and quit the app on any store
 * exception.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Facebook.Unity;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using System.Text;
using System;
using System.Collections.Generic;

[System.Serializable]
public class MainVars : MonoBehaviour {

    /// <summary>
    /// Set by readVars. Until then getCash, getPrice and isOwn return 0 or false, and cloudLogin
    /// does nothing.
    /// </summary>
    [System.NonSerialized]
  public static bool started;
    /// <summary>
    /// 0 selects English text in correctString, 1 Portuguese and 2 Spanish; readVars sets it from
    /// the system language.
    /// </summary>
    [System.NonSerialized]
  public static int lngCode;
    [System.NonSerialized]
  public static int CurrentAirport;
    [System.NonSerialized]
  public static int SavedAirport;
    [System.NonSerialized]
  public static bool InputLocked;
    [System.NonSerialized]
  public static bool WindowLocked;
    [System.NonSerialized]
  public static bool GamePaused;
    [System.NonSerialized]
  public static int CurrentPage;
    /// <summary>
    /// The five slots stay null until readVars fills them, so dataReset, saveVars and the merge
    /// code depend on readVars having run.
    /// </summary>
    [System.NonSerialized]
  public static LevelData[] AirportData = new LevelData[5];
    [System.NonSerialized]
  public static float masterVolume = 1.0f;
    [System.NonSerialized]
  public static int graphicsQuality = 2;
    [System.NonSerialized]
  public static int densityStatic = 3;
    [System.NonSerialized]
  public static int densityTraffic = 3;
    [System.NonSerialized]
  public static int densityPax = 1;
    [System.NonSerialized]
  public static int densityATC = 1;
    [System.NonSerialized]
  public static bool densityCattering = true;
    [System.NonSerialized]
  public static bool densityBaggage = true;
    [System.NonSerialized]
  public static bool densityDirector = true;
    [System.NonSerialized]
  public static bool densityCargo = true;
    [System.NonSerialized]
  public static bool pilotVoices = true;
    [System.NonSerialized]
  public static bool pilotSubtitles = true;
    [System.NonSerialized]
  public static bool crewVoices = true;
    [System.NonSerialized]
  public static bool controlNear = true;
    [System.NonSerialized]
  public static bool controlZoom = true;
    [System.NonSerialized]
  public static bool control3x = true;
    [System.NonSerialized]
  public static bool useCloud = true;

    [System.NonSerialized]
  public static UnityEngine.SocialPlatforms.IAchievement[] AchievementList;
    [System.NonSerialized]
  public static bool GameCenterStart;
    /// <summary>
    /// Filled in readVars and indexed by CurrentAirport, so CurrentAirport must stay within 0 to 4
    /// for showLeaderboard and saveScore.
    /// </summary>
    [System.NonSerialized]
  private static string[] GC_Leaderboards = new string[5];
    [System.NonSerialized]
  public static bool reverseCommand;

    [System.NonSerialized]
  public static bool isRaining;
    [System.NonSerialized]
  public static bool isLoud;
    /// <summary>
    /// Once set, it is written to the binary file and read back, and it forces the stored coin
    /// balance to 0 both when saving and when loading.
    /// </summary>
    [System.NonSerialized]
  public static bool isCorrupted;
    /// <summary>
    /// When true, buyCoins grants the item straight into the inventory instead of starting a
    /// purchase.
    /// </summary>
    [System.NonSerialized]
  private static bool isBeta;

    /// <summary>
    /// Format number written into the binary file. readVars compares the stored value with it to
    /// decide whether to merge the embedded text copy and whether to load the stored weather
    /// settings.
    /// </summary>
    [System.NonSerialized]
  private static int compilation = 6;

    /// <summary>
    /// Stops a second Authenticate from starting while one is pending; GC_LoginCallback clears it.
    /// </summary>
    [System.NonSerialized]
  private static bool GC_isLogging;
    /// <summary>
    /// Action to run after a successful login: 0 none, 1 show the leaderboard, 2 show achievements.
    /// </summary>
    [System.NonSerialized]
  private static int GC_PostFunc;

  /// <summary>
  /// Resets each airport, writes the local file, then pushes the result to the cloud slot.
  /// </summary>
  public static void dataReset() {
        for(int idx=0; idx<AirportData.Length; idx++) AirportData[idx].DataReset(); 
        saveVars();
        cloudSave();
 }

  /// <summary>
  /// Order matters here: the records are allocated before readOldVersion fills them, the old file
  /// is migrated and rewritten in the new format before the new file is read, and Play Games starts
  /// only after the leaderboard IDs are set.
  /// </summary>
  public static void readVars() {
        started = true;
        storeOpen();
        if(Application.systemLanguage==SystemLanguage.Portuguese) lngCode = 1;
        if(Application.systemLanguage==SystemLanguage.Spanish) lngCode = 2;

  for(int idx=0; idx<AirportData.Length; idx++) AirportData[idx] = new LevelData();
        // True when an old-format file existed. That file has already been replaced by a new one,
        // and the flag forces one more save at the end.
        bool needSave = readOldVersion();

        string sName = "1A20D0C8D1EF000";
        bool found = false;
        BinaryFile readFile;
        int max=0, counter=0, endChar=0, i=0, tCompilation = 0;
    // The layout read here matches saveVars: a DWord pad length and that many pad bytes, the
    // format number, the reverse flag (format 1 and later), and a DWord record count. Each record
    // then holds a field-count word, which is read and ignored, followed by five progress words.
    if (checkFile(sName)) {
            readFile = new BinaryFile(sName);
            max=0;
            counter=0;
            endChar=0;
            found = true;
            if(readFile.fileOk()) {
                max = (int)readFile.readDWord();
                i=0;
                for(i=0; i<max; i++) endChar = readFile.readByte();
                tCompilation = readFile.readWord();
    if (tCompilation >= 1) reverseCommand = readFile.readByte()>0;
                max = (int)readFile.readDWord();
                i=0;
                for(i=0; i<max; i++) {
                    counter = readFile.readWord();
     // The stored count indexes AirportData directly, so a file must hold no more records than the
     // array's five slots.
     AirportData[i].CurrentLevel = readFile.readWord();
     AirportData[i].TotalAircrafts = readFile.readWord();
     AirportData[i].LevelAircrafts = readFile.readWord();
     AirportData[i].CurrentMissed = readFile.readWord();
     AirportData[i].TotalNoMissed = readFile.readWord();
                    AirportData[i].Clear();
                }
                endChar = readFile.readByte();
                isCorrupted = false;
                // A flag byte of 1 marks the save as corrupted; any other value clears the flag.
                if(endChar == 1) isCorrupted = true;
     SavedAirport = readFile.readWord();
     CurrentAirport = SavedAirport;
    // From format 2 on, the file also holds a coin balance and the encrypted text copy built by
    // setStringData.
    if (tCompilation >= 2) {      
             int fileValue = (int)readFile.readDWord(); 
             int fileLen = readFile.readWord();
             string fileStr = readFile.readFixedString(fileLen);         
   if(isCorrupted) fileValue = 0;
   // The stored coins and text copy are applied only when the file came from a different format
   // number; with a matching format they are skipped and the Soomla balance stands. Coins go only
   // to an empty wallet, the text is merged through readStringData, and the file is then rewritten
   // in the current format.
   if(tCompilation != compilation) {
       if(getCash()==0) giveItem("currency_coins",fileValue);
                 readStringData(fileStr);
                 needSave = true;
       }
          }
          readFile.Close();
 }
        }

        // Each setting keeps its default when its key is missing; booleans are stored as 1 or 0.
        if(PlayerPrefs.HasKey("graphicsquality")) graphicsQuality = PlayerPrefs.GetInt("graphicsquality");
        if(PlayerPrefs.HasKey("crewvoice")) crewVoices = (PlayerPrefs.GetInt("crewvoice") == 1);
        if(PlayerPrefs.HasKey("pilotvoice")) pilotVoices = (PlayerPrefs.GetInt("pilotvoice") == 1);
        if(PlayerPrefs.HasKey("pilotsubtitle")) pilotSubtitles = (PlayerPrefs.GetInt("pilotsubtitle") == 1);
        if(PlayerPrefs.HasKey("mastervolume")) masterVolume = PlayerPrefs.GetFloat("mastervolume");
        if(PlayerPrefs.HasKey("densitystatic")) densityStatic = (PlayerPrefs.GetInt("densitystatic"));
        if(PlayerPrefs.HasKey("densitypax")) densityPax = (PlayerPrefs.GetInt("densitypax"));
        if(PlayerPrefs.HasKey("densityatc")) densityATC = (PlayerPrefs.GetInt("densityatc"));
        if(PlayerPrefs.HasKey("densitytraffic")) densityTraffic = (PlayerPrefs.GetInt("densitytraffic"));
        if(PlayerPrefs.HasKey("densitycattering")) densityCattering = (PlayerPrefs.GetInt("densitycattering") == 1);
        if(PlayerPrefs.HasKey("densitybaggage")) densityBaggage = (PlayerPrefs.GetInt("densitybaggage") == 1);
        if(PlayerPrefs.HasKey("densitydirector")) densityDirector = (PlayerPrefs.GetInt("densitydirector") == 1);
        if(PlayerPrefs.HasKey("densitycargo")) densityCargo = (PlayerPrefs.GetInt("densitycargo") == 1);
        if(PlayerPrefs.HasKey("controlnear")) controlNear = (PlayerPrefs.GetInt("controlnear") == 1);
        if(PlayerPrefs.HasKey("controlzoom")) controlZoom = (PlayerPrefs.GetInt("controlzoom") == 1);
        if(PlayerPrefs.HasKey("control3x")) control3x = (PlayerPrefs.GetInt("control3x") == 1);

        // Weather keys are read only when the binary file carried the current format number. With
        // no file, tCompilation stays 0, so the defaults stand.
        if(tCompilation == compilation)
        {
        for(i=0; i<AirportData.Length; i++) {
            if(PlayerPrefs.HasKey("weatherstate"+i.ToString("0"))) AirportData[i].weatherState = PlayerPrefs.GetInt("weatherstate"+i.ToString("0"));
            if(PlayerPrefs.HasKey("weatherlights"+i.ToString("0"))) AirportData[i].weatherLights = PlayerPrefs.GetInt("weatherlights"+i.ToString("0"));
            if(PlayerPrefs.HasKey("weathertime"+i.ToString("0"))) AirportData[i].weatherTime = PlayerPrefs.GetFloat("weathertime"+i.ToString("0"));
            if(PlayerPrefs.HasKey("weatheraircraft"+i.ToString("0"))) AirportData[i].aircraftLights = PlayerPrefs.GetInt("weatheraircraft"+i.ToString("0"));
        }
        }

        GC_Leaderboards[0] = "LEADERBOARD_ID_0";
        GC_Leaderboards[1] = "LEADERBOARD_ID_1";
        GC_Leaderboards[2] = "LEADERBOARD_ID_2";
        GC_Leaderboards[3] = "LEADERBOARD_ID_3";
        GC_Leaderboards[4] = "LEADERBOARD_ID_4";

 // Play Games is configured on every readVars call; signing in happens later through cloudLogin.
 cloudStart();
        if(needSave) saveVars();
 }

  /// <summary>
  /// Rewrites the binary file from scratch, then copies settings and weather into PlayerPrefs. The
  /// file holds: DWord 1024 and 1024 random bytes, the format number, the reverse flag byte, and
  /// the record count. Each record follows as field count 5 and five progress words. Then come the
  /// corrupted flag byte, SavedAirport, the coin balance, the text length with the encrypted text,
  /// and 1024 more random bytes.
  /// </summary>
  public static void saveVars() {       
     string sName = "1A20D0C8D1EF000";
     int charValue = 0, i = 0;
        deleteFile(sName);
        BinaryFile writeFile = new BinaryFile(sName);
        if(writeFile.fileOk()) {
            writeFile.writeDWord(1024);
            i=0;
            for(i=0; i<1024; i++) {
                // Range with int arguments excludes the upper bound, so each pad byte is 3 to 125.
                charValue = UnityEngine.Random.Range(3,126);
                writeFile.writeByte((byte)charValue);
            }
            writeFile.writeWord(compilation);
            if(reverseCommand) writeFile.writeByte((byte)1); else writeFile.writeByte((byte)0);
            writeFile.writeDWord(AirportData.Length);
            i=0;
            for(i=0; i<AirportData.Length; i++) {
                // Field count per record; readVars reads it and discards it.
                writeFile.writeWord(5);
             writeFile.writeWord(AirportData[i].CurrentLevel);
             writeFile.writeWord(AirportData[i].TotalAircrafts);
             writeFile.writeWord(AirportData[i].LevelAircrafts);
             writeFile.writeWord(AirportData[i].CurrentMissed);
             writeFile.writeWord(AirportData[i].TotalNoMissed);
            }
            if(isCorrupted) writeFile.writeByte((byte)1); else writeFile.writeByte((byte)0);
            writeFile.writeWord(SavedAirport);
        string writeStr = setStringData();
        // The balance written is the Soomla inventory's own, or 0 once the save is marked
        // corrupted.
        if(isCorrupted) writeFile.writeDWord(0); else writeFile.writeDWord((long)Soomla.Store.StoreInventory.GetItemBalance("currency_coins"));      
        writeFile.writeWord(writeStr.Length);
        writeFile.writeFixedString(writeStr);      
            i=0;
            for(i=0; i<1024; i++) {
                charValue = UnityEngine.Random.Range(3,126);
                writeFile.writeByte((byte)charValue);
            }
        }
        writeFile.Close();

  PlayerPrefs.SetInt("graphicsquality", graphicsQuality);
  if(crewVoices) PlayerPrefs.SetInt("crewvoice", 1); else PlayerPrefs.SetInt("crewvoice", 0);
  if(pilotVoices) PlayerPrefs.SetInt("pilotvoice", 1); else PlayerPrefs.SetInt("pilotvoice", 0);
  if(pilotSubtitles) PlayerPrefs.SetInt("pilotsubtitle", 1); else PlayerPrefs.SetInt("pilotsubtitle", 0);
  PlayerPrefs.SetFloat("mastervolume", masterVolume);
  PlayerPrefs.SetInt("densitystatic", densityStatic);
  PlayerPrefs.SetInt("densitypax", densityPax);
  PlayerPrefs.SetInt("densityatc", densityATC);
  PlayerPrefs.SetInt("densitytraffic", densityTraffic);
  if(densityCattering) PlayerPrefs.SetInt("densitycattering", 1); else PlayerPrefs.SetInt("densitycattering", 0);
  if(densityBaggage) PlayerPrefs.SetInt("densitybaggage", 1); else PlayerPrefs.SetInt("densitybaggage", 0);
  if(densityDirector) PlayerPrefs.SetInt("densitydirector", 1); else PlayerPrefs.SetInt("densitydirector", 0);
  if(densityCargo) PlayerPrefs.SetInt("densitycargo", 1); else PlayerPrefs.SetInt("densitycargo", 0);
  if(controlNear) PlayerPrefs.SetInt("controlnear", 1); else PlayerPrefs.SetInt("controlnear", 0);
  if(controlZoom) PlayerPrefs.SetInt("controlzoom", 1); else PlayerPrefs.SetInt("controlzoom", 0);
  if(control3x) PlayerPrefs.SetInt("control3x", 1); else PlayerPrefs.SetInt("control3x", 0);

  for(i=0; i<AirportData.Length; i++) {
   PlayerPrefs.SetInt("weatherstate"+i.ToString("0"), AirportData[i].weatherState);
   PlayerPrefs.SetInt("weatherlights"+i.ToString("0"), AirportData[i].weatherLights);
   PlayerPrefs.SetFloat("weathertime"+i.ToString("0"), AirportData[i].weatherTime);
   PlayerPrefs.SetInt("weatheraircraft"+i.ToString("0"), AirportData[i].aircraftLights);
  }
 }

  /// <summary>
  /// Runs once: only the first call marks the save and writes it, and later calls do nothing.
  /// </summary>
  public static void setCorrupted() {
  if(!isCorrupted) {
      isCorrupted = true;
      saveVars();
 }
 }

  /// <summary>
  /// Builds the text copy "0;count;" and appends "5;" plus five values per airport, then the
  /// product list from getProducts, and encrypts the whole string. For example, an airport at level
  /// 2 with 10 total, 3 level aircraft, 1 missed and 4 no-missed adds "5;2;10;3;1;4;".
  /// </summary>
  private static string setStringData(){
   int i = 0;
   float fValue = 0;
   string returnString = "0;";
   fValue = AirportData.Length;
   returnString += fValue.ToString("0") + ";";
   i=0;
   for(i=0; i<AirportData.Length; i++) {
    returnString += "5;";
    returnString += AirportData[i].CurrentLevel.ToString("0") + ";";
    returnString += AirportData[i].TotalAircrafts.ToString("0") + ";";
    returnString += AirportData[i].LevelAircrafts.ToString("0") + ";";
    returnString += AirportData[i].CurrentMissed.ToString("0") + ";";
    returnString += AirportData[i].TotalNoMissed.ToString("0") + ";";
   }
   returnString += getProducts();
   returnString = encryptString(returnString);
   return returnString;
 }

  /// <summary>
  /// Merges a decrypted text copy into AirportData and the inventory; lists of 10 items or fewer
  /// are ignored. The first value is skipped and the second gives the record count. Each record
  /// starts with its field count, which is used to step to the next record, so any extra fields are
  /// passed over.
  /// </summary>
  private static void readStringData(string tData){
        string readString = decryptString(tData);
        List<string> readParams = getParams(readString,";");
        if(readParams.Count>10) {
            int pIdx=1, i=0, readInt=0, readRet=0;
            pIdx=0;
            readInt = int.Parse(readParams[pIdx]);
    readRet = int.Parse(readParams[++pIdx]);
            ++pIdx;
            i=0;
            for(i=0; i<readRet; i++) {
   readInt = int.Parse(readParams[pIdx]);
   ++pIdx;
   int testCurrLevel = int.Parse(readParams[pIdx + 0]);
   int testTotalAircrafts = int.Parse(readParams[pIdx + 1]);
   int testLevelAircrafts = int.Parse(readParams[pIdx + 2]);
   // A record is taken only when it is ahead: a higher level, the same level with more level
   // aircraft, or more total aircraft. Example: local level 3 with 4 level aircraft and 20 total,
   // remote level 3 with 7 and 18. LevelAircrafts becomes 7, level and total stay, the missed
   // counters are copied over, and Reset runs.
   if((testLevelAircrafts > AirportData[i].LevelAircrafts && testCurrLevel == AirportData[i].CurrentLevel) || testCurrLevel > AirportData[i].CurrentLevel || testTotalAircrafts > AirportData[i].TotalAircrafts) {
    if((testLevelAircrafts > AirportData[i].LevelAircrafts && testCurrLevel == AirportData[i].CurrentLevel) || testCurrLevel > AirportData[i].CurrentLevel) AirportData[i].LevelAircrafts = (int.Parse(readParams[pIdx + 2]));
    if(testCurrLevel > AirportData[i].CurrentLevel) AirportData[i].CurrentLevel = (int.Parse(readParams[pIdx + 0])); 
    if(testTotalAircrafts > AirportData[i].TotalAircrafts) AirportData[i].TotalAircrafts = (int.Parse(readParams[pIdx + 1]));
    AirportData[i].CurrentMissed = int.Parse(readParams[pIdx + 3]);
    AirportData[i].TotalNoMissed = int.Parse(readParams[pIdx + 4]);
    AirportData[i].Reset();
   }
    pIdx=pIdx + readInt;
   }
            // Products follow the records as a count and then IDs. Each one not already owned is
            // granted once, so items already owned are not granted again.
            if(pIdx<readParams.Count) {
    readRet = int.Parse(readParams[pIdx]);
    ++pIdx;
    for(i=0; i<readRet; i++) {
     if(!isOwn(readParams[pIdx+i])) giveItem(readParams[pIdx+i],1);
                }
                pIdx=pIdx + readRet;
   }
    }
 }

  /// <summary>
  /// Splits on a one-character divider, dropping empty pieces and any text after the last divider.
  /// Example: "1;;2;3" gives "1" and "2".
  /// </summary>
  private static List<string> getParams(string tData, string iDiv){
   List<string> strParams = new List<string>();
   string tValue = string.Empty;
   int i=0;
   string tChar;
   for (i = 0; i < tData.Length; i++) {
       tChar = tData.Substring(i, 1);
       if (tChar == iDiv) {
           if (tValue != string.Empty) strParams.Add(tValue);
           tValue = string.Empty;
       }
       else tValue = tValue + tChar;
   }
   return strParams;
 }

  /// <summary>
  /// Shifts each character code up by the next digit of the key string, cycling through the key
  /// from its first digit, and wraps codes of 256 or more back by 256. decryptString applies the
  /// same digits in the same order downward, so the two undo each other for codes below 256.
  /// Example: a code of 65 with digit 4 becomes 69.
  /// </summary>
  private static string encryptString(string tString){
   int i = 0;
   int lenRotation = 0;
   int cryptMethod = 0;
   int getRotation = 0;
   string returnString = string.Empty;
   string cryptString = "925163847817524";
   i = 0;
   lenRotation = 0;
   for (i = 0; i < tString.Length; i++) {
    getRotation = int.Parse(cryptString.Substring(lenRotation, 1));
    cryptMethod = tString[i];
    cryptMethod = cryptMethod + getRotation;
    if (cryptMethod >= 256) cryptMethod = cryptMethod - 256;
    returnString = returnString + char.ToString(((char)cryptMethod));
    ++lenRotation;
    if (lenRotation >= (cryptString.Length)) lenRotation = 0;
   }
   return returnString;
 }

  /// <summary>
  /// Subtracts the same cycling digits that encryptString added, and adds 256 to negative results.
  /// </summary>
  internal static string decryptString(string tString){
    int i = 0;
    int lenRotation = 0;
    int cryptMethod = 0;
    int getRotation = 0;
    string returnString = string.Empty;
        string cryptString = "925163847817524";
    i = 0;
    lenRotation = 0;
    for (i = 0; i < tString.Length; i++) {
     getRotation = int.Parse(cryptString.Substring(lenRotation, 1));
     cryptMethod = tString[i];
     cryptMethod = cryptMethod - getRotation;
     if (cryptMethod < 0) cryptMethod = cryptMethod + 256;
     returnString = returnString + char.ToString(((char)cryptMethod));
     ++lenRotation;
     if (lenRotation >= (cryptString.Length)) lenRotation = 0;
    }
    return returnString;
 }

  /// <summary>
  /// Migrates the older-format file if present, deletes it and writes the current format through
  /// saveVars, then returns whether it existed. AirportData must already hold records.
  /// </summary>
  public static bool readOldVersion(){
        bool found = false;
        string sName = "1A20B0C8D1EF000";
        if(checkFile(sName)) {
            BinaryFile readFile = new BinaryFile(sName);
            int max=0, counter=0, endChar=0, i=0;
            found = true;
            if(readFile.fileOk()) {
                max = (int)readFile.readDWord();
                i=0;
                for(i=0; i<max; i++) endChar = readFile.readByte();
                // The two DWords after the padding hold nothing this migration uses.
                readFile.readDWord();
                readFile.readDWord();
                max = (int)readFile.readDWord();
                i=0;
                for(i=0; i<max; i++) {
                    counter = readFile.readWord();
     // The stored level is clamped to at least 1 and becomes CurrentLevel. Of the five words that
     // follow, only the one whose index equals the level sets LevelAircrafts, as level times word.
     // Example: level 2 and a word of 10 at index 2 give 20. A level of 5 or more matches no word
     // and leaves LevelAircrafts unchanged.
     if(counter < 1) counter = 1;
     AirportData[i].CurrentLevel = counter;
     int j=0;
                    for(j=0; j<5; j++) {
                        float fValue = readFile.readWord();
       if(j==counter) {
        float tValue = counter * 3;
        AirportData[i].LevelAircrafts = ((int)(((tValue) / 3) * fValue));
       }
     }
     AirportData[i].Clear();
                }
                endChar = readFile.readByte();
                // A trailing byte above 128 signals three more words; only the middle one, the
                // saved airport, is kept.
                if(endChar > 128) {       
                    readFile.readWord();
      SavedAirport = readFile.readWord();
      readFile.readWord();
                }
            }
            readFile.Close();
            deleteFile(sName);
            saveVars();
  }
        return found;
 }

  /// <summary>
  /// Reports full completion (100) through setAchievementValue.
  /// </summary>
  public static bool unlockAchievement(string achID){
   return setAchievementValue(achID,100);
  }

  /// <summary>
  /// Reports progress only for a loaded achievement with this ID that is not completed and sits
  /// below newValue. Returns true when a report was sent. Returns false when signed out, when the
  /// list is not loaded, when the ID is unknown, or when no progress would be gained. The report's
  /// result is ignored.
  /// </summary>
  public static bool setAchievementValue(string achID,float newValue){
  bool retVal = false;
  if(Social.localUser.authenticated && AchievementList!=null) {
   int i=0;
   for(i=0; i<AchievementList.Length; i++) {
    if(AchievementList[i].id==achID) {
     if(!AchievementList[i].completed && AchievementList[i].percentCompleted < newValue) {
      Social.ReportProgress(achID, newValue, (bool success) => {});
      retVal = true;
     }
     break;
    }
   }
  }
  return retVal;
 }

  /// <summary>
  /// Stores the loaded list for setAchievementValue and reports 0 progress for every hidden
  /// achievement.
  /// </summary>
  private static void GC_AchievementsLoaded(UnityEngine.SocialPlatforms.IAchievement[] cache){
        AchievementList = cache;
        int i=0;
        for(i=0; i<AchievementList.Length; i++) {
            if(AchievementList[i].hidden) Social.ReportProgress(AchievementList[i].id,0,(bool success) => {});
        }
 }

  /// <summary>
  /// Builds a Play Games configuration with saved games enabled and activates it as the Social
  /// platform, so the Social calls elsewhere go to Play Games.
  /// </summary>
  public static void cloudStart(){
  PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().EnableSavedGames().Build();
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();
        useCloud = true;
        GameCenterStart = true;
 Debug.Log("UATC: Google Play Game Services Started");
 }

  public static void cloudLogin(){
  cloudLogin(0);
 }

  /// <summary>
  /// Does nothing before readVars or with the cloud off. A pending login is not restarted, but its
  /// post-login action is replaced by postFunc.
  /// </summary>
  public static void cloudLogin(int postFunc){
  if(started && useCloud) {
   GC_PostFunc = postFunc;
   if(!GC_isLogging) {
    GC_isLogging = true;
    Social.localUser.Authenticate(GC_LoginCallback);
   }
  }
 }

  public static void cloudLogout(){
        if (useCloud && Social.localUser.authenticated) {
            PlayGamesPlatform.Instance.SignOut();
        }
 }

  /// <summary>
  /// When signed out, starts a login that comes back here through GC_LoginCallback with action 1.
  /// </summary>
  public static void showLeaderboard(){
  if(Social.localUser.authenticated) {
   if(useCloud) PlayGamesPlatform.Instance.ShowLeaderboardUI(GC_Leaderboards[CurrentAirport]);
  } else cloudLogin(1);
 }

  /// <summary>
  /// Works like showLeaderboard, using post-login action 2.
  /// </summary>
  public static void showAchievements(){
  if(Social.localUser.authenticated) {
   if(useCloud) Social.ShowAchievementsUI();
  } else cloudLogin(2);
 }

  /// <summary>
  /// Opens the "UATCSAVED" slot for reading, and GC_ReadDataCallback continues the chain. Runs only
  /// after readVars and cloudStart, and only while signed in.
  /// </summary>
  public static void cloudSync(){
  if(useCloud && GameCenterStart && started && Social.localUser.authenticated) {
   ISavedGameClient savedGame = PlayGamesPlatform.Instance.SavedGame;
   if (savedGame != null) savedGame.OpenWithAutomaticConflictResolution("UATCSAVED", DataSource.ReadNetworkOnly, ConflictResolutionStrategy.UseUnmerged, GC_ReadDataCallback);
  }
 }

  /// <summary>
  /// Opens the same slot and hands it to GC_SavedDataCallback, which writes the current text copy.
  /// Unlike cloudSync, it does not check sign-in or startup.
  /// </summary>
  public static void cloudSave(){
  if(useCloud) {
   ISavedGameClient savedGame = PlayGamesPlatform.Instance.SavedGame;
   if (savedGame != null) savedGame.OpenWithAutomaticConflictResolution("UATCSAVED", DataSource.ReadNetworkOnly, ConflictResolutionStrategy.UseUnmerged, GC_SavedDataCallback);
  }
 }

  /// <summary>
  /// Posts the current airport's total aircraft to that airport's leaderboard.
  /// </summary>
  public static void saveScore(){
        if (useCloud) Social.ReportScore(AirportData[CurrentAirport].TotalAircrafts, GC_Leaderboards[CurrentAirport], GC_SaveScoreCallback);
 }

  /// <summary>
  /// Clears the pending flag first so that a failed login can be retried. On success it loads
  /// achievements once, runs the queued action, then pulls the cloud save.
  /// </summary>
  private static void GC_LoginCallback(bool success){
  GC_isLogging = false;
        if (success) {
         if (AchievementList==null) Social.LoadAchievements(GC_AchievementsLoaded);
   switch(GC_PostFunc) {
    case 1: showLeaderboard(); break;
    case 2: showAchievements(); break;
   }
            cloudSync();
            Debug.Log("UATC: Google Play Game Services Login OK");
        } else {
            Debug.Log("UATC: Google Play Game Services Login FAIL");
        }
 }
    
  private static void GC_SaveScoreCallback(bool success){
        if (success) Debug.Log("UATC: Google Play Game Services Score Saved OK");
        else Debug.Log("UATC: Google Play Game Services Score Saved FAIL");
 }
        
  /// <summary>
  /// Wraps the text copy in "UATC" markers, converts it to ASCII bytes and commits it with a fixed
  /// played time and a non-empty description. GC_ReadDataCallback uses that description to tell
  /// written slots from new ones.
  /// </summary>
  private static void GC_SavedDataCallback(SavedGameRequestStatus status, ISavedGameMetadata game){
   if(status==SavedGameRequestStatus.Success) {
   System.TimeSpan playedTime = TimeSpan.FromSeconds(100);
   string tString = "UATC" + setStringData() + "UATC";
   byte[] dataBuffer = Encoding.ASCII.GetBytes(tString);
   ISavedGameClient savedGame = PlayGamesPlatform.Instance.SavedGame;
   SavedGameMetadataUpdate updatedMetadata = new SavedGameMetadataUpdate.Builder().WithUpdatedPlayedTime(playedTime).WithUpdatedDescription("Example Games").Build();
   savedGame.CommitUpdate(game, updatedMetadata, dataBuffer, GC_SendDataCallback);
  }
 }
        
  private static void GC_SendDataCallback(SavedGameRequestStatus status, ISavedGameMetadata game){
   if(status==SavedGameRequestStatus.Success) Debug.Log("UATC: Google Play Game Services Data Saved OK");
            else Debug.Log("UATC: Google Play Game Services Data Saved FAIL");
 }
    
  /// <summary>
  /// An empty description marks a slot this code never wrote, so a fresh copy is saved. Otherwise
  /// the binary data is read and passed to GC_BinaryReadedCallback.
  /// </summary>
  private static void GC_ReadDataCallback(SavedGameRequestStatus status, ISavedGameMetadata game){
        if (status == SavedGameRequestStatus.Success) {
            if (game.Description!=string.Empty) {
    ISavedGameClient savedGame = PlayGamesPlatform.Instance.SavedGame;
    if (savedGame != null) {
     Debug.Log("UATC: Google Play Game Services Data Block Download OK");
     savedGame.ReadBinaryData(game, GC_BinaryReadedCallback);
    }
    else Debug.Log("UATC: Google Play Game Services Data Block Download FAIL");
   } else {
    Debug.Log("UATC: Google Play Game Services New Data Created");
    cloudSave();
   }
        } else Debug.Log("UATC: Google Play Game Services Data Block Download FAIL");
 }

  /// <summary>
  /// Accepts data only when it is longer than 8 characters and framed by "UATC" at both ends; the
  /// markers are stripped, the rest is merged and saved locally. After any successful read, the
  /// local state is pushed back, so the cloud then holds the merged result.
  /// </summary>
  private static void GC_BinaryReadedCallback(SavedGameRequestStatus status, byte[] readedData){
        if (status == SavedGameRequestStatus.Success) {
            string tString = Encoding.ASCII.GetString(readedData);
   if(tString.Length>8 && tString.Substring(0,4)=="UATC" && tString.Substring(tString.Length - 4,4)=="UATC") {
                Debug.Log("UATC: Google Play Game Services Data Block Readed OK");
    tString = tString.Substring(4);
    tString = tString.Substring(0,tString.Length-4);
    readStringData(tString);
    saveVars();
   }
            cloudSave();
        } else Debug.Log("UATC: Google Play Game Services Data Block Readed FAIL");
 }

  /// <summary>
  /// Initialises the Facebook SDK on the first call and logs an app activation; later calls only
  /// log the activation.
  /// </summary>
  public static void FBStart(){
   if(!FB.IsInitialized) FB.Init(FBInitCallback,null,string.Empty); else FB.ActivateApp();
 }

  private static void FBInitCallback(){
   if(FB.IsInitialized) {
    FB.ActivateApp();
    Debug.Log("UATC: Facebook SDK Initialized");
   } else Debug.Log("UATC: Failed to Initialize the Facebook SDK");
 }

  /// <summary>
  /// Initialises Soomla with IAPAssets unless it is already initialised. readVars calls this first
  /// so that inventory reads work.
  /// </summary>
  private static void storeOpen(){
   if(!Soomla.Store.SoomlaStore.Initialized) Soomla.Store.SoomlaStore.Initialize(new IAPAssets());
 }

  /// <summary>
  /// Returns "count;id;id;" for owned goods, skipping IDs that end in "_0".
  /// </summary>
  private static string getProducts(){
        string tString = string.Empty;
        IAPAssets tAssets = new IAPAssets();
        Soomla.Store.VirtualGood[] tGoods = tAssets.GetGoods();
  int tProds = tGoods.Length;
  int tPUse = 0;
        for (int i = 0; i < tProds; i++) if (isOwn(tGoods[i].ID) && tGoods[i].ID.Substring(tGoods[i].ID.Length - 2).CompareTo("_0") != 0) {
            tString = tString + tGoods[i].ID + ";";
            ++tPUse;
        }
        tString = tPUse.ToString("0") + ";" + tString;
        return tString;
 }

  /// <summary>
  /// Returns the coin balance, or 0 before readVars. A store exception logs the error and quits the
  /// app.
  /// </summary>
  public static float getCash(){
   float tValue = 0;
   if(started) {
    try
    {
     tValue = Soomla.Store.StoreInventory.GetItemBalance("currency_coins");
    }
    catch(System.Exception ex) {
     Debug.Log(ex);
     cashError();
    }
   }
   return tValue;
 }

  /// <summary>
  /// Returns the item's coin price only while its balance is 0, otherwise 0; it also returns 0
  /// before readVars.
  /// </summary>
  public static float getPrice(string product){
   float tValue = 0;
   if(started) {
    try
    {
     if(Soomla.Store.StoreInventory.GetItemBalance(product)==0) tValue = getItemValue(product);
    }
    catch(System.Exception ex) {
     Debug.Log(ex);
     cashError();
    }
   }
   return tValue;
 }

  /// <summary>
  /// An item counts as owned when getPrice gives 0, which covers both a nonzero balance and a zero
  /// price. A store exception counts the item as owned before the app quits.
  /// </summary>
  public static bool isOwn(string product){
   bool tValue = false;
   if(started) {
   if(getPrice(product)==0) tValue = true;
   else {
    try
    {
     tValue = Soomla.Store.StoreInventory.GetItemBalance(product)>0;
    }
    catch(System.Exception ex) {
     Debug.Log(ex);
     cashError();
     tValue = true;
    }
   }
  }
   return tValue;
 }

  /// <summary>
  /// Grants qty units. Returns false after a store exception, which also quits the app.
  /// </summary>
  public static bool giveItem(string product,int qty){
   bool tValue = true;
   try
   {
    Soomla.Store.StoreInventory.GiveItem(product,qty);
   }
   catch(System.Exception ex) {
    Debug.Log(ex);
    cashError();
    tValue = false;
   }
   return tValue;
 }

  /// <summary>
  /// In beta, grants the coin pack directly; otherwise starts a store purchase.
  /// </summary>
  public static bool buyCoins(string product){
   bool tValue = true;
   if(isBeta) tValue = giveItem(product,1);
   else
   {
    try
    {
     Soomla.Store.StoreInventory.BuyItem(product);
    }
    catch(System.Exception ex) {
     Debug.Log(ex);
     cashError();
     tValue = false;
    }
   }
   return tValue;
 }

  /// <summary>
  /// Starts a store purchase. A true result only means no exception was thrown, not that the
  /// purchase finished.
  /// </summary>
  public static bool buyProduct(string product){
   bool tValue = true;
   try
   {
    Soomla.Store.StoreInventory.BuyItem(product);
   }
   catch(System.Exception ex) {
    Debug.Log(ex);
    cashError();
    tValue = false;
   }
   return tValue;
 }

  /// <summary>
  /// Reads the price of a lifetime good bought with a virtual currency. Any other item type fails
  /// the cast and lands in the catch, which quits.
  /// </summary>
  public static float getItemValue(string itemID) {
  try {
   Soomla.Store.LifetimeVG tValue = ((Soomla.Store.LifetimeVG)Soomla.Store.StoreInfo.GetItemByItemId(itemID));
   Soomla.Store.PurchaseWithVirtualItem purchaseType = (Soomla.Store.PurchaseWithVirtualItem)tValue.PurchaseType;
   return purchaseType.Amount;
  } catch(System.Exception ex) {
     Debug.Log(ex);
     cashError();
  }
  return 0;
 }

  /// <summary>
  /// Every store exception ends here, and the application closes.
  /// </summary>
  private static void cashError(){
  Debug.Log("CASH ERROR");
  Application.Quit();
 }

  public static void resetAllAchievements(){
  UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ResetAllAchievements(null);
 }

  public static void resetAchievement(string achID){
 }

  /// <summary>
  /// Picks the text for lngCode; any value other than 1 or 2 gives English.
  /// </summary>
  public static string correctString(string engText,string portText,string spText){
   string tValue = engText;
   switch(lngCode)
   {
    case 1: tValue = portText; break;
    case 2: tValue = spText; break;
   }
   return tValue;
 }

  /// <summary>
  /// Files live directly under Application.persistentDataPath.
  /// </summary>
  public static bool checkFile(string tFile){
   return System.IO.File.Exists(Application.persistentDataPath+"/"+tFile);
 }

  /// <summary>
  /// A missing file is ignored.
  /// </summary>
  public static void deleteFile(string tFile){
   if(checkFile(tFile)) System.IO.File.Delete(Application.persistentDataPath+"/"+tFile);
 }
}
