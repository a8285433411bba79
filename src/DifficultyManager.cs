/*
 * Holds the active difficulty as an int, plus a working copy of its settings. Values 0 and up
 * index the preset array, -1 means custom settings loaded from file, and -2 means custom settings
 * edited at runtime. Choosing a preset or saved level copies that level's data into the working
 * copy and raises DifficultyChanged. Changing a modifier switches to runtime custom, so the edit
 * is kept. Custom settings go through MenuSaveManager on save and reload, and names, tooltips and
 * the difficulty trait are derived from the current level.
 */
using UnityEngine;

[System.Serializable]
public class DifficultyManager
{
	public event System.Action<DifficultyManager, int> DifficultyChanged = null;
	public event System.Action<DifficultyManager> CustomSettingsReloaded = null;

	[SerializeField]
	private DifficultySettings[] _settings = new DifficultySettings[3];

	public const int __DIFFICULTY_CUSTOM_RUNTIME = -2;
	public const int __DIFFICULTY_CUSTOM_SAVED = -1;
	public const int __DIFFICULTY_NORMAL = 1;

	private int _difficulty = __DIFFICULTY_CUSTOM_RUNTIME;
	public int Difficulty
	{
		get { return _difficulty; }
		set
		{
			// Assigning the current value again does nothing and raises no event.
			if(_difficulty != value)
			{
				// Saved custom is refused while none is loaded, and values outside -2, -1 and the
				// preset range are refused too; both return silently without an event.
				if(value == __DIFFICULTY_CUSTOM_SAVED && !HasSavedCustomSettings)
				{
					// Do not use custom settings if none were saved
					return;
				}
				else if(value == __DIFFICULTY_CUSTOM_SAVED ||
						value == __DIFFICULTY_CUSTOM_RUNTIME ||
						(value >= 0 && value < _settings.Length))
				{
					// Valid
					_difficulty = value;

					// Update current difficulty settings
					if(_difficulty != __DIFFICULTY_CUSTOM_RUNTIME)
					{
						// Runtime custom copies nothing, so the working copy keeps whatever values
						// it already had.
						_CurrentDifficultySettings.Copy(GetDataDifficultySettings(_difficulty));
					}
				}
				else
				{
					// Not valid
					return;
				}

				// Notify
				if(DifficultyChanged != null)
				{
					DifficultyChanged(this, _difficulty);
				}
			}
		}
	}

	private DataDifficultySettings _customDifficultySettings = null;
	public void ReloadCustomDifficultySettings()
	{
		// Load from file
		_customDifficultySettings = MenuSaveManager.LoadCustomDifficulty();

		// Notify
		if(CustomSettingsReloaded != null)
		{
			CustomSettingsReloaded(this);
		}

		// Change current difficulty value if needed
		if(Difficulty == __DIFFICULTY_CUSTOM_SAVED)
		{
			// If saved custom is active but no file is loaded any more, this falls back to Normal;
			// the setter copies the Normal preset and raises DifficultyChanged.
			if(_customDifficultySettings == null)
			{
				// No more custom difficulty to load: use normal difficulty
				Difficulty = __DIFFICULTY_NORMAL;
			}
			else
			{
				// Reload settings
				_CurrentDifficultySettings.Copy(_customDifficultySettings);

				// Notify again
				if(DifficultyChanged != null)
				{
					// The level is unchanged, so the setter would not fire; the event is raised
					// here after the new values are copied.
					DifficultyChanged(this, Difficulty);
				}
			}
		}
	}
	public void SaveCustomDifficultySettings()
	{
		// Only runtime edits are saved; after the reload, the level stays runtime custom.
		if(Difficulty == __DIFFICULTY_CUSTOM_RUNTIME)
		{
			MenuSaveManager.SaveCustomDifficulty(_CurrentDifficultySettings);
			ReloadCustomDifficultySettings();
		}
	}
	// Loads the last chosen difficulty, as well as its settings if it is a custom difficulty
	public void Load(int difficulty, DataDifficultySettings settings)
	{
		// For runtime custom, the passed settings become the working copy. For any other level
		// they are ignored and that level's own data is used, and saved custom is ignored unless
		// custom settings were already reloaded.
		if(difficulty == __DIFFICULTY_CUSTOM_RUNTIME)
		{
			SetDifficultySettings(settings);
		}
		else
		{
			Difficulty = difficulty;
		}
	}

	private DataDifficultySettings _currentDifficultySettings = new DataDifficultySettings();
	public DataDifficultySettings _CurrentDifficultySettings
	{
		get { return _currentDifficultySettings; }
	}
	public bool HasSavedCustomSettings
	{
		get { return _customDifficultySettings != null; }
	}
	public string _DifficultyTraitID
	{
		get
		{
			string difficultyName = string.Empty;
			switch(Difficulty)
			{
			case __DIFFICULTY_CUSTOM_RUNTIME:
			case __DIFFICULTY_CUSTOM_SAVED: difficultyName = "Custom"; break;
			case 0: difficultyName = "Easy"; break;
			case 1: difficultyName = "Normal";break;
			case 2: difficultyName = "Hard"; break;

			default: return null;
			}

			// For example, level 2 gives "Difficulty Hard"; levels outside -2 to 2 return null,
			// and CreateDifficultyTrait then returns null.
			return string.Format("Difficulty {0}", difficultyName);
		}
	}
	public DataTrait CreateDifficultyTrait()
	{
		string difficultyTraitID = _DifficultyTraitID;

		return (difficultyTraitID != null ? _CurrentDifficultySettings.CreateTrait(difficultyTraitID) : null);
	}

	public bool GetDifficultyModifier(E_DifficultyModifierID modifierID, ref float result, int? difficulty = null)
	{
		if(difficulty != null)
		{
			// An explicit level reads that level's own data, not the working copy, and returns
			// false when that level has none.
			DataDifficultySettings settings = GetDataDifficultySettings((int)difficulty);

			return settings != null ? settings.GetModifierValue(modifierID, ref result) : false;
		}
		else
		{
			return _CurrentDifficultySettings.GetModifierValue(modifierID, ref result);
		}
	}

	// Returns display name
	public static string GetDifficultyDisplayName(int difficulty)
	{
		switch(difficulty)
		{
		case __DIFFICULTY_CUSTOM_SAVED:
		case __DIFFICULTY_CUSTOM_RUNTIME:
		case 0:
		case 1:
		case 2:
			break;

		default: return null;
		}

		// Both custom levels use the -1 key, so -2 looks up "GameDifficulty_-1".
		return Localization.Get("GameDifficulty_" + (difficulty == __DIFFICULTY_CUSTOM_RUNTIME ? __DIFFICULTY_CUSTOM_SAVED : difficulty));
	}

	public static string GetIronManDisplayName()
	{
		return Localization.Get("GameDifficulty_IronMan");
	}

	public string GetTooltip(int difficulty)
	{
		switch(difficulty)
		{
		case __DIFFICULTY_CUSTOM_SAVED:
		case __DIFFICULTY_CUSTOM_RUNTIME:
		case 0:
		case 1:
		case 2:
			break;

		default: return string.Empty;
		}

		string tooltip = "[i]" + Localization.Get("GameDifficulty_" + (difficulty == __DIFFICULTY_CUSTOM_RUNTIME ? __DIFFICULTY_CUSTOM_SAVED : difficulty) + "_Tooltip") + "[/i]";

		DataDifficultySettings difficultySettings = GetDataDifficultySettings(difficulty);
		DataDifficultySettings normalDifficultySettings = GetDataDifficultySettings(__DIFFICULTY_NORMAL);
		// The comparison with Normal is appended only when both settings exist; saved custom with
		// nothing loaded gets only the italic line.
		if(difficultySettings != null && normalDifficultySettings != null)
		{
			tooltip += difficultySettings.GetTooltipText(normalDifficultySettings);
		}

		return tooltip;
	}

	private DataDifficultySettings GetDataDifficultySettings(int difficulty)
	{
		// -2 gives the working copy, -1 gives the loaded custom settings (null if none), 0 to
		// Length-1 gives that preset's data, and anything else gives null.
		return (difficulty == __DIFFICULTY_CUSTOM_RUNTIME ? _CurrentDifficultySettings : (difficulty == __DIFFICULTY_CUSTOM_SAVED ? _customDifficultySettings : (difficulty >= 0 && difficulty < _settings.Length ? _settings[difficulty]._Data : null)));
	}

	public void SetDifficultySettings(DataDifficultySettings source)
	{
		_CurrentDifficultySettings.Copy(source);
		// If the level is already runtime custom, the setter returns early and DifficultyChanged
		// is not raised.
		Difficulty = __DIFFICULTY_CUSTOM_RUNTIME;
	}

	public float SetDifficultyModifier(E_DifficultyModifierID modifierID, float value)
	{
		float oldValue = 0.0f;
		if(GetDifficultyModifier(modifierID, ref oldValue))
		{
			float newValue = _CurrentDifficultySettings.SetModifier(modifierID, value);

			// Any real change marks the level runtime custom; that level copies nothing, so the
			// new value survives the switch.
			if(newValue != oldValue)
			{
				Difficulty = __DIFFICULTY_CUSTOM_RUNTIME;
			}

			return newValue;
		}
		else
		{
			// If the difficulty modifier was not set yet, pass the value through
			return _CurrentDifficultySettings.SetModifier(modifierID, value);
		}
	}
}
