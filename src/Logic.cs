/*
 * Runs the game scene. It boots the scene, loads a saved game or starts a new one through a chain
 * of manager singletons, and routes keyboard and mouse input. It also moves the player between
 * rooms behind screen fades, and ends the game or quits to other scenes. Awake wires events and
 * Start launches the LoadGame coroutine; Update stays idle until LoadGame sets _IsInited and the
 * _OnGameReady event sets _IsStarted. Room changes go through the CurrentRoom setter, which starts
 * RoomTransition only after the game has started; each transition clears and restores
 * KeyboardInputsAllowed and RoomIsLoaded. Saving is blocked for most of loading and for as long as
 * GameOverInfos is set.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.Serialization;
using DeadIn.Battle;
using DeadIn;
using System;

/// <summary>
/// Derives from TPSingleton&lt;Logic&gt;, so other code reaches the scene instance through
/// Logic.Get(), as OnCharacterAdd does.
/// </summary>
public class Logic : TPSingleton<Logic>
{
	#region Var

	/// <summary>
	/// Length in seconds of each half of a non-instant RoomTransition: the fade to black and the
	/// fade back in each take this long.
	/// </summary>
	[Space(15), SerializeField] protected float _roomTransitionDuration;
	[Space(15), SerializeField] protected DataSkillCategory[] _skillCategories;
	/// <summary>
	/// Created inline so it exists before any load. Its Difficulty is copied into GameOverInfos and
	/// read by the GameMode setter when it decides whether achievements are blocked.
	/// </summary>
	[SerializeField] protected DifficultyManager _difficultyManager = new DifficultyManager();
	[Header("Init")]
	[SerializeField, Tooltip("Level generation file\n0 = Story\n1 = Endless"), FormerlySerializedAs("LevelFile")] protected TextAsset[] _levelFile;
	/// <summary>
	/// Made current during LoadGame and returned to by OnClickBackToCampBtn. At load it is forced
	/// explored if it is unexplored, or generated if it is explored but not yet generated.
	/// </summary>
	public Room StartRoom;
	/// <summary>
	/// Turned into a conversation title in FirstDialogue; an id that yields no title skips the
	/// intro dialogue, but the save and tutorial start still happen.
	/// </summary>
	[Tooltip("ID of the intro dialogue"), SerializeField] private int _StartDialogue;
	[SerializeField, Tooltip("Messages to be displayed (in order) while the game is loading (only when it's a new game, not loading a save file)")]
	protected string[] _newGameLoadingMessages;
	public UIRoot UIRoot;
	public Camera UICam;
	public UICamera WorldCamAsUICam;
	public Transform DLEPanelTR;
	public Notification MapButtonNotif;
	public Notification CampConditionBtnNotif;
	[SerializeField] private Animator _changingHudPartsAnimator;
	public PopupsRefs PopupsRef;
	public ButtonsRefs ButtonsRef;
	public CampHudMiscRefs CampHudMiscRef;
	[SerializeField] protected DataCampEntityCondition _dataCampEntityCondition;
	public EntityHighligther EntityHoverHighlighter;
	/// <summary>
	/// _initOverlayGO hides the scene until loading ends, _newGameTransitionOverlayGO is faded by
	/// WaitForNewGameTransition, and _absoluteOverlayGO stays active for the whole of each
	/// RoomTransition.
	/// </summary>
	[SerializeField] protected GameObject _initOverlayGO, _newGameTransitionOverlayGO, _absoluteOverlayGO, _newGameLoadingMessageHolder;
	[SerializeField] protected UILabel _newGameLoadingMessageLbl;
	[SerializeField] protected TPAnimatedDisplay _saveGameFeedbackAnim;
	[SerializeField] protected QuestHudDisplay _questHudDisplay;
	public Transform RoomsContainerTR;
	[SerializeField] protected GameObject _popupsContainer;
	[SerializeField] protected ItemsQuickView _itemsQuickView;

	/// <summary>
	/// Backing field of CurrentRoom; RoomTransition reads it directly to set the camp room flag.
	/// </summary>
	protected Room _currentRoom;
	/// <summary>
	/// A non-null value means the game is over. Assign it through GameOverInfos so that the save
	/// blocking and unblocking stay paired.
	/// </summary>
	protected DataGameOverInfos _gameOverInfos;
	/// <summary>
	/// _isScreenFading is raised by ScreenFade and cleared by the OnScreenFadeFinish callback;
	/// ScreenFade checks it once per frame.
	/// </summary>
	protected bool _isScreenFading = false, _isInited = false;
	/// <summary>
	/// Filled by InitPopups. HideAllPopups, IsAnyPopupVisible and GetPopupById iterate over it.
	/// </summary>
	protected List<FadingPopup> _popups;
	/// <summary>
	/// Time.time at which a held left or right key may act again. Awake starts it at minus the
	/// timeout, so the first press is never throttled.
	/// </summary>
	private float _arrowsInputNextAllowed;
	[SerializeField] private float _arrowsInputTimeout = 0.1f;
	/// <summary>
	/// Holds a map position instead of a Room reference; (-1, -1) means no room is being explored.
	/// </summary>
	private Vector2Int _currentlyExploredRoomPos = new Vector2Int(-1, -1);
	/// <summary>
	/// Starts at -1 because DisplayNextNewGameLoadingMessage increments the index before reading
	/// it, so the first call reads entry 0.
	/// </summary>
	private int _newGameLoadingMessageIndex = -1;
	protected DeadIn.Tutorial _tutorial = new DeadIn.Tutorial();
	/// <summary>
	/// Coroutine of the feedback animation that is playing now. PlayAnim waits while this is
	/// non-null, so the save and quest animations never overlap.
	/// </summary>
	protected Coroutine _currentlyDisplayingAnim;
	/// <summary>
	/// Set when the language changes outside the camp; the next RoomTransition broadcasts
	/// OnLocalize and then clears it.
	/// </summary>
	protected bool _localizationChangedOutOfCamp;
	protected Animosity _animosity = new Animosity();
	protected E_GameMode _gameMode;
	/// <summary>
	/// Cached yield instruction that UnloadUnusedAssetsAfterOneFrame reuses instead of allocating
	/// one per call.
	/// </summary>
	private CydaRex.WaitForFrames _waitForOneFrame = new CydaRex.WaitForFrames(1);
	protected DebugTimer _timer = new DebugTimer();
	/// <summary>
	/// Created lazily by _OnGameReady, so Awake can add a listener before anything else touches it.
	/// </summary>
	private UnityEvent _onGameReady;
	private RoomEvent _onRoomChanged;
	private UnityEvent _onCurrentlyExploredRoomChanged;
	/// <summary>
	/// False from the start of each RoomTransition until the new room reports that it is open.
	/// </summary>
	public bool RoomIsLoaded;
	public LogicDebug CustomDebug;
	#endregion

	#region Accessors
	public DeadIn.Tutorial _Tutorial
	{
		get
		{
			return _tutorial;
		}
	}

	public CampRoom CampRoom
	{
		get;
		set;
	}

	public Vector2Int CurrentlyExploredRoomAtStartupPos
	{
		get;
		set;
	}

	public DataGameOverInfos GameOverInfos
	{
		get
		{
			return _gameOverInfos;
		}
		// Calls BlockSave only when the value goes from null to non-null, and UnblockSave only
		// when it goes from non-null to null. Replacing one non-null value with another makes no
		// save call at all.
		set
		{
			if (_gameOverInfos == null && value != null)
			{
				TPSingleton<SaveManager>.Get().BlockSave();
			}
			if (_gameOverInfos != null && value == null)
			{
				TPSingleton<SaveManager>.Get().UnblockSave();
			}
			_gameOverInfos = value;
		}
	}

	/// <summary>
	/// Derived, not stored: true exactly while GameOverInfos is non-null.
	/// </summary>
	public bool _GameIsOver
	{
		get
		{
			return GameOverInfos != null;
		}
	}

	/// <summary>
	/// Becomes true only through the _OnGameReady listener added in Awake, which fires at the very
	/// end of LoadGame.
	/// </summary>
	public bool _IsStarted
	{
		get;
		protected set;
	}

	/// <summary>
	/// Passed to DataNightDialogues.ResetDialogues during LoadGame.
	/// </summary>
	public HashSet<int> LoadedDialoguesStates
	{
		get;
		set;
	}

	public Dictionary<string, SavedData_CampEntity> LoadedCampEntities
	{
		get;
		set;
	}

	/// <summary>
	/// Cleared for the whole of each RoomTransition and first set true late in LoadGame. While it
	/// is false, Update ignores every keyboard shortcut, but the right mouse button still works.
	/// </summary>
	public bool KeyboardInputsAllowed
	{
		get;
		set;
	}

	#endregion
	#region Unity Methods

	/// <summary>
	/// Wires listeners before base.Awake runs: _IsStarted is tied to _OnGameReady, and listeners go
	/// on localization changes, save feedback, debug mode and the options popup.
	/// </summary>
	protected override void Awake()
	{
		_IsStarted = false;
		_OnGameReady.AddListener(() => _IsStarted = true);
		Localization.onLocalize += OnLocalizationChanged;
		TPSingleton<SaveManager>.Get()._OnGameSaved.AddListener(PlaySaveGameAnim);
		// Opening the camp conditions popup resets to zero the notification counter that
		// InitCampEntities increases each time a condition threshold is reached.
		PopupsRef.CampEntitiesConditionPopup.Events.OnDisplayed.AddListener(() => CampConditionBtnNotif.Value = 0);
		TPDebug.LogWarning(string.Format("GAME SCENE BOOTING ({0})", Constants.__GAME_VERSION), this);
		TPDebug._OnDebugModeEnabled.AddListener(OnDebugModeEnabled);
		_arrowsInputNextAllowed = -_arrowsInputTimeout;
		CurrentlyExploredRoomAtStartupPos = new Vector2Int(-1, -1);

		TPFlagsHelper.SetToZero(ref _cacheMask);

		if (PopupsRef.OptionsPopup != null)
		{
			// The debug timer stops while the options popup is shown and starts again when the
			// popup hides.
			PopupsRef.OptionsPopup.Events.OnDisplay.AddListener(() => _Timer.Started = false);
			PopupsRef.OptionsPopup.Events.OnHide.AddListener(() => _Timer.Started = true);
		}

		base.Awake();

		// Initialises DOTween with recycling of tweens turned off by default.
		DOTween.Init(false);

		// The game-session stats and achievements are set up only when a SteamChecker instance is
		// found; CleanPersistantData does the matching cleanup under the same kind of check.
		if(TPSingleton<SteamChecker>.Get(true))
		{
			TPSingleton<SteamStatsAndAchievements>.Get().InitStatsAndAchievementsForGameSession();
		}

		TPDebug.EnableFPS(CustomDebug.FPSOnStart);
		TPDebug.EnableAllInputs(false);
	}

	/// <summary>
	/// Runs after every Awake, so SaveManager's load result is known here. If loading failed, only
	/// the fatal error popup is shown and the game never loads. Otherwise the death and add
	/// listeners are attached before LoadGame creates the characters.
	/// </summary>
	protected void Start()
	{
		if (!TPSingleton<SaveManager>.Get()._LoadFailed)
		{
			TPDebug.Log(TPSingleton<SaveManager>.Get()._LoadInfos, this);
			TPSingleton<CharactersManager>.Get()._OnCharacterDeath.AddListener(OnCharacterDeath);
			TPSingleton<CharactersManager>.Get()._OnCharacterAdd.AddListener(OnCharacterAdd);

			StartCoroutine(LoadGame());
		}
		else
		{
			DisplayFatalErrorPopup(string.Format("Loading - Fatal Error\n\n{0}", TPSingleton<SaveManager>.Get()._LoadInfos), DeadIn.FatalErrorPopup.E_ActionOnHide.QuitToMainMenu);
		}
	}

	protected override void Update()
	{
		base.Update();

		// The Pause key toggles the debug inputs only when TPSingleton<BuildSettings>.Get(true)
		// yields no instance; this check runs before the init gate.
		if(!TPSingleton<BuildSettings>.Get(true) && Input.GetKeyDown(KeyCode.Pause))
		{
			TPDebug.ToggleAllInputs();
		}

		// Nothing below runs until LoadGame has finished (_IsInited) and _OnGameReady has fired
		// (_IsStarted).
		if (!_IsInited || !_IsStarted)
		{
			return;
		}

		// Checked before the KeyboardInputsAllowed gate, so the right mouse button still toggles
		// fast forward during a room transition.
		if (Input.GetMouseButtonDown(1))
		{
			TPSingleton<FastForwardManager>.Get().SetFastForward(!TPSingleton<FastForwardManager>.Get()._FastForward);
		}

		if (!KeyboardInputsAllowed)
		{
			return;
		}

		// Escape first leaves character slot picking mode. Only when that mode is off does it open
		// the options, and then only if the options button is enabled and no popup is visible.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (TPSingleton<CampEntitiesSlotsManager>.Get()._SlotPickingMode)
			{
				TPSingleton<CampEntitiesSlotsManager>.Get().DisableCharacterSlotPickingMode();
			}
			else if (ButtonsRef.OptionsBtn.isEnabled && !IsAnyPopupVisible)
			{
				OnOptionsBtnClicked();
			}
		}

		// Character selection and camera scrolling are ignored while time is advancing. Keys 1 to
		// 9 select indices 0 to 8, and key 0 selects index 9.
		if (!TPSingleton<DayManager>.Get()._AdvancingTime)
		{
			if (Input.GetKeyDown(KeyCode.Alpha1))
			{
				TPSingleton<CharactersManager>.Get().SelectCharacter(0);
			}
			if (Input.GetKeyDown(KeyCode.Alpha2))
			{
				TPSingleton<CharactersManager>.Get().SelectCharacter(1);
			}
			if (Input.GetKeyDown(KeyCode.Alpha3))
			{
				TPSingleton<CharactersManager>.Get().SelectCharacter(2);
			}
			if (Input.GetKeyDown(KeyCode.Alpha4))
			{
				TPSingleton<CharactersManager>.Get().SelectCharacter(3);
			}
			if (Input.GetKeyDown(KeyCode.Alpha5))
			{
				TPSingleton<CharactersManager>.Get().SelectCharacter(4);
			}
			if (Input.GetKeyDown(KeyCode.Alpha6))
			{
				TPSingleton<CharactersManager>.Get().SelectCharacter(5);
			}
			if (Input.GetKeyDown(KeyCode.Alpha7))
			{
				TPSingleton<CharactersManager>.Get().SelectCharacter(6);
			}
			if (Input.GetKeyDown(KeyCode.Alpha8))
			{
				TPSingleton<CharactersManager>.Get().SelectCharacter(7);
			}
			if (Input.GetKeyDown(KeyCode.Alpha9))
			{
				TPSingleton<CharactersManager>.Get().SelectCharacter(8);
			}
			if (Input.GetKeyDown(KeyCode.Alpha0))
			{
				TPSingleton<CharactersManager>.Get().SelectCharacter(9);
			}

			// Up or down brings the camera back to the room's middle screen and resets the
			// left/right throttle to now, so a side press that follows acts at once.
			if (TPHelpers.IsLocalizedUpKeyDown(!_extendedDebug.Inputs) || TPHelpers.IsLocalizedDownKeyDown(!_extendedDebug.Inputs))
			{
				if (!IsAnyPopupVisible)
				{
					if (CurrentRoom != null)
					{
						CurrentRoom.AutoScrollCamToScreen(CurrentRoom._MiddleScreenIndex);
					}

					_arrowsInputNextAllowed = Time.time;
				}
			}

			// Holding a side key repeats once per timeout. For example, a press at t=5.00 acts and
			// sets the next allowed time to 5.10, so holding the key acts again at 5.10.
			if (Time.time >= _arrowsInputNextAllowed)
			{
				if (TPHelpers.IsLocalizedLeftKeyPressed(!_extendedDebug.Inputs))
				{
					_arrowsInputNextAllowed = Time.time + _arrowsInputTimeout;

					if (!IsAnyPopupVisible)
					{
						if (CurrentRoom != null)
						{
							CurrentRoom.AutoScrollCamToScreenOffset(-1);
						}
					}
					else
					{
						// With a popup open, left moves to the previous character in the character
						// sheet or, failing that, in the inventory; any other popup ignores the
						// key.
						if(PopupsRef.CharacterSheetPopup._Visible)
						{
							PopupsRef.CharacterSheetPopup.OnPreviousCharacterButtonClicked();
						} else if(PopupsRef.InventoryPopup._Visible)
						{
							PopupsRef.InventoryPopup.OnPreviousCharacterButtonClicked();
						}
					}
				}

				if (TPHelpers.IsLocalizedRightKeyPressed(!_extendedDebug.Inputs))
				{
					_arrowsInputNextAllowed = Time.time + _arrowsInputTimeout;

					if (!IsAnyPopupVisible)
					{
						if (CurrentRoom != null)
						{
							CurrentRoom.AutoScrollCamToScreenOffset(1);
						}
					}
					else
					{
						if (PopupsRef.CharacterSheetPopup._Visible)
						{
							PopupsRef.CharacterSheetPopup.OnNextCharacterButtonClicked();
						}
						else if (PopupsRef.InventoryPopup._Visible)
						{
							PopupsRef.InventoryPopup.OnNextCharacterButtonClicked();
						}
					}
				}
			}
			else if (TPHelpers.IsLocalizedLeftKeyUp(!_extendedDebug.Inputs) || TPHelpers.IsLocalizedRightKeyUp(!_extendedDebug.Inputs))
			{
				// Key-up is only checked while input is throttled. Releasing at t=5.05 sets the
				// allowed time back to 5.05, so a fresh tap acts at once instead of waiting until
				// 5.10.
				_arrowsInputNextAllowed = Time.time;
			}
		}

		// Either Control key toggles the characters side bar, but only when no popup is visible.
		if (Input.GetKeyDown(KeyCode.RightControl) || Input.GetKeyDown(KeyCode.LeftControl))
		{
			if (!IsAnyPopupVisible)
			{
				CampHudMiscRef.CharactersSideBar.OnToggleBtnClicked();
			}
		}

		if (Input.GetKeyDown(KeyCode.M))
		{
			if (PopupsRef.Map._Visible)
			{
				PopupsRef.Map.Hide();
			}
			else if (!_GameIsOver && !IsAnyPopupVisible && ButtonsRef.MapBtn.isEnabled)
			{
				PopupsRef.Map.Display();
			}
		}

		if (Input.GetKeyDown(KeyCode.I))
		{
			if (PopupsRef.InventoryPopup._Visible)
			{
				PopupsRef.InventoryPopup.Hide();
			}
			else if (!_GameIsOver && !IsAnyPopupVisible && ButtonsRef.InventoryBtn.isEnabled)
			{
				PopupsRef.InventoryPopup.DisplayInInventoryMode();
			}
		}

		// In the camp, with no popup open and time not advancing, every character who is not dead
		// is put into the first free default slot.
		if (Input.GetKeyDown(KeyCode.Backspace) || Input.GetKeyDown(KeyCode.Delete))
		{
			if (!_GameIsOver && !IsAnyPopupVisible && !TPSingleton<DayManager>.Get()._AdvancingTime && CurrentRoom == CampRoom)
			{
				for (int i = 0; i < TPSingleton<CharactersManager>.Get()._Characters.Count; i++)
				{
					if (!TPSingleton<CharactersManager>.Get()._Characters[i]._IsDead)
					{
						CampRoom.PlaceCharacterInFirstDefaultSlotAvailable(TPSingleton<CharactersManager>.Get()._Characters[i]);
					}
				}
			}
		}
	}

	#endregion

	#region Load Game

	/// <summary>
	/// Steps run in a fixed order, with yields between them so each manager's work can spread over
	/// several frames. Characters come before the level, the level before the entities, and the
	/// flags before the days and the rooms. The stopwatch only feeds the total time logged at the
	/// end.
	/// </summary>
	protected IEnumerator LoadGame()
	{
		System.Diagnostics.Stopwatch stopWatch = System.Diagnostics.Stopwatch.StartNew();
		if (_extendedDebug.Logs)
		{
			TPDebug.LogWarning("Game loading start", this);
		}

		// A demo whose day has reached the end day at the end time of day goes straight to game
		// over, before saving is blocked or anything else loads.
		if (TPSingleton<DemoManager>.Get()._Demo && TPSingleton<DayManager>.Get()._DayNumber >= TPSingleton<DemoManager>.Get()._DemoEndDay && TPSingleton<DayManager>.Get()._TimeOfDay == TPSingleton<DemoManager>.Get()._DemoEndTimeOfDay)
		{
			GameOverInfos = DataGameOverInfos.CreateBadGameOverInfos(TPSingleton<DayManager>.Get()._DayNumber, "Demo");
			yield return GameOver();
			yield break;
		}

		// Stays blocked until UnblockSave near the end, so no save can capture a game that is only
		// half loaded.
		TPSingleton<SaveManager>.Get().BlockSave();

		//NewGameLoadingMessage
		DisplayNextNewGameLoadingMessage();

		//Characters
		yield return TPSingleton<CharactersManager>.Get().InitCharacters();
		if (_extendedDebug.Logs)
		{
			TPDebug.LogWarning("Characters loaded", this);
		}

		//Level
		yield return TPSingleton<LevelData>.Get().LoadLevel(_LevelFile);
		if (_extendedDebug.Logs)
		{
			TPDebug.LogWarning("Level loaded", this);
		}

		//Entity distribution if new game
		if (!TPSingleton<SaveManager>.Get()._LoadedGame)
		{
			if (_extendedDebug.Logs)
			{
				TPDebug.LogWarning("Entities distribution", this);
			}
			// Entities are distributed only for a new game; a loaded game skips this step.
			yield return TPSingleton<LevelData>.Get().DistributeEntities();
		}
		if (_extendedDebug.Logs)
		{
			TPDebug.LogWarning("Entities loaded", this);
		}

		//Room
		if (StartRoom != null)
		{
			if (!StartRoom._IsExplored)
			{
				if (_extendedDebug.Logs)
				{
					TPDebug.Log("StartRoom cannot be unexplored! Auto-exploring it.", this);
				}
				// Raises the start room's exploration to its _ExplorationNeededValue so it counts
				// as explored.
				TPSingleton<LevelData>.Get().SetRoomExplorationValue(ref StartRoom, StartRoom._ExplorationNeededValue);
			}
			else if (!StartRoom._IsExploredAndGenerated)
			{
				if (_extendedDebug.Logs)
				{
					TPDebug.Log("StartRoom forced generation upon game load.", this);
				}
				StartRoom.Generate();
				yield return null;
			}
			// _IsStarted is still false here, so the CurrentRoom setter only records the room;
			// LoadGame starts the transition itself further down.
			CurrentRoom = StartRoom;
		}

		//GameFlags
		InitPopups();
		// GameFlags must be initialised before InitHardcodedFlags writes flags and before the room
		// transition sets the camp flag.
		TPSingleton<GameFlags>.Get().Init();
		yield return null;
		InitHardcodedFlags();

		// UsePlayerPrefs reads the SkipTuto pref (1 means skip), ForceTrue skips, and ForceFalse
		// does not skip.
		bool skipTuto = CustomDebug.SkipTuto == LogicDebug.E_PlayerPrefBool.UsePlayerPrefs ? PlayerPrefs.GetInt("SkipTuto", 0) == 1 : CustomDebug.SkipTuto == LogicDebug.E_PlayerPrefBool.ForceTrue;
		_tutorial.Init(skipTuto, TPSingleton<SaveManager>.Get()._LoadedGame);

		TPSingleton<WaterSupplies>.Get().Init();

		// Restores the explored room from CurrentlyExploredRoomAtStartupPos, which Awake sets to
		// (-1, -1); setting it also raises the change event.
		CurrentlyExploredRoom = TPSingleton<LevelData>.Get().GetRoomAtPos(CurrentlyExploredRoomAtStartupPos);
		if (_extendedDebug.Logs)
		{
			TPDebug.LogWarning("Game Flags inited", this);
		}

		// DayManager.Init must come after the camp and the level exist.
		TPSingleton<DayManager>.Get().Init(); //After camp and level generation/loading.
		if (_extendedDebug.Logs)
		{
			TPDebug.LogWarning("Day Manager inited", this);
		}

		// The first room opens with no old room and the instant flag, so there is no fade. It runs
		// as its own coroutine while LoadGame carries on.
		StartCoroutine(RoomTransition(null, _currentRoom, true));
		TPSingleton<CampEntitiesSlotsManager>.Get().Init();
		yield return null; //To let "instant" it change scene
		if (_extendedDebug.Logs)
		{
			TPDebug.LogWarning("CampEntitiesSlots Manager inited", this);
		}

		//Smalls Inits
		DataNightDialogues.ResetDialogues(LoadedDialoguesStates);
		yield return null;
		PopupsRef.GardenPopup.Init();
		PopupsRef.PensPopup.Init();
		PopupsRef.DryerPopup.Init();
		_Animosity.Init();
		TPSingleton<DogManager>.Get().Init();
		DataQuests.Init();

		TPSingleton<HudDisplayManager>.Get().SetGameModeHUD(GameMode);

		yield return null;
		if (_extendedDebug.Logs)
		{
			TPDebug.LogWarning("Game loading done", this);
		}


		// Set before InitCampEntities. From here on, OnCharacterAdd passes false as the side bar's
		// second argument instead of true.
		_IsInited = true;

		InitCampEntities();
		yield return null;

		if (TPSingleton<DisplayManager>.Get().DontLetterboxUntilToldTo)
		{
			TPSingleton<DisplayManager>.Get().SetLetterBoxing();
		}

		KeyboardInputsAllowed = true;

		// Same three-way rule as skipTuto, using the SkipIntro pref.
		bool skipIntro = CustomDebug.SkipIntro == LogicDebug.E_PlayerPrefBool.UsePlayerPrefs ? PlayerPrefs.GetInt("SkipIntro", 0) == 1 : CustomDebug.SkipIntro == LogicDebug.E_PlayerPrefBool.ForceTrue;

		if (!TPSingleton<SaveManager>.Get()._LoadedGame)
		{
			if(TPSingleton<UnityAnalyticsIntegration>.Get(true))
			{
				TPSingleton<UnityAnalyticsIntegration>.Get().SendNewDayEvent();
			}

			//Start Items / ...
			DataUsableItemEffectList listEffect = DataLookup.GetEffectsList(_EndlessMode ? "NewGameEffects_Endless" : "NewGameEffects_Story");
			// The effect list is chosen by game mode and run only if the lookup finds it.
			if (listEffect != null)
			{
				listEffect.Execute(null);
			}

			// Without skipping, FirstDialogue plays the intro and saves afterwards, and the init
			// overlay is hidden at once. With skipping, the quickstart effects apply, the overlay
			// is hidden after the transition call, and the tutorial starts here.
			if (!skipIntro)
			{
				StartCoroutine(FirstDialogue());
				_initOverlayGO.SetActive(false);
			}
			else
			{
				listEffect = DataLookup.GetEffectsList("QuickstartEffects");
				if (listEffect != null)
				{
					listEffect.Execute(null);
				}

				yield return WaitForNewGameTransition(); //If skipping intro, wait for the transition before hiding the init overlay to hide the popping of new UIs
				_initOverlayGO.SetActive(false);

				DisplayQuestsChangesAnim();

				_tutorial.StartTuto();
			}

			ButtonsRef.AdvanceTimeBtn.gameObject.SetActive(true);
		}
		else
		{
			// A loaded game only reports a checkpoint load when a checkpoint id of 0 or more
			// exists. It then removes the new-game overlay at once and hides the init overlay
			// while the screen is black between a fade-out and a fade-in.
			if(TPSingleton<SaveManager>.Get()._LoadCheckpointID > -1 && TPSingleton<UnityAnalyticsIntegration>.Get(true))
			{
				TPSingleton<UnityAnalyticsIntegration>.Get().SendCheckpointLoaded();
			}

			_newGameTransitionOverlayGO.SetActive(false);
			StartCoroutine(ScreenFadeOutThenIn(() =>
			{
				_initOverlayGO.SetActive(false);
			}));
		}

		int characterRecruitedCount = 0;
		foreach (KeyValuePair<string, SavedData_Character> pair in TPSingleton<CharactersManager>.Get()._CharactersSavedData)
		{
			if (pair.Value.Recruited)
			{
				characterRecruitedCount++;
			}
		}

		// In endless mode, fewer than 4 recruited characters opens the recruitment popup; in story
		// mode it never opens here.
		if (_EndlessMode && characterRecruitedCount < 4)
		{
			PopupsRef.RecruitmentPopup.DisplayForNewGame();
		}


		//Enable Save and save if new game
		TPSingleton<SaveManager>.Get().UnblockSave();
		// A new game with the intro skipped saves now, while FirstDialogue saves the other new
		// games once the dialogue closes. A loaded game does not save here.
		if (!TPSingleton<SaveManager>.Get()._LoadedGame && skipIntro)
		{
			TPSingleton<SaveManager>.Get().Save(!IronMan, false);
		}

		//OnGameReady Event
		_OnGameReady.Invoke();

		// Starts the debug timer only once the game is ready; after that, the options popup pauses
		// and resumes it.
		_timer.Started = true;
		Debug.LogWarning("Total loading : " + stopWatch.Elapsed.TotalSeconds);
	}

	/// <summary>
	/// Raised by InitCampEntities after all camp entities have been refreshed and subscribed.
	/// </summary>
	public event UnityAction CampEntitiesInited;

	public UnityEvent _OnGameReady
	{
		get
		{
			if (_onGameReady == null)
			{
				_onGameReady = new UnityEvent();
			}
			return _onGameReady;
		}
	}

	public bool _IsInited
	{
		get
		{
			return _isInited;
		}
		protected set
		{
			_isInited = value;
		}
	}

	#endregion
	#region Game Over

	/// <summary>
	/// Returns the started coroutine so callers can yield on it, as the demo branch of LoadGame
	/// does.
	/// </summary>
	public Coroutine GameOver(float transitionDuration = 1f)
	{
		return StartCoroutine(GameOver_Coroutine(transitionDuration));
	}

	protected IEnumerator GameOver_Coroutine(float transitionDuration = 1f)
	{
		// Exits only when the game is neither initialised nor already marked over. The demo branch
		// of LoadGame sets GameOverInfos before _IsInited becomes true, so that path still goes
		// on.
		if (!_IsInited && !_GameIsOver)
		{
			yield break;
		}
		if (_extendedDebug.Logs)
		{
			TPDebug.Log("\\___ GAME OVER ___/", this);
		}

		// Waits until any fatal error popup has been dismissed.
		yield return new WaitWhile(() => CustomDebug.FatalErrorPopup._Displayed);

		//Not Ingame
		TPSingleton<CharactersManager>.Get().ComputeCharactersEndings();
		// GameOverInfos must already be set by the caller; these lines add endings, difficulty and
		// IronMan to it before saving.
		GameOverInfos.CharactersSavedData = TPSingleton<CharactersManager>.Get()._CharactersSavedData;
		GameOverInfos.Difficulty = _DifficultyManager.Difficulty;
		GameOverInfos.IronMan = IronMan;

		TPSingleton<SaveManager>.Get().SaveGlobal(true);

		// The info text from before SaveGameOver is kept so that the log or error message shows
		// the results of both save steps.
		string tempSaveInfos = TPSingleton<SaveManager>.Get()._SaveInfos + "\n";

		if (TPSingleton<SaveManager>.Get().SaveGameOver())
		{
			TPDebug.Log(tempSaveInfos + TPSingleton<SaveManager>.Get()._SaveInfos, this);
		}
		else
		{
			DisplayFatalErrorPopup(string.Format("Saving data for GameOver - Error\n\n{0}", tempSaveInfos + TPSingleton<SaveManager>.Get()._SaveInfos), DeadIn.FatalErrorPopup.E_ActionOnHide.QuitToMainMenu);
			yield return new WaitWhile(() => CustomDebug.FatalErrorPopup._Displayed);
			yield break;
		}

		//Steam Achievement
		if (TPSingleton<SteamStatsAndAchievements>.Get(true) && GameOverInfos.GameOverType != DataGameOverInfos.E_GameOverType.BadEnd)
		{
			// Any ending other than BadEnd unlocks one of two story achievements, chosen by
			// whether the BJORN-POISON flag exists and is true.
			GameFlag gameFlag = TPSingleton<GameFlags>.Get().GetFlag("BJORN-POISON");
			if(gameFlag != null && gameFlag.value)
			{
				TPSingleton<SteamStatsAndAchievements>.Get().UnlockAchievement("Story_02");
			} else
			{
				TPSingleton<SteamStatsAndAchievements>.Get().UnlockAchievement("Story_01");
			}
		}

		//Send Analytics Event.
		if(TPSingleton<UnityAnalyticsIntegration>.Get(true))
		{
			TPSingleton<UnityAnalyticsIntegration>.Get().SendGameOverEvent();
		}

		// The GameOver scene loads in the background, but its activation is held back until the
		// fade and the cleanup have finished.
		AsyncOperation operation = SceneManager.LoadSceneAsync("GameOver", LoadSceneMode.Single);
		operation.allowSceneActivation = false;

		TPSingleton<SoundManager>.Get().FadeMusicAttenuation(0f, transitionDuration);
		TPSingleton<SoundManager>.Get().TransitionToAudioMixerSnapshot("No Ambient", 2f * transitionDuration);

		// A demo ending whose end time of day is 0 waits for the duration without fading to black.
		if (TPSingleton<DemoManager>.Get()._Demo && TPSingleton<DayManager>.Get()._DayNumber >= TPSingleton<DemoManager>.Get()._DemoEndDay && TPSingleton<DemoManager>.Get()._DemoEndTimeOfDay == 0)
		{
			yield return new WaitForSeconds(transitionDuration);
		}
		else
		{
			yield return ScreenFade(false, transitionDuration);
		}

		// Runs before activation, so quest data and stats are cleared before the GameOver scene
		// replaces this one.
		CleanPersistantData();

		operation.allowSceneActivation = true;
	}

	#endregion
	#region First Dialogue/New Game Loading Message

	/// <summary>
	/// Shows the intro dialogue, then saves and starts the tutorial; an empty or null title skips
	/// straight to the saving.
	/// </summary>
	private IEnumerator FirstDialogue()
	{
		string startDialogueTitle = DialogueHelpers.GetConversationTitleFromId(_StartDialogue);
		if (!string.IsNullOrEmpty(startDialogueTitle))
		{
			PopupsRef.DialoguePopup.StartDialogue(startDialogueTitle);
			yield return PopupsRef.DialoguePopup.WaitForDisplayed();

			// The new-game overlay tween starts once the dialogue is on screen, so the overlay
			// fades out behind it.
			StartCoroutine(WaitForNewGameTransition());
			yield return PopupsRef.DialoguePopup.WaitForClosure();
		}

		TPSingleton<SaveManager>.Get().Save(!IronMan, false);
		_tutorial.StartTuto();
	}

	/// <summary>
	/// If there is no overlay it does nothing, and if there is no TweenAlpha it deactivates the
	/// overlay at once. Play(true) starts the tween forward and the coroutine ends in the same
	/// frame, so callers do not wait for the tween to finish.
	/// </summary>
	private IEnumerator WaitForNewGameTransition()
	{
		if (_newGameTransitionOverlayGO == null)
		{
			yield break;
		}

		TweenAlpha tweenA = _newGameTransitionOverlayGO.GetComponent<TweenAlpha>();
		if (tweenA == null)
		{
			DeactivateNewGameTransition();
			yield break;
		}

		tweenA.Play(true);
		yield break;
	}

	public void DeactivateNewGameTransition()
	{
		_newGameTransitionOverlayGO.SetActive(false);
	}

	/// <summary>
	/// Each call moves forward to the next non-null entry. With entries ["A", null, "B"], the first
	/// call shows A, the second skips index 1 and shows B, and the third moves the index past the
	/// end, logs and leaves B shown.
	/// </summary>
	public void DisplayNextNewGameLoadingMessage()
	{
		// A loaded game never shows these messages; the holder is hidden instead.
		if (_newGameLoadingMessages == null || TPSingleton<SaveManager>.Get()._LoadedGame)
		{
			_newGameLoadingMessageHolder.gameObject.SetActive(false);
			return;
		}

		String nextMessage = null;

		while (++_newGameLoadingMessageIndex < _newGameLoadingMessages.Length)
		{
			string messageCache = _newGameLoadingMessages[_newGameLoadingMessageIndex];
			nextMessage = messageCache;
			if (messageCache != null)
			{
				break;
			}
		}

		if (_newGameLoadingMessageIndex >= _newGameLoadingMessages.Length)
		{
			if (_extendedDebug.Logs)
			{
				Debug.LogWarning("DisplayNextNewGameLoadingMessage => ALREADY FINISHED", this);
			}
			return;
		}

		// Entries are localisation keys and are shown through Localization.Get.
		_newGameLoadingMessageLbl.text = Localization.Get(nextMessage);
		if (_extendedDebug.Logs)
		{
			TPDebug.Log("DisplayNextNewGameLoadingMessage => " + _newGameLoadingMessageLbl.text, this);
		}

		if (!_newGameLoadingMessageHolder.gameObject.activeSelf)
		{
			_newGameLoadingMessageHolder.gameObject.SetActive(true);
		}
	}

	#endregion
	#region Init

	/// <summary>
	/// Collects the FadingPopup components under _popupsContainer. GetComponentsInChildren is
	/// called without includeInactive, so a popup must be on an active object at this point to be
	/// collected.
	/// </summary>
	protected void InitPopups()
	{
		if (_popupsContainer != null)
		{
			_popups = new List<FadingPopup>(); //We don't need to have PopupsRef fill, it can only contain FadingPopups ...
			int i = 0;
			FadingPopup[] popupsCache = _popupsContainer.GetComponentsInChildren<FadingPopup>();
			for (i = 0; i < popupsCache.Length; i++)
			{
				_popups.Add(popupsCache[i]);
			}
		}
		else
		{
			TPDebug.LogWarning("There is no popups container, one is needed in order to have some functionality", this);
		}
	}

	/// <summary>
	/// Each non-null entity is subscribed to the notification. Only the active ones are also
	/// refreshed and have their HUD info shown.
	/// </summary>
	protected void InitCampEntities()
	{
		List<CampEntity> entities = CampRoom._EntitiesAsCamp;
		foreach (CampEntity entity in entities)
		{
			if (entity == null)
			{
				continue;
			}

			if (entity.gameObject.activeSelf)
			{
				entity.CleanAfterFadeIn();
				entity.DisplayHudInfo();
				entity.RefreshOnChange();
			}

			// Each condition threshold reached adds 1 to the camp condition notification; opening
			// its popup resets it (see Awake).
			entity._OnConditionThresholdReached.AddListener(() => CampConditionBtnNotif.Value++);
		}

		if (CampEntitiesInited != null)
		{
			CampEntitiesInited.Invoke();
		}
	}

	/// <summary>
	/// Turns the dog camp entity flag on only for a new endless game where the dog DLC is owned and
	/// the EnableDog player pref is 1. The camp screen flags and the side bar refresh in every
	/// case.
	/// </summary>
	protected void InitHardcodedFlags()
	{
		if(!TPSingleton<SaveManager>.Get()._LoadedGame && _EndlessMode && DlcManager.HasDlc("DLC_01_Dog") && PlayerPrefs.GetInt("EnableDog", 0) == 1)
		{
			GameFlag flag = TPSingleton<GameFlags>.Get().GetFlag("CAMP_ENTITY_Dog");
			if(flag != null)
			{
				flag.value = true;
			}
		}

		CampRoom.RefreshAllCampRoomScreenFlags();
		CampHudMiscRef.CharactersSideBar.RefreshDisplayFlag();
	}

	#endregion
	#region Getters & Setters

	public Room CurrentRoom
	{
		get
		{
			return _currentRoom;
		}
		set
		{
			// Null and the current room are ignored, so assigning the same room again never
			// restarts a transition.
			if (value == _currentRoom || value == null)
			{
				return;
			}

			Room oldRoom = _currentRoom;
			_currentRoom = value;
			// Before _IsStarted only the field changes; LoadGame starts the first transition
			// itself.
			if (_IsStarted)
			{
				StartCoroutine(RoomTransition(oldRoom, _currentRoom));
			}
		}
	}

	public RoomEvent _OnRoomChanged
	{
		get
		{
			if (_onRoomChanged == null)
			{
				_onRoomChanged = new RoomEvent();
			}
			return _onRoomChanged;
		}
	}

	public bool _CurrentRoomIsCampRoom
	{
		get
		{
			return CurrentRoom != null && CurrentRoom == CampRoom;
		}
	}

	/// <summary>
	/// The getter looks the room up through LevelData on every read. The setter stores the room's
	/// MapPosition, or (-1, -1) for null, and raises the event even if the value did not change.
	/// </summary>
	public Room CurrentlyExploredRoom
	{
		get
		{
			return TPSingleton<LevelData>.Get().GetRoomAtPos(_currentlyExploredRoomPos);
		}
		set
		{
			_currentlyExploredRoomPos = value != null ? value.MapPosition : new Vector2Int(-1, -1);
			_OnCurrentlyExploredRoomChanged.Invoke();
		}
	}

	public UnityEvent _OnCurrentlyExploredRoomChanged
	{
		get
		{
			if (_onCurrentlyExploredRoomChanged == null)
			{
				_onCurrentlyExploredRoomChanged = new UnityEvent();
			}
			return _onCurrentlyExploredRoomChanged;
		}
	}

	/// <summary>
	/// Returns null when no camp room has been assigned.
	/// </summary>
	public CampEntity GetCampEntity(string id)
	{
		if (CampRoom == null)
		{
			return null;
		}
		return CampRoom.GetCampEntity(id);
	}

	#endregion
	#region Screen Fade

	/// <summary>
	/// Fades to black over 1.5 s, runs the callback while the screen is fully black, then fades
	/// back over another 1.5 s.
	/// </summary>
	public IEnumerator ScreenFadeOutThenIn(Action OnFadeOutFinish)
	{
		yield return StartCoroutine(ScreenFade(false, 1.5f));

		if (OnFadeOutFinish != null)
		{
			OnFadeOutFinish();
		}

		yield return StartCoroutine(ScreenFade(true, 1.5f));
	}

	/// <summary>
	/// CameraFade is told to call OnScreenFadeFinish when it ends; this coroutine checks the flag
	/// every frame and then runs OnFadeFinish. Callers pass false before a change and true after
	/// it.
	/// </summary>
	public IEnumerator ScreenFade(bool fadeIn, float duration = 1.5f, Action OnFadeFinish = null)
	{
		_isScreenFading = true;
		CameraFade.StartAlphaFade(Color.black, fadeIn, duration, 0f, OnScreenFadeFinish);

		while (_isScreenFading)
		{
			yield return null;
		}

		if (OnFadeFinish != null)
		{
			OnFadeFinish();
		}
	}

	public void OnScreenFadeFinish() //Callback
	{
		_isScreenFading = false;
	}

	#endregion Screen Fade
	#region Room Transition

	/// <summary>
	/// Blocks input and covers the screen with the overlay. It fades out unless instant, closes the
	/// old room and opens the new one, waits until the new room reports open, fades back in and
	/// then unblocks.
	/// </summary>
	public IEnumerator RoomTransition(Room oldRoom, Room newRoom, bool instant = false)
	{
		RoomIsLoaded = false;
		KeyboardInputsAllowed = false;
		_absoluteOverlayGO.SetActive(true);
		PopupsRef.CActionsPopup.Hide();

		if (!instant)
		{
			TPSingleton<SoundManager>.Get().TransitionToAudioMixerSnapshot("No Ambient", 1f);
			yield return ScreenFade(false, _roomTransitionDuration);
		}

		if (oldRoom != null)
		{
			oldRoom.Close();
		}
		// The flag follows _currentRoom, which equals newRoom for both callers in this class.
		GameFlag flag = TPSingleton<GameFlags>.Get().GetFlag("MISC_CurrentRoomIsCamp");
		if (flag != null)
		{
			flag.value = _currentRoom == CampRoom;
		}

		newRoom.Open();
		_OnRoomChanged.Invoke(newRoom);

		// Entering the room that was being explored clears CurrentlyExploredRoom, which raises its
		// change event.
		if (CurrentlyExploredRoom == newRoom)
		{
			CurrentlyExploredRoom = null;
		}

		yield return newRoom.WaitUntilRoomIsOpen();
		RoomIsLoaded = true;

		// Text changed outside the camp is refreshed now, by broadcasting OnLocalize to the whole
		// UI root.
		if (_localizationChangedOutOfCamp)
		{
			UIRoot.Broadcast("OnLocalize");
			_localizationChangedOutOfCamp = false;
		}

		if (!instant)
		{
			TPSingleton<SoundManager>.Get().TransitionToAudioMixerSnapshot("Normal", 0.5f);
			yield return ScreenFade(true, _roomTransitionDuration);
		}

		_absoluteOverlayGO.SetActive(false);
		KeyboardInputsAllowed = true;
	}

	#endregion Room Transition
	#region Popups

	/// <summary>
	/// Hides the collected popups and also the three popups that are referenced separately from
	/// _popups.
	/// </summary>
	public void HideAllPopups()
	{
		for (int i = 0; i < _popups.Count; i++)
		{
			_popups[i].Hide();
		}
		PopupsRef.CActionsPopup.Hide();
		PopupsRef.OptionsPopup.Hide();
		PopupsRef.PausePopup_GC.Hide();
	}

	/// <summary>
	/// Checks the three separately referenced popups first and then the list. Update uses this to
	/// gate almost every shortcut.
	/// </summary>
	public bool IsAnyPopupVisible
	{
		get
		{
			if (PopupsRef.OptionsPopup._Visible)
			{
				return true;
			}

			if (PopupsRef.PausePopup_GC._Visible)
			{
				return true;
			}

			if (PopupsRef.CActionsPopup._Visible)
			{
				return true;
			}
			for (int i = 0; i < _popups.Count; i++)
			{
				if (_popups[i]._Visible)
				{
					return true;
				}
			}
			return false;
		}
	}

	/// <summary>
	/// Matches on the GameObject name with "Popup" added, so the id Garden finds an object named
	/// GardenPopup; it searches only the popups that InitPopups collected.
	/// </summary>
	public FadingPopup GetPopupById(string id)
	{
		string searchedPopupName = id + "Popup";
		for(int i = 0; i < _popups.Count; i++)
		{
			if(searchedPopupName == _popups[i].name)
			{
				return _popups[i];
			}
		}

		return null;
	}

	#endregion
	#region Audio Reactive Highlight

	/// <summary>
	/// Does nothing before init, and enabling does nothing outside the camp. Disabling works
	/// anywhere after init, and enabling first turns the object off and then on again.
	/// </summary>
	public void EnableAllARH(bool doEnable)
	{
		if ((CurrentRoom != CampRoom && doEnable) || (!_IsInited))
		{
			return;
		}

		CampHudMiscRef.AllArh.SetActive(false);
		if (doEnable)
		{
			CampHudMiscRef.AllArh.SetActive(true);
		}
	}

	#endregion
	#region Save Feedback Anim

	/// <summary>
	/// Hooked to SaveManager's game-saved event in Awake.
	/// </summary>
	public void PlaySaveGameAnim()
	{
		StartCoroutine(PlayAnim(PlaySaveGameAnimCoroutine()));
	}

	public void DisplayQuestsChangesAnim()
	{
		StartCoroutine(PlayAnim(PlayQuestsChangeAnimCoroutine()));
	}

	/// <summary>
	/// Waits for any running animation, starts the new one and clears the slot when it ends, so the
	/// animations play one after another.
	/// </summary>
	public IEnumerator PlayAnim(IEnumerator routine)
	{
		while(_currentlyDisplayingAnim != null)
		{
			yield return null;
		}

		_currentlyDisplayingAnim = StartCoroutine(routine);
		yield return _currentlyDisplayingAnim;
		_currentlyDisplayingAnim = null;
	}

	/// <summary>
	/// Plays the display animation and then sets its state back to off.
	/// </summary>
	protected IEnumerator PlaySaveGameAnimCoroutine()
	{
		if (_saveGameFeedbackAnim != null)
		{
			yield return _saveGameFeedbackAnim.Display(true);
			_saveGameFeedbackAnim.SetState(false);
		}
	}

	/// <summary>
	/// Skipped once the game is over.
	/// </summary>
	protected IEnumerator PlayQuestsChangeAnimCoroutine()
	{
		if (!_GameIsOver && _questHudDisplay != null)
		{
			yield return _questHudDisplay.DisplayQuestsChanges();
		}
	}

	#endregion
	#region Skills

	public DataSkillCategory[] _SkillCategories
	{
		get
		{
			return _skillCategories;
		}
	}

	#endregion
	#region Camp Entites Conditions

	public DataCampEntityCondition _DataCampEntityCondition
	{
		get
		{
			return _dataCampEntityCondition;
		}
	}

	#endregion
	#region Animosity

	public Animosity _Animosity
	{
		get
		{
			return _animosity;
		}
	}

	#endregion
	#region Difficulty

	public DifficultyManager _DifficultyManager
	{
		get
		{
			return _difficultyManager;
		}
	}

	#endregion
	#region Levels

	public E_GameMode GameMode
	{
		get
		{
			// Without the endless DLC this returns Story whatever value is stored, and
			// _EndlessMode is false.
			return DlcManager.HasDlc("DLC_02_EndlessMode") ? _gameMode : E_GameMode.Story;
		}
		set
		{
			_gameMode = value;
			// Achievements are blocked in endless mode or at difficulty -2. This is recomputed
			// only when GameMode is set, so a later change of difficulty does not update it here.
			BuildSettings.BlockAchievements = _EndlessMode || _DifficultyManager.Difficulty == -2;
		}
	}
	public bool _EndlessMode
	{
		get
		{
			return DlcManager.HasDlc("DLC_02_EndlessMode") && _gameMode == E_GameMode.Endless;
		}
	}

	public bool IronMan
	{
		get;
		set;
	}

	public TextAsset _LevelFile
	{
		get
		{
			return _levelFile[(int)GameMode];
		}
	}

	#endregion
	#region DebugTimer

	public DebugTimer _Timer
	{
		get
		{
			return _timer;
		}
	}

	#endregion
	#region ItemsQuickView

	public ItemsQuickView _ItemsQuickView
	{
		get
		{
			return _itemsQuickView;
		}
	}

	#endregion
	#region Quit

	/// <summary>
	/// Saves only when asked to, the load has not failed, the game is not over and no battle
	/// manager exists. After that it always starts the quit sequence.
	/// </summary>
	public void Quit(bool save)
	{
		// Stores MainMenu under SceneToLoad before the fade that ends by loading the LoadingScreen
		// scene.
		PlayerPrefs.SetString("SceneToLoad", "MainMenu");
		if (save && !TPSingleton<SaveManager>.Get()._LoadFailed && !_GameIsOver && BattleManager.Get(true) == null)
		{
			TPSingleton<SaveManager>.Get().Save(false, false);
		}
		StartCoroutine(QuitCoroutine());
	}

	/// <summary>
	/// Waits for any fatal error popup to close, then starts a 1 s fade after a 0.5 s delay.
	/// Persistent data is cleaned straight away, without waiting for the fade to end.
	/// </summary>
	protected IEnumerator QuitCoroutine()
	{
		yield return new WaitWhile(() => CustomDebug.FatalErrorPopup._Displayed);
		CameraFade.StartAlphaFade(Color.black, false, 1f, 0.5f, OnFadeOutToChangeSceneFinished);
		CleanPersistantData();
	}

	#endregion
	#region Resources

	/// <summary>
	/// Waits one frame before unloading unused assets.
	/// </summary>
	public IEnumerator UnloadUnusedAssetsAfterOneFrame()
	{
		yield return _waitForOneFrame;
		Resources.UnloadUnusedAssets();
	}

	#endregion


	#region Game Callbacks

	/// <summary>
	/// Removes the localization subscription made in Awake and clears the static achievement block
	/// set by the GameMode setter.
	/// </summary>
	protected void OnDestroy()
	{
		_tutorial.OnDestroy();
		if (Localization.onLocalize != null)
		{
			Localization.onLocalize -= OnLocalizationChanged;
		}

		BuildSettings.BlockAchievements = false;
	}

	/// <summary>
	/// Used by both GameOver and QuitCoroutine: clears the quest data and ends the stats session
	/// started in Awake.
	/// </summary>
	protected void CleanPersistantData()
	{
		DataQuests.Clear();

		if (TPSingleton<SteamStatsAndAchievements>.Get(true))
		{
			TPSingleton<SteamStatsAndAchievements>.Get().CleanStatsAndAchievementsForGameSession();
		}
	}

	#endregion
	#region Button Callbacks

	/// <summary>
	/// Goes through the CurrentRoom setter, so once the game has started it triggers a faded
	/// transition.
	/// </summary>
	public void OnClickBackToCampBtn()
	{
		CurrentRoom = StartRoom;
	}

	public void OnSaveAndQuitBtnClicked()
	{
		Quit(true);
	}

	public void OnQuitBtnClicked()
	{
		Quit(false);
	}

	public void OnOptionsBtnClicked()
	{
		PopupsRef.OptionsPopup.Display();
	}

	#endregion
	#region OtherCallbacks

	/// <summary>
	/// Given to CameraFade as its callback in QuitCoroutine.
	/// </summary>
	public void OnFadeOutToChangeSceneFinished() //Callback
	{
		SceneManager.LoadScene("LoadingScreen");
	}

	private void OnCharacterDeath(CharacterEntity character)
	{
		CampHudMiscRef.CharactersSideBar.RemoveEntry(character);
	}

	private void OnCharacterAdd(CharacterEntity character)
	{
		CampHudMiscRef.CharactersSideBar.AddEntry(character, !Logic.Get()._IsInited);
	}

	#endregion
	#region Localization

	/// <summary>
	/// Only records a change made outside the camp; in the camp, nothing is recorded here.
	/// </summary>
	private void OnLocalizationChanged()
	{
		if (!_CurrentRoomIsCampRoom)
		{
			_localizationChangedOutOfCamp = true;
		}
	}

	#endregion
	#region Debug

	/// <summary>
	/// Inspector options that control debugging and startup behaviour.
	/// </summary>
	[Serializable]
	public class LogicDebug
	{
		#region Enum

		/// <summary>
		/// Three-way setting for SkipIntro and SkipTuto: read the player pref, or force the value
		/// whatever the pref holds.
		/// </summary>
		public enum E_PlayerPrefBool
		{
			UsePlayerPrefs,
			ForceTrue,
			ForceFalse
		}

		#endregion

		public bool GraphsOnStart = true;
		public bool InputsOnStart = true;
		public bool FPSOnStart = true;
		public bool KeepDebugPanelWhenDbgModeIsOff = true;

		public E_PlayerPrefBool SkipIntro;
		public E_PlayerPrefBool SkipTuto;

		[Tooltip("Should we end game when a main Character die. Used only for debuging, delete this for build !!")]
		public bool GameOverWhenMainCharacterDie;

		public Color DebugColor;
		public GameObject DebugPanelGo;
		public DeadIn.FatalErrorPopup FatalErrorPopup;

		/// <summary>
		/// Applied by the SetDifficulty and SetAnimosity context menu entries.
		/// </summary>
		public bool ironMan;
		public int difficulty = 1;
		public float animosity;
	}

	/// <summary>
	/// Runs the base debug keys first, then the function-key cheats of this scene.
	/// </summary>
	protected override void DebugInputs()
	{
		base.DebugInputs();

		if (Input.GetKeyDown(KeyCode.F10))
		{
			TPDebug.ToggleFPS();
		}

		if (Input.GetKeyDown(KeyCode.F11))
		{
			TPDebug.ToggleAllLogs();
		}

		if (Input.GetKeyDown(KeyCode.F1))
		{
			TPSingleton<HudDisplayManager>.Get().EnableHUDCompletely(!TPSingleton<HudDisplayManager>.Get()._IsHUDenabled);
		}

		// F2 reacts on key release, and only when a dev console holder exists.
		if (Input.GetKeyUp(KeyCode.F2))
		{
			if (TPSingleton<DevConsoleHolder>.Get(true))
			{
				TPSingleton<DevConsoleHolder>.Get().Visible = !TPSingleton<DevConsoleHolder>.Get().Visible;
			}
		}

		if (Input.GetKeyDown(KeyCode.F3))
		{
			TPSingleton<Inventory>.Get().DBG_GiveAllItems();
			TPSingleton<WaterSupplies>.Get().DBG_AddPotableWater();
			TPSingleton<WaterSupplies>.Get().DBG_AddNonPotableWater();
			TPSingleton<FireIntensityManager>.Get().DBG_SetFireToMax();
			TPSingleton<DogManager>.Get().DBG_SetAffectionAndEnergyToMax();
		}

		if (Input.GetKeyDown(KeyCode.F4))
		{
			TPSingleton<CharactersManager>.Get().DBG_RandomCharacters();
		}

		if (Input.GetKeyDown(KeyCode.F5))
		{
			TPSingleton<LevelData>.Get().UnlockAllRooms();
		}

		if (Input.GetKeyDown(KeyCode.F6))
		{
			DBG_ToggleCharactersStatesCantChangeCheats();
		}

		if (Input.GetKeyDown(KeyCode.F7))
		{
			DataCraftingRecipes.DBG_CraftAllRecipes();
		}

		if (Input.GetKeyDown(KeyCode.F8))
		{
			// F8 and F9 change every skill of every character by -100 and +100.
			TPSingleton<CharactersManager>.Get().DBG_AddToAllSkillsValuesForAllCharacters(-100f);
		}

		if (Input.GetKeyDown(KeyCode.F9))
		{
			TPSingleton<CharactersManager>.Get().DBG_AddToAllSkillsValuesForAllCharacters(100f);
		}

		if(Input.GetKeyDown(KeyCode.ScrollLock))
		{
			Debug.LogError(_Timer.ToString());
		}

		if(Input.GetKeyDown(KeyCode.P))
		{
			PopupsRef.PausePopup_GC.Display();
		}
	}

	/// <summary>
	/// When the panel is not kept, it follows debug mode. When it is kept, only the version label
	/// changes colour: red when debug mode is on, white when it is off.
	/// </summary>
	void OnDebugModeEnabled(bool enabled)
	{
		if (CustomDebug.DebugPanelGo == null)
		{
			return;
		}

		if (!CustomDebug.KeepDebugPanelWhenDbgModeIsOff)
		{
			CustomDebug.DebugPanelGo.SetActive(enabled);
		}
		else
		{
			TPGameVersion vers = CustomDebug.DebugPanelGo.GetComponentInChildren<TPGameVersion>();
			if (vers != null)
			{
				vers.Color = enabled ? Color.red : Color.white;
			}
		}
	}

	public void DBG_EnableCharactersStatesCantChangeCheats(bool enable)
	{
		for (int i = 0; i < TPSingleton<CharactersManager>.Get()._Characters.Count; i++)
		{
			if (TPSingleton<CharactersManager>.Get()._Characters[i] != null)
			{
				TPSingleton<CharactersManager>.Get()._Characters[i].CustomDebug.Cheat_StatesCantChange = enable;
			}
		}

	}

	/// <summary>
	/// Reads the first character's state and applies its opposite to all characters, so every
	/// character ends up with the same value.
	/// </summary>
	public void DBG_ToggleCharactersStatesCantChangeCheats()
	{
		bool toggle = !TPSingleton<CharactersManager>.Get()._Characters[0].CustomDebug.Cheat_StatesCantChange;
		DBG_EnableCharactersStatesCantChangeCheats(toggle);
	}

	/// <summary>
	/// Runs the QuickstartEffects list from the context menu and logs an error if the lookup fails.
	/// </summary>
	[ContextMenu("GiveStartResources")]
	void GiveStartResources()
	{
		DataUsableItemEffectList effectList = DataLookup.GetEffectsList("QuickstartEffects");
		if (effectList == null)
		{
			TPDebug.LogError("EffectList used for debug with start resources isn't correct", this);
			return;
		}

		effectList.Execute(null);
		TPDebug.Log("Given Start Resources !", this);
	}

	[ContextMenu("SetDifficulty")]
	private void SetDifficultyDbg()
	{
		IronMan = CustomDebug.ironMan;
		_DifficultyManager.Difficulty = CustomDebug.difficulty;
	}

	[ContextMenu("SetAnimosity")]
	private void SetAnimosityDbg()
	{
		_Animosity.Value = CustomDebug.animosity;
	}

	#endregion
	#region Fatal Error

	public void DisplayFatalErrorPopup(string message, FatalErrorPopup.E_ActionOnHide actionOnHide)
	{
		CustomDebug.FatalErrorPopup.Display(message, actionOnHide);
	}

	#endregion
	#region Serializable Classes

	/// <summary>
	/// Scene references to the popups that Update, LoadGame and the other methods here use
	/// directly.
	/// </summary>
	[Serializable]
	public class PopupsRefs
	{
		public Map Map;
		public ActionActorsChoicePopup ActionActorsChoicePopup;
		public BattleCharactersChoicePopup BattleCharactersChoicePopup;
		public CActionsPopup CActionsPopup;
		public CraftingPopup CraftingPopup;
		public CraftingFinishedPopup CraftingFinishedPopup;
		public CharacterSheetPopup CharacterSheetPopup;
		public InventoryPopup InventoryPopup;
		public CampEntityBasicPopup WaterSuppliesPopup;
		public DialoguePopup DialoguePopup;
		public ShareTheWaterPopup ShareTheWaterPopup;
		public ShareTheFoodPopup ShareTheFoodPopup;
		public RottenFoodPopup RottenFoodPopup;
		public OptionsPopup OptionsPopup;
		public PausePopup_GC PausePopup_GC;
		public CampEntitiesConditionPopup CampEntitiesConditionPopup;
		public CampEntitiesAttritionPopup CampEntitiesAttritionPopup;
		public CookWarningPopup CookWarningPopup;
		public CampEntityBasicPopup FruitsHarvestingPopup;
		public CampEntityBasicPopup TavernPopup;
		public CampEntityBasicPopup MedicalTentPopup;
		public CampEntityBasicPopup FishingPopup;
		public HuntingPopup HuntingPopup;
		public DryerPopup DryerPopup;
		public CampEntityBasicPopup MakeSaltPopup;
		public CookingPopup CookingPopup;
		public ShelterPopup ShelterPopup;
		public DeathPopup CharacterDeathPopup;
		public RemoveEntityPopup EntityRemovePopup;
		public WeatherPopup WeatherPopup;
		public ForgingPopup ForgePopup;
		public GardenPopup GardenPopup;
		public PensPopup PensPopup;
		public CharactersRecrutedPopup CharactersRecrutedPopup;
		public DogPopup DogPopup;
		public RecruitmentPopup RecruitmentPopup;
	}

	/// <summary>
	/// Whether these buttons are enabled decides if the options, map and inventory keyboard
	/// shortcuts can open their popups.
	/// </summary>
	[Serializable]
	public class ButtonsRefs
	{
		public UIButton AdvanceTimeBtn;
		public UIButton BackToCampBtn;
		public UIButton EndDayBtn;
		public UIButton MapBtn;
		public UIButton OptionsBtn;
		public UIButton InventoryBtn;
		public UIButton OverviewBtn;
		public UIButton QuestsLogBtn;
		public UIButton RepairsBtn;
		public UIButton AttritionPopupBtn;
		public UIButton WaterFireBtn;
		public CampScreenScrollBtn[] CampScreenBtns;
	}

	[Serializable]
	public class CampHudMiscRefs
	{
		public TweenPosition CampScreenBtnsArrowsTweenPos;
		public CharactersSideBar CharactersSideBar;
		public CampEntitiesCantExecuteNotification CampEntitiesCantExecuteNotif;
		public GameObject AllArh;
		public GameObject CampEntitiesOnlyArh;
		public GameObject CampEntitiesSlotsOnlyArh;
		public GameObject NightTimeArhContainer;
	}

	#endregion
}
