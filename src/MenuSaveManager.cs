/*
 * Singleton that reads, writes and prunes save data for the menu through the ES2 storage API, with
 * paths and names built by SaveManager. A profile is a folder holding a profile file, a current
 * save (checkpoint -1) and numbered checkpoint saves, each slot with two variants chosen by a
 * boolean flag. Each loader puts the SaveVersion tag in SaveHelper.CurrentlyLoadedFileVersion,
 * rejects versions below 0.4, and resets the field to -1 in a finally block. The latest-save
 * queries prefer the current save; if it is absent, they sort the ids in descending order and take
 * the first. Checkpoint -2 serves as the marker for no save.
 */
using System;
using System.IO;
using UnityEngine;
using Steamworks;

public class MenuSaveManager : TPSingleton<MenuSaveManager>
{
  [System.Serializable]
  public class SaveManagerDebug
  {
  }

  protected override void Awake()
  {
    base.Awake();
    ES2.Init();

    // A non-null SteamChecker from Get(true) marks this as a Steam build; the following block only
    // logs.
    _isSteamVersion = TPSingleton<SteamChecker>.Get(true) != null;
    if(_extendedDebug.Logs)
    {
      TPDebug.LogWarning("Is this STEAM build? " + _isSteamVersion, this);
      if (_isSteamVersion)
      {
        if (SteamManager.Initialized)
        {
          TPDebug.Log("Steam user ID is " + SteamUser.GetSteamID(), null);
        }
        else
        {
          TPDebug.LogError("It is supposed to be Steam version but SteamManager isn't initialized! This may really be dangerous towards save files...", null);
        }
      }
    }
  }

  protected void Start()
  {
    // At startup, profile ids 0 to 2 that exist but hold nothing besides the profile file are
    // deleted.
    for(int iProfile=0; iProfile < 3; ++iProfile)
    {
      if(ProfileExist(iProfile) && IsProfileEmpty(iProfile))
        DeleteProfile(iProfile);
    }
  }

  public bool IsIdForProfileSaveFile(string idToCheck) { return idToCheck == SaveManager.GetProfileSaveFileName(); }

  public bool ProfileExist(int profileId = 0)
  {
    string path = SaveManager.GetProfileFolderPath(profileId);
    // A null folder path counts as no profile instead of being passed to ES2.
    return path != null && ES2.Exists(path);
  }

  public void DeleteProfile(int profileId = 0)
  {
    string path = SaveManager.GetProfileFolderPath(profileId);
    if(path != null && ES2.Exists(path))
      ES2.Delete(path);
  }

  bool IsProfileEmpty(int profile = 0)
  {
    // True when every entry is null. GetProfileSaveFilesIds nulls out the profile file, so a
    // folder holding only that file counts as empty.
    return Array.TrueForAll(GetProfileSaveFilesIds(profile), (s) => s == null);
  }

  public void SavePlayerProfileData(int profileId, SavedData_PlayerProfile profileData)
  {
    if(_extendedDebug.Logs)
      TPDebug.Log(string.Format("________ Saving Player Profile {0} ________", profileId), this);

    SavePlayerProfileData_Internal(profileId, profileData);
  }
  public SavedData_PlayerProfile LoadPlayerProfileData(int profileId)
  {
    if(_extendedDebug.Logs)
      TPDebug.Log(string.Format("________ Loading Player Profile {0} ________", profileId), this);

    SavedData_PlayerProfile profile = GetPlayerProfileSavedData(profileId);

    return profile;
  }

  public bool IsIdForSaveFile(string idToCheck, int checkpoint = -1) { return idToCheck == SaveManager.GetSaveFileName(checkpoint, false); }
  public SaveSlotData LoadSaveSlotData(int checkpointNumber, int profileIndex = -1)
  {
    if(_extendedDebug.Logs)
      TPDebug.Log(string.Format("________ Loading Save slot Info (profile = {0}, checkpoint = {1})________", profileIndex, checkpointNumber), this);

    // True when the flag-true variant of this slot was written at the same time as the flag-false
    // one or later; it decides which variant is read first.
    bool tempLastWrittenFileForSlot = File.GetLastWriteTimeUtc(Application.persistentDataPath + "/" + SaveManager.GetSaveFilePath(profileIndex, checkpointNumber, true)) >= File.GetLastWriteTimeUtc(Application.persistentDataPath + "/" + SaveManager.GetSaveFilePath(profileIndex, checkpointNumber, false));
    // The more recently written variant is tried first.
    SaveSlotData saveSlot = CreateSaveSlotData(SaveManager.GetSavePrefix(profileIndex, checkpointNumber, false, tempLastWrittenFileForSlot));
    if(saveSlot != null)
    {
      saveSlot.CheckpointIndex = checkpointNumber;
    }
    else if(checkpointNumber == -1)
    {
      saveSlot = CreateSaveSlotData(SaveManager.GetSavePrefix(profileIndex, checkpointNumber, false, !tempLastWrittenFileForSlot));
      if(saveSlot != null)
      {
        saveSlot.CheckpointIndex = checkpointNumber;
        TPSingleton<MenuLogic>.Get().SelectedSaveFile = checkpointNumber;
      }
      else
      {
        TPSingleton<MenuLogic>.Get().SelectedSaveFile = -2;
      }
    }

    return saveSlot;
  }

  public void CopyCheckpointAsCurrent(int profileId, int checkpointNumber = -1)
  {
    string pathOrigin = SaveManager.GetSaveFilePath(profileId, checkpointNumber, false);
    // Overwrites the current save (-1) with the chosen checkpoint's file, copying only the
    // flag-false variant.
    if(ES2.Exists(pathOrigin))
      File.Copy(Application.persistentDataPath + "/" + pathOrigin, Application.persistentDataPath + "/" + SaveManager.GetSaveFilePath(profileId, -1, false), true);
  }

  public void Delete(int profileId, int checkpointNumber = -1)
  {
    // Removes both variants of the slot, each only if it is present.
    string s = SaveManager.GetSaveFilePath(profileId, checkpointNumber, false);
    if(ES2.Exists(s))
      ES2.Delete(s);

    s = SaveManager.GetSaveFilePath(profileId, checkpointNumber, true);
    if(ES2.Exists(s))
      ES2.Delete(s);
  }
  public void Delete(string fileName)
  {
    if(ES2.Exists(fileName))
      ES2.Delete(fileName);
  }

  public void DeleteCheckpointsSuperiorTo(int profileId, int checkpointNumber)
  {
    // -1 leaves everything in place; -2 means no save is kept, so the whole profile folder is
    // deleted.
    if(checkpointNumber == -1)
      return;

    if(checkpointNumber == -2)
    {
      DeleteProfile(profileId);
      return;
    }

    // The current save goes first, so it is absent from the list fetched next. The loop then
    // deletes files from the highest name down until it reaches checkpointNumber's file, which is
    // kept. Example: if the names sort as checkpoints 3, 2, 1 and checkpointNumber is 2, only 3 is
    // deleted.
    Delete(profileId, -1);

    string projectPath = SaveManager.GetProfileFolderPath(profileId);
    string[] profileSaves = GetProfileSaveFilesIds(profileId);
    Array.Sort(profileSaves, InvertedAlphaNumericalSort);

    for(int i = 0; i < profileSaves.Length; ++i)
    {
      // Entries nulled by GetProfileSaveFilesIds, such as the profile file, are skipped, so the
      // profile file is never deleted here.
      if(string.IsNullOrEmpty(profileSaves[i]))
        continue;

      if(IsIdForSaveFile(profileSaves[i], checkpointNumber))
        return;

      Delete(projectPath + profileSaves[i]);
    }
  }

  public string LatestSaveId(string[] ids)
  {
    if(ids == null || ids.Length == 0)
      return null;

    string currentSaveFileName = SaveManager.GetSaveFileName(-1, false);
    // The current save takes precedence over any numbered checkpoint; otherwise Array.Sort
    // reorders the caller's array in place.
    if(Array.Find(ids, (s) => s == currentSaveFileName) != null)
      return currentSaveFileName;

    Array.Sort(ids, InvertedAlphaNumericalSort);
    // Nulls sort last, so ids[0] is null only when every entry is null, which callers treat as no
    // save.
    return ids[0];
  }

  public bool LatestSaveIndex(int profileId, out int saveIndex)
  {
    string latestSaveName = LatestSaveId(GetProfileSaveFilesIds(profileId));
    if(string.IsNullOrEmpty(latestSaveName))
    {
      TPDebug.LogError(string.Format("LatestSaveIndex() => no save found for profile {0}! Aborting...", profileId), this);
      // -2 signals that the profile has no save.
      saveIndex = -2;
      return false;
    }

    return GetCheckpointIndexFromSaveName(latestSaveName, out saveIndex);
  }

  public SaveSlotData LatestSave(int profileId, bool currentIncluded = true)
  {
    // With currentIncluded false, the current save and autosave are nulled out, so the newest
    // numbered checkpoint is returned.
    string latestSaveName = LatestSaveId(GetProfileSaveFilesIds(profileId, currentIncluded));
    if(string.IsNullOrEmpty(latestSaveName))
    {
      TPDebug.LogError(string.Format("LatestSave() => no save found for profile {0}! Aborting...", profileId), this);
      return null;
    }

    int latestSaveIndex;
    if(GetCheckpointIndexFromSaveName(latestSaveName, out latestSaveIndex))
      return LoadSaveSlotData(latestSaveIndex, profileId);

    return null;
  }

  public bool IsLatestSave(int checkpoint, int profile = -1)
  {
    string latestSaveName = LatestSaveId(GetProfileSaveFilesIds(profile));
    if(string.IsNullOrEmpty(latestSaveName))
    {
      TPDebug.LogError(string.Format("IsLatestSave() => no save found for profile {0}! Aborting...", profile), this);
      return false;
    }

    int latestSaveIndex;
    if(GetCheckpointIndexFromSaveName(latestSaveName, out latestSaveIndex))
      return (checkpoint == latestSaveIndex);

    return false;
  }

  public static int InvertedAlphaNumericalSort(string id1, string id2)
  {
    // Null sorts after any string. Otherwise the negated CompareTo gives descending order; a null
    // id2 makes CompareTo positive, so after negation id1 comes first.
    if(id1 == null)
      return (id2 == null ? 0 : 1);

    return -id1.CompareTo(id2);
  }
  public bool GetCheckpointIndexFromSaveName(string saveName, out int checkpoint)
  {
    // The current save's name maps to checkpoint -1.
    if(IsIdForSaveFile(saveName))
    {
      checkpoint = -1;
      return true;
    }

    // Otherwise the number is the second piece after splitting on '_' and '.'; for example, a_3.b
    // gives 3. The method returns false when that piece is not an integer.
    return (Int32.TryParse(saveName.Split(new char[] { '_', '.' })[1], out checkpoint));
  }

  public static string[] GetProfileSaveFilesIds(int profileId, bool currentIncluded = true)
  {
    // Returns ES2's file list with the profile file replaced by null in place, and with the
    // current save and autosave nulled too when currentIncluded is false. The nulls keep array
    // positions, so callers must skip them.
    string[] saveFiles = ES2.GetFiles(SaveManager.GetProfileFolderPath(profileId));
    if(saveFiles != null)
    {
      string profileFile = SaveManager.GetProfileSaveFileName();
      string currentSave = SaveManager.GetSaveFileName(-1, false);
      string currentAutoSave = SaveManager.GetSaveFileName(-1, true);
      for(int i = 0; i < saveFiles.Length; ++i)
      {
        if(saveFiles[i] == profileFile || (!currentIncluded && (saveFiles[i] == currentSave || saveFiles[i] == currentAutoSave)))
          saveFiles[i] = null;
      }
    }

    return saveFiles;
  }

  public static SavedData_PlayerProfile GetPlayerProfileSavedData(int profileID)
  {
    string profileTag = SaveManager.GetProfileSavePrefix(profileID, true);
    if(profileTag != null)
    {
      try
      {
        // The version stays in the shared SaveHelper field only while loading; the finally block
        // resets it to -1 on every exit, including early returns and exceptions.
        SaveHelper.CurrentlyLoadedFileVersion = ES2.Load<float>(profileTag + "SaveVersion");
        if(SaveHelper.CurrentlyLoadedFileVersion < 0.4f)
        {
          TPDebug.LogError(string.Format("Obsolete profile savefile (version {0} | last supported {1}), cannot load", SaveHelper.CurrentlyLoadedFileVersion, 0.4f));
          return null;
        }

        string tag = profileTag + "Profiles";
        // A valid version without a Profiles tag falls through and returns null.
        if(ES2.Exists(tag))
          return ES2.Load<SavedData_PlayerProfile>(tag);
      }
      catch(Exception e)
      {
        TPDebug.LogError(string.Format("Error while loading profile {0} savedata : {1}", profileID, e));
        return null;
      }
      finally
      {
        SaveHelper.CurrentlyLoadedFileVersion = -1f;
      }
    }

    return null;
  }

  public static void SavePlayerProfileData_Internal(int profileId, SavedData_PlayerProfile profileData)
  {
    string profileTag = SaveManager.GetProfileSavePrefix(profileId, false);
    if(profileTag != null)
    {
      // The version tag is written next to the data so loaders can enforce the 0.4 minimum.
      SaveManager.SaveVersion(profileTag);
      ES2.Save(profileData, profileTag + "Profiles");
    }
  }

  public static void SaveCustomDifficulty(DataDifficultySettings difficultySettings)
  {
    string tag = GetCustomDifficultySavePrefix(false);
    if(tag != null)
    {
      SaveManager.SaveVersion(tag);
      ES2.Save(difficultySettings, tag + "CustomDifficulty");
    }
  }

  public static DataDifficultySettings LoadCustomDifficulty()
  {
    // Passing true yields a null prefix when the custom difficulty file is absent, so nothing is
    // loaded and null is returned.
    string difficultyTag = GetCustomDifficultySavePrefix(true);
    if(difficultyTag != null)
    {
      try
      {
        SaveHelper.CurrentlyLoadedFileVersion = ES2.Load<float>(difficultyTag + "SaveVersion");
        if(SaveHelper.CurrentlyLoadedFileVersion < 0.4f)
        {
          TPDebug.LogError(string.Format("Obsolete profile savefile (version {0} | last supported {1}), cannot load", SaveHelper.CurrentlyLoadedFileVersion, 0.4f));
          return null;
        }

        string tag = difficultyTag + "CustomDifficulty";
        if(ES2.Exists(tag))
          return ES2.Load<DataDifficultySettings>(tag);
      }
      catch(Exception e)
      {
        TPDebug.LogError(string.Format("Error while loading custom difficulty savedata : {0}", e));
        return null;
      }
      finally
      {
        SaveHelper.CurrentlyLoadedFileVersion = -1f;
      }
    }

    return null;
  }

  public static string GetCustomDifficultySaveFilePath() { return SaveManager.GetSaveRootFolder() + "CustomDifficulty.dis"; }
  public static string GetCustomDifficultySavePrefix(bool checkIfFileExists = false)
  {
    string savePath = GetCustomDifficultySaveFilePath();
    if(checkIfFileExists && !ES2.Exists(savePath))
      return null;

    // The prefix is the file path followed by '?tag='; appending a tag name such as SaveVersion
    // addresses one entry inside that file.
    return string.Format("{0}{1}", savePath, "?tag=");
  }

  protected SaveSlotData CreateSaveSlotData(string savePrefix)
  {
    try
    {
      // The file and all five tags must exist; if any is missing, an error is logged and null is
      // returned.
      if(savePrefix != null && ES2.Exists(savePrefix) && ES2.Exists(savePrefix + "SaveVersion") && ES2.Exists(savePrefix + "CurrentDay") && ES2.Exists(savePrefix + "CurrentTimeOfDay") && ES2.Exists(savePrefix + "Nb_Survivors") && ES2.Exists(savePrefix + "Timestamp"))
      {
        SaveHelper.CurrentlyLoadedFileVersion = ES2.Load<float>(savePrefix + "SaveVersion");
        if(SaveHelper.CurrentlyLoadedFileVersion < 0.4f)
        {
          TPDebug.LogError(string.Format("error while loading {0}: version is obsolete: {1} < {2}", savePrefix, SaveHelper.CurrentlyLoadedFileVersion, 0.4f));
          return null;
        }

        int day = ES2.Load<int>(savePrefix + "CurrentDay");
        int timeOfDay = ES2.Load<int>(savePrefix + "CurrentTimeOfDay");
        int survivors = ES2.Load<int>(savePrefix + "Nb_Survivors");
        string timestamp = ES2.Load<string>(savePrefix + "Timestamp");

        // CheckpointIndex is left for the caller to set.
        SaveSlotData saveSlot = new SaveSlotData(day, timeOfDay, survivors, timestamp);
        return saveSlot;
      }

      TPDebug.LogError(string.Format("error while loading {0}: tags not found", savePrefix));
      return null;
    }
    catch(Exception e)
    {
      TPDebug.LogError(string.Format("error while loading {0}: {1}", savePrefix, e));
      return null;
    }
    finally
    {
      SaveHelper.CurrentlyLoadedFileVersion = -1f;
    }
  }

  protected override void DebugInputs()
  {
    base.DebugInputs();
  }

  public SaveManagerDebug CustomDebug;

  protected bool _isSteamVersion = false;
}
