/*
 * Tracks the tribute the player currently owes. It holds an index into DataTribute entries and,
 * when needed, a tribute generated from that entry or, in endless mode, from the previous tribute.
 * Setting _Index, as NextTribute does, regenerates the tribute and refreshes the HUD. Load writes
 * the fields directly without either step, and Init then refreshes the HUD and registers the
 * resource name and quantity with the dialogue helpers until Terminate. GiveTribute removes the
 * owed amount, scaled by a ratio and rounded, from items or water supplies. A default Tribute,
 * with day 0, no resource and quantity 0, hides the HUD.
 */
using UnityEngine;

[System.Serializable]
public class TributeManager
{
    [Header("Refs")]
    [SerializeField]
    protected GameObject _tributeHudContainer;
    [SerializeField]
    protected UILabel _tributeDaysLeftLbl;
    [SerializeField]
    protected TweenScale _tributeDaysLeftTween;
    [SerializeField]
    protected ItemQuantityDisplay _tributeItemDisplay;
    [SerializeField]
    protected WaterQuantityDisplay _tributeWaterDisplay;

    /// <summary>
    /// Generated tribute for the current index. It stays at the struct default when the data entry
    /// is used directly.
    /// </summary>
    protected Tribute _generatedTribute;
    /// <summary>
    /// Stays -1 until the first index is set or loaded; the setter uses it to tell whether a
    /// previous tribute exists.
    /// </summary>
    protected int _index = -1;

    public int _Index
    {
        get { return _index; }
        protected set
        {
            // Generation runs before _index is updated, so _CurrentTribute here still reads the
            // previous tribute; with no previous index, an empty Tribute is passed instead.
            // Endless mode always generates, with 0 as the day argument. Otherwise, an entry that
            // needs generation is generated with its own DayNumber, and any other entry leaves the
            // default so that _CurrentTribute falls back to the data entry.
            _generatedTribute = TPSingleton<Logic>.Get(false)._EndlessMode ? DataTribute.GenerateTribute(value, _index >= 0 ? _CurrentTribute : new Tribute(), 0) : ((DataTribute.GetTribute(value)._NeedGeneration) ? DataTribute.GenerateTribute(value, _index >= 0 ? _CurrentTribute : new Tribute(), DataTribute.GetTribute(value).DayNumber) : new Tribute()/*Default tribute*/);

            _index = value;

            _tributeHudContainer.SetActive(!_CurrentTribute._Default);
            RefreshTimeRemaining();
            RefreshResourceWanted();
        }
    }
    public Tribute _CurrentTribute
    {
        // Generates lazily when the cached tribute is default but the data entry needs generation,
        // and stores the result so later reads reuse it. This path passes an empty Tribute as the
        // previous one. An entry that already has a resource is returned straight from data on
        // every read.
        get { return _generatedTribute._Default ? DataTribute.GetTribute(_Index)._NeedGeneration ? _generatedTribute = DataTribute.GenerateTribute(_Index, new Tribute(),
        DataTribute.GetTribute(_Index).DayNumber) : DataTribute.GetTribute(_Index) : _generatedTribute; }
    }

    /// <summary>
    /// True for a cached generated tribute or for a data entry that needs generation.
    /// </summary>
    public bool _TributeIsGenerated { get { return !_generatedTribute._Default || DataTribute.GetTribute(_Index)._NeedGeneration; } }

    #region Methods

    /// <summary>
    /// Example: Quantity 10 and ratio 0.33 give 3.3, which rounds to 3. The ratio is narrowed to
    /// float before multiplying.
    /// </summary>
    public double GetCurrentTributeQuantity(double ratio)
    {
        return Mathf.Round(_CurrentTribute.Quantity * (float)ratio);
    }

    /// <summary>
    /// Tries the resource as an item first, then as a water type, and returns "&lt;ERROR&gt;" when
    /// it is neither.
    /// </summary>
    public string GetCurrentTributeResourceName()
    {
        var itemId = _CurrentTribute.Resource;

        DataItem dataItem = DataLookup.GetItem(itemId);
        if (dataItem != null)
            return dataItem._Name;

        E_WaterType waterType = WaterSupplies.GetWaterTypeFromId(itemId);
        if (waterType != E_WaterType.Error)
            return WaterSupplies.GetWaterTypeName(waterType);

        return "<ERROR>";
    }

    /// <summary>
    /// Writes both fields without going through the _Index setter, so nothing is generated and the
    /// HUD is not refreshed until Init runs.
    /// </summary>
    public void Load(int index, Tribute dynamicTribute)
    {
        _index = index;
        _generatedTribute = dynamicTribute;
    }

    public void Init()
    {
        _tributeHudContainer.SetActive(!_CurrentTribute._Default);
        RefreshTimeRemaining();
        RefreshResourceWanted();

        // These strings must match public method names, because GetMethod finds methods by name
        // and returns null for a missing one.
        DialogueHelpers.RegisterVar("tributeResource", this, typeof(TributeManager).GetMethod("GetCurrentTributeResourceName"));
        DialogueHelpers.RegisterFunc("tributeQuantity", this, typeof(TributeManager).GetMethod("GetCurrentTributeQuantity"));
    }

    public void Terminate()
    {
        // Removes both registrations made in Init.
        DialogueHelpers.UnregisterVar("tributeResource");
        DialogueHelpers.UnregisterFunc("tributeQuantity");
    }

    public void NextTribute()
    {
        // Goes through the setter, so this generates the next tribute and refreshes the HUD; the
        // first call moves from -1 to index 0.
        _Index++;

        // The analytics event is sent only when that singleton is available.
        if (TPSingleton<UnityAnalyticsIntegration>.Get(true))
        {
            TPSingleton<UnityAnalyticsIntegration>.Get().SendImportantEventOccuredEvent(string.Format("Tribute{0}Started", _Index), false);
        }
    }

    /// <summary>
    /// The quantity is negated so the resource is removed. Item IDs take precedence over water
    /// types, and an ID that is neither only logs an error.
    /// </summary>
    public void GiveTribute(float ratio)
    {
        var itemId = _CurrentTribute.Resource;

        DataItem dataItem = DataLookup.GetItem(itemId);
        if (dataItem != null)
        {
            CActionEffect.GiveItem(itemId, -((int)GetCurrentTributeQuantity(ratio)));
        }
        else
        {
            E_WaterType waterType = WaterSupplies.GetWaterTypeFromId(itemId);
            if (waterType != E_WaterType.Error)
            {
                CActionEffect.GiveWaterSupplies(waterType, -((int)GetCurrentTributeQuantity(ratio)));
            }
            else
            {
                TPDebug.LogError(string.Format("Tribute ressource {0} unknown", itemId));
            }
        }
    }

    public void RefreshTimeRemaining()
    {
        if (_CurrentTribute._Default)
            return;

        // Example: a tribute due on day 10, seen on day 8, gives 2 and the general label with the
        // count. Day 9 gives 1 and the tomorrow label. Day 10 or later gives 0 or less and the
        // today label, and both of these last cases enable the tween.
        var daysLeft = _CurrentTribute.DayNumber - TPSingleton<DayManager>.Get()._DayNumber;
        if (daysLeft > 1)
        {
            _tributeDaysLeftLbl.text = Localization.Format("Tribute_RemainingTime_General", daysLeft);
            _tributeDaysLeftTween.enabled = false;
        }
        else if (daysLeft == 1)
        {
            _tributeDaysLeftLbl.text = Localization.Get("Tribute_RemainingTime_Tomorrow");
            _tributeDaysLeftTween.enabled = true;
        }
        else
        {
            _tributeDaysLeftLbl.text = Localization.Get("Tribute_RemainingTime_Today");
            _tributeDaysLeftTween.enabled = true;
        }
    }

    #endregion

    #region HelperFuns

    /// <summary>
    /// Shows exactly one of the item and water displays for the resource, or hides both for an
    /// unknown ID. Either display may be unassigned and is then skipped. The range sets both ends
    /// to the negated quantity.
    /// </summary>
    private void RefreshResourceWanted()
    {
        if (_CurrentTribute._Default)
            return;

        var itemID = _CurrentTribute.Resource;
        var dataItem = DataLookup.GetItem(itemID);

        if (dataItem != null)
        {
            if (_tributeWaterDisplay != null)
                _tributeWaterDisplay.gameObject.SetActive(false);

            if (_tributeItemDisplay != null)
            {
                _tributeItemDisplay.AssignedItemId = _CurrentTribute.Resource;
                _tributeItemDisplay.ItemQuantityRange = new Vector2(-_CurrentTribute.Quantity, -_CurrentTribute.Quantity);
                _tributeItemDisplay.gameObject.SetActive(true);
            }
        }
        else
        {
            E_WaterType waterType = WaterSupplies.GetWaterTypeFromId(itemID);
            if (waterType != E_WaterType.Error)
            {
                if (_tributeItemDisplay != null)
                    _tributeItemDisplay.gameObject.SetActive(false);

                if (_tributeWaterDisplay != null)
                {
                    _tributeWaterDisplay.WaterType = waterType;
                    _tributeWaterDisplay.WaterQuantityRange = new Vector2(-_CurrentTribute.Quantity, -_CurrentTribute.Quantity);
                    _tributeWaterDisplay.gameObject.SetActive(true);
                }
            }
            else
            {
                TPDebug.LogError(
                    string.Format("TributeManager.RefreshResourceWanted() => Resource '{0}' doesn't exist! Aborting...", _CurrentTribute.Resource),
                    TPSingleton<DayManager>.Get());
                if (_tributeItemDisplay != null)
                    _tributeItemDisplay.gameObject.SetActive(false);
                if (_tributeWaterDisplay != null)
                    _tributeWaterDisplay.gameObject.SetActive(false);
            }
        }
    }

    #endregion

    #region Structures

    /// <summary>
    /// Immutable resource description; the condition defaults to null and MaxQuantity to -1.
    /// </summary>
    public struct ResourceInfo
    {
        public readonly string Resource;
        public readonly float Multiplier;
        public readonly DataCondition Condition;
        public readonly int MaxQuantity;

        public ResourceInfo(string ressource, float multiplier, DataCondition condition = null, int maxQuantity = -1)
        {
            Resource = ressource;
            Multiplier = multiplier;
            Condition = condition;
            MaxQuantity = maxQuantity;
        }
    }

    /// <summary>
    /// Immutable tribute: due day, resource ID and quantity.
    /// </summary>
    public struct Tribute
    {
        public readonly int DayNumber;
        public readonly string Resource;
        public readonly int Quantity;

        public Tribute(int dayNumber, string resource = null, int quantity = -1)
        {
            DayNumber = dayNumber;
            // Empty strings are normalised to null, so _NeedGeneration and _Default treat "" and
            // null alike.
            Resource = !string.IsNullOrEmpty(resource) ? resource : null;
            Quantity = quantity;
        }

        /// <summary>
        /// Only the parameterless default struct qualifies: the constructor's default quantity of
        /// -1 means new Tribute(0) is not default.
        /// </summary>
        public bool _Default { get { return DayNumber == 0 && Resource == null && Quantity == 0; } }

        /// <summary>
        /// Example: new Tribute(5) has a day but no resource, so it needs generation.
        /// </summary>
        public bool _NeedGeneration { get { return DayNumber != 0 && Resource == null; } }
    }

    #endregion
}
