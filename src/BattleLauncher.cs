using UnityEngine;
using UnityEngine.SceneManagement;
using DeadIn.Battle;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
using CydaRex;
using DG.Tweening;

public class BattleLauncher : TPSingleton<BattleLauncher>
{
	#region Serialized fields, properties and getters
	[SerializeField]	protected string _battleSceneName = null;
						protected DataBattle _battleData = null;
						protected List<CharacterEntity> _mandatoryFighters = null;
						protected E_BattleState _battleState = E_BattleState.NoBattle;
						protected TPToggleGOs _toggler = null;
						protected int _musicPlaylistIdBackup;
						protected float _musicAttenuationBackup;
						protected int _battleDifficulty = 0;

	protected enum E_BattleState
	{
		NoBattle = 0,
		BattleWaiting = 1,
		InBattle = 2,
		FinalizingBattle = 3,
	}
	#endregion


	#region Getters
	public DataBattle _BattleData {	get { return _battleData; } }
	public bool _BattleWaiting {	get { return (_battleState == E_BattleState.BattleWaiting); } }
	public bool _BattlePending {	get { return (_battleState != E_BattleState.NoBattle); } }

	public int BattleDifficulty
	{
		get { return _battleDifficulty; }
		set { _battleDifficulty = value; }
	}
	#endregion
	

	#region Initialization
    protected override void Awake()
    {
		base.Awake();

		_toggler = GetComponent<TPToggleGOs>();
		Logic.Get(false).PopupsRef.BattleCharactersChoicePopup.Events.OnDisplay.AddListener(PrepareSoundForBattlePopup);
		_musicPlaylistIdBackup = -1;
		_musicAttenuationBackup = -1f;
    }
	#endregion
    
	
	#region Update
	protected override void Update()
	{
		base.Update();
	}
	#endregion

	
	#region Debugging
	[System.Serializable]
	public class BattleLauncherDebug
	{
		[Tooltip("If empty random between all possible fights, if a number random between today's fights in the encountersTable, else launch the battle with this ID")]
		public string						battleID;
		public DataFloatToStringListTable	encountersTable;
	}
	[Space(10)]
	public BattleLauncherDebug	DbgDataBattleLauncher;
	#endregion


	#region Battle final setup
	/// <summary>
	/// Allows to get a Battle ready for battle launching. After this, the launcher expects LaunchBattle() to be called.
	/// </summary>
	/// <param name="id">ID of the battle in the Galaxy DataBase.</param>
	/// <param name="mandatoryFighters">Characters that MUST be selectable in the popup.</param>
	/// <param name="battleDifficultyOverride">If not null, properly override the battle difficulty (-1: easier, 0: normal, 1: harder).</param>
	public bool SetBattle(string id, List<CharacterEntity> mandatoryFighters, int? battleDifficultyOverride = null, bool useNextTimeOfDayInsteadOfCurrent = false)
	{
		if (	(_battleState == E_BattleState.NoBattle)
			||	(_battleState == E_BattleState.BattleWaiting)	)
		{
			// The override only applies during the inner SetBattle call, where SetWeatherData
			// runs; the previous difficulty is restored right after, so it does not persist for
			// later battles.
			int bckpDifficulty = BattleDifficulty;
			if (battleDifficultyOverride != null)
			{
				BattleDifficulty = (int)battleDifficultyOverride;
			}
			// A null DataBattle from the lookup is accepted: the state drops back to NoBattle and
			// this still returns true.
			bool result = SetBattle(DataBattlesList.GetDataBattle(id), mandatoryFighters, useNextTimeOfDayInsteadOfCurrent);
			BattleDifficulty = bckpDifficulty;
			return result;
		}

		Debug.LogErrorFormat(this, "Cannot change the battleID while the state is {0}", _battleState);

		return false;
	}
	
	
	/// <summary>
	/// Launches the battle if it's ready for launching (check _BattleWaiting) and no one else is actually in battle.
	/// </summary>
	/// <param name="id">ID of the battle in the Galaxy DataBase.</param>
	/// <param name="mandatoryFighters">Characters that MUST be selectable in the popup.</param>
	/// <param name="battleDifficultyOverride">If not null, properly override the battle difficulty (-1: easier, 0: normal, 1: harder).</param>
	/// <returns>The LaunchBattle Coroutine pointer if battle battle started, else null.</returns>
	public Coroutine TryLaunchBattle(string id = null, List<CharacterEntity> mandatoryFighters = null, int? battleDifficultyOverride = null)
	{
		if (!string.IsNullOrEmpty(id))
		{
			// The SetBattle result is ignored; the BattleWaiting check below decides whether
			// anything launches, so an earlier waiting battle may start instead.
			SetBattle(id, mandatoryFighters, battleDifficultyOverride);
		}
		if (_battleState == E_BattleState.BattleWaiting)
		{
			return StartCoroutine(LaunchBattle());
		}
		return null;
	}


	/// <summary>
	/// Launches the battle if it's ready for launching (check _BattleWaiting) and no one else is actually in battle.
	/// If the battle is not final, we need to create it somehow.
	/// </summary>
	/// <param name="battleData">The battle to launch AND its BattleCharacters composition.</param>
	/// <param name="mandatoryFighters">Characters that MUST be selectable in the popup.</param>
	public Coroutine TryLaunchBattle(DataBattle battleData, List<CharacterEntity> mandatoryFighters = null)
	{
		if (battleData != null)
		{
			SetBattle(battleData, mandatoryFighters);
		}
		if (_battleState == E_BattleState.BattleWaiting)
		{
			return StartCoroutine(LaunchBattle());
		}

		return null;
	}


	/// <summary>
	/// Allows to get a DataBattle ready for launching.
	/// If the DataBattle is not full enough for the encounter (it should be final), we need to create it somewhere else!
	/// </summary>
	/// <param name="battleData">The battle to launch AND its BattleCharacters composition.</param>
	/// <param name="mandatoryFighters">Characters that MUST be selectable in the popup.</param>
	protected bool SetBattle(DataBattle battleData, List<CharacterEntity> mandatoryFighters, bool useNextTimeOfDayInsteadOfCurrent = false)
	{
		if (	(_battleState == E_BattleState.NoBattle)
			||	(_battleState == E_BattleState.BattleWaiting)	)
		{
			// Calling again while BattleWaiting replaces the pending battle and its mandatory
			// fighters.
			_battleData = battleData;
			if (_battleData != null)
			{
				_battleState = E_BattleState.BattleWaiting;
				_mandatoryFighters = mandatoryFighters;
				
				// Weather and time of day are captured when the battle is set, not when it
				// launches, which is why the next time of day can be requested.
				_battleData.SetWeatherData(
					DayManager.Get(false)._WeatherManager.Weather,
					useNextTimeOfDayInsteadOfCurrent ? DayManager.Get(false)._NextTimeOfDay : DayManager.Get(false)._TimeOfDay);
			}
			else
			{
				_battleState = E_BattleState.NoBattle;
				_mandatoryFighters = null;
			}

			return true;
		}

		Debug.LogErrorFormat(this, "Cannot change the battleID while the state is {0}", _battleState);

		return false;
	}
	#endregion


	#region Battle launch
	protected IEnumerator LaunchBattle()
	{
		// We need to prevent from stuff in the camp to suddenly change while we need them,
		// and also to save during battle.
		Logic.Get(false).KeyboardInputsAllowed = false;
		// Saving stays blocked until the very end of the coroutine; an exception or a stopped
		// coroutine before that leaves saves blocked.
		SaveManager.Get(false).BlockSave();

		// Set before the first yield, so a second TryLaunchBattle during the popup finds the state
		// no longer BattleWaiting and starts nothing.
		_battleState = E_BattleState.InBattle;

		var sceneLoader = SceneManager.LoadSceneAsync("Fight", LoadSceneMode.Additive);
		// The Fight scene loads in the background while the player picks fighters, but cannot
		// activate until the fade to black is done.
		sceneLoader.allowSceneActivation = false;

		// Mandatory fighters from the camp are added now. They will be selectable in all cases, but selected by default.
		if (_mandatoryFighters != null)
		{
			foreach (var character in _mandatoryFighters)
			{
				if (character != null)
				{
					_battleData.AddPlayer1Character(character.GetDataBattleCharacterInfos(), true);
				}
			}
		}

		// Then other characters are registered in BattleCharac
		Logic.Get(false).PopupsRef.BattleCharactersChoicePopup.Display();
		// The overlay is handed to this launcher so it can keep it through the scene swap instead
		// of the popup releasing it.
		TPOverlay.Get(false).TransferOwnership(Logic.Get(false).PopupsRef.BattleCharactersChoicePopup, this);
		yield return (Logic.Get(false).PopupsRef.BattleCharactersChoicePopup.WaitForClosure());
		foreach (var choice in Logic.Get(false).PopupsRef.BattleCharactersChoicePopup._SelectedChoices)
		{
			// Mandatory characters were already registered.
			if (!choice.Locked)
			{
				// Locked choices are the mandatory fighters added above; adding them again would
				// duplicate them. Statistics still count every selected choice, locked or not.
				_battleData.AddPlayer1Character(choice._BattleCharacterData, true);
			}

			// Increment in-battle statistics !
			CharacterEntity chara = CharactersManager.Get(false).GetCharacter(choice._BattleCharacterData._CharacterID);
			if (chara != null)
			{
				chara._SavedData.Statistics.FightCount++;
			}
		}

		yield return (Logic.Get(false).ScreenFade(false, 1.5f));
		// HUD and world light are hidden only once the screen is black, so the camp never visibly
		// pops.
		DisplayScene(false);
		// We need to stay on top of the camp during the black fade out.
		TPOverlay.Get(false).Enable(false, this, 0f);

		sceneLoader.allowSceneActivation = true;
		// Activation must be allowed before yielding on the operation, otherwise it stalls near
		// completion and never finishes.
		yield return sceneLoader;
		var battleScene = SceneManager.GetSceneByName("Fight");
		SceneManager.SetActiveScene(battleScene);
		ParallaxScrollingCam.Get(false).gameObject.SetActive(false);

		// Music and ambient!
		SoundManager.Get(false).TransitionToAudioMixerSnapshot("Normal", 0.5f);

		yield return (Logic.Get(false).ScreenFade(true, 1.5f));

		// Subscribed only after the fade-in; OnBattleFinished is what moves the state to
		// FinalizingBattle and ends the WaitWhile below.
		BattleManager.Get(false).BattleFinished += OnBattleFinished;
		BattleManager.Get(false).StartCoroutine(BattleManager.Get(false).StartBattle());
		// Also ends when the debug key forces FinalizingBattle.
		yield return new WaitWhile(() => _battleState == E_BattleState.InBattle);

		// Music and ambient
		PrepareSoundAfterBattle();

		yield return (Logic.Get(false).ScreenFade(false, 1.5f));
		ParallaxScrollingCam.Get(false).gameObject.SetActive(true);

		// Get the victory/defeat flags in the battle !
		var flags = (BattleManager.Get(false)._PlayerWon ? _battleData._VictoryFlags : _battleData._DefeatFlags);
		foreach (var flag in flags)
		{
			GameFlag localFlag = GameFlags.Get(false).GetFlag(flag.Key);
			if (localFlag != null)
			{
				localFlag.value = flag.Value;
			}
		}


		yield	return (SceneManager.UnloadSceneAsync(battleScene));

		DisplayScene(true);
		SoundManager.Get(false).TransitionToAudioMixerSnapshot("Normal", 0.5f); // in case the position changed again

		yield return (Logic.Get(false).ScreenFade(true, 1f));

		Logic.Get(false).KeyboardInputsAllowed = true;
		// Deaths from the fight are finalized only after the camp is visible again and input is
		// back.
		yield return (CharactersManager.Get(false).FinalizeAllCharactersDeath());
		Logic.Get(false).DisplayQuestsChangesAnim();

		// The state returns to NoBattle only at the very end, so SetBattle refuses new battles
		// during the whole return to camp.
		_battleData = null;
		_battleState = E_BattleState.NoBattle;
		SaveManager.Get(false).UnblockSave();
	}


	protected void PrepareSoundForBattlePopup()
	{
		// If a dialogue is still open behind the popup, that dialogue already swapped the music,
		// so its saved camp music is restored later instead of the current playlist.
		if (	(!Logic.Get(false).PopupsRef.DialoguePopup._StillOpenDespiteVisuallyClosed)
			||	(Logic.Get(false).PopupsRef.DialoguePopup._MusicPlaylistIdBackup == -1)	)
		{
			_musicPlaylistIdBackup = SoundManager.Get(false)._CurrentMusicPlaylistIndex;
			_musicAttenuationBackup = SoundManager.Get(false)._CurrentWantedMusicAttenuation;
		}
		else
		{
			// Wait, dialogue popup is still on!
			_musicPlaylistIdBackup = Logic.Get(false).PopupsRef.DialoguePopup._MusicPlaylistIdBackup;
			_musicAttenuationBackup = Logic.Get(false).PopupsRef.DialoguePopup._MusicAttenuationBackup;
		}
		
		// Playlist 3 is used for the battle popup and fight; it fades out over 1 s and in over 0.3
		// s at attenuation 1.
		SoundManager.Get(false).StartCoroutine(SoundManager.Get(false).ChangeMusicSourcePlaylistWithFades(3, 1f, 0.3f, 1f));

		// Music and ambient!
		SoundManager.Get(false).TransitionToAudioMixerSnapshot("No Ambient", 1f);
	}


	protected void PrepareSoundAfterBattle()
	{
		if (Logic.Get(false).PopupsRef.DialoguePopup._StillOpenDespiteVisuallyClosed)
		{
			// Dialogue is gonna turn on after battle, cleaning data before we fucks up...
			Logic.Get(false).PopupsRef.DialoguePopup.CleanMusicData();
		}
		SoundManager.Get(false).StartCoroutine(SoundManager.Get(false).ChangeMusicSourcePlaylistWithFades(_musicPlaylistIdBackup, 1f, 0.3f, _musicAttenuationBackup));

		// Music and ambient!
		SoundManager.Get(false).TransitionToAudioMixerSnapshot("No Ambient", 1f);
		Logic.Get(false).CurrentRoom.PlayAmbient(true);

		// -1 marks that no backup is held; Awake sets the same values.
		_musicPlaylistIdBackup = -1;
		_musicAttenuationBackup = -1f;
	}
	
	
	
	protected void DisplayScene(bool display)
	{
		// First, HUD
		HudDisplayManager.Get(false).EnableHUDCompletely(display);
		
		// Then the directional world light (if toggler exists)
		if (_toggler != null)
		{
			_toggler.SetActiveAll(display);
		}
	}
	#endregion


	#region Battle events
	/// <summary>
	/// Only the state changes here; LaunchBattle is polling it and runs the whole teardown.
	/// </summary>
	protected void OnBattleFinished()
	{
		_battleState = E_BattleState.FinalizingBattle;
	}
	#endregion
	




	#region Debug
	protected override void DebugInputs()
	{
		base.DebugInputs();

		if (	!Input.GetKey(KeyCode.LeftShift)
			&&	Input.GetKeyDown(KeyCode.B)	)
		{
			if (_battleState != E_BattleState.InBattle)
			{
				LaunchBattleDbg();
			}
			else
			{
				// If we are already in battle, we need to finish it quickly!
				_battleState = E_BattleState.FinalizingBattle;
			}
		}
	}


	[ContextMenu("Launch Battle")]
	public void LaunchBattleDbg()
	{
		// Empty picks any battle; a number picks randomly among that entry's fights in
		// encountersTable, silently doing nothing if none is found; any other text is used as a
		// battle ID.
		if (string.IsNullOrEmpty(DbgDataBattleLauncher.battleID))
		{
			TryLaunchBattle(id: DataBattlesList.GetRandomBattleID());
		}
		else if (int.TryParse(DbgDataBattleLauncher.battleID, out int num))
		{
			// If the battleID is a number, it's interpreted as today's orderID. It looks for a fight in the encountersTable.
			List<string> ids = new List<string>();
			if (DbgDataBattleLauncher.encountersTable.FindValue(ref ids, num))
			{
				TryLaunchBattle(id: ids.RandomElement());
			}
		}
		else
		{
			TryLaunchBattle(id: DbgDataBattleLauncher.battleID);
		}
	}
	#endregion
}
