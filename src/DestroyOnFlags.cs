/// <summary>
/// This behavior will destroy the gameObject it's attached to when the flagged elements are found in the correct state
/// </summary>
public class DestroyOnFlags : TPBehavior
{

    /// <summary>
    /// Should we disable the flag GameEvent console logs
    /// </summary>
    public static bool DBG_DisableFlagEventLogs = false;

    /// <summary>
    /// List of flags to check
    /// </summary>
    [UnityEngine.SerializeField]
    protected System.Collections.Generic.List<DataFlag> _flagsData;

    /// <summary>
    /// If true, the list is an "OR" list.<para/>If false, the list is an "AND" list.
    /// </summary>
    [UnityEngine.SerializeField, UnityEngine.Tooltip("If true, the list is an \"OR\" list.\nIf false, the list is an \"AND\" list.\n")]
    protected bool _onlyOneNeeded;

    /// <summary>
    /// Use this member variable to store values that will be
    /// shown in the debug window at runtime.
    /// We don't use _extendedDebug because it is used globally.
    /// The debug values would wash out the normal values we
    /// want specifically for each class.
    /// </summary>
    public FlaggedElementDebug CustomDebug;

    /// <summary>
    /// Add listeners to all flags in flag list
    /// </summary>
    protected override void Awake()
    {
        // Every flag listed is subscribed to. When the flag system is already initialised, the
        // check runs at once, so the object can be destroyed during Awake.
        if (TPSingleton<GameFlags>.Get(true))
        {
            for (int flagIndex = 0; flagIndex < _flagsData.Count; ++flagIndex)
            {
                GameFlag flag = TPSingleton<GameFlags>.Get(false).GetFlag(_flagsData[flagIndex]._FlagId);

                // A missing flag is logged and skipped, but it stays in the list, and CheckFlags
                // counts it as unmet.
                if (flag == null)
                {
                    TPDebug.LogError(string.Format("Couldn't find the flag \"{0}...", _flagsData[flagIndex]._FlagId), this);
                    continue;
                }
                flag.ValueChanged += OnFlagValueChanged;
                if (TPSingleton<GameFlags>.Get(false)._IsInited)
                    OnFlagValueChanged(flag.value);
            }
        }
    }

    /// <summary>
    /// Remove listeners from all flags in flag list
    /// </summary>
    protected void OnDestroy()
    {
        if (TPSingleton<GameFlags>.Get(true))
        {
            for (int flagIndex = 0; flagIndex < _flagsData.Count; ++flagIndex)
            {
                GameFlag flag = TPSingleton<GameFlags>.Get(false).GetFlag(_flagsData[flagIndex]._FlagId);
                if (flag != null)
                    flag.ValueChanged -= OnFlagValueChanged;
            }
        }
    }

    /// <summary>
    /// Add a flag to the flag list
    /// </summary>
    /// <param name="flagID"></param>
    /// <param name="needToBeTrue"></param>
    /// <returns></returns>
    public GameFlag AddFlag(string flagID, bool needToBeTrue)
    {
        // Returns the found flag, or null when either the flag system or the flag is absent. The
        // flag is added to the list only when it was found.
        if (TPSingleton<GameFlags>.Get(true))
        {
            GameFlag flag = TPSingleton<GameFlags>.Get(false).GetFlag(flagID);
            if (flag != null)
            {
                _flagsData.Add(new DataFlag(flagID, needToBeTrue));
                flag.ValueChanged += OnFlagValueChanged;
                if (TPSingleton<GameFlags>.Get(false)._IsInited)
                    OnFlagValueChanged(flag.value);
            }
            else
            {
                TPDebug.LogError(string.Format("Couldn't find the flag \"{0}...", flagID), this);
            }
            return flag;
        }
        return null;
    }

    /// <summary>
    /// The the flag list contains the specified ID
    /// </summary>
    /// <param name="idToFind"></param>
    /// <returns></returns>
    public bool isFlagIdPresent(string idToFind)
    {
        // Compares by exact string equality. Duplicate IDs are allowed in the list.
        foreach(DataFlag dataFlag in _flagsData)
        {
            if (dataFlag._FlagId == idToFind)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Look if flag requirements are fullfilled
    /// </summary>
    /// <returns></returns>
    public bool CheckFlags()
    {
        if (TPSingleton<GameFlags>.Get(true))
        {
			GameFlag flag;
			int flagIndex;
			// In an AND list, every flag must match its required value. In an OR list, one match
			// is enough. A flag missing from GameFlags counts as unmet.
			if (!_onlyOneNeeded)
			{
				/// We test all the flag values, until one fails... if it does, return false
				for (flagIndex = 0; flagIndex < _flagsData.Count; ++flagIndex)
				{
					flag = TPSingleton<GameFlags>.Get(false).GetFlag(_flagsData[flagIndex]._FlagId);
					if (flag == null || flag.value != _flagsData[flagIndex]._NeedsToBeTrue)
					{
						return false;
					}
				}
			}
			else
			{
				/// We test all the flag values, until one succeeds... if none succeeds, return false.
				for (flagIndex = 0; flagIndex < _flagsData.Count; ++flagIndex)
				{
					flag = TPSingleton<GameFlags>.Get(false).GetFlag(_flagsData[flagIndex]._FlagId);
					if (flag != null && flag.value == _flagsData[flagIndex]._NeedsToBeTrue)
					{
						return true;
					}
				}
			}
        }
        // With an empty list or no flag system, an AND list returns true and an OR list returns
        // false. So an empty AND list destroys the object on the first check.
        return _onlyOneNeeded ? false : true; /// Return true if no flag failed in an "AND" list. Return false if no flag succeeded in an "OR" list.
    }

    /// <summary>
    /// Callback when any flag value changes...
    /// </summary>
    /// <param name="val"></param>
    private void OnFlagValueChanged(bool val)
    {
        // The value passed in is ignored; the whole list is re-evaluated on every change of any
        // subscribed flag.
        bool devib = CheckFlags();
        if (_extendedDebug.Logs && TPSingleton<GameFlags>.Get(false)._IsInited && !DBG_DisableFlagEventLogs)
        {
            TPDebug.Log(string.Format("OnFlagValueChanged => {0}", devib), this);
        }
        if (devib)
        {
            Destroy(gameObject);
        }
    }

	[System.Serializable]
	public class FlaggedElementDebug
	{
	}
}
