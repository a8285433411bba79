/*
 * In Start, if PlayerPrefs holds no saved language (the "None" default), reads the Steam client UI
 * language and maps it to an internal language id through a two-column constant table. It then
 * applies that id and saves it when the localization system knows it.
 */
using Steamworks;
using UnityEngine;

public class SteamChecker : TPSingleton<SteamChecker>
{
	#region Variables
	[System.Serializable] 
	public class SteamCheckerDebug
	{
		
	}
	#endregion

	#region Variables
	public SteamCheckerDebug CustomDebug;
	#endregion
	#region Methods
	#region Unity Methods
	protected void Start()
	{
		SetLanguageToSteamDefault();
	}
	public void SetLanguageToSteamDefault()
	{
		//Set Language to steam client.
		if(PlayerPrefs.GetString( "Language", "None" ) == "None")
		{
			SetLanguage(Steamworks.SteamUtils.GetSteamUILanguage());
		}
	}
	#endregion
	public void SetLanguage(string steamLanguageId)
	{
		if(string.IsNullOrEmpty(steamLanguageId))
		{
			TPDebug.LogError("Can't set language because steamLanguageId is null or empty! Aborting..", this);
			return;
		}

		if(Localization.knownLanguages == null)
		{
			TPDebug.LogError("Can't set language because Localization.knownLanguages is null! Aborting..", this);
			return;
		}

		string languageId = null;
		// Column 0 holds Steam language ids and column 1 the internal ids; the first matching row
		// wins.
		for(int i = 0; i < Constants.__STEAM_LANGUAGES_TO_INTERNAL_LANGUAGES.GetLength(0); i++) 
		{
			if(Constants.__STEAM_LANGUAGES_TO_INTERNAL_LANGUAGES[i, 0] == steamLanguageId)
			{
				languageId = Constants.__STEAM_LANGUAGES_TO_INTERNAL_LANGUAGES[i, 1];             
				break;
			}
		}

		if(string.IsNullOrEmpty(languageId)) 
		{
			if(_extendedDebug.Logs) 
			{
                TPDebug.Log(string.Format("Language with steamLanguageId {0} is not supported in the game; defaulting to English", steamLanguageId), this);
			}
			// An unmatched Steam language falls back to the internal id in row 0 of the table.
			languageId = Constants.__STEAM_LANGUAGES_TO_INTERNAL_LANGUAGES[0, 1];
		}

		// An id missing from knownLanguages is neither applied nor saved, so the preference stays
		// "None" and the next Start tries again.
		if(System.Array.IndexOf(Localization.knownLanguages, languageId) != -1) 
		{
			if(Localization.localizationHasBeenSet)
			{
				// The live language is switched only if localization is already set up, but the
				// preference is saved in either case.
				Localization.language = languageId;
			}

			PlayerPrefs.SetString("Language", languageId);
		}
	}
	#region Debug
	protected override void DebugInputs()
	{
		base.DebugInputs();
	}
	#endregion
	#endregion
}
