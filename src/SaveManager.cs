/*
 * Persists and restores a run. Game state goes to per-profile files split into tagged entries, and
 * progress shared by all profiles goes to one global file; the quick save and the global file each
 * also get a backup copy. Save writes the quick-save slot, optionally a day checkpoint, then the
 * global file, collecting a readable report in _saveInfos and raising a fatal popup if anything
 * failed. Awake reads the profile and checkpoint ids, and Start loads the global file and then the
 * selected save, trying the more recently written copy first and falling back to the other. Each
 * Save* helper writes the tags its Load* counterpart reads, and _loadFailed with _loadInfos carry
 * the outcome across the load helpers.
 */
using Sirenix.OdinInspector;
using Steamworks;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class SaveManager : TPSingleton<SaveManager>
{
    /// <summary>
    /// Inspector overrides. LoadType and SaveType choose between the PlayerPrefs ids, the custom
    /// ids below, or no load or save at all. IronMan, Difficulty, the two random flags and GameMode
    /// are applied by Load when no profile is selected.
    /// </summary>
    [Serializable]
    public class SaveManagerDebug
    {
        public enum E_LoadType { UsePlayerPrefs, DontLoad, UseCustom }
        public E_LoadType LoadType = E_LoadType.UsePlayerPrefs;
        public enum E_SaveType { UsePlayerPrefs, DontSave, UseCustom }
        public E_SaveType SaveType = E_SaveType.UsePlayerPrefs;
        public bool IronMan = false;
        public bool AutoSave = true;
        public bool UseAlternativeRandom = false;
        public bool UseAlternativeBoolRandom = false;
        public E_GameMode GameMode;
        public bool WriteOnGlobalIfOldVersion = false;
        public bool WriteOnGlobalIfCorrupted = false;
        /// <summary>
        /// Under UseCustom this one id is used for both loading and saving, so a custom load and a
        /// custom save address the same profile folder.
        /// </summary>
        public int ProfileID = -1;
        /// <summary>
        /// The default of -2 equals __CHECKPOINT_NONE, so UseCustom reads no save file until this
        /// is set to -1 for the quick save or to a day number.
        /// </summary>
        public int LoadCheckpointID = -2;
        public int Difficulty = 1;
    }

    /// <summary>
    /// Fixed in Awake and true only when both a profile and a checkpoint were selected; Load reads
    /// a game file only when this is set.
    /// </summary>
    protected bool _loadedGame;
    /// <summary>
    /// Set by each failing load step and read by later steps so the FAILURE marker is written once;
    /// Load and LoadGlobal reset it before a fallback attempt.
    /// </summary>
    protected bool _loadFailed;
    protected int _profileID = __PROFILE_NONE;
    /// <summary>
    /// Sentinel ids. A profile id must exceed -1 and a checkpoint id must exceed -2 before any path
    /// is built. Checkpoint -1 is the quick-save slot, and ids from 0 up are day numbers, because
    /// Save passes _DayNumber.
    /// </summary>
    protected const int __PROFILE_NONE = -1;
    /// <summary>
    /// With a frequency of 1, any day number % 1 is 0, so every save that allows checkpoints also
    /// writes a day checkpoint.
    /// </summary>
    protected const int __CHECKPOINTS_FREQUENCY = 1;
    protected const int __CHECKPOINT_NONE = -2;
    public const int __CHECKPOINT_CURRENT = -1;
    protected int _checkpointID = __CHECKPOINT_NONE;
    /// <summary>
    /// _loadInfos accumulates across the global load and the game load of one session; _saveInfos
    /// is rebuilt on each Save.
    /// </summary>
    protected string _loadInfos = string.Empty;
    protected string _saveInfos = string.Empty;
    /// <summary>
    /// Counts outstanding BlockSave calls; saving stays blocked until each one is matched by an
    /// UnblockSave.
    /// </summary>
    protected int _saveBlockerCount;

    [ReadOnlyField(Always = true)] public bool _LoadedGame => _loadedGame;
    [ReadOnlyField(Always = true)] public bool _LoadFailed => _loadFailed;
    [ReadOnlyField(Always = true)] public string _LoadInfos => _loadInfos;
    /// <summary>
    /// Blocked either by the DontSave debug setting or by any outstanding BlockSave; Save with
    /// force set ignores both.
    /// </summary>
    [ReadOnlyField(Always = true)] public bool _SaveBlocked => CustomDebug.SaveType == SaveManagerDebug.E_SaveType.DontSave || _saveBlockerCount > 0;
    [ReadOnlyField(Always = true)] public string _SaveInfos => _saveInfos;

    /// <summary>
    /// Raised after a quick save or a checkpoint save succeeds, before the global file is written.
    /// </summary>
    [SerializeField] protected UnityEvent _onGameSaved;
    public SaveManagerDebug CustomDebug;

    #region Unity Runtime

    /// <summary>
    /// Must run before Start because it resolves the ids that Load relies on. A convention demo
    /// forces DontLoad and DontSave, which makes both the load and save profile ids -1.
    /// </summary>
    protected override void Awake ()
    {
        base.Awake();

        if (TPSingleton<DemoManager>.Get(false)._Convention == true)
        {
            CustomDebug.LoadType = SaveManagerDebug.E_LoadType.DontLoad;
            CustomDebug.SaveType = SaveManagerDebug.E_SaveType.DontSave;
        }

        // The presence of a SteamChecker is also what makes GetSaveRootFolder put the Steam user
        // id into every path; here it only drives the log output.
        bool isSteamVersion = TPSingleton<SteamChecker>.Get(true) != null;

        if (_extendedDebug.Logs == true)
        {
            TPDebug.LogWarning("Is this STEAM build? " + isSteamVersion, this);

            if (isSteamVersion == true)
            {
                if (SteamManager.Initialized == true)
                {
                    TPDebug.Log("Steam user ID is " + SteamUser.GetSteamID(), null);
                }
                else
                {
                    TPDebug.LogError("It is supposed to be Steam version but SteamManager isn't initialized! This may really be dangerous towards save files...", null);
                }
            }
        }

        _profileID = PlayerPrefs.GetInt("LoadProfileIndex", __PROFILE_NONE);
        _checkpointID = PlayerPrefs.GetInt("LoadCheckpointIndex", __CHECKPOINT_NONE);

        // Example: with LoadType UsePlayerPrefs, a stored profile 2 and checkpoint -1 give true,
        // so Start reads the Profile2 quick save. Missing keys fall back to -1 and -2 and give
        // false, so no game file is read.
        _loadedGame = ((_LoadProfileID > __PROFILE_NONE) && (_LoadCheckpointID > __CHECKPOINT_NONE));
    }

    /// <summary>
    /// The global data loads first. Its failure flag is set aside so Load can print its own FAILURE
    /// marker, then ORed back in so _LoadFailed reports a failure in either part.
    /// </summary>
    protected void Start ()
    {
        LoadGlobal();

        bool lastLoadFailed = _loadFailed;
        _loadInfos += "\n";
        _loadFailed = false;

        Load();

        _loadFailed |= lastLoadFailed;
    }

    #endregion Unity Runtime

    #region Block

    /// <summary>
    /// Both methods return whether saving is still blocked afterwards. UnblockSave clamps at zero
    /// so an unmatched unblock cannot cancel a later BlockSave.
    /// </summary>
    public bool BlockSave () { _saveBlockerCount++; return _SaveBlocked; }
    public bool UnblockSave () { _saveBlockerCount = Mathf.Max(_saveBlockerCount - 1, 0); return _SaveBlocked; }

    #endregion Block

    #region Save

    /// <summary>
    /// The quick save is written first and the day checkpoint second. The event fires if either
    /// succeeded, but the final result also needs the global save. Any failure shows a fatal popup
    /// containing the whole report.
    /// </summary>
    public void Save (bool allowCheckpoints = false, bool force = false)
    {
        if (_SaveBlocked == true && force == false)
        {
            return;
        }
        else
        {
            bool saveSucceeded = false;
            _saveInfos = string.Empty;

            saveSucceeded |= Save(__CHECKPOINT_CURRENT);
            // Example: on day 7 with allowCheckpoints set, this writes DeadInSave_007.dis in the
            // profile folder next to the quick save.
            if (allowCheckpoints == true && TPSingleton<DayManager>.Get(false)._DayNumber % __CHECKPOINTS_FREQUENCY == 0)
            {
                _saveInfos += "\n";
                saveSucceeded |= Save(TPSingleton<DayManager>.Get(false)._DayNumber);
            }

            if (saveSucceeded == true)
            {
                _OnGameSaved.Invoke();
            }

            // SaveGlobal replaces _saveInfos instead of appending to it, so the game-save report
            // is held here and put back in front of the global report.
            string previousSaveInfos = _saveInfos + "\n";
            // A global failure makes the result false even when the game save worked, and an
            // earlier game-save failure stays false whatever the global save does.
            saveSucceeded &= SaveGlobal();
            _saveInfos = previousSaveInfos + _saveInfos;

            TPDebug.Log(_saveInfos, this);

            if (!saveSucceeded)
            {
                TPSingleton<Logic>.Get(false).DisplayFatalErrorPopup(string.Format("Saving - Error\n\n{0}", _saveInfos), DeadIn.FatalErrorPopup.E_ActionOnHide.Nothing);
            }
        }
    }

    /// <summary>
    /// Created on first access so listeners can be added even when the serialized event was never
    /// assigned.
    /// </summary>
    public UnityEvent _OnGameSaved { get { if (_onGameSaved == null) { _onGameSaved = new UnityEvent(); } return _onGameSaved; } }

    /// <summary>
    /// Writes the Logic GameOverInfos to GameOverSave.dis at the save root, outside any profile
    /// folder, stamped with the same SaveVersion as game saves. Exceptions are caught and reported
    /// in _saveInfos instead of thrown.
    /// </summary>
    public bool SaveGameOver ()
    {
        try
        {
            _saveInfos = "> Saving GameOverData:";

            string savePrefix = GetGameOverSavePrefix();

            if (savePrefix == null)
            {
                _saveInfos += " [c][FF0000]FAILURE[-][/c]";
                return false;
            }

            ES2.Save(TPSingleton<Logic>.Get(false).GameOverInfos, savePrefix + "GameOverInfos");

            SaveVersion(savePrefix);

            _saveInfos += " [c][00FF00]DONE[-][/c]";

            return true;
        }
        catch (Exception e)
        {
            _saveInfos += string.Format(" [c][FF0000]FAILURE[-][/c]\nerror: {0}", e);

            return false;
        }
    }

    /// <summary>
    /// Writes one game-state file. Each Save* helper adds its own tags under a prefix shared by all
    /// of them. An exception in any helper skips the remaining ones and returns false, with the
    /// exception text added to the report.
    /// </summary>
    private bool Save (int checkpointID)
    {
        if (checkpointID == __CHECKPOINT_CURRENT)
        {
            _saveInfos += string.Format("> Quick save on {0}:", SaveManager.GetSaveFilePath(_SaveProfileID, checkpointID));
        }
        else
        {
            _saveInfos += string.Format("> Day {0} checkpoint save on {1}:", checkpointID, SaveManager.GetSaveFilePath(_SaveProfileID, checkpointID));
        }

        try
        {
            // Deleting the file first means a tag the session no longer writes, such as an absent
            // dog or an ungenerated tribute, does not linger from the previous save.
            if (ES2.Exists(SaveManager.GetSaveFilePath(_SaveProfileID, checkpointID)))
            {
                ES2.Delete(SaveManager.GetSaveFilePath(_SaveProfileID, checkpointID));
            }

            string savePrefix = SaveManager.GetSavePrefix(_SaveProfileID, checkpointID);

            if (savePrefix != null)
            {
                SaveRooms(savePrefix);
                SaveCampEntities(savePrefix);
                SaveGameFlags(savePrefix);
                SaveCharacters(savePrefix);
                SaveRessources(savePrefix);
                SaveDialogues(savePrefix);
                SaveCraft(savePrefix);
                SaveDayManager(savePrefix);
                SaveMisc(savePrefix);
                SaveDog(savePrefix);
                SaveMeta(savePrefix);
                // When the profile has no Profile.dis yet, one is created from the current session
                // settings and named after the id, for example Profile 3.
                if (SaveManager.GetProfileSavePrefix(_SaveProfileID, true) == null)
                {
                    MenuSaveManager.SavePlayerProfileData_Internal(_SaveProfileID, new SavedData_PlayerProfile()
                    {
                        Name = string.Format("Profile {0}", _SaveProfileID),
                        Difficulty = TPSingleton<Logic>.Get(false)._DifficultyManager.Difficulty,
                        IronMan = TPSingleton<Logic>.Get(false).IronMan,
                        UseAlternativeRandom = RandomManager.UseAlternativeRandom,
                        UseAlternativeBoolRandom = RandomManager.UseAlternativeBoolRandom,
                        GameMode = TPSingleton<Logic>.Get(false).GameMode,
                        CustomDifficultySettings = TPSingleton<Logic>.Get(false)._DifficultyManager._CurrentDifficultySettings
                    });
                }
            }
        }
        catch (Exception e)
        {
            _saveInfos += string.Format(" [c][FF0000]FAILURE[-][/c]\n{0}", e);

            return false;
        }

        _saveInfos += " [c][00FF00]DONE[-][/c]";

        // Only the quick-save slot gets a backup. The file is copied on disk over any older copy,
        // with both paths joined onto Application.persistentDataPath. A failed copy calls
        // SaveHelper.SwitchPrimaryCurrentSaveFile, and the method still returns true.
        if (checkpointID == __CHECKPOINT_CURRENT)
        {
            _saveInfos += string.Format("\n> Backup on {0}:", SaveManager.GetSaveFilePath(_SaveProfileID, checkpointID, true));
            try
            {
                System.IO.File.Copy(Application.persistentDataPath + "/" + SaveManager.GetSaveFilePath(_SaveProfileID, checkpointID), Application.persistentDataPath + "/" + SaveManager.GetSaveFilePath(_SaveProfileID, checkpointID, true), true);
            }
            catch (Exception e)
            {
                _saveInfos += string.Format(" [c][FF0000]FAILURE[-][/c]\n{0}", e);

                SaveHelper.SwitchPrimaryCurrentSaveFile();
            }

            _saveInfos += " [c][00FF00]DONE[-][/c]";
        }

        return true;
    }

    /// <summary>
    /// Writes the data shared by all profiles with version 0.3, then backs it up the same way as
    /// the quick save. Only a failure of the main write returns false; a failed backup calls
    /// SwitchPrimaryGlobalSaveFile and still returns true. The log argument only decides whether
    /// the report also goes to the console here.
    /// </summary>
    public bool SaveGlobal (bool log = false)
    {
        _saveInfos = string.Format("> Global save on {0}:", GetGlobalSaveFilePath());

        try
        {
            if (ES2.Exists(GetGlobalSaveFilePath()))
            {
                ES2.Delete(GetGlobalSaveFilePath());
            }

            string savePrefix = GetGlobalSavePrefix();

            SaveGlobalVersion(savePrefix);

            // LoadGlobalSaveFile reads both of these entries as optional tags, so a global file
            // without them still loads.
            ES2.Save(TPSingleton<Logic>.Get(false).PopupsRef.DialoguePopup._PlayedDialogues, savePrefix + "PlayedDialogues");
            ES2.Save(TPSingleton<Logic>.Get(false)._Tutorial.GetSavedData(), savePrefix + "AlreadySeenInfos");

            _saveInfos += " [c][00FF00]DONE[-][/c]";
        }
        catch (Exception e)
        {
            _saveInfos += string.Format(" [c][FF0000]FAILURE[-][/c]\n{0}", e);

            if (log == true)
            {
                TPDebug.LogError(string.Format(_saveInfos), null);
            }

            return false;
        }

        _saveInfos += string.Format("\n> Backup on {0}:", GetGlobalSaveFilePath(true));
        try
        {
            System.IO.File.Copy(Application.persistentDataPath + "/" + GetGlobalSaveFilePath(), Application.persistentDataPath + "/" + GetGlobalSaveFilePath(true), true);

            _saveInfos += " [c][00FF00]DONE[-][/c]";
        }
        catch (Exception e)
        {
            _saveInfos += string.Format(" [c][FF0000]FAILURE[-][/c]\n{0}", e);

            SaveHelper.SwitchPrimaryGlobalSaveFile();
        }

        if (log == true)
        {
            TPDebug.Log(string.Format(_saveInfos), null);
        }

        return true;
    }

    /// <summary>
    /// Copies each flag's current value into a plain key-to-bool dictionary. Dictionary.Add throws
    /// on a repeated key, and the catch in Save(int) turns that into a failed save.
    /// </summary>
    protected void SaveGameFlags (string savePrefix)
    {
        Dictionary<string, bool> saveFlags = new Dictionary<string, bool>();

        TPSingleton<GameFlags>.Get(false).DoForEachFlag((key, flag) => { saveFlags.Add(key, flag.value); });

        ES2.Save(saveFlags, savePrefix + "GameFlags");
    }

    /// <summary>
    /// Potable water is stored before non-potable water in one array, so WaterSupplies.Load
    /// receives the two values in that order.
    /// </summary>
    protected void SaveRessources (string savePrefix)
    {
        ES2.Save(
            new float[] { TPSingleton<WaterSupplies>.Get(false).GetSupplies(E_WaterType.PotableWater).Value, TPSingleton<WaterSupplies>.Get(false).GetSupplies(E_WaterType.NonPotableWater).Value },
            savePrefix + "WaterSupplies");
        ES2.Save(TPSingleton<FireIntensityManager>.Get(false).Value, savePrefix + "FireIntensity");
        ES2.Save(TPSingleton<Inventory>.Get(false)._Entries, savePrefix + "Inventory");
    }

    /// <summary>
    /// Mirrors the LevelData room grid cell by cell into an array of the same size, leaving null
    /// where there is no room, so the loaded grid keeps its shape.
    /// </summary>
    protected void SaveRooms (string savePrefix)
    {
        int rows = TPSingleton<LevelData>.Get(false)._Rooms.GetLength(0);
        int cols = TPSingleton<LevelData>.Get(false)._Rooms.GetLength(1);

        SavedData_Room[,] savedRooms = new SavedData_Room[rows, cols];
        Room room;
        for (int i = 0; i < rows; i++)
        {
            for (int j = 0; j < cols; j++)
            {
                room = TPSingleton<LevelData>.Get(false)._Rooms[i, j];
                if (room != null)
                {
                    savedRooms[i, j] = room._SavedData;
                }
                else
                {
                    savedRooms[i, j] = null;
                }
            }
        }
        ES2.Save2DArray(savedRooms, savePrefix + "Rooms");

        // The explored room position is saved as a Vector2 and removed when nothing is being
        // explored. LoadRooms uses ES2.Exists for this tag, so its absence means no room rather
        // than a load failure.
        if (TPSingleton<Logic>.Get(false).CurrentlyExploredRoom != null)
        {
            ES2.Save((Vector2)TPSingleton<Logic>.Get(false).CurrentlyExploredRoom.MapPosition, savePrefix + "CurrentlyExploredRoom");
        }
        else if (ES2.Exists(savePrefix + "CurrentlyExploredRoom")) { ES2.Delete(savePrefix + "CurrentlyExploredRoom"); }

        ES2.Save(TPSingleton<LevelData>.Get(false).ExplorationCounter, savePrefix + "ExplorationCounter");
        // EntitiesDistribution is written only when the list is not empty; LoadRooms also checks
        // it with ES2.Exists, so its absence is not a load error.
        if (TPSingleton<LevelData>.Get(false).EntitiesDistributions.Count > 0) { ES2.Save(TPSingleton<LevelData>.Get(false).EntitiesDistributions, savePrefix + "EntitiesDistribution"); }
    }

    /// <summary>
    /// Camp entities are keyed by object name, so two entities with the same name make Add throw
    /// and fail the save. Entities that are not CampEntity are skipped.
    /// </summary>
    protected void SaveCampEntities (string savePrefix)
    {
        Dictionary<string, SavedData_CampEntity> savedEntities = new Dictionary<string, SavedData_CampEntity>();
        for (int i = 0; i < TPSingleton<Logic>.Get(false).CampRoom._Entities.Count; i++)
        {
            CampEntity campEntity = TPSingleton<Logic>.Get(false).CampRoom._Entities[i] as CampEntity;
            if (campEntity != null)
            {
                savedEntities.Add(campEntity.name, campEntity._SavedData);
            }
        }
        ES2.Save(savedEntities, savePrefix + "CampEntities");

        // Pen data is split into a food-quantity tag and a pen-array tag, which LoadCampEntities
        // rebuilds into one SavedData_Pens.
        ES2.Save(TPSingleton<Logic>.Get(false).PopupsRef.PensPopup._SavedData.FoodQuantity, savePrefix + "Pens_FoodQuantity");
        ES2.Save(TPSingleton<Logic>.Get(false).PopupsRef.PensPopup._SavedData.Pens, savePrefix + "Pens_Sheeps");

        ES2.Save(TPSingleton<Logic>.Get(false).PopupsRef.GardenPopup.GetSavedData(), savePrefix + "Garden_Parcels");

        ES2.Save(TPSingleton<Cooking>.Get(false).GetFoodToBeCookedList(), savePrefix + "Cooking_FoodToBeCooked");

        ES2.Save(TPSingleton<Logic>.Get(false).PopupsRef.HuntingPopup.GetTrapStates(), savePrefix + "Hunting_TrapStates");

        ES2.Save(TPSingleton<Logic>.Get(false).PopupsRef.DryerPopup.GetDryerSlotsSavedData(), savePrefix + "Dryer_DryerSlots");
    }

    protected void SaveDialogues (string savePrefix)
    {
        HashSet<int> alreadyPlayedDialogues = DataNightDialogues.GetAlreadyPlayedDialoguesIds();
        ES2.Save(alreadyPlayedDialogues, savePrefix + "Dialogues");
    }

    protected void SaveCraft (string savePrefix)
    {
        ES2.Save(TPSingleton<Crafting>.Get(false)._SavedData, savePrefix + "Craft");
    }

    protected void SaveCharacters (string savePrefix)
    {
        ES2.Save(TPSingleton<CharactersManager>.Get(false)._CharactersSavedData, savePrefix + "Characters");
    }

    /// <summary>
    /// The generated tribute is written only while one exists. LoadDayManager reads it as an
    /// optional tag and passes a default Tribute when it is absent.
    /// </summary>
    protected void SaveDayManager (string savePrefix)
    {
        ES2.Save(TPSingleton<DayManager>.Get(false)._DayNumber, savePrefix + "CurrentDay");
        ES2.Save(TPSingleton<DayManager>.Get(false)._TimeOfDay, savePrefix + "CurrentTimeOfDay");
        ES2.Save(TPSingleton<DayManager>.Get(false)._WeatherManager.Weather, savePrefix + "Weather");
        ES2.Save(TPSingleton<DayManager>.Get(false)._TributeManager._Index, savePrefix + "TributeCounter");
        if (TPSingleton<DayManager>.Get(false)._TributeManager._TributeIsGenerated == true)
        {
            ES2.Save(TPSingleton<DayManager>.Get(false)._TributeManager._CurrentTribute, savePrefix + "GeneratedTribute");
        }
    }

    protected void SaveMisc (string savePrefix)
    {
        ES2.Save(TPSingleton<Logic>.Get(false)._Animosity.GetSaveData(), savePrefix + "Animosity");
        ES2.Save(TPSingleton<Logic>.Get(false)._Timer.GlobalTimer, savePrefix + "Timer");
        ES2.Save(TPSingleton<Logic>.Get(false)._ItemsQuickView.GetEntriesSavedData(), savePrefix + "ItemsQuickViewContent");
        ES2.Save(TPSingleton<Logic>.Get(false)._ItemsQuickView._PlayerLeftItOpen, savePrefix + "ItemsQuickViewOpen");
    }

    /// <summary>
    /// No Dog tag is written while the dog is out of camp, and LoadDog treats its absence as
    /// normal.
    /// </summary>
    protected void SaveDog (string savePrefix)
    {
        if (TPSingleton<DogManager>.Get(false).IsDogInCamp == false) { return; }

        ES2.Save(TPSingleton<DogManager>.Get(false)._SavedData, savePrefix + "Dog");
    }

    /// <summary>
    /// Stamps version 1.05, which is above every version gate in the load helpers (0.4 up to 1.02).
    /// Also writes the survivor count and a timestamp formatted with the current culture's short
    /// date and time.
    /// </summary>
    protected void SaveMeta (string savePrefix)
    {
        SaveVersion(savePrefix);
        ES2.Save(TPSingleton<CharactersManager>.Get(false)._NbCharactersAlive, savePrefix + "Nb_Survivors");
        DateTime currDate = DateTime.Now;
        ES2.Save(currDate.ToShortDateString() + " " + currDate.ToShortTimeString(), savePrefix + "Timestamp");
    }

    #endregion Save

    #region Load

    /// <summary>
    /// With no profile, the session takes its settings from CustomDebug and starts fresh. Otherwise
    /// LoadProfileMeta runs first, and its settings stay applied even when _LoadedGame is false,
    /// which is a new game in an existing profile.
    /// </summary>
    protected void Load ()
    {
        if (_LoadProfileID == __PROFILE_NONE)
        {
            // no profile selected (debug, direct launch etc...)

            TPDebug.LogWarning("Trying to load a Game but profile not found. New Game with debug profile meta", this);

            TPSingleton<Logic>.Get(false).IronMan = CustomDebug.IronMan;
            TPSingleton<Logic>.Get(false)._DifficultyManager.Difficulty = CustomDebug.Difficulty;
            DataTraitsList.AddTrait(TPSingleton<Logic>.Get(false)._DifficultyManager.CreateDifficultyTrait(), true);
            RandomManager.UseAlternativeRandom = CustomDebug.UseAlternativeRandom;
            RandomManager.UseAlternativeBoolRandom = CustomDebug.UseAlternativeBoolRandom;
            TPSingleton<Logic>.Get(false).GameMode = CustomDebug.GameMode;
        }
        else if (LoadProfileMeta(_LoadProfileID) == true && _LoadedGame == true)
        {
            _loadInfos += "\n";

            // check the save with the newest timestamp
            bool primaryIsLast = System.IO.File.GetLastWriteTimeUtc(Application.persistentDataPath + "/" + GetSaveFilePath(_LoadProfileID, _LoadCheckpointID, true))
                                    >= System.IO.File.GetLastWriteTimeUtc(Application.persistentDataPath + "/" + GetSaveFilePath(_LoadProfileID, _LoadCheckpointID, false));

            // Across both branches, SwitchPrimaryCurrentSaveFile is called exactly when the copy
            // that loaded is the one at the non-secondary path. That happens directly when
            // primaryIsLast is false, or after the fallback when it is true.
            if (LoadSaveFile(_LoadProfileID, _LoadCheckpointID, primaryIsLast) == true)
            {
                if (primaryIsLast == false)
                {
                    SaveHelper.SwitchPrimaryCurrentSaveFile();
                }
            }
            else
            {
                _loadInfos += "\n";

                // Reset so the fallback attempt is judged on its own; a successful fallback leaves
                // _loadFailed false.
                _loadFailed = false;

                if (LoadSaveFile(_LoadProfileID, _LoadCheckpointID, !primaryIsLast) == true && primaryIsLast == true)
                {
                    SaveHelper.SwitchPrimaryCurrentSaveFile();
                }
            }
        }
    }

    /// <summary>
    /// Reads one game file into the session. A missing file or a missing SaveVersion tag fails, and
    /// a version below 0.4 is rejected before anything is read. Otherwise every Load* helper runs
    /// in save order. A missing required tag marks failure but lets the other helpers continue, so
    /// the method returns false even though part of the data was applied.
    /// </summary>
    protected bool LoadSaveFile (int profileID, int checkpointID, bool secondary = false)
    {
        if (checkpointID == __CHECKPOINT_CURRENT)
        {
            _loadInfos += string.Format("> Load quick save ({0}) in profile {1}:", GetSaveFilePath(profileID, checkpointID, secondary), profileID);
        }
        else
        {
            _loadInfos += string.Format("> Load checkpoint ({0}) of day {1} in profile {2}:", GetSaveFilePath(profileID, checkpointID, secondary), checkpointID, profileID);
        }

        string savePrefix = GetSavePrefix(profileID, checkpointID, true, secondary);
        if (savePrefix == null)
        {
            _loadInfos += " [c][FF0000]FAILURE[-][/c]\n- save file not found or wrong profile/checkpoint";

            // Sets the failure flag and returns false in one expression; every failing branch in
            // these load methods uses this pattern.
            return !(_loadFailed = true);
        }

        try
        {
            if (CheckES2Tag(savePrefix, "SaveVersion"))
            {
                // The version stays in SaveHelper.CurrentlyLoadedFileVersion while the helpers run
                // so they can gate newer tags. The finally block resets it to -1, so those gates
                // only apply inside this call.
                SaveHelper.CurrentlyLoadedFileVersion = ES2.Load<float>(savePrefix + "SaveVersion");
                if (SaveHelper.CurrentlyLoadedFileVersion < 0.4f)
                {
                    _loadInfos += string.Format(" [c][FF0000]FAILURE[-][/c]\n- version is obsolete: {0} < {1}", SaveHelper.CurrentlyLoadedFileVersion, 0.4f);

                    _loadFailed = true;
                }
                else
                {
                    LoadRooms(savePrefix);
                    LoadCampEntities(savePrefix);
                    LoadGameFlags(savePrefix);
                    LoadCharacters(savePrefix);
                    LoadRessources(savePrefix);
                    LoadDialogues(savePrefix);
                    LoadCraft(savePrefix);
                    LoadDayManager(savePrefix);
                    LoadMisc(savePrefix);
                    LoadDog(savePrefix);
                }
            }

            if (!_loadFailed)
            {
                _loadInfos += " [c][00FF00]DONE[-][/c]";
            }

            return !_loadFailed;
        }
        catch (Exception e)
        {
            // Only one FAILURE marker is written per attempt, because a CheckES2Tag call inside a
            // helper may already have added one.
            if (!_loadFailed)
            {
                _loadInfos += string.Format(" [c][FF0000]FAILURE[-][/c]");
            }
            _loadInfos += string.Format("\n- error: {0}", e);

            return !(_loadFailed = true);
        }
        finally
        {
            SaveHelper.CurrentlyLoadedFileVersion = -1f;
        }
    }

    /// <summary>
    /// Applies the profile's settings (iron man, difficulty and its trait, random modes, game mode,
    /// default generation) before any game file is read. An Endless profile without the DLC fails
    /// after the earlier settings have already been applied.
    /// </summary>
    protected bool LoadProfileMeta (int profileID)
    {
        try
        {
            _loadInfos += string.Format("> Loading Profile {0} meta:", profileID);

            SavedData_PlayerProfile savedData = MenuSaveManager.GetPlayerProfileSavedData(profileID);
            if (savedData != null)
            {
                TPSingleton<Logic>.Get(false).IronMan = savedData.IronMan;
                TPSingleton<Logic>.Get(false)._DifficultyManager.Load(savedData.Difficulty, savedData.CustomDifficultySettings);
                // Achievements are blocked when the loaded difficulty equals -2 or when Logic
                // reports endless mode.
                BuildSettings.BlockAchievements = TPSingleton<Logic>.Get(false)._DifficultyManager.Difficulty == -2 || TPSingleton<Logic>.Get(false)._EndlessMode;
                DataTraitsList.AddTrait(TPSingleton<Logic>.Get(false)._DifficultyManager.CreateDifficultyTrait(), true);
                RandomManager.UseAlternativeRandom = savedData.UseAlternativeRandom;
                RandomManager.UseAlternativeBoolRandom = savedData.UseAlternativeBoolRandom;
                if (savedData.GameMode == E_GameMode.Endless && DlcManager.HasDlc("DLC_02_EndlessMode") == false)
                {
                    _loadInfos += " [c][FF0000]FAILURE[-][/c]\n- error: Cannot load an Endless mode game if you don't have the corresponding DLC";
                    return !(_loadFailed = true);
                }
                TPSingleton<Logic>.Get(false).GameMode = savedData.GameMode;
                TPSingleton<CharactersManager>.Get(false).LoadDefaultGeneration(savedData.DefaultGeneration);

                _loadInfos += " [c][00FF00]DONE[-][/c]";

                return true;
            }
            else
            {
                _loadInfos += " [c][FF0000]FAILURE[-][/c]";

                return !(_loadFailed = true);
            }
        }
        catch (Exception e)
        {
            _loadInfos += string.Format(" [c][FF0000]FAILURE[-][/c]\n- error: {0}", e);

            return !(_loadFailed = true);
        }
    }

    /// <summary>
    /// The loaded values are only handed to GameFlags through LoadedFlagValues. A GameFlags that is
    /// already initialised at this point is logged as an error, but the load still goes on.
    /// </summary>
    protected void LoadGameFlags (string savePrefix)
    {
        if (TPSingleton<GameFlags>.Get(false)._IsInited == true)
        {
            TPDebug.LogError("fatal error : GameFlags is _Inited, but shouldn't be ! the loading will go bad...", this);
        }

        if (_extendedDebug.Logs == true)
        {
            TPDebug.Log("(with GameFlags NOT inited)", this);
        }

        if (CheckES2Tag(savePrefix, "GameFlags"))
        {
            TPSingleton<GameFlags>.Get(false).LoadedFlagValues = ES2.LoadDictionary<string, bool>(savePrefix + "GameFlags");
        }
    }

    /// <summary>
    /// Each resource has its own tag, but a missing tag still marks the load failed, because
    /// CheckES2Tag treats tags as required by default.
    /// </summary>
    protected void LoadRessources (string savePrefix)
    {
        if (CheckES2Tag(savePrefix, "WaterSupplies")) { TPSingleton<WaterSupplies>.Get(false).Load(ES2.LoadArray<float>(savePrefix + "WaterSupplies")); }
        if (CheckES2Tag(savePrefix, "FireIntensity")) { TPSingleton<FireIntensityManager>.Get(false).Load(ES2.Load<float>(savePrefix + "FireIntensity")); }
        if (CheckES2Tag(savePrefix, "Inventory")) { TPSingleton<Inventory>.Get(false).Load(ES2.LoadList<DataInventoryEntry>(savePrefix + "Inventory")); }
    }

    protected void LoadDayManager (string savePrefix)
    {
        if (CheckES2Tag(savePrefix, "TributeCounter"))
        {
            // The tribute counter is required; the generated tribute is optional and replaced by
            // default(Tribute) when absent.
            TPSingleton<DayManager>.Get(false)._TributeManager.Load(
                ES2.Load<int>(savePrefix + "TributeCounter"),
                (CheckES2Tag(savePrefix, "GeneratedTribute", false) == true ? ES2.Load<TributeManager.Tribute>(savePrefix + "GeneratedTribute") : default(TributeManager.Tribute)));
        }

        // Both tags are required, and && stops at the first missing one, so only that tag is
        // reported.
        if (CheckES2Tag(savePrefix, "CurrentDay") && CheckES2Tag(savePrefix, "CurrentTimeOfDay"))
        {
            TPSingleton<DayManager>.Get(false).Load(ES2.Load<int>(savePrefix + "CurrentDay"), ES2.Load<int>(savePrefix + "CurrentTimeOfDay"));
        }

        if (CheckES2Tag(savePrefix, "Weather"))
        {
            TPSingleton<DayManager>.Get(false)._WeatherManager.Weather = ES2.Load<E_Weather>(savePrefix + "Weather");
        }
    }

    /// <summary>
    /// Room data is only stored on LevelData here. Files older than 1.01 or 1.02 skip the tags
    /// added at those versions; for example, a 1.0 file leaves ExplorationCounter untouched.
    /// </summary>
    protected void LoadRooms (string savePrefix)
    {
        if (CheckES2Tag(savePrefix, "Rooms"))
        {
            TPSingleton<LevelData>.Get(false).LoadedDataRooms = ES2.Load2DArray<SavedData_Room>(savePrefix + "Rooms");
        }

        if (ES2.Exists(savePrefix + "CurrentlyExploredRoom"))
        {
            // FloorToInt turns the saved Vector2 back into the integer map position.
            TPSingleton<Logic>.Get(false).CurrentlyExploredRoomAtStartupPos = Vector2Int.FloorToInt(ES2.Load<Vector2>(savePrefix + "CurrentlyExploredRoom"));
        }

        if (SaveHelper.CurrentlyLoadedFileVersion >= 1.01f && CheckES2Tag(savePrefix, "ExplorationCounter"))
        {
            TPSingleton<LevelData>.Get(false).ExplorationCounter = ES2.Load<int>(savePrefix + "ExplorationCounter");
        }

        if (SaveHelper.CurrentlyLoadedFileVersion >= 1.02f && ES2.Exists(savePrefix + "EntitiesDistribution"))
        {
            TPSingleton<LevelData>.Get(false).EntitiesDistributions = ES2.LoadList<LevelData.EntityDistribution>(savePrefix + "EntitiesDistribution");
        }
    }

    protected void LoadCampEntities (string savePrefix)
    {
        if (CheckES2Tag(savePrefix, "CampEntities"))
        {
            TPSingleton<Logic>.Get(false).LoadedCampEntities = ES2.LoadDictionary<string, SavedData_CampEntity>(savePrefix + "CampEntities");
        }

        // PensPopup.Load always runs. When both pen tags are missing, it receives a fresh
        // SavedData_Pens with default fields.
        SavedData_Pens savedData = new SavedData_Pens();
        {
            if (CheckES2Tag(savePrefix, "Pens_FoodQuantity")) { savedData.FoodQuantity = ES2.Load<int>(savePrefix + "Pens_FoodQuantity"); }
            if (CheckES2Tag(savePrefix, "Pens_Sheeps")) { savedData.Pens = ES2.LoadArray<SavedData_Pen>(savePrefix + "Pens_Sheeps"); }
        }
        TPSingleton<Logic>.Get(false).PopupsRef.PensPopup.Load(savedData);

        if (CheckES2Tag(savePrefix, "Garden_Parcels")) { TPSingleton<Logic>.Get(false).PopupsRef.GardenPopup.Load(ES2.LoadArray<SavedData_GardenParcel>(savePrefix + "Garden_Parcels")); }
        if (CheckES2Tag(savePrefix, "Cooking_FoodToBeCooked")) { TPSingleton<Cooking>.Get(false).Load(ES2.LoadList<DataInventoryEntry>(savePrefix + "Cooking_FoodToBeCooked")); }
        if (CheckES2Tag(savePrefix, "Hunting_TrapStates")) { TPSingleton<Logic>.Get(false).PopupsRef.HuntingPopup.Load(ES2.LoadList<E_HuntingTrapState>(savePrefix + "Hunting_TrapStates")); }
        if (CheckES2Tag(savePrefix, "Dryer_DryerSlots")) { TPSingleton<Logic>.Get(false).PopupsRef.DryerPopup.Load(ES2.LoadList<SavedData_DryerSlot>(savePrefix + "Dryer_DryerSlots")); }
    }

    protected void LoadDialogues (string savePrefix)
    {
        if (CheckES2Tag(savePrefix, "Dialogues"))
        {
            TPSingleton<Logic>.Get(false).LoadedDialoguesStates = ES2.LoadHashSet<int>(savePrefix + "Dialogues");
        }
    }

    protected void LoadCraft (string savePrefix)
    {
        if (CheckES2Tag(savePrefix, "Craft"))
        {
            TPSingleton<Crafting>.Get(false).Load(ES2.Load<SavedData_Craft>(savePrefix + "Craft"));
        }
    }

    protected void LoadCharacters (string savePrefix)
    {
        if (CheckES2Tag(savePrefix, "Characters"))
        {
            TPSingleton<CharactersManager>.Get(false).Load(ES2.LoadDictionary<string, SavedData_Character>(savePrefix + "Characters"));
        }
    }

    /// <summary>
    /// Timer is optional. The quick-view pair is read only from files of version 0.6 or later, and
    /// only when both of its tags exist.
    /// </summary>
    protected void LoadMisc (string savePrefix)
    {
        if (CheckES2Tag(savePrefix, "Animosity")) { TPSingleton<Logic>.Get(false)._Animosity.Load(ES2.Load<SavedData_Animosity>(savePrefix + "Animosity")); }
        if (CheckES2Tag(savePrefix, "Timer", false)) { TPSingleton<Logic>.Get(false)._Timer.GlobalTimer = ES2.Load<float>(savePrefix + "Timer"); }

        if (SaveHelper.CurrentlyLoadedFileVersion >= 0.6f)
        {
            if (CheckES2Tag(savePrefix, "ItemsQuickViewContent") && CheckES2Tag(savePrefix, "ItemsQuickViewOpen"))
            {
                TPSingleton<Logic>.Get(false)._ItemsQuickView.Load(ES2.LoadArray<System.String>(savePrefix + "ItemsQuickViewContent"), ES2.Load<System.Boolean>(savePrefix + "ItemsQuickViewOpen"));
            }
        }
    }

    /// <summary>
    /// The tag is optional because SaveDog writes nothing while the dog is away, and it is only
    /// read from files of version 0.9 or later.
    /// </summary>
    protected void LoadDog (string savePrefix)
    {
        if (SaveHelper.CurrentlyLoadedFileVersion >= 0.9f && CheckES2Tag(savePrefix, "Dog", false))
        {
            TPSingleton<DogManager>.Get(false).Load(ES2.Load<SavedData_Dog>(savePrefix + "Dog"));
        }
    }

    /// <summary>
    /// Uses the same newest-first choice, fallback and switch rule as Load, applied to the global
    /// file. When neither copy exists, it returns without touching _loadFailed, so a first launch
    /// is not a failure.
    /// </summary>
    protected void LoadGlobal ()
    {
        // check the save with the newest timestamp
        bool primaryIsLast = System.IO.File.GetLastWriteTimeUtc(Application.persistentDataPath + "/" + GetGlobalSaveFilePath(true))
                                >= System.IO.File.GetLastWriteTimeUtc(Application.persistentDataPath + "/" + GetGlobalSaveFilePath());

        if ((!ES2.Exists(GetGlobalSaveFilePath()) && !ES2.Exists(GetGlobalSaveFilePath(true))) == true)
        {
            _loadInfos += "> Loading Global: The primary and secondary files don't exist";

            return;
        }

        if (LoadGlobalSaveFile(primaryIsLast) == true)
        {
            if (primaryIsLast == false)
            {
                SaveHelper.SwitchPrimaryGlobalSaveFile();
            }
        }
        else
        {
            _loadInfos += "\n";

            _loadFailed = false;

            if (LoadGlobalSaveFile(!primaryIsLast) == true && primaryIsLast == true)
            {
                SaveHelper.SwitchPrimaryGlobalSaveFile();
            }
        }
    }

    /// <summary>
    /// Reads one global copy. The version floor is 0.3, the value SaveGlobalVersion writes, and
    /// both data tags are optional.
    /// </summary>
    protected bool LoadGlobalSaveFile (bool secondary)
    {
        string savePrefix = GetGlobalSavePrefix(true, secondary);
        if (savePrefix == null)
        {
            _loadInfos += string.Format("> Loading Global ({0}): [c][FF0000]NO FILE[-][/c]", GetGlobalSaveFilePath(secondary));

            return !(_loadFailed = true);
        }
        _loadInfos += string.Format("> Loading Global ({0}):", GetGlobalSaveFilePath(secondary));

        try
        {
            if (CheckES2Tag(savePrefix, "SaveVersion"))
            {
                SaveHelper.CurrentlyLoadedFileVersion = ES2.Load<float>(savePrefix + "SaveVersion");
                if (SaveHelper.CurrentlyLoadedFileVersion < 0.3f)
                {
                    // With WriteOnGlobalIfOldVersion set, an obsolete file is deleted instead of
                    // rejected; nothing is loaded and the attempt reports DONE.
                    if (CustomDebug.WriteOnGlobalIfOldVersion == true)
                    {
                        ES2.Delete(GetGlobalSaveFilePath(secondary));
                    }
                    else
                    {
                        _loadInfos += string.Format(" [c][FF0000]FAILURE[-][/c]\n- version is obsolete: {0} < {1}", SaveHelper.CurrentlyLoadedFileVersion, 0.3f);

                        _loadFailed = true;
                    }
                }
                else
                {
                    if (CheckES2Tag(savePrefix, "PlayedDialogues", false))
                    {
                        TPSingleton<Logic>.Get(false).PopupsRef.DialoguePopup._PlayedDialogues = ES2.LoadHashSet<int>(savePrefix + "PlayedDialogues");
                    }
                    if (CheckES2Tag(savePrefix, "AlreadySeenInfos", false))
                    {
                        TPSingleton<Logic>.Get(false)._Tutorial.Load(ES2.LoadList<string>(savePrefix + "AlreadySeenInfos"));
                    }
                }
            }

            if (!_loadFailed)
            {
                _loadInfos += " [c][00FF00]DONE[-][/c]";
            }

            return !_loadFailed;
        }
        catch (Exception e)
        {
            if (!_loadFailed)
            {
                _loadInfos += string.Format(" [c][FF0000]FAILURE[-][/c]");
            }
            _loadInfos += string.Format("\n- error: {0}", e);

            return !(_loadFailed = true);
        }
        finally
        {
            SaveHelper.CurrentlyLoadedFileVersion = -1f;
        }
    }

    /// <summary>
    /// Returns whether the tag exists in the file behind savePrefix. A missing required tag marks
    /// the load failed and adds the FAILURE marker only if none was added yet. A missing optional
    /// tag fails nothing but is still listed in _loadInfos.
    /// </summary>
    protected bool CheckES2Tag (string savePrefix, string saveTag, bool setLoadFailedIfNotFound = true)
    {
        if (!ES2.Exists(savePrefix + saveTag))
        {
            if (setLoadFailedIfNotFound == true)
            {
                if (!_loadFailed)
                {
                    _loadInfos += string.Format(" [c][FF0000]FAILURE[-][/c]");
                }
                _loadFailed = true;
            }

            _loadInfos += string.Format("\n- {0} tag not found", saveTag);

            return false;
        }

        return true;
    }

    #endregion Load

    /// <summary>
    /// Deletes both copies of the profile's quick save, then removes the profile folder only if
    /// that left it empty; day checkpoint files are not deleted. Under DontSave nothing is touched.
    /// </summary>
    public void DeleteCurrentCheckpoint ()
    {
        if (CustomDebug.SaveType != SaveManagerDebug.E_SaveType.DontSave)
        {
            string path = GetSaveFilePath(_SaveProfileID, __CHECKPOINT_CURRENT);
            // For a profile of -1 or below no path is built, so nothing is deleted, and
            // RemoveProfile then returns false.
            if (path != null)
            {
                ES2.Delete(path);
            }

            path = GetSaveFilePath(_SaveProfileID, __CHECKPOINT_CURRENT, true);
            if (path != null)
            {
                ES2.Delete(path);
            }

            RemoveProfile(_SaveProfileID);
        }
    }

    /// <summary>
    /// Returns true only when the folder was deleted; an id of -1 or below has no folder path and
    /// returns false. With removeOnlyIfEmpty set, a folder that still holds any file is kept.
    /// </summary>
    public static bool RemoveProfile (int profileID, bool removeOnlyIfEmpty = true)
    {
        string profilePath = SaveManager.GetProfileFolderPath(profileID);
        if (profilePath != null)
        {
            if (removeOnlyIfEmpty == true)
            {
                string[] files = ES2.GetFiles(profilePath);
                // A null listing and an empty listing both count as an empty folder.
                if (files == null || files.Length == 0)
                {
                    ES2.Delete(profilePath);

                    return true;
                }
            }
            else
            {
                ES2.Delete(profilePath);

                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Load-side ids follow LoadType: the PlayerPrefs values read in Awake, the custom debug
    /// values, or the sentinels under DontLoad, which keep _loadedGame false.
    /// </summary>
    public int _LoadCheckpointID
    {
        get
        {
            switch (CustomDebug.LoadType)
            {
                case SaveManagerDebug.E_LoadType.UsePlayerPrefs: return _checkpointID;
                case SaveManagerDebug.E_LoadType.UseCustom: return CustomDebug.LoadCheckpointID;

                default: return __CHECKPOINT_NONE;
            }
        }
    }

    protected int _LoadProfileID
    {
        get
        {
            switch (CustomDebug.LoadType)
            {
                case SaveManagerDebug.E_LoadType.UsePlayerPrefs: return _profileID;
                case SaveManagerDebug.E_LoadType.UseCustom: return CustomDebug.ProfileID;

                default: return __PROFILE_NONE;
            }
        }
    }

    /// <summary>
    /// The save-side profile follows SaveType, independently of LoadType. Under DontSave it is -1,
    /// and every path helper returns null for that id.
    /// </summary>
    public int _SaveProfileID
    {
        get
        {
            switch (CustomDebug.SaveType)
            {
                case SaveManagerDebug.E_SaveType.UsePlayerPrefs: return _profileID;
                case SaveManagerDebug.E_SaveType.UseCustom: return CustomDebug.ProfileID;

                default: return __PROFILE_NONE;
            }
        }
    }

    /// <summary>
    /// The root is the BuildSettings folder when one is set, then the Steam user id when a
    /// SteamChecker exists, each followed by a slash. Example: a folder named Saves with Steam
    /// present gives Saves/&lt;user id&gt;/.
    /// </summary>
    public static string GetSaveRootFolder ()
    {
        return (TPSingleton<BuildSettings>.Get(true) != null && !string.IsNullOrEmpty(TPSingleton<BuildSettings>.Get(false)._SaveFolderPath) ? TPSingleton<BuildSettings>.Get(false)._SaveFolderPath + "/" : string.Empty) +
                (TPSingleton<SteamChecker>.Get(true) != null ? SteamUser.GetSteamID().ToString() + "/" : string.Empty);
    }

    public static string GetGlobalSaveFilePath (bool secondary = false)
    {
        return SaveManager.GetSaveRootFolder() + string.Format("Global{0}.dis", SaveHelper.GetGlobalSaveFileSuffix(secondary));
    }

    /// <summary>
    /// Appends ?tag= so callers can add a tag name and address one entry inside the file. With
    /// checkIfFileExists set, a missing file gives null, which LoadGlobalSaveFile reports as NO
    /// FILE.
    /// </summary>
    public static string GetGlobalSavePrefix (bool checkIfFileExists = false, bool secondary = false)
    {
        string globalPath = SaveManager.GetGlobalSaveFilePath(secondary);

        if (checkIfFileExists == true && ES2.Exists(globalPath) == false)
        {
            return null;
        }

        return string.Format("{0}{1}", globalPath, "?tag=");
    }

    /// <summary>
    /// Example: profile 3 gives &lt;root&gt;Profile3/. Ids of -1 or below give null, and so does
    /// every path built from them.
    /// </summary>
    public static string GetProfileFolderPath (int profileID)
    {
        if (profileID > SaveManager.__PROFILE_NONE)
        {
            return string.Format("{0}{1}/", SaveManager.GetSaveRootFolder(), string.Format("Profile{0}", profileID));
        }
        else
        {
            return null;
        }
    }

    public static string GetProfileSaveFileName ()
    {
        return "Profile.dis";
    }

    public static string GetProfileSaveFilePath (int profileID)
    {
        if (profileID > SaveManager.__PROFILE_NONE)
        {
            return string.Format("{0}{1}", SaveManager.GetProfileFolderPath(profileID), SaveManager.GetProfileSaveFileName());
        }
        else
        {
            return null;
        }
    }

    public static string GetProfileSavePrefix (int profileID, bool checkIfFileExists = false)
    {
        if (profileID > SaveManager.__PROFILE_NONE)
        {
            string profilePath = SaveManager.GetProfileSaveFilePath(profileID);

            if (checkIfFileExists == true && ES2.Exists(profilePath) == false)
            {
                return null;
            }

            return string.Format("{0}{1}", profilePath, "?tag=");
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// The quick save (-1) takes its suffix from SaveHelper for the primary or secondary copy. Day
    /// checkpoints are padded to at least three digits, so 7 gives DeadInSave_007.dis and 1234
    /// gives DeadInSave_1234.dis. Ids of -2 or below give null.
    /// </summary>
    public static string GetSaveFileName (int checkpointID, bool secondary = false)
    {
        if (checkpointID > SaveManager.__CHECKPOINT_NONE)
        {
            string fileSuffix = (checkpointID == SaveManager.__CHECKPOINT_CURRENT ? SaveHelper.GetCurrentSaveFileSuffix(secondary) : string.Format("_{0:000}", checkpointID));
            return string.Format("DeadInSave{0}.dis", fileSuffix);
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Joins the profile folder and the file name; for example, profile 3 at day 7 gives
    /// &lt;root&gt;Profile3/DeadInSave_007.dis. Returns null when either id is at or below its
    /// sentinel.
    /// </summary>
    public static string GetSaveFilePath (int profileID, int checkpointID, bool secondary = false)
    {
        if (profileID > SaveManager.__PROFILE_NONE && checkpointID > SaveManager.__CHECKPOINT_NONE)
        {
            return string.Format("{0}{1}", SaveManager.GetProfileFolderPath(profileID), SaveManager.GetSaveFileName(checkpointID, secondary));
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Applies the same id checks, adds ?tag=, and optionally returns null when the file is
    /// missing. LoadSaveFile relies on that null to report a missing file before reading.
    /// </summary>
    public static string GetSavePrefix (int profileID, int checkpointID, bool checkIfFileExists = false, bool secondary = false)
    {
        if (profileID > SaveManager.__PROFILE_NONE && checkpointID > SaveManager.__CHECKPOINT_NONE)
        {
            string savePath = SaveManager.GetSaveFilePath(profileID, checkpointID, secondary);

            if (checkIfFileExists == true && ES2.Exists(savePath) == false)
            {
                return null;
            }

            return string.Format("{0}{1}", savePath, "?tag=");
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Unlike the other prefix helpers, this one never returns null and does not depend on a
    /// profile.
    /// </summary>
    public static string GetGameOverSavePrefix ()
    {
        return string.Format("{0}{1}{2}", GetSaveRootFolder(), "GameOverSave.dis", "?tag=");
    }

    /// <summary>
    /// The load-side thresholds compare against these stamps: game files must be at least 0.4 and
    /// global files at least 0.3.
    /// </summary>
    public static void SaveVersion (string savePrefix)
    {
        ES2.Save(1.05f, savePrefix + "SaveVersion");
    }

    public static void SaveGlobalVersion (string savePrefix)
    {
        ES2.Save(0.3f, savePrefix + "SaveVersion");
    }

    /// <summary>
    /// Shift+S triggers a default Save, which writes no day checkpoint and still honours save
    /// blocking.
    /// </summary>
    protected override void DebugInputs ()
    {
        base.DebugInputs();

        if (Input.GetKey(KeyCode.LeftShift) && Input.GetKeyDown(KeyCode.S))
        {
            this.Save();
        }
    }
}
