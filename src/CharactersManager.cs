/*
 * Keeps the party roster: it builds or restores each character's saved data, instantiates
 * character prefabs, places them in camp and runs their deaths in order. For a loaded game, Load
 * supplies the saved dictionary before InitCharacters runs; for a new game InitCharacters starts
 * from nothing. InitCharacters then adds an entry for every known id, generating data with either
 * the default or the randomized generator chosen by LoadDefaultGeneration, and instantiates each
 * entry that is null or alive through AddCharacter. Dead characters wait in a queue and are
 * finalized one at a time by coroutines that share _finalizingDeathsCoroutine as a busy flag.
 * Finalizing a death may set the game-over info. Lookups, cycling through living characters,
 * night-fire and food-sharing moves, selection and state averages all read the same _characters
 * list.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Scene-wide singleton that owns every instantiated CharacterEntity and the id-keyed saved data
/// behind it.
/// </summary>
[CustomStringConverter(typeof(StringToTPSingletonConverter<CharactersManager>))]
public class CharactersManager : TPSingleton<CharactersManager>
{
	#region Events
	/// <summary>
	/// Inspector-editable debug values, reached through CustomDebug.
	/// </summary>
	[System.Serializable]
	public class CharactersManagerDebug
	{
		public CharacterEntity[] CharactersToCopyAsStartingOnes;
		public string TargetChar = "Eirik";
		public string DeathCause = "Unknown";
    }
    #endregion
    #region Fields

    // - Public
#pragma warning disable 0649, 0169
    public CharactersManagerDebug CustomDebug;

	// - Serialized
	[SerializeField]
	private string[] _startingCharactersIds;
	/// <summary>
	/// _MaxNbCharactersTable indexes this array by the integer value of the game mode, so the
	/// entries must follow that order, as the tooltip shows.
	/// </summary>
	[SerializeField]
	[Tooltip("0 = Story\n1 = Endless")]
	private DataFloatToIntTable[] _maxNbCharactersTables;
	[Space]
	[SerializeField]
	private DataStringTable _historicGoodTraits;
	[SerializeField]
	private DataStringTable _historicBadTraits;
	[SerializeField]
	private DataStringTable _startingBadTraits;

	// - Private
	private bool _defaultGeneration;
	/// <summary>
	/// Maps character id to saved data; it is null until Load or InitCharacters runs, and a value
	/// is null when no infos asset exists for that id.
	/// </summary>
	private Dictionary<string, SavedData_Character> _loadedCharacters;
	/// <summary>
	/// Non-null while a death finalization is running; _IsFinalizingDeaths reads it so only one
	/// finalization runs at a time.
	/// </summary>
	private Coroutine _finalizingDeathsCoroutine;
	/// <summary>
	/// Working copies of the trait tables, drawn from without replacement and refilled from the
	/// asset once emptied.
	/// </summary>
	private List<string> _historicGoodTraitsForGeneration;
	private List<string> _historicBadTraitsForGeneration;
	private List<string> _startingBadTraitsForGeneration;
	/// <summary>
	/// The three events are created lazily by their public properties, so listeners can subscribe
	/// before anything is invoked.
	/// </summary>
	private UnityEvent _onSlotPickingCharacterSwapped;
	private CharacterEntityEvent _onCharacterDeath;
	private CharacterEntityEvent _onCharacterAdd;
	private List<CharacterEntity> _characters = new List<CharacterEntity>();
	/// <summary>
	/// Characters added with register set to true, exposed through _NewCharacters.
	/// </summary>
	private List<CharacterEntity> _newCharacters = new List<CharacterEntity>();
	/// <summary>
	/// Dead characters whose death sequence has not played yet; AddToUnfinalizedDeadCharacters
	/// keeps it free of null and duplicates.
	/// </summary>
	private List<CharacterEntity> _unfinalizedDeadCharacters = new List<CharacterEntity>();
    #endregion
    #region Main Methods

    /// <summary>
    /// The lists are copied so that removing drawn traits during generation leaves the assets'
    /// arrays intact.
    /// </summary>
    protected override void Awake()
	{
		base.Awake();

		_historicGoodTraitsForGeneration	= new List<string>(_historicGoodTraits._Strings);
		_historicBadTraitsForGeneration		= new List<string>(_historicBadTraits._Strings);
		_startingBadTraitsForGeneration		= new List<string>(_startingBadTraits._Strings);
	}

	#endregion
	
	#region Save/Load
	public Dictionary<string, SavedData_Character> _CharactersSavedData { get { return _loadedCharacters; } }
	/// <summary>
	/// The Tangram game mode forces default generation whatever the argument says.
	/// </summary>
	public void LoadDefaultGeneration(bool defaultGeneration)	{ _defaultGeneration = TPSingleton<Logic>.Get(false).GameMode == E_GameMode.Tangram || defaultGeneration;	}
	public void Load(Dictionary<string, SavedData_Character> charactersSavedData)
	{
		_loadedCharacters = charactersSavedData;
	}

	/// <summary>
	/// Stores an ending index in each instantiated character's statistics, looked up by the
	/// character's name, which AddCharacter sets to its id.
	/// </summary>
	public void ComputeCharactersEndings()
	{
		for (int i = 0; i < _Characters.Count; i++)
		{
			_Characters[i]._SavedData.Statistics.EndingIndex = DataCharactersEndingConditions.GetCharacterEndingIndex(_Characters[i].name);
		}
	}
	
	/// <summary>
	/// Coroutine that fills the roster, yielding across frames so a long load does not stall.
	/// </summary>
	public IEnumerator InitCharacters()
	{
		// A null dictionary means Load was never given saved data, so this is a new game.
		bool newGame = _loadedCharacters == null;
		
		if (newGame)
		{
			_loadedCharacters = new Dictionary<string, SavedData_Character>();
			// Endless mode skips this block, so no starting character is pre-recruited; an id
			// listed twice is only added once.
			if (!TPSingleton<Logic>.Get(false)._EndlessMode)
			{
				foreach (string startingCharacterId in _startingCharactersIds)
				{
					if (!_loadedCharacters.ContainsKey(startingCharacterId))
					{
						_loadedCharacters.Add(startingCharacterId, GenerateSavedData(startingCharacterId));
						_loadedCharacters[startingCharacterId].Recruited = true;
					}
				}
			}
		}

		// Ensures that every known id has saved data, including characters never instantiated this
		// session.
		for (int i = 0, iMax = Constants.__ENTITY_ALLCHARACTERS_IDS.Count; i < iMax; i++)
		{
			if (!_loadedCharacters.ContainsKey(Constants.__ENTITY_ALLCHARACTERS_IDS[i]))
			{
				_loadedCharacters.Add(Constants.__ENTITY_ALLCHARACTERS_IDS[i], GenerateSavedData(Constants.__ENTITY_ALLCHARACTERS_IDS[i]));
			}
		}

		System.Diagnostics.Stopwatch stopWatch = System.Diagnostics.Stopwatch.StartNew();
		// The keys are copied because AddCharacter replaces _loadedCharacters through
		// RebuildLoadedCharactersDictionaryOrder.
		List<string> keys = new List<string>(_loadedCharacters.Keys);
		// A loading message shows at multiples of half the key count. With 10 keys, modulo is 5
		// and a message appears only at i = 5, because i = 0 is excluded and the message is only
		// checked for entries that get added.
		int modulo = keys.Count / 2;
		for (int i = 0; i < keys.Count; i++)
		{
			// Entries that are null (no infos asset) or alive are instantiated; dead saved
			// characters stay as data only.
			if (_loadedCharacters[keys[i]] == null || _loadedCharacters[keys[i]].Alive)
			{
				AddCharacter(keys[i]);

				// Do the loading screen thing
				if (i != 0 && i%modulo == 0)
				{
					TPSingleton<Logic>.Get(false).DisplayNextNewGameLoadingMessage();
				}

				// Time slicing: once more than a sixtieth of a second has passed since the last
				// yield, the coroutine waits one frame and restarts the stopwatch.
				if (stopWatch.Elapsed.TotalSeconds >= 1.0 / 60.0)
				{
					stopWatch.Reset();
					yield return null;
					stopWatch.Start();
				}
			}
		}
		
		_startingCharactersIds = null;
	}

	/// <summary>
	/// Rebuilds the dictionary with the instantiated characters first, in _characters order, then
	/// every other known id in constant order. The indexers throw if a character's name or a known
	/// id has no entry, and loaded ids that are neither instantiated nor in the known list are
	/// dropped.
	/// </summary>
	protected void RebuildLoadedCharactersDictionaryOrder()
	{
		Dictionary<string, SavedData_Character> newLoadedCharacters = new Dictionary<string, SavedData_Character>(_loadedCharacters.Count);
		for (int j = 0, jMax = _characters.Count; j < jMax; j++)
		{
			if (!newLoadedCharacters.ContainsKey(_characters[j].name))
			{
				newLoadedCharacters.Add(_characters[j].name, _loadedCharacters[_characters[j].name]);
			}
		}
		for (int j = 0, jMax = Constants.__ENTITY_ALLCHARACTERS_IDS.Count; j < jMax; j++)
		{
			if (!newLoadedCharacters.ContainsKey(Constants.__ENTITY_ALLCHARACTERS_IDS[j]))
			{
				newLoadedCharacters.Add(Constants.__ENTITY_ALLCHARACTERS_IDS[j], _loadedCharacters[Constants.__ENTITY_ALLCHARACTERS_IDS[j]]);
			}
		}

		_loadedCharacters = newLoadedCharacters;
	}
	#endregion
	
	#region Characters
	/// <summary>
	/// Instantiates the prefab for id, binds it to that id's saved data and marks it recruited; it
	/// can also be run as a static dev console command.
	/// </summary>
	[DevConsoleCommand(Options = DevConsoleCommandOptions.ForceStatic)]
	public void AddCharacter([CustomStringConverter(typeof(StringToCharacterIDConverter))] string id, bool register = false)
    {
		// The prefab path is built directly from the id, so the id must match a prefab name under
		// Resources.
		CharacterEntity newCharacter = Instantiate(Resources.Load<CharacterEntity>(string.Format("Prefabs/Characters/{0}", id)));
		if(newCharacter != null)
        {
			// Ids not yet known, such as ones added from the console, get freshly generated data.
			if (!_loadedCharacters.ContainsKey(id))
			{
				_loadedCharacters[id] = GenerateSavedData(id);
			}
			SavedData_Character loadedData = _loadedCharacters[id];

			// Read before the new character joins, so the newcomer does not count. If the lowest
			// level is 4, the character later gets LevelUp(3); an empty roster gives 1, and so
			// LevelUp(0).
			int lowestLevelAmongCharacters = _LowestLevelAmongCharacters;

			_characters.Add(newCharacter);
			// The name doubles as the id used by GetCharacter, ComputeCharactersEndings and the
			// dictionary rebuild.
			newCharacter.name = id;

			// When generation returned null, the entity keeps its own freshly created saved data,
			// and that object is stored back under the id.
			if (loadedData != null)
			{
				newCharacter.Load(loadedData);
			}
			else
			{
				_loadedCharacters[id] = newCharacter._SavedData;
			}

			// Placement is deferred until the entity reports it is fully initialized.
			StartCoroutine(WaitForCharacterToBeInitedBeforePlacingInCamp(newCharacter, lowestLevelAmongCharacters - 1));

			if (register)
			{
				_newCharacters.Add(newCharacter);
			}

			newCharacter._SavedData.Recruited = true;

			if (TPSingleton<Logic>.Get(false)._EndlessMode)
			{
				newCharacter.IsNameUnknown = false;
			}

			RebuildLoadedCharactersDictionaryOrder();
		}
    }

	/// <summary>
	/// Placement and levelling only happen once Logic is initialized; otherwise the add event fires
	/// at once without placing. Either way _OnCharacterAdd is invoked last.
	/// </summary>
	private IEnumerator WaitForCharacterToBeInitedBeforePlacingInCamp(CharacterEntity character, int nbLevelsToGive = 0)
	{
		if (character == null) yield break;
        
		if (TPSingleton<Logic>.Get(false)._IsInited)
		{
			yield return new WaitUntil(()=>character._IsFullyInitialized);
			TPSingleton<Logic>.Get(false).CampRoom.PlaceCharacterInFirstDefaultSlotAvailable(character);
			character.LevelUp(nbLevelsToGive);
		}

		_OnCharacterAdd.Invoke(character);
    }

	/// <summary>
	/// Removes the character from the roster, raises the death event and destroys its GameObject;
	/// its saved data stays in _loadedCharacters.
	/// </summary>
	public void RemoveCharacter(CharacterEntity character)
	{
		if (character == null)
			return;

		_characters.Remove(character);

		_OnCharacterDeath.Invoke(character);
		Destroy(character.gameObject);
	}

	/// <summary>
	/// Linear search by name. With onlyIfAlive set, a dead match returns null just like a missing
	/// one.
	/// </summary>
	public CharacterEntity GetCharacter(string id, bool onlyIfAlive = false)
	{
		if (_characters == null) return null;
		CharacterEntity characterWithID = _characters.Find((character)=>character.name == id);
		return onlyIfAlive ? characterWithID == null || characterWithID._IsDead ? null : characterWithID : characterWithID;
	}

	/// <summary>
	/// Out-of-range indices return null instead of throwing.
	/// </summary>
	public CharacterEntity GetCharacterByIndex(int index, bool onlyIfAlive = false)
	{
		if (index < 0 || index >= _characters.Count)
		{
			return null;
		}

		CharacterEntity characterWithIndex = _characters[index];
		return onlyIfAlive ? characterWithIndex == null || characterWithIndex._IsDead ? null : characterWithIndex : characterWithIndex;
	}

	/// <summary>
	/// Walks backwards with wrap-around until it finds a living character. The alive check
	/// guarantees the loop ends, and with one living character it returns that one, possibly
	/// current itself. If current is not in the list, FindIndex gives -1, the first step wraps, and
	/// the search starts at the last element.
	/// </summary>
	public CharacterEntity GetPreviousLivingCharacter(CharacterEntity current)
	{
		if (_characters == null || _NbCharactersAlive == 0) return null;

		int index = _characters.FindIndex((character) => current == character);

		CharacterEntity result;
		do
		{
			index--;
			if (index < 0)
				index = _characters.Count - 1;

			result = _characters[index];
		}
		while (result._IsDead == true);

		return result;
	}

	/// <summary>
	/// Mirror of GetPreviousLivingCharacter. If current is not found, -1 steps to 0, so the search
	/// starts at the first element.
	/// </summary>
	public CharacterEntity GetNextLivingCharacter(CharacterEntity current)
	{
		if (_characters == null || _NbCharactersAlive == 0) return null;

		int index = _characters.FindIndex((character) => current == character);

		CharacterEntity result;
		do
		{
			index++;
			if (index > _characters.Count - 1)
				index = 0;

			result = _characters[index];
		}
		while (result._IsDead == true);

		return result;
	}

	public List<CharacterEntity> _Characters	{	get	{	return _characters	;	} }
	public List<CharacterEntity> _NewCharacters { get { return _newCharacters; } }

	/// <summary>
	/// The most advanced shelter flag that is set decides the capacity. Flags are checked from
	/// highest to lowest and mapped to values 3 down to 0 in the current mode's table.
	/// </summary>
	public int _MaxNbCharacters
    {
        get
        {
            if (TPSingleton<GameFlags>.Get(false).GetFlag("CAMP_ENTITY_Shelter_MoreRoomSpace").value)
                return _MaxNbCharactersTable.GetIntForValue(3);
			else if (TPSingleton<GameFlags>.Get(false).GetFlag("CAMP_ENTITY_Shelter_Shelter3").value)
                return _MaxNbCharactersTable.GetIntForValue(2);
			else if (TPSingleton<GameFlags>.Get(false).GetFlag("CAMP_ENTITY_Shelter_Shelter2").value)
                return _MaxNbCharactersTable.GetIntForValue(1);
            else
                return _MaxNbCharactersTable.GetIntForValue(0);
        }
    }
	/// <summary>
	/// Indexed by the game mode's integer value; a mode beyond the array length throws.
	/// </summary>
	private DataFloatToIntTable _MaxNbCharactersTable
	{
		get
		{
			return _maxNbCharactersTables[(int)TPSingleton<Logic>.Get(false).GameMode];
		}
	}
	public int _NbCharacters	{	get	{	return _characters.Count;	}	}
	/// <summary>
	/// Counts every instantiated character, dead or alive, against the capacity.
	/// </summary>
	public bool _CanAddNewCharacter { get { return _NbCharacters < _MaxNbCharacters; } }

	/// <summary>
	/// Characters not yet fully initialized are skipped. If none is initialized the result stays at
	/// the starting value of 99.
	/// </summary>
	public int _LowestLevelAmongCharacters
	{
		get
		{
			if (_Characters == null || _Characters.Count == 0)
				return 1;

			int minLevel = 99;
			foreach (var character in _Characters)
			{
				if (!character._IsFullyInitialized)
				{
					continue;
				}

				minLevel = Mathf.Min(minLevel, character._Level);
			}
			return minLevel;
		}
	}

	/// <summary>
	/// These return the asset arrays themselves, which generation uses to refill the working lists.
	/// </summary>
	public string[]			_HistoricGoodTraits		{	get	{	return _historicGoodTraits._Strings;		}	}
	public string[]			_HistoricBadTraits		{	get	{	return _historicBadTraits._Strings;			}	}
	public string[]			_StartingBadTraits		{	get	{	return _startingBadTraits._Strings;			}	}
	#endregion

	#region Camera
	/// <summary>
	/// A null target logs an error, while an inactive character is ignored silently; the duration
	/// is passed through unchanged, so -1 reaches the character's own coroutine.
	/// </summary>
	public void AutoScrollCamToCharacter(CharacterEntity character, float duration = -1)
	{
		if (character == null)
		{
			TPDebug.LogError("Can't AutoScrollCamToCharacter if target is null! Aborting...");
			return;
		}
		
		if (!character.gameObject.activeInHierarchy)
		{
			return;
		}

		StartCoroutine(character.AutoScrollCamTo(duration));
	}

	/// <summary>
	/// Index overload: bounds are checked here before forwarding to the entity overload.
	/// </summary>
	public void AutoScrollCamToCharacter(int index, float duration = -1)
	{
		if (index < 0 || index >= _characters.Count)
		{
			TPDebug.LogError("Can't AutoScrollCamToCharacter if index is out of bounds! Aborting...");
			return;
		}

		AutoScrollCamToCharacter(_characters[index], duration);
	}
	#endregion

	#region Death
	/// <summary>
	/// Recomputed on every access by scanning the roster, which still holds dead characters until
	/// they are removed.
	/// </summary>
	public int _NbCharactersAlive
	{
		get
		{
			int nbCharactersAlive = 0;
			for (int i = 0; i < _characters.Count; i++)
			{
				if (!_characters[i]._IsDead)
				{
					nbCharactersAlive++;
				}
			}

			return nbCharactersAlive;
		}
	}

	/// <summary>
	/// True while deaths wait to be played.
	/// </summary>
	public bool _NeedFinalizingDeaths { get { return _unfinalizedDeadCharacters.Count > 0; } }
	public bool _IsFinalizingDeaths { get { return _finalizingDeathsCoroutine != null; } }
	/// <summary>
	/// Queues a dead character for finalization; null and already queued characters are ignored.
	/// </summary>
	public void AddToUnfinalizedDeadCharacters(CharacterEntity character)
	{
		if (character == null || _unfinalizedDeadCharacters.Contains(character))
		{
			return;
		}

		if (_extendedDebug.Logs)
		{
			Debug.Log("Now waiting for death", character);
		}

		_unfinalizedDeadCharacters.Add(character);
	}

	/// <summary>
	/// Returns the started Coroutine so callers can yield on it.
	/// </summary>
	public Coroutine FinalizeAllCharactersDeath() { return StartCoroutine(FinalizeAllCharactersDeathCoroutine()); }
	protected IEnumerator FinalizeAllCharactersDeathCoroutine()
	{
		// Waits for any running finalization first. If a dialogue popup is visible nothing is
		// finalized and the queue is kept for a later call.
		yield return new WaitWhile(()=>_IsFinalizingDeaths);

		if (_unfinalizedDeadCharacters.Count > 0 && !TPSingleton<Logic>.Get(false).PopupsRef.DialoguePopup._Visible)
		{
			// The field doubles as the busy flag for the whole drain, so TryFinalizeCharacterDeath
			// waits until it clears.
			_finalizingDeathsCoroutine = StartCoroutine(FinalizeDeathsCoroutine());
			yield return _finalizingDeathsCoroutine;
			_finalizingDeathsCoroutine = null;
		}
	}

	/// <summary>
	/// Returned unstarted, so the caller must run it. It only finalizes this character if it is
	/// still queued once its turn comes.
	/// </summary>
	public IEnumerator TryFinalizeCharacterDeath(CharacterEntity character)
	{
		if (character != null && !TPSingleton<Logic>.Get(false).PopupsRef.DialoguePopup._Visible)
		{
			if (_finalizingDeathsCoroutine != null) 
			{
				Debug.Log("FinalizeCharacterDeathIfNeeded() => Already one being handled. Waiting for my turn..", character);
			}

			// The lambda re-reads the flag every frame, so several callers queue behind one
			// another.
			yield return new WaitWhile(()=>_IsFinalizingDeaths);

			// If still in the unfinalizedCharacter list, it means the coroutine still hasn't started
			// _unfinalizedDeadCharacters could be modified by FinalizeAllCharactersDeath, so recompute the index
			int index = _unfinalizedDeadCharacters.FindIndex(c=>c == character);
			// A negative index means a batch drain already handled this character while this call
			// was waiting.
			if (index >= 0)
			{
				if (_extendedDebug.Logs)
				{
					TPDebug.Log("FinalizeCharacterDeathIfNeeded() => It's my turn! ", character);
				}

				_finalizingDeathsCoroutine = StartCoroutine(FinalizeDeathCoroutine(index));
				yield return _finalizingDeathsCoroutine;
				_finalizingDeathsCoroutine = null;
			}
			else
			{
                Debug.Log("not waiting for death!",character);
            }
        }
    }

	/// <summary>
	/// Always processes index 0. Each of the three reachable branches of FinalizeDeathCoroutine
	/// removes that entry, so the loop shrinks the queue by one per pass and ends.
	/// </summary>
	private IEnumerator FinalizeDeathsCoroutine()
	{
		while (_unfinalizedDeadCharacters.Count > 0)
		{
			yield return FinalizeDeathCoroutine(0);
		}
	}

	/// <summary>
	/// The error branches still remove a null or already finalized entry, so a drain loop cannot
	/// spin on it.
	/// </summary>
	private IEnumerator FinalizeDeathCoroutine(int index)
	{
		if (index < 0 || index >= _unfinalizedDeadCharacters.Count)
		{
			Debug.LogError("index out of _charactersWaitingForDeath bounds - SHOULD NOT HAPPEN - CHECK THE CODE", this);
		}
		else if (_unfinalizedDeadCharacters[index] == null)
		{
			Debug.LogErrorFormat(this, "null reference at index {0} of _charactersWaitingForDeath - SHOULD NOT HAPPEN - CHECK THE CODE", index);
			_unfinalizedDeadCharacters.RemoveAt(index);
		}
		else if (_unfinalizedDeadCharacters[index]._IsDeathFinalized)
		{
			Debug.LogErrorFormat(this, "{0} death is already finalized, but it is still in _charactersWaitingForDeath - SHOULD NOT HAPPEN - CHECK THE CODE", _unfinalizedDeadCharacters[index]);
			_unfinalizedDeadCharacters.RemoveAt(index);
		}
		else
		{
			if (_extendedDebug.Logs)
			{
				TPDebug.Log("FinalizeDeathCoroutine", _unfinalizedDeadCharacters[index]);
			}
            
			CharacterEntity character = _unfinalizedDeadCharacters[index];

			// Removed before any yield, so a concurrent TryFinalizeCharacterDeath no longer finds
			// it.
			_unfinalizedDeadCharacters.RemoveAt(index);

			// A main-character death takes priority over the all-dead case. Dead characters are
			// still in _characters but count as dead, so zero alive means everyone is dead.
			if (character._MainCharacter && TPSingleton<Logic>.Get(false).CustomDebug.GameOverWhenMainCharacterDie)
			{
				TPSingleton<Logic>.Get(false).GameOverInfos = DataGameOverInfos.CreateMainCharacterDeadGameOverInfos(
					TPSingleton<DayManager>.Get(false)._DayNumber,
					character.name);
			}
			else if (_NbCharactersAlive == 0)
			{
				TPSingleton<Logic>.Get(false).GameOverInfos = DataGameOverInfos.CreateBadGameOverInfos(
					TPSingleton<DayManager>.Get(false)._DayNumber,
					"AllCharactersDead");
			}

			// Plays the character's own death sequence to completion before the game-over check.
			yield return character.OnDeathCoroutine();

			// Game over is only triggered after the last queued death has played, so every death
			// in a batch is shown first.
			if (_unfinalizedDeadCharacters.Count == 0 && TPSingleton<Logic>.Get(false)._GameIsOver)
			{
				TPSingleton<Logic>.Get(false).GameOver(1);
			}
		}
	}
	#endregion

	#region Fire
	/// <summary>
	/// Backups all slots and go to fire camp. Used only before and after the night.
	/// </summary>
	/// <param name="restore">If set to <c>true</c> restore.</param>
	public void BackupAllSlotsAndGoToFireCamp(bool restore)
	{
		// We could simply trigger each slot, but it's better if it's the camp which checks available slots
		NightFireCampEntity nightFireCamp = TPSingleton<Logic>.Get(false).CampRoom.GetCampEntity("NightFireCamp") as NightFireCampEntity;
		// A copy is taken so shuffling leaves the roster order untouched. The shuffle decides
		// which living character gets which fire slot, while restoring keeps roster order.
		List<CharacterEntity> context = new List<CharacterEntity>(_characters);
		if (!restore)
		{
			context.Shuffle();
		}

		for (int i = 0; i < context.Count; i++)
		{
			if (context[i]._IsDead)
			{
				continue;
			}

			if (restore)
			{
				context[i].BackupCampEntitySlot(true);
			}
			else
			{
				context[i].BackupCampEntitySlot(false);
				nightFireCamp.PlaceCharacterInFirstSlotAvailable(context[i]);
			}
		}
	}

	/// <summary>
	/// Forwards the start or stop flag to every instantiated character, dead ones included.
	/// </summary>
	public void PrepareAllForFoodSharing(bool start)
	{
		for (int i = 0; i < _characters.Count; i++)
		{
			_characters[i].PrepareForFoodSharing(start);
		}
	}
	#endregion

	#region Utilities
	/// <summary>
	/// Selects only living characters and routes the choice by UI state: the character sheet
	/// (unless the recruitment popup is also open), then the inventory, otherwise a simulated camp
	/// drag.
	/// </summary>
	public void SelectCharacter(int index)
	{
		CharacterEntity newCharacter = GetCharacterByIndex(index, true);
		if (newCharacter == null)
		{
			return;
		}

		if (TPSingleton<Logic>.Get(false).PopupsRef.CharacterSheetPopup._Visible && !TPSingleton<Logic>.Get(false).PopupsRef.RecruitmentPopup._Visible)
		{
			TPSingleton<Logic>.Get(false).PopupsRef.CharacterSheetPopup.SetContent(_characters[index].name);
		}
		else if (TPSingleton<Logic>.Get(false).PopupsRef.InventoryPopup._Visible)
		{
			TPSingleton<Logic>.Get(false).PopupsRef.InventoryPopup.SetContent(_characters[index], false);
		}
		else
		{
			// Because && binds tighter than ||, this returns when a real drag is in progress or
			// when the character already being placed is picked again.
			if (TPSingleton<CampEntitiesSlotsManager>.Get(false)._SlotPickingCharacter != null
				&& TPSingleton<CampEntitiesSlotsManager>.Get(false)._SlotPickingCharacter._BeingReallyDragged
				|| newCharacter == TPSingleton<CampEntitiesSlotsManager>.Get(false)._SlotPickingCharacter)
			{
				return;
			}

			// In slot-picking mode the swap event fires and the previous character's simulated
			// drag stops before the new one starts.
			if (TPSingleton<CampEntitiesSlotsManager>.Get(false)._SlotPickingMode)
			{
				_OnSlotPickingCharacterSwapped.Invoke();
				TPSingleton<CampEntitiesSlotsManager>.Get(false)._SlotPickingCharacter.SimulateDrag = false;
			}

			newCharacter.SimulateDragAfterFrame();
		}
	}
	public UnityEvent _OnSlotPickingCharacterSwapped { get {	if (_onSlotPickingCharacterSwapped == null) { _onSlotPickingCharacterSwapped = new UnityEvent();	} return _onSlotPickingCharacterSwapped;	} }

	/// <summary>
	/// Returns -1 when nobody is alive; otherwise it is the mean over living characters, so state
	/// values of 20 and 40 give 30.
	/// </summary>
	public float GetStateAverageValueFromId(string id)
	{
		if (_NbCharactersAlive == 0)
			return -1;

		float v = 0.0f;

		for (int i = 0; i < _characters.Count; i++)
		{
			if (!_characters[i]._IsDead)
				v += _characters[i].GetStateValueFromId(id);
		}

		v /= _NbCharactersAlive;

		// An exact -1 average logs an error, for example when every living character returned -1
		// for this id.
		if (v == -1)
			TPDebug.LogError("GetStateAverageValueFromId() => id \"" + id + "\" not found!");

		return v;
	}
	#endregion

	#region Events
	/// <summary>
	/// Both event properties create their event on first access.
	/// </summary>
	public CharacterEntityEvent _OnCharacterDeath { get {	if (_onCharacterDeath == null) { _onCharacterDeath = new CharacterEntityEvent();	} return _onCharacterDeath;	} }
	public CharacterEntityEvent _OnCharacterAdd { get {	if (_onCharacterAdd == null) { _onCharacterAdd = new CharacterEntityEvent();	} return _onCharacterAdd;	} }
	#endregion

	#region Generation
	/// <summary>
	/// Chooses the generator from _defaultGeneration, set by LoadDefaultGeneration; both return
	/// null when the id has no infos asset.
	/// </summary>
	private SavedData_Character GenerateSavedData(string characterID)
	{
		if (_defaultGeneration)
		{
			return GenerateDefaultSavedData(characterID);
		}
		else
		{
			return GenerateRandomSavedData(characterID);
		}
	}

	/// <summary>
	/// Builds saved data from the authored infos, with a small random variation on learnable
	/// skills.
	/// </summary>
	private SavedData_Character GenerateDefaultSavedData(string characterID)
	{
		DataCharacterInfos charInfos = Resources.Load<DataCharacterInfos>(string.Format("Data/Characters/{0}Infos", characterID));
		if (charInfos != null)
		{
			SavedData_Character newCharacterDatas = new SavedData_Character();

			for (int i = 0; i < charInfos.DataCharacterSkills.Skills.Count; i++)
			{
				DataCharacterSkill skill = new DataCharacterSkill(charInfos.DataCharacterSkills.Skills[i]);
				if (skill.Skill._Type == E_SkillType.Learnable)
				{
					// The integer Random.Range excludes its upper bound, hence the + 1. A maximum
					// variation of 5 yields an offset from -5 to 5 inclusive.
					skill.AddToValue(UnityEngine.Random.Range(-DataLookup.__MAX_SKILL_RANDOM_VARIATION, DataLookup.__MAX_SKILL_RANDOM_VARIATION + 1));
				}
				newCharacterDatas.UpdateSkill(charInfos.DataCharacterSkills.Skills[i].Skill.name, skill.GetBaseValue(), skill.GetXp());
			}

			// Both statistics are seeded from the fresh object's first five state values, in the
			// order Hunger, Fatigue, Sickness, Injury, Depression, so StatesValues must hold at
			// least five entries.
			newCharacterDatas.Statistics.TotalStateIncrease = new Dictionary<string, float>() {
				{ "Hunger", newCharacterDatas.StatesValues[0] },
				{ "Fatigue", newCharacterDatas.StatesValues[1] },
				{ "Sickness", newCharacterDatas.StatesValues[2] },
				{ "Injury", newCharacterDatas.StatesValues[3] },
				{ "Depression", newCharacterDatas.StatesValues[4] }
			};

			newCharacterDatas.Statistics.MaxStateValue = new Dictionary<string, float>() {
				{ "Hunger", newCharacterDatas.StatesValues[0] },
				{ "Fatigue", newCharacterDatas.StatesValues[1] },
				{ "Sickness", newCharacterDatas.StatesValues[2] },
				{ "Injury", newCharacterDatas.StatesValues[3] },
				{ "Depression", newCharacterDatas.StatesValues[4] }
			};

			for (int i = 0; i < charInfos.DataCharacterOpinions.Opinions.Count; i++)
			{
				// Authored opinion values apply outside endless mode; endless mode sets every
				// opinion to 0.
				newCharacterDatas.UpdateOpinion(charInfos.DataCharacterOpinions.Opinions[i]._TargetCharacterName, TPSingleton<Logic>.Get(false)._EndlessMode ? 0 : charInfos.DataCharacterOpinions.Opinions[i].Value);
			}

			// The difficulty trait is only added when the lookup finds it.
			DataTrait difficultyTrait = DataLookup.GetTrait(TPSingleton<Logic>.Get(false)._DifficultyManager._DifficultyTraitID);
			if (difficultyTrait != null)
			{
				newCharacterDatas.AddTrait(difficultyTrait._ID, RandomManager.RandomInt((int)difficultyTrait._Duration.x, (int)difficultyTrait._Duration.y));
			}

			List<string> startingTraits = charInfos.StartingTraits.GetStartingTraits();
			foreach (string startingTrait in startingTraits)
			{
				difficultyTrait = DataLookup.GetTrait(startingTrait);
				newCharacterDatas.AddTrait(difficultyTrait._ID, RandomManager.RandomInt((int)difficultyTrait._Duration.x, (int)difficultyTrait._Duration.y));
			}
			
			newCharacterDatas.IsNameUnknown = charInfos.NameUnknown;
			newCharacterDatas.Statistics.Color = charInfos.PersonalizedColor;
			newCharacterDatas.Statistics.Male = charInfos.Male;

			return newCharacterDatas;
		}

		return null;
	}

	/// <summary>
	/// Randomized generation: every skill starts at its range minimum, then random increments from
	/// a fixed budget are spread across skills; historic and starting traits are drawn from shared
	/// pools.
	/// </summary>
	private SavedData_Character GenerateRandomSavedData(string characterID)
	{
		DataCharacterInfos charInfos = Resources.Load<DataCharacterInfos>(string.Format("Data/Characters/{0}Infos", characterID));
		if (charInfos != null)
		{
			SavedData_Character newCharacterDatas = new SavedData_Character();

			var innateSkillList = new List<DataCharacterSkill>();
			var acquiredSkillList = new List<DataCharacterSkill>();
			for (int i = 0; i < charInfos.DataCharacterSkills.Skills.Count; i++)
			{
				DataCharacterSkill skill = new DataCharacterSkill(charInfos.DataCharacterSkills.Skills[i].Skill);
				if (skill.Skill._Type == E_SkillType.Learnable)
				{
					skill.AddToValue(DataLookup.__CHARACTERS_SKILLS_GENERATION_ACQUIREDSKILL_RANGE.x);
					acquiredSkillList.Add(skill);
				}
				else
				{
					skill.AddToValue(DataLookup.__CHARACTERS_SKILLS_GENERATION_INNATESKILL_RANGE.x);
					innateSkillList.Add(skill);
				}
			}

			// Innate skills share a budget of 400 minus their starting values. With 5 innate
			// skills and a minimum of 20, 300 points remain and are added 10 at a time to random
			// skills, with Mathf.Min trimming the last chunk when fewer than 10 remain.
			int remainingPool = 400
				- innateSkillList.Count * DataLookup.__CHARACTERS_SKILLS_GENERATION_INNATESKILL_RANGE.x;
			while (remainingPool > 0 && innateSkillList.Count > 0)
			{
				DataCharacterSkill basicSkill = innateSkillList.RandomElement();
				basicSkill.AddToValue(Mathf.Min(10, remainingPool));
				remainingPool -= 10;

				// A skill reaching the range maximum is saved and leaves the draw; since chunks
				// are 10, it can pass the maximum by up to 9.
				if (basicSkill.GetBaseValue() >= DataLookup.__CHARACTERS_SKILLS_GENERATION_INNATESKILL_RANGE.y)
				{
					newCharacterDatas.UpdateSkill(basicSkill.Skill.name, basicSkill.GetBaseValue(), basicSkill.GetXp());
					innateSkillList.Remove(basicSkill);
				}
			}
			// Skills that never reached the maximum are saved here with whatever they received.
			for (int i = 0; i < innateSkillList.Count; i++)
			{
				newCharacterDatas.UpdateSkill(innateSkillList[i].Skill.name, innateSkillList[i].GetBaseValue(), innateSkillList[i].GetXp());
			}

			// Same distribution for learnable skills, with a budget of 300.
			remainingPool = 300
				- acquiredSkillList.Count * DataLookup.__CHARACTERS_SKILLS_GENERATION_ACQUIREDSKILL_RANGE.x;
			while (remainingPool > 0 && acquiredSkillList.Count > 0)
			{
				DataCharacterSkill basicSkill = acquiredSkillList.RandomElement();
				basicSkill.AddToValue(Mathf.Min(10, remainingPool));
				remainingPool -= 10;

				if (basicSkill.GetBaseValue() >= DataLookup.__CHARACTERS_SKILLS_GENERATION_ACQUIREDSKILL_RANGE.y)
				{
					newCharacterDatas.UpdateSkill(basicSkill.Skill.name, basicSkill.GetBaseValue(), basicSkill.GetXp());
					acquiredSkillList.Remove(basicSkill);
				}
			}
			for (int i = 0; i < acquiredSkillList.Count; i++)
			{
				newCharacterDatas.UpdateSkill(acquiredSkillList[i].Skill.name, acquiredSkillList[i].GetBaseValue(), acquiredSkillList[i].GetXp());
			}

			newCharacterDatas.Statistics.TotalStateIncrease = new Dictionary<string, float>() {
				{ "Hunger", newCharacterDatas.StatesValues[0] },
				{ "Fatigue", newCharacterDatas.StatesValues[1] },
				{ "Sickness", newCharacterDatas.StatesValues[2] },
				{ "Injury", newCharacterDatas.StatesValues[3] },
				{ "Depression", newCharacterDatas.StatesValues[4] }
			};

			newCharacterDatas.Statistics.MaxStateValue = new Dictionary<string, float>() {
				{ "Hunger", newCharacterDatas.StatesValues[0] },
				{ "Fatigue", newCharacterDatas.StatesValues[1] },
				{ "Sickness", newCharacterDatas.StatesValues[2] },
				{ "Injury", newCharacterDatas.StatesValues[3] },
				{ "Depression", newCharacterDatas.StatesValues[4] }
			};

			for (int i = 0; i < charInfos.DataCharacterOpinions.Opinions.Count; i++)
			{
				newCharacterDatas.UpdateOpinion(charInfos.DataCharacterOpinions.Opinions[i]._TargetCharacterName, 0);
			}

			TryAddTrait(newCharacterDatas, TPSingleton<Logic>.Get(false)._DifficultyManager._DifficultyTraitID);

			// Each draw removes the trait from the working list, so later characters get different
			// historic traits until the list empties and is refilled from the asset.
			int index = Random.Range(0, _historicGoodTraitsForGeneration.Count);
			TryAddTrait(newCharacterDatas, _historicGoodTraitsForGeneration[index]); 
			_historicGoodTraitsForGeneration.RemoveAt(index);
			if (_historicGoodTraitsForGeneration.Count == 0)
			{
				_historicGoodTraitsForGeneration = new List<string>(_HistoricGoodTraits);
			}

			index = Random.Range(0, _historicBadTraitsForGeneration.Count);
			TryAddTrait(newCharacterDatas, _historicBadTraitsForGeneration[index]);
			_historicBadTraitsForGeneration.RemoveAt(index);
			if (_historicBadTraitsForGeneration.Count == 0)
			{
				_historicBadTraitsForGeneration = new List<string>(_HistoricBadTraits);
			}

			// Adds up to the configured number of starting bad traits; a refill in the middle of
			// the loop can let the same trait be drawn twice for one character.
			for (int i = 0; i < DataLookup.__CHARACTERS_TRAITS_GENERATION_BADTRAITS_COUNT && _startingBadTraitsForGeneration.Count > 0; i++)
			{
				index = Random.Range(0, _startingBadTraitsForGeneration.Count);
				TryAddTrait(newCharacterDatas, _startingBadTraitsForGeneration[index]);
				_startingBadTraitsForGeneration.RemoveAt(index);
				if (_startingBadTraitsForGeneration.Count == 0)
				{
					_startingBadTraitsForGeneration = new List<string>(_StartingBadTraits);
				}
			}

			newCharacterDatas.IsNameUnknown = charInfos.NameUnknown;
			newCharacterDatas.Statistics.Color = charInfos.PersonalizedColor;
			newCharacterDatas.Statistics.Male = charInfos.Male;

			return newCharacterDatas;
		}

		return null;
	}

	/// <summary>
	/// Unknown trait ids are skipped; the duration is a random integer drawn between the trait's x
	/// and y duration bounds.
	/// </summary>
	private static void TryAddTrait(SavedData_Character target, string traitID)
	{
		DataTrait trait = DataLookup.GetTrait(traitID);
		if (trait != null)
		{
			target.AddTrait(trait._ID, RandomManager.RandomInt((int)trait._Duration.x, (int)trait._Duration.y));
		}
	}
	#endregion

	#region Debug
	/// <summary>
	/// Adds nothing beyond the base class debug inputs.
	/// </summary>
	protected override void DebugInputs()
	{
		base.DebugInputs();
	}

	/// <summary>
	/// Removes the listed characters that are alive, then adds random ones from the list until the
	/// living count reaches the capacity at the table's maximum threshold. Each added id leaves the
	/// candidate list, so none is added twice; the removal loop passes null for absent characters,
	/// which RemoveCharacter ignores.
	/// </summary>
	[ContextMenu("Give Random Characters")]
	public void DBG_RandomCharacters()
	{
		List<string> loadableCharacters = new List<string>()
		{
			"Angelico",
			"Cisse",
			"Eustache",
			"Gudrun",
			"Knut",
			"LadyTomoe",
			"Parvaneh",
			"Shanaw",
			"Solveig",
			"Yaghoub"
		};

		foreach (string characterId in loadableCharacters)
		{
			RemoveCharacter(GetCharacter(characterId, true));
		}

		while (_NbCharactersAlive < _MaxNbCharactersTable.GetIntForValue(_MaxNbCharactersTable._MaxThresholdValue))
		{
			string characterId = loadableCharacters.RandomElement();
			AddCharacter(characterId);
			loadableCharacters.Remove(characterId);
		}

	}

	/// <summary>
	/// Applies the same skill offset to every non-null character, dead ones included.
	/// </summary>
	public void DBG_AddToAllSkillsValuesForAllCharacters(float offset)
	{
		foreach (var character in _characters)
		{
			if (character == null)
				continue;

			character.DBG_AddToAllSkillsValues(offset);
		}
	}
	#endregion
#pragma warning restore
}
