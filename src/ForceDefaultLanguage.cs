/*
 * On Awake, if no value is saved under the "Language" preference, stores DefaultLanguage there. If
 * localization has already been set, it assigns DefaultLanguage to Localization.language instead.
 */
using UnityEngine;

/// <summary>
/// Should be put only on very first Player game object
/// </summary>
public class ForceDefaultLanguage : TPBehavior
{
	public string DefaultLanguage = "English";

	#region Debug
	public ForceDefaultLanguageDebug CustomDebug;

	[System.Serializable]
	public class ForceDefaultLanguageDebug { }
	#endregion

	protected override void Awake()
	{
		base.Awake();

		if (!enabled)
			return;

		// "None" is only the fallback for a missing key.
		if (PlayerPrefs.GetString("Language", "None") == "None")
		{
			if (!Localization.localizationHasBeenSet)
				PlayerPrefs.SetString("Language", DefaultLanguage);
			else
			    Localization.language = DefaultLanguage;
		}
	}

	#region Debug
	protected override void DebugInputs()
	{
		base.DebugInputs();
	}
	#endregion
}
