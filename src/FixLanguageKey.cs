using UnityEngine;

/// <summary>
/// Should be put only on very first Player game object
/// </summary>
public class FixLanguageKey : TPBehavior 
{
	public string LanguageToFix = "Руский";
	public string NewLanguageName = "Русский";

	/// <summary>
	/// Renames a previously saved language value to the corrected one, before or after localization
	/// starts.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();

		if (!enabled)
			return;

		if (PlayerPrefs.GetString("Language", "None") == LanguageToFix)
		{
			if (!Localization.localizationHasBeenSet)
				PlayerPrefs.SetString("Language", NewLanguageName);
			else
			    Localization.language = NewLanguageName;
		}
	}
}
