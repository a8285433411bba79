/*
 * Tracks the game's Steam achievements and a few counters, sending unlocks and stats to the Steam
 * user stats API. Awake registers Steam callbacks and subscribes to each achievement's Unlocked
 * event. Update then requests the player's stored stats until the request is accepted; once
 * OnUserStatsReceived marks stats as loaded, Update pushes pending changes with StoreStats.
 * Achievements unlock either from game code by id or when a condition attached in the table turns
 * true, and both paths end in OnAchievementUnlocked, which sets the achievement and flags a store.
 * The two game-session methods switch the conditions' event mode around a play session.
 */
using UnityEngine;
using UnityEngine.Events;
using Steamworks;

// based on : https://partner.steamgames.com/doc/sdk/api

//-----------------------------------------------------------------------------
// Purpose: Manages all the stats and achievements for a player
//-----------------------------------------------------------------------------

[CustomStringConverter(typeof(StringToTPSingletonConverter<SteamStatsAndAchievements>))]
class SteamStatsAndAchievements : TPSingleton<SteamStatsAndAchievements>
{
	#region SteamAPI Data
	/// <summary>
	/// Set from the app id in Awake and compared with each callback's game id to drop callbacks for
	/// other games. It stays at its default when Steam is not initialized.
	/// </summary>
	private CGameID _gameID;
	#endregion

	#region Logic Data
    /// <summary>
    /// IDs are passed straight to the Steam calls, so each should match an achievement defined for
    /// the app; RefreshAchievements logs a warning for any that doesn't. Entries given a condition
    /// unlock themselves when it turns true. The rest unlock only by id through UnlockAchievement
    /// or from Steam's stored state.
    /// </summary>
    private SteamAchievement[] _achievements = new SteamAchievement[]
    {
        new SteamAchievement("Combat_04"),
        new SteamAchievement("Combat_05"),
        new SteamAchievement("Combat_06"),
        new SteamAchievement("Combat_07"),

        new SteamAchievement("Fails_01").SetCondition(DataCondition.Flag("ANIMOSITY-MAX-REACHED")),
        new SteamAchievement("Fails_02"),
        new SteamAchievement("Fails_03"),
        new SteamAchievement("Fails_04"),
        new SteamAchievement("Fails_05"),

        new SteamAchievement("Exploration_01"),
        new SteamAchievement("Exploration_02"),
        new SteamAchievement("Exploration_03"),
        new SteamAchievement("Exploration_04"),
        new SteamAchievement("Exploration_05").SetCondition(DataCondition.Flag($"VOLCANO-SURVIVOR")),

        new SteamAchievement("Craft_01").SetCondition(DataCondition.And(
            DataCondition.Flag($"CAMP_ENTITY_MedicalTent"),
            DataCondition.Flag($"CAMP_ENTITY_RestArea"),
            DataCondition.Flag($"CAMP_ENTITY_Workshop"),
            DataCondition.Flag($"CAMP_ENTITY_Forge"),
            DataCondition.Flag($"CAMP_ENTITY_Tavern"),
            DataCondition.Flag($"CAMP_ENTITY_MeatDryer"),
            DataCondition.Flag($"CAMP_ENTITY_WaterSupplies"),
            DataCondition.Flag($"CAMP_ENTITY_Shelter"),
            DataCondition.Flag($"CAMP_ENTITY_CookingPot"),
            DataCondition.Flag($"CAMP_ENTITY_FruitsHarvesting"),
            DataCondition.Flag($"CAMP_ENTITY_Herbalist"),
            DataCondition.Flag($"CAMP_ENTITY_Crops"),
            DataCondition.Flag($"CAMP_ENTITY_Pens"),
            DataCondition.Flag($"CAMP_ENTITY_Fishing"),
            DataCondition.Flag($"CAMP_ENTITY_Hunting"),
            DataCondition.Flag($"CAMP_ENTITY_Sawmill"),
            DataCondition.Flag($"CAMP_ENTITY_Quarry"),
            DataCondition.Flag($"CAMP_ENTITY_Exploration"))),
        new SteamAchievement("Craft_04"),

        new SteamAchievement("Story_01"),
        new SteamAchievement("Story_02"),
        new SteamAchievement("Story_03").SetCondition(DataCondition.Flag($"EGILL-QUEST-COMPLETE")),
        new SteamAchievement("Story_04").SetCondition(DataCondition.Flag($"NJALL-QUEST-COMPLETE")),
        new SteamAchievement("Story_05").SetCondition(DataCondition.Flag($"GWENDOLEN-QUEST-COMPLETE")),
        new SteamAchievement("Story_06").SetCondition(DataCondition.Flag($"GRIM-QUEST-COMPLETE")),
        new SteamAchievement("Story_07").SetCondition(DataCondition.Flag($"ELOF-DEAD")),
        new SteamAchievement("Story_08"),
        new SteamAchievement("Story_09").SetCondition(DataCondition.Flag($"TRIBUTE-MAX-PAID")),
        new SteamAchievement("Story_11").SetCondition(DataCondition.Flag($"LOKI-KILLED")),
        new SteamAchievement("Story_12").SetCondition(DataCondition.Item($"Skull Ball", 1, TPHelpers.E_GenericComparison.MoreEqual)),
        new SteamAchievement("Story_13").SetCondition(DataCondition.Item($"Orichalcum Helmet", 1, TPHelpers.E_GenericComparison.MoreEqual)),
        new SteamAchievement("Story_14").SetCondition(DataCondition.Item($"Orichalcum Breast Plate", 1, TPHelpers.E_GenericComparison.MoreEqual)),
        new SteamAchievement("Story_15").SetCondition(DataCondition.Item($"Orichalcum Greaves", 1, TPHelpers.E_GenericComparison.MoreEqual)),
        new SteamAchievement("Story_16").SetCondition(DataCondition.Item($"Orichalcum Gauntlets", 1, TPHelpers.E_GenericComparison.MoreEqual)),
        new SteamAchievement("Story_17").SetCondition(DataCondition.Flag($"VOLCANO-DEAD")),

        new SteamAchievement("Recruitment_01"),
        new SteamAchievement("Recruitment_02"),
        new SteamAchievement("Recruitment_03"),
        new SteamAchievement("Recruitment_04"),

        new SteamAchievement("Difficulty_01"),
        new SteamAchievement("Difficulty_02"),
        new SteamAchievement("Difficulty_03"),
        new SteamAchievement("Difficulty_04"),
        new SteamAchievement("Difficulty_05"),

        new SteamAchievement("Levels_01"),
        new SteamAchievement("Levels_02"),
        new SteamAchievement("Levels_03"),
        new SteamAchievement("Levels_04"),
	};

    /// <summary>
    /// Only the first three counters are mirrored to Steam stats. Visited zones and sheep are kept
    /// locally and only drive achievement thresholds.
    /// </summary>
    private int _battlesWonCount;
    private int _upgradesCraftedCount;
    private int _itemsForgedCount;
    private int _visitedZonesCount;
    private int _sheepsCount;
	/// <summary>
	/// True once a successful stats reply has arrived; the three Steam-backed setters and the store
	/// in Update wait on it.
	/// </summary>
	private bool _statsInited;
	/// <summary>
	/// Cleared only when RequestCurrentStats accepts the request, so Update retries it each frame
	/// until then.
	/// </summary>
	private bool _needToRequestStats;
	/// <summary>
	/// Set by any stat or achievement change and cleared once StoreStats accepts the batch, so
	/// several changes made in one frame go out in one store.
	/// </summary>
	private bool _needToStoreStats;
	#endregion

	#region SteamAPI Connection
	/// <summary>
	/// Kept in fields so the registrations stay referenced for the lifetime of this object.
	/// </summary>
	protected Callback<UserStatsReceived_t> m_UserStatsReceived;
	protected Callback<UserStatsStored_t> m_UserStatsStored;
	protected Callback<UserAchievementStored_t> m_UserAchievementStored;
	#endregion

	#region Debug Data
	public SteamStatsAndAchievementsDebug CustomDebug = new SteamStatsAndAchievementsDebug();
	[System.Serializable]
	public class SteamStatsAndAchievementsDebug
	{
        /// <summary>
        /// Achievement targeted by the Reset Given Achievement context menu command.
        /// </summary>
        public string AchievementId = "Levels_01";
    }
    #endregion
    #region Game Management
	protected override void Awake()
	{
		base.Awake();

		// Cache the GameID for use in the Callbacks
		if (!SteamManager.Initialized)
        {
			// Without Steam, no callbacks are registered and achievements are not subscribed, so
			// condition-driven unlocks only set Achieved locally.
			return;
        }

        _gameID = new CGameID(SteamUtils.GetAppID());

		// register Steam stats callbacks
		m_UserStatsReceived = Callback<UserStatsReceived_t>.Create(OnUserStatsReceived);
		m_UserStatsStored = Callback<UserStatsStored_t>.Create(OnUserStatsStored);
		m_UserAchievementStored = Callback<UserAchievementStored_t>.Create(OnAchievementStored);

		// Stats must be fetched before any Steam-backed counter can be written.
		_needToRequestStats = true;
		_statsInited = false;

        // register achievements callbacks
        for (int i = 0; i < _achievements.Length; i++)
        {
            // Routes condition-triggered unlocks into the same Steam path that UnlockAchievement
            // uses.
            _achievements[i].Unlocked += OnAchievementUnlocked;
        }
	}

	//-----------------------------------------------------------------------------
	// Purpose: Requests stats from Steam and stores pending changes
	//-----------------------------------------------------------------------------
	protected override void Update()
	{
		base.Update();

		if (!SteamManager.Initialized)
        {
			return;
        }

        // Request user's stats from steam
        if (_needToRequestStats)
		{
            // A false return keeps the flag set, so the request is retried next frame. The data
            // itself arrives later through OnUserStatsReceived.
            _needToRequestStats = !SteamUserStats.RequestCurrentStats();
        }

		// store local stats onto steam
		if (_statsInited && _needToStoreStats)
		{
			// Same retry pattern; the outcome of the upload is reported in OnUserStatsStored.
			_needToStoreStats = !SteamUserStats.StoreStats();
        }
    }

    /// <summary>
    /// Achievements without a condition are skipped inside InitConditions.
    /// </summary>
    public void InitStatsAndAchievementsForGameSession()
    {
        for (int i = 0; i < _achievements.Length; i++)
        {
            _achievements[i].InitConditions();
        }
    }

    public void CleanStatsAndAchievementsForGameSession()
    {
        for (int i = 0; i < _achievements.Length; i++)
        {
            _achievements[i].CleanConditions();
        }
    }
    #endregion

    #region Achievements
    /// <summary>
    /// Public entry point by id. An unknown id is logged by GetAchievementByID and otherwise
    /// ignored.
    /// </summary>
    public void UnlockAchievement(string achievementId)
    {
        var achievement = GetAchievementByID(achievementId);
        if (achievement != null)
        {
            UnlockAchievement(achievement);
        }
    }

    private void UnlockAchievement(SteamAchievement achievement)
    {
        // When the BuildSettings lookup succeeds and its _Achievements is off, the unlock is
        // dropped. The same gate guards every stat setter and each condition-triggered unlock.
        if (TPSingleton<BuildSettings>.Get(true) && !TPSingleton<BuildSettings>.Get()._Achievements)
        {
            return;
        }

        // Repeated unlocks stop here, so SetAchievement and a store are issued at most once while
        // Achieved stays true.
        if (achievement.Achieved)
        {
            return;
        }

        achievement.Achieved = true;

        OnAchievementUnlocked(achievement);
    }

	private void OnAchievementUnlocked(SteamAchievement achievement)
    {
        // Marks the achievement on the local Steam client. It is only uploaded when Update later
        // calls StoreStats, which waits for stats to be loaded.
        SteamUserStats.SetAchievement(achievement.ID);
        _needToStoreStats = true;
    }

    /// <summary>
    /// Linear search over the table by exact, case-sensitive ID.
    /// </summary>
    private SteamAchievement GetAchievementByID(string id)
    {
        foreach (var achievement in _achievements)
        {
            if (achievement.ID == id)
            {
                return achievement;
            }
        }

        TPDebug.LogError("GetAchievementByID() => Achievement not found: " + id, this);
		return null;
	}

	private void RefreshAchievements()
	{
		foreach ( SteamAchievement ach in _achievements )
		{
            // Steam's answer is written straight into each achievement's Achieved flag, so after
            // this call the local state follows Steam.
            bool ret = SteamUserStats.GetAchievement(ach.ID.ToString(), out ach.Achieved);
            if (ret == true)
			{
                // Display name and description come from the achievement's name and desc
                // attributes in Steam.
                ach.Name = SteamUserStats.GetAchievementDisplayAttribute(ach.ID.ToString(), "name");
                ach.Description = SteamUserStats.GetAchievementDisplayAttribute(ach.ID.ToString(), "desc");
            }
			else
			{
				Debug.LogWarning("SteamUserStats.GetAchievement failed for Achievement " + ach.ID + "\nIs it registered in the Steam Partner site?");
			}
		}
	}

    public void CheckMaxedOutSkillAchievement(CharacterEntity character, string skillId)
    {
        if (_extendedDebug.Logs)
        {
            Debug.Log($"CheckMaxedOutSkillAchievement() for {character._Name}'s {skillId}");
        }

        // Levels_01 unlocks when the checked skill's original value reaches 100; for example, 100
        // unlocks it and 99.9 does not.
        if (character.GetSkillOriginalValue(skillId, false, true) >= 100.0f)
        {
            UnlockAchievement("Levels_01");
        }
    }
    #endregion

    #region Steam Stats
    public int BattlesWonCount
	{
		get => _battlesWonCount;
		set
        {
            if (TPSingleton<BuildSettings>.Get(true) && !TPSingleton<BuildSettings>.Get()._Achievements)
            {
                return;
            }

            // Counters only rise, and only after Steam stats are loaded. Setting 3 when the count
            // is 5 is ignored; setting 7 updates it, sends the stat and schedules a store.
            if (_statsInited && value > _battlesWonCount)
			{
				_battlesWonCount = value;
                SteamUserStats.SetStat("BattlesWonCount", _battlesWonCount);
				_needToStoreStats = true;
			}
		}
	}

    public int UpgradesCraftedCount
    {
        get => _upgradesCraftedCount;
        set
        {
            if (TPSingleton<BuildSettings>.Get(true) && !TPSingleton<BuildSettings>.Get()._Achievements)
            {
                return;
            }

            if (_statsInited && value > _upgradesCraftedCount)
            {
                _upgradesCraftedCount = value;
                // The stat name here is the one RefreshStats and SetSteamUserStatsStats use for
                // this counter, so all three must stay identical.
                SteamUserStats.SetStat("UpgradesCraftedCound", _upgradesCraftedCount);
                _needToStoreStats = true;
            }
        }
    }

    public int ItemsForgedCount
    {
        get => _itemsForgedCount;
        set
        {
            if (TPSingleton<BuildSettings>.Get(true) && !TPSingleton<BuildSettings>.Get()._Achievements)
            {
                return;
            }

            if (_statsInited && value > _itemsForgedCount)
            {
                _itemsForgedCount = value;
                SteamUserStats.SetStat("ItemsForgedCount", _itemsForgedCount);
                _needToStoreStats = true;
            }
        }
    }

    public int VisitedZonesCount
    {
        get => _visitedZonesCount;
        set
        {
            if (TPSingleton<BuildSettings>.Get(true) && !TPSingleton<BuildSettings>.Get()._Achievements)
            {
                return;
            }

            // Unlike the Steam-backed counters, this takes any value, even a lower one, and does
            // not wait for stats to load.
            _visitedZonesCount = value;

            // Thresholds are cumulative: setting 60 unlocks Exploration_01 and Exploration_02, and
            // tiers already held are skipped by the Achieved check.
            if (_visitedZonesCount >= 11)
            {
                UnlockAchievement("Exploration_01");
            }

            if (_visitedZonesCount >= 51)
            {
                UnlockAchievement("Exploration_02");
            }

            if (_visitedZonesCount >= 101)
            {
                UnlockAchievement("Exploration_03");
            }

            // The last tier compares against the level's maximum explorable room count, read from
            // LevelData after the Logic singleton lookup succeeds.
            if (TPSingleton<Logic>.Get(true) && _visitedZonesCount >= TPSingleton<LevelData>.Get()._MaxExplorableRooms)
            {
                UnlockAchievement("Exploration_04");
            }
        }
    }

    public int SheepsCount
    {
        get => _sheepsCount;
        set
        {
            if (TPSingleton<BuildSettings>.Get(true) && !TPSingleton<BuildSettings>.Get()._Achievements)
            {
                return;
            }

            // Takes any value; Craft_04 unlocks once it reaches 5.
            _sheepsCount = value;

            if (_sheepsCount >= 5)
            {
                UnlockAchievement("Craft_04");
            }
        }
    }

    private void RefreshStats()
	{
        // Each out argument overwrites the cached counter with Steam's value; visited zones and
        // sheep are not read back.
        SteamUserStats.GetStat("BattlesWonCount", out _battlesWonCount);
        SteamUserStats.GetStat("UpgradesCraftedCound", out _upgradesCraftedCount);
        SteamUserStats.GetStat("ItemsForgedCount", out _itemsForgedCount);
    }

    /// <summary>
    /// Pushes all three cached counters to Steam in one go, using the same stat names as
    /// RefreshStats.
    /// </summary>
    private void SetSteamUserStatsStats()
    {
        SteamUserStats.SetStat("BattlesWonCount", _battlesWonCount);
        SteamUserStats.SetStat("UpgradesCraftedCound", _upgradesCraftedCount);
        SteamUserStats.SetStat("ItemsForgedCount", _itemsForgedCount);
    }
	#endregion

	#region Steam Callbacks
	//-----------------------------------------------------------------------------
	// Purpose: We have stats data from Steam. It is authoritative, so update
	//			our data with those results now.
	//-----------------------------------------------------------------------------
	private void OnUserStatsReceived(UserStatsReceived_t pCallback)
	{
        if (!SteamManager.Initialized)
        {
            return;
        }

        // We may get callbacks for other games' stats arriving, ignore them
        if ((ulong)_gameID == pCallback.m_nGameID)
		{
			if (EResult.k_EResultOK == pCallback.m_eResult)
			{
				UnityEngine.Debug.Log("Received stats and achievements from Steam\n");

				// From here on the stat setters accept writes and Update may store pending
				// changes.
				_statsInited = true;
                RefreshAchievements();
                RefreshStats();
			}
			else
			{
				UnityEngine.Debug.Log("RequestStats - failed, " + pCallback.m_eResult);
			}
		}
	}

	//-----------------------------------------------------------------------------
	// Purpose: Our stats data was stored!
	//-----------------------------------------------------------------------------
	private void OnUserStatsStored(UserStatsStored_t pCallback)
	{
		// we may get callbacks for other games' stats arriving, ignore them
		if ((ulong)_gameID == pCallback.m_nGameID)
		{
			if (EResult.k_EResultOK == pCallback.m_eResult)
			{
				UnityEngine.Debug.Log("StoreStats - success");
			}
			else if (EResult.k_EResultInvalidParam == pCallback.m_eResult)
			{
				UnityEngine.Debug.Log("StoreStats - some failed to validate");
				// One or more stats we set broke a constraint. They've been reverted,
				// and we should re-iterate the values now to keep in sync.
				UserStatsReceived_t userStatsReceived = new UserStatsReceived_t();
				userStatsReceived.m_eResult = EResult.k_EResultOK;
				userStatsReceived.m_nGameID = (ulong)_gameID;
				OnUserStatsReceived(userStatsReceived);
			}
			else
			{
				UnityEngine.Debug.Log("StoreStats - failed, " + pCallback.m_eResult);
			}
		}
	}

	//-----------------------------------------------------------------------------
	// Purpose: An achievement was stored
	//-----------------------------------------------------------------------------
	private void OnAchievementStored(UserAchievementStored_t pCallback)
	{
		// we may get callbacks for other games' stats arriving, ignore them
		if ((ulong)_gameID == pCallback.m_nGameID)
		{
			// A max progress of zero means a full unlock rather than a progress update.
			if (0 == pCallback.m_nMaxProgress)
			{
				UnityEngine.Debug.Log("Achievement '" + pCallback.m_rgchAchievementName + "' unlocked!");
			}
			else
			{
				UnityEngine.Debug.Log("Achievement '" + pCallback.m_rgchAchievementName + "' progress callback, (" + pCallback.m_nCurProgress + "," + pCallback.m_nMaxProgress + ")");
			}
		}
	}
	#endregion

	protected override void DebugInputs()
	{
		base.DebugInputs();
	}

    #region Dev Console Debug Command
    [DevConsoleCommand(Name = "ResetSteamStats", Options = DevConsoleCommandOptions.ForceStatic)]
	[ContextMenu("Reset all stats and achievements")]
    protected string DBG_ResetAllStatsAndAchievements()
    {
        // Passing true resets achievements as well as stats. RefreshStats then reloads the three
        // cached counters.
        var result = SteamUserStats.ResetAllStats(true);
        RefreshStats();
        // Returns rich-text colored output for the developer console.
        return result ? "<color=green>Done</color>" : "<color=red>Failed</color>";
    }

    [ContextMenu("Reset Given Achievement")]
    protected void DBG_ResetGivenAchievement()
    {
        TPDebug.Log($"--Debug Command-- Reset Given Achievement: {CustomDebug.AchievementId}", this);
        // Clears only the Steam side; the local Achieved flag is not changed.
        var result = SteamUserStats.ClearAchievement(CustomDebug.AchievementId);
        TPDebug.Log(result ? "Done\n" : "Failed\n", this);
    }
    #endregion
}

/// <summary>
/// Holds one achievement's Steam id, display text and unlocked state, and raises Unlocked the first
/// time its optional condition reports true.
/// </summary>
public class SteamAchievement
{
    public readonly string ID;
    public string Name;
    public string Description;
    public bool Achieved;

    /// <summary>
    /// At most one condition; SetCondition replaces it.
    /// </summary>
    protected DataCondition _condition = null;

    public event UnityAction<SteamAchievement> Unlocked;

    public SteamAchievement(string achievementID)
    {
        ID = achievementID;
        Name = null;
        Description = null;
        Achieved = false;
    }

    /// <summary>
    /// Returns this so calls can be chained in the table initializer. Replacing a condition sets
    /// the old one's events to None and unsubscribes from it, so only the newest condition can
    /// unlock; passing null just detaches.
    /// </summary>
    public SteamAchievement SetCondition(DataCondition condition)
    {
        if (_condition != null)
        {
            _condition.SetEventsType(E_DataConditionEventsType.None);
            _condition.Changed -= OnConditionChanged;
        }
        _condition = condition;

        if (_condition != null)
        {
            _condition.Changed += OnConditionChanged;
        }
        return this;
    }

    public void InitConditions()
    {
        if (_condition == null) return;
        _condition.SetEventsType(E_DataConditionEventsType.Dynamic);
    }

    public void CleanConditions()
    {
        if (_condition == null) return;
        _condition.SetEventsType(E_DataConditionEventsType.Static);
    }

    protected void OnConditionChanged(DataCondition sender, bool value)
    {
        if (TPSingleton<BuildSettings>.Get(true) && !TPSingleton<BuildSettings>.Get()._Achievements)
        {
            return;
        }

        // Only a change to true on an entry not yet achieved fires Unlocked; later true reports
        // and any false report are ignored.
        if (value && !Achieved)
        {
            Achieved = true;
            Unlocked?.Invoke(this);
        }
    }
}
