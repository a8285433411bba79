/*
 * Supplies the localization CSV bytes to Localization and adds dev-console commands for reloading,
 * downloading and inspecting that data. Awake registers LoadLocalization as
 * Localization.loadFunction. The file is resolved against the folder chosen by _rootFolder, and
 * any failure falls back to the Resources asset named by Constants.__LOCALIZATION_FILENAME.
 * DownloadLoc reads a JSON file holding a sheet DocId and SheetGid, then asks
 * CydaRex.DataDownloadGSheetCsv to write the CSV to the same path LoadLocalization reads.
 * RefreshLoc can then reparse that CSV and broadcast a localize message through the UI.
 */
using System;
using System.IO;
using UnityEngine;

[CustomStringConverter(typeof(StringToTPSingletonConverter<LocalizationLoader>))]
public class LocalizationLoader : TPSingleton<LocalizationLoader>
{
	[Serializable]
	protected class GSheetDownloadInfos
	{
		public string DocId;
		public string SheetGid;
	}

	[SerializeField]
	protected E_RootFolder _rootFolder;
	[SerializeField]
	protected string _localizationPath = "Loc_DiV - Loc.csv";
	[SerializeField]
	protected string _gSheetDownloadInfosPath = "GSheetCsvDownloaderInfos.json";

	protected override void Awake()
	{
		base.Awake();
		if (!_IsValid)
			return;
		// The hook is registered only when the singleton is valid.
		Localization.loadFunction = LoadLocalization;
	}

	/// <summary>
	/// Only stores the settings. It takes effect on the next LoadLocalization or download, not on
	/// text that is already loaded.
	/// </summary>
	public void Init(E_RootFolder rootFolder, string localizationPath, string gSheetDownloadInfosPath)
	{
		_rootFolder = rootFolder;
		_localizationPath = localizationPath;
		_gSheetDownloadInfosPath = gSheetDownloadInfosPath;
	}

	/// <summary>
	/// Outside Resources, reads the file from disk. A missing or unreadable file logs an error and
	/// falls back to the default Resources asset. In Resources mode, tries the custom asset first,
	/// then the default. Returns null when even the default asset is missing.
	/// </summary>
	protected byte[] LoadLocalization(string fileName = null)
	{
		string localizationCompletePath = GetCompleteFilePath(_localizationPath);
		if (_rootFolder != E_RootFolder.Resources)
		{
			if (File.Exists(localizationCompletePath))
			{
				try
				{
					return File.ReadAllBytes(localizationCompletePath);
				}
				catch (Exception e)
				{
					LogError(string.Format("error while loading custom localization file at {0} : {1}\nfalling back to default loc", localizationCompletePath, e));
					return LoadLocalizationFromResources(Constants.__LOCALIZATION_FILENAME);
				}
			}
			else
			{
				LogError(string.Format("cannot find custom localization file at {0}\nfalling back to default loc", localizationCompletePath));
				return LoadLocalizationFromResources(Constants.__LOCALIZATION_FILENAME);
			}
		}
		else
		{
			// Here the "complete" path equals _localizationPath, because GetCompleteFilePath adds
			// no prefix in Resources mode.
			byte[] customLoad = LoadLocalizationFromResources(localizationCompletePath);
			if (customLoad != null)
				return customLoad;
			return LoadLocalizationFromResources(Constants.__LOCALIZATION_FILENAME);
		}
	}

	protected byte[] LoadLocalizationFromResources(string localizationPath)
	{
		// Resources.Load takes a name without extension, so "Loc_DiV - Loc.csv" becomes "Loc_DiV -
		// Loc".
		TextAsset localizationFileAsset = Resources.Load<TextAsset>(Path.GetFileNameWithoutExtension(localizationPath));
		if (localizationFileAsset != null)
			return localizationFileAsset.bytes;
		// The message says whether a fallback follows: a custom path still gets one from the
		// caller, but the default file is the last resort.
		if (localizationPath != Constants.__LOCALIZATION_FILENAME)
			LogError(string.Format("error while loading custom localization at Resources/{0}\nfalling back to default loc", Path.GetFileNameWithoutExtension(localizationPath)));
		else
			LogError(string.Format("error while loading custom localization at Resources/{0}\nno fallback!", Path.GetFileNameWithoutExtension(localizationPath)));
		return null;
	}

	[DevConsoleCommand(Options = DevConsoleCommandOptions.ForceStatic)]
	string RefreshLoc()
	{
		// Reloads through the same resolution as the registered loader. The true argument is
		// passed to Localization.LoadCSV with the bytes.
		bool success = Localization.LoadCSV(LoadLocalization(), true);
		
		if (success)
		{
            // Broadcasts the localize message through the UI root so visible UI refreshes its text
            // after a successful reload.
            UIRoot.Broadcast(Constants.__ON_LOCALIZE_STR);
			return "<color=green>Done</color>";
		}
		return "<color=red>Refresh failed</color>";
	}

	[DevConsoleCommand(Options = DevConsoleCommandOptions.ForceStatic)]
	string DownloadLoc(bool refresh = false)
	{
		// In Resources mode the download is refused and null is returned, so the console shows no
		// success text.
		if (_rootFolder == E_RootFolder.Resources)
		{
			LogError("cannot download loc in Resources if not in editor");
			return null;
		}
		GSheetDownloadInfos downloadInfos = GetGSheetDownloadInfos();
		if (downloadInfos != null)
		{
			// _rootFolder is not Resources at this point, so the last argument is false. The CSV
			// is written to the same complete path that LoadLocalization reads.
			bool success = CydaRex.DataDownloadGSheetCsv.DownloadCsv(downloadInfos.DocId,
			                                                       downloadInfos.SheetGid, 
			                                                       GetCompleteFilePath(_localizationPath), 
                                                                   _rootFolder == E_RootFolder.Resources);
			if (success)
			{
				if (refresh)
					return RefreshLoc();
				return "<color=green>Done</color>";
			}
		}
		return null;
	}

	/// <summary>
	/// Gets the JSON text from disk or from Resources, following _rootFolder, and parses it with
	/// JsonUtility. Every failure, including empty text, is logged and returns null.
	/// </summary>
	protected GSheetDownloadInfos GetGSheetDownloadInfos()
	{
		string filePath = GetCompleteFilePath(_gSheetDownloadInfosPath);
		string jsonText = null;
		if (_rootFolder != E_RootFolder.Resources)
		{
			if (File.Exists(filePath))
			{
				try
				{
					jsonText = File.ReadAllText(filePath);
				}
				catch (Exception e)
				{
					LogError(string.Format("error while reading gsheet download infos file at {0} : {1}", filePath, e));
					return null;
				}
			}
			else
			{
				LogError(string.Format("cannot find gsheet download infos file at {0}", filePath));
				return null;
			}
		}
		else
		{
			TextAsset textAsset = Resources.Load<TextAsset>(Path.GetFileNameWithoutExtension(_gSheetDownloadInfosPath));
			if (textAsset != null)
			{
				jsonText = textAsset.text;
			}
			else
			{
				LogError(string.Format("error while reading gsheet download infos file at Resources/{0}", filePath));
				return null;
			}
		}

		if (!string.IsNullOrEmpty(jsonText))
		{
			try
			{
				return JsonUtility.FromJson<GSheetDownloadInfos>(jsonText);
			}
			catch (Exception e)
			{
				LogError(string.Format("error while parsing gsheet download infos file at {0} : {1}", filePath, e));
				return null;
			}
		}
		else
		{
			LogError(string.Format("error while parsing gsheet download infos file at {0} : text null or empty", _rootFolder != E_RootFolder.Resources ? filePath : "Resources/" + filePath));
			return null;
		}
	}

	/// <summary>
	/// Every error goes to TPDebug, and is also shown in red in the dev console when a
	/// DevConsoleHolder instance is returned.
	/// </summary>
	protected void LogError(string message)
	{
		TPDebug.LogError(message, null);
		if (TPSingleton<DevConsoleHolder>.Get(true))
			TPSingleton<DevConsoleHolder>.Get().AppendText("<color=red>" + message + "</color>\n");
	}

	/// <summary>
	/// Example: with StreamingAssets, "Loc_DiV - Loc.csv" becomes Application.streamingAssetsPath +
	/// "/Loc_DiV - Loc.csv". Resources, or any other value, returns the path unchanged.
	/// </summary>
	protected string GetCompleteFilePath(string filePath)
	{
		switch (_rootFolder)
		{
			case E_RootFolder.StreamingAssets :
				return Application.streamingAssetsPath + "/" + filePath;
			case E_RootFolder.PersistentData :
				return Application.persistentDataPath + "/" + filePath;
			default :
				return filePath;
		}
	}

	/// <summary>
	/// Prints keys in dictionary order, starting at position startingIndex, for count keys.
	/// Example: startingIndex 2 and count 3 print positions 2, 3 and 4, then stop when curr reaches
	/// 5. A count of 0 or less prints through to the end.
	/// </summary>
	[DevConsoleCommand]
	static void PrintKeys(int startingIndex = 0, int count = -1)
	{
		int curr = 0;
		foreach (var key in Localization.dictionary.Keys)
		{
			if (curr >= startingIndex)
				TPSingleton<DevConsoleHolder>.Get().AppendText(key + "\n");
			++curr;
			if (count > 0 && curr >= startingIndex + count)
				break;
		}
	}

	/// <summary>
	/// Prints the key, then each of its values on its own line. An unknown key prints nothing.
	/// </summary>
	[DevConsoleCommand]
	static void DisplayLoc(string key)
	{
		if (Localization.dictionary.ContainsKey(key))
		{
			string[] values = Localization.dictionary[key];
			TPSingleton<DevConsoleHolder>.Get().AppendText(key + "\n");
			for (int i = 0; i < values.Length; i++)
				TPSingleton<DevConsoleHolder>.Get().AppendText(values[i] + "\n");
		}
	}
}
