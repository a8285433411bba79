using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/////////
/// This class handles :
/// 
/// -> A specific sheep pen
/// 
/////////
public class Pen : TPBehavior
{
	protected enum SheepColor { White, Black };

	[SerializeField]
	protected UISprite _portrait;
	[SerializeField]
	protected UISprite _portraitDesaturated;
	[SerializeField]
	protected UILabel _penTitle;
	[SerializeField]
	protected UILabel _nameDisplay;
	[SerializeField]
	protected GenericTweeningGauge _healthGauge;
	[SerializeField]
	protected GenericTweeningGauge _milkGauge;
	[SerializeField]
	protected GenericTweeningGauge _woolGauge;
	[SerializeField]
	protected UIPlaySound _addSheepSfxPlaySound;
	[SerializeField]
	protected UIButton _butcherButton;
	[SerializeField]
	protected UIPlaySound _butcherSfxPlaySound;
	[SerializeField]
	protected ItemQuantityDisplay _butcherResult;
	[SerializeField]
	protected GameObject _withSheepHolder;
	[SerializeField]
	protected GameObject _withoutSheepHolder;
    [SerializeField]
    protected UISprite _notification;
    [SerializeField]
    protected TPAnimatedDisplay _portraitDeathAnim;

	[Tooltip("Tables for sheep sprites, index 0 stand for white sheep and index 1 for black sheep : these values depends on SheepColor enum")]
	[SerializeField]
	protected DataFloatToSpriteTable[] _sheepSpriteTable;

	protected float _sheepHealth;
	protected float _sheepWool;
	protected float _sheepMilk;
	private float _sheepAge = -1;
	protected string _sheepName;

	protected SheepColor _sheepColor;

    protected int _penIndex;

    protected const string DeathIconSpriteName = "UI_Notification_DangerIcon";
    protected const string BirthIconSpriteName = "UI_Notification_NewIcon";

    protected const string Remedies1_FlagID = "CAMP_ENTITY_Pens_Remedies1";
    protected const string Remedies2_FlagID = "CAMP_ENTITY_Pens_Remedies2";
    protected const string ButcheringTools_FlagID = "CAMP_ENTITY_Pens_ButcheringTools";
    protected const string MilkingTools_FlagID = "CAMP_ENTITY_Pens_MilkingTools";
    protected const string ShearingTools_FlagID = "CAMP_ENTITY_Pens_ShearingTools";

	protected readonly string SheepPortraitSkeleton = "UI_EnclosurePopUp_Portrait_{0}_{1}_Sheep";

	#region PROPERTIES
	

	public bool _Empty { get { return _SheepAge < 0; } }

	public float SheepHealth
	{
		get { return _sheepHealth; }
		set
		{
			if (!_Empty)
			{
				_sheepHealth = Mathf.Clamp(value, 0.0f, 100.0f);

				_SavedData.SheepHealth = _sheepHealth;

				if (_sheepHealth == 0)
					KillSheep();
			}
		}
	}

	protected float _SheepAge
	{
		get { return _sheepAge; }
		set
		{
			if (_sheepAge < 0 || value < 0)
			{
				_sheepAge = value;

				ModifySheepVisual();
			}
			else
			{
				SheepAge prevAge = GetAge();
				
				_sheepAge = value;

				if (prevAge != GetAge())
				{
					ModifySheepVisual();
				}
			}

			_SavedData.SheepAge = _sheepAge;
		}
	}

	protected float _SheepWool
	{
		get { return _sheepWool; }
		set
		{
			_sheepWool = Mathf.Clamp(value, 0.0f, 100.0f);

			_SavedData.SheepWool = _sheepWool;
		}
	}

	protected float _SheepMilk
	{
		get { return _sheepMilk; }
		set
		{
			_sheepMilk = Mathf.Clamp(value, 0.0f, 100.0f);

			_SavedData.SheepMilk = _sheepMilk;
		}
	}


	public SheepAge GetAge()
	{
		for (int ageIndex = 0; ageIndex < DataLookup.__PENS_SHEEP_AGE_THRESHOLD.Length; ++ageIndex)
		{
			if (_SheepAge < DataLookup.__PENS_SHEEP_AGE_THRESHOLD[ageIndex])
				return (SheepAge)ageIndex;
		}
		return (SheepAge)DataLookup.__PENS_SHEEP_AGE_THRESHOLD.Length;
	}
	  
	#endregion


	#region Monobehaviour
	 
	/// <summary>
	/// Awake is called when the script instance is being loaded.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();

		if (!int.TryParse(transform.parent.name.Split(new char[] { ' ' })[1], out _penIndex))
		{
			TPDebug.LogError("Name of the parent Game object must be of type : <string><space><number>",this);
			_penIndex = -1;
		}
		_penIndex--;
		
		OnLocalize();
		Localization.onLocalize += OnLocalize;
	}

    protected void OnDestroy()
    {
        Localization.onLocalize -= OnLocalize;
    }
	#endregion

	protected SavedData_Pen _savedData = new SavedData_Pen();

	public SavedData_Pen _SavedData
	{
		get { return _savedData; }
		protected set { _savedData = value; }
	}

    public void Load(SavedData_Pen savedData)
    {
		_SavedData = savedData;

        _sheepAge = _SavedData.SheepAge;
		SheepHealth = _SavedData.SheepHealth;
		_SheepWool = _SavedData.SheepWool;
		_SheepMilk = _SavedData.SheepMilk;
		_sheepName = _SavedData.SheepName;
		_sheepColor = (SheepColor)_SavedData.SheepColor;

		if (TPSingleton<SteamStatsAndAchievements>.Get(true) && !_Empty)
		{
			TPSingleton<SteamStatsAndAchievements>.Get().SheepsCount += 1;
		}
	}

	public void Refresh()
	{
		_withoutSheepHolder.gameObject.SetActive(_Empty);
		_withSheepHolder.gameObject.SetActive(!_Empty);
		_portrait.gameObject.SetActive(!_Empty);

		_butcherButton.isEnabled = !_Empty;

		if (!_Empty)
		{
			_portrait.spriteName = GetPortraitSpritename();
			
			if (_portraitDesaturated != null)
			_portraitDesaturated.spriteName = _portrait.spriteName;

			_nameDisplay.text = _sheepName;
			_healthGauge.Value = SheepHealth;
			_milkGauge.Value = _SheepMilk;
			_woolGauge.Value = _SheepWool;

			Vector2 butcherRewardEstimate = GetItemGainEstimation(DataLookup.__PENS_SHEEP_SLAY_DEFAULT_GAIN, ButcheringTools_FlagID, 1.25f, false);
			_butcherResult.ItemQuantityRange = new Vector2(Mathf.Round(butcherRewardEstimate.x), Mathf.Round(butcherRewardEstimate.y));
		}
		else
			_nameDisplay.text = Localization.Get("PensPopup_Pen_Empty");
	}

    public void DisplayNotification(bool display)
    {
        _notification.transform.parent.gameObject.SetActive(display);
    }
    	
	public event UnityEngine.Events.UnityAction SheepPresenceChanged;

	#region Buttons feedback

	public void Butcher()
	{
        if (!_Empty)
        {
            TakeItemFromSheep("Raw Meat", DataLookup.__PENS_SHEEP_SLAY_DEFAULT_GAIN, ButcheringTools_FlagID, 1.25f, 1);

            ButcherSheep();

            TPSingleton<Logic>.Get().StartCoroutine(PlayButcherTransition());
        }
	}

    protected IEnumerator PlayButcherTransition()
    {
        _butcherButton.isEnabled = false;

        if (_butcherSfxPlaySound != null)
            _butcherSfxPlaySound.Play();

        if (_portraitDeathAnim != null)
        {
            yield return _portraitDeathAnim.Display(true);
            yield return new WaitForSeconds(0.20f);

            StartCoroutine(_portraitDeathAnim.Display(false));
        }
        else
        {
            yield return new WaitForSeconds(0.50f);
        }

        Refresh();
    }

    public void AddSheep(bool refresh = true, bool displayNotification = true)
	{
		if (_Empty)
		{
			_sheepColor = (SheepColor)Random.Range(0, (int)TPHelpers.HighestValueInEnum<SheepColor>() + 1);
			_SavedData.SheepColor = (int)_sheepColor;
			_SheepAge = 0;
			SheepHealth = Random.Range(DataLookup.__PENS_SHEEP_START_HEALTH.x, DataLookup.__PENS_SHEEP_START_HEALTH.y);
			_SheepMilk = 0;
			_SheepWool = 50;

			_sheepName = TPHelpers.RandomElement(DataLookup.__PENS_SHEEP_NAME_LIST);
			_SavedData.SheepName = _sheepName;

            if(displayNotification)
            {
                _notification.spriteName = BirthIconSpriteName;
                DisplayNotification(true);
            }
            else
            {
                DisplayNotification(false);
            }

			if (refresh)
			{
				TPSingleton<Logic>.Get().StartCoroutine(PlayAddSheepTransition());
			}

			if (SheepPresenceChanged != null)
				SheepPresenceChanged();

			if (TPSingleton<SteamStatsAndAchievements>.Get(true))
			{
				TPSingleton<SteamStatsAndAchievements>.Get().SheepsCount += 1;
			}
		}
	}

    public void ModifySheepVisual()
    {
        PensCampEntity pCampE = TPSingleton<Logic>.Get().GetCampEntity("Pens") as PensCampEntity;

        Transform[] positions = pCampE.GetSheepPossiblePositions(_penIndex);

        if (positions == null)
        {
            TPDebug.LogError("No transforms found for this pen", null);
            return;
        }

        for (int i = 0; i < positions.Length; i++)
        {
            if (positions[i].gameObject != null)
                positions[i].gameObject.SetActive(false);
        }

        Transform selectedTransform = TPHelpers.RandomElement(positions);

        if (selectedTransform == null)
        {
            TPDebug.LogError("Transform selected is null for this pen", null);
            return;
        }


        SpriteRenderer rend = selectedTransform.GetComponent<SpriteRenderer>();

        if (rend == null)
        {
            TPDebug.LogError("No sprite on the transform for this pen ! ", null);
            return;
        }

        if (_SheepAge < 0)
        {
            rend.sprite = null;
        }
        else
        {
            rend.sprite = _sheepSpriteTable[(int)_sheepColor].GetSpriteForStrictValue((int)GetAge(), true);
            rend.flipX = TPHelpers.RandomBool();
            rend.gameObject.SetActive(true);
        }

    }

    protected IEnumerator PlayAddSheepTransition()
	{
		if (_addSheepSfxPlaySound != null)
			_addSheepSfxPlaySound.Play();

		Refresh();

		yield break;
	}

	#endregion

	public void ApplyNightEffects(bool fed)
	{
		if (_Empty)
			return;

		float healthModifier = 0;

		#region Milk

		if (_SheepMilk == 100)
		{
			healthModifier -= RandomManager.Random(DataLookup.__PENS_SHEEP_NIGHT_MILK_MAX_HEALTH_LOSS.x, DataLookup.__PENS_SHEEP_NIGHT_MILK_MAX_HEALTH_LOSS.y, false);
		}
		else
		{
			_SheepMilk += RandomManager.Random(DataLookup.__PENS_SHEEP_NIGHT_MILK_GAIN.x, DataLookup.__PENS_SHEEP_NIGHT_MILK_GAIN.y, false);
		}

		#endregion

		#region Wool

		_SheepWool += RandomManager.Random(DataLookup.__PENS_SHEEP_NIGHT_WOOL_GAIN.x, DataLookup.__PENS_SHEEP_NIGHT_WOOL_GAIN.y, false);

		#endregion

		#region Health Food

		if (fed)
		{
			healthModifier += RandomManager.Random(DataLookup.__PENS_SHEEP_NIGHT_NOURRISHED_HEALTH_GAIN.x, DataLookup.__PENS_SHEEP_NIGHT_NOURRISHED_HEALTH_GAIN.y, false);
		}
		else
		{
			healthModifier -= RandomManager.Random(DataLookup.__PENS_SHEEP_NIGHT_FASTING_HEALTH_LOSS.x, DataLookup.__PENS_SHEEP_NIGHT_FASTING_HEALTH_LOSS.y, false);
		}

		#endregion

		#region Health Old

		if (_SheepAge >= DataLookup.__PENS_SHEEP_AGE_THRESHOLD[1])
		{
			float healthLoss = RandomManager.Random(DataLookup.__PENS_SHEEP_NIGHT_OLD_HEALTH_LOSS.x, DataLookup.__PENS_SHEEP_NIGHT_OLD_HEALTH_LOSS.y, false);
			healthLoss *= GetFlaggedMultiplier(Remedies2_FlagID, 0.75f);
			healthModifier -= healthLoss;
		}

		#endregion

		_SheepAge += 1;

		SheepHealth += healthModifier;
	}

	public bool _NeedToExecuteAction
	{
		get
		{
			return !_Empty && (_SheepWool >= 80 || _SheepMilk >= 80 || SheepHealth < 100);
		}
	}

	public void ExecuteAction(float effectBonus)
	{
        if (!_Empty)
        {
            if (_SheepWool >= 80)
            {
                TakeItemFromSheep("Wool", DataLookup.__PENS_SHEEP_SHEAR_DEFAULT_GAIN, ShearingTools_FlagID, 1.25f, effectBonus);
                _SheepWool = 0;
            }

            if (_SheepMilk >= 80)
            {
                TakeItemFromSheep("Milk", DataLookup.__PENS_SHEEP_MILK_DEFAULT_GAIN, MilkingTools_FlagID, 1.25f, effectBonus);
                _SheepMilk = 0;
            }

            float healthPrev = SheepHealth;

            float randomizedHealthGain = effectBonus *
                                         GetFlaggedMultiplier(Remedies1_FlagID, 1.25f) *
                                         RandomManager.Random(DataLookup.__PENS_SHEEP_HEAL_HEALTH_GAIN.x, DataLookup.__PENS_SHEEP_HEAL_HEALTH_GAIN.y, false);
            SheepHealth += randomizedHealthGain;
            TPSingleton<EffectsLog>.Get().AddDynamicLogEntry(new DLE_HealSheep(TPSingleton<DayManager>.Get()._CurrentlyActingCampEntity, healthPrev, SheepHealth));
        }
	}

	/// <summary>
	/// Called on tooltips requests
	/// </summary>
	/// <param name="show"></param>
	protected void OnHealthTooltip(bool show)
	{
		if (show && !_Empty)
		{
			Vector2 healthOldLossRange = DataLookup.__PENS_SHEEP_NIGHT_OLD_HEALTH_LOSS * GetFlaggedMultiplier(Remedies2_FlagID, 0.75f);
			Vector2 healthGainOnHeal = DataLookup.__PENS_SHEEP_HEAL_HEALTH_GAIN *
										GetFlaggedMultiplier(Remedies2_FlagID, 1.25f) *
										GetEffectMultiplier();
			string tooltipText = Localization.Format("PensPopup_Pen_Tooltip_Health",
				TPHelpers.NguiFormattedColoredFloatDisplay(Mathf.Round(DataLookup.__PENS_SHEEP_NIGHT_NOURRISHED_HEALTH_GAIN.x)),
				TPHelpers.NguiFormattedColoredFloatDisplay(Mathf.Round(DataLookup.__PENS_SHEEP_NIGHT_NOURRISHED_HEALTH_GAIN.y)),
				TPHelpers.NguiFormattedColoredFloatDisplay(Mathf.Round(DataLookup.__PENS_SHEEP_NIGHT_FASTING_HEALTH_LOSS.x), true),
				TPHelpers.NguiFormattedColoredFloatDisplay(Mathf.Round(DataLookup.__PENS_SHEEP_NIGHT_FASTING_HEALTH_LOSS.y), true),
				TPHelpers.NguiFormattedColoredFloatDisplay(Mathf.Round(DataLookup.__PENS_SHEEP_NIGHT_MILK_MAX_HEALTH_LOSS.x), true),
				TPHelpers.NguiFormattedColoredFloatDisplay(Mathf.Round(DataLookup.__PENS_SHEEP_NIGHT_MILK_MAX_HEALTH_LOSS.y), true),
				TPHelpers.NguiFormattedColoredFloatDisplay(Mathf.Round(healthOldLossRange.x), true),
				TPHelpers.NguiFormattedColoredFloatDisplay(Mathf.Round(healthOldLossRange.y), true),
				TPHelpers.NguiFormattedColoredFloatDisplay(Mathf.Round(healthGainOnHeal.x)),
				TPHelpers.NguiFormattedColoredFloatDisplay(Mathf.Round(healthGainOnHeal.y)));

			UITooltip.Show(tooltipText);
		}
		else
			UITooltip.Hide();
	}

	protected void OnWoolTooltip(bool show)
	{
		if (show && !_Empty)
		{
			string tooltipText = Localization.Format("PensPopup_Pen_Tooltip_NightEvolution",
				TPHelpers.NguiFormattedColoredFloatDisplay(Mathf.Round(DataLookup.__PENS_SHEEP_NIGHT_WOOL_GAIN.x)),
				TPHelpers.NguiFormattedColoredFloatDisplay(Mathf.Round(DataLookup.__PENS_SHEEP_NIGHT_WOOL_GAIN.y)));

			Vector2 woolEstimateRange = GetItemGainEstimation(DataLookup.__PENS_SHEEP_SHEAR_DEFAULT_GAIN, ShearingTools_FlagID, 1.25f, true);
			tooltipText += string.Format("\n\n{0}", Localization.Format("PensPopup_Pen_Tooltip_ShearThreshold",
																		Mathf.Round(80),
																		TPHelpers.NguiFormattedColoredFloatDisplay(Mathf.Round(woolEstimateRange.x)),
																		TPHelpers.NguiFormattedColoredFloatDisplay(Mathf.Round(woolEstimateRange.y))));

			UITooltip.Show(tooltipText);
		}
		else
			UITooltip.Hide();
	}

	protected void OnMilkTooltip(bool show)
	{
		if (show && !_Empty)
		{
			string tooltipText = Localization.Format("PensPopup_Pen_Tooltip_NightEvolution",
				TPHelpers.NguiFormattedColoredFloatDisplay(DataLookup.__PENS_SHEEP_NIGHT_MILK_GAIN.x),
				TPHelpers.NguiFormattedColoredFloatDisplay(DataLookup.__PENS_SHEEP_NIGHT_MILK_GAIN.y));

			Vector2 milkEstimateRange = GetItemGainEstimation(DataLookup.__PENS_SHEEP_MILK_DEFAULT_GAIN, MilkingTools_FlagID, 1.25f, true);
			tooltipText += string.Format("\n\n{0}", Localization.Format("PensPopup_Pen_Tooltip_MilkThreshold",
																		Mathf.Round(80),
																		TPHelpers.NguiFormattedColoredFloatDisplay(Mathf.Round(milkEstimateRange.x)),
																		TPHelpers.NguiFormattedColoredFloatDisplay(Mathf.Round(milkEstimateRange.y))));

			UITooltip.Show(tooltipText);
		}
		else
			UITooltip.Hide();
	}

	protected void OnAgeTooltip(bool show)
	{
		if (show && !_Empty)
		{
			UITooltip.Show(Localization.Get("PensPopup_Pen_Sheep_" + GetAge().ToString()));
		}
		else
			UITooltip.Hide();
	}

    protected void OnNotificationTooltip(bool show)
    {
        if(show)
        {
            if(_Empty)
            {
                UITooltip.Show(Localization.Format("PensPopup_Pen_Tooltip_Notification_SheepDied", _sheepName));
            }
            else
            {
                string tooltipText = Localization.Format("PensPopup_Pen_Tooltip_Notification_SheepBorn_1.2", _sheepName);
                UITooltip.Show(tooltipText);
            }
        }
        else
        {
            UITooltip.Hide();
        }
    }

	protected string GetPortraitSpritename()
	{
		if (!_Empty)
			return string.Format(SheepPortraitSkeleton, GetAge().ToString(), _sheepColor.ToString());
		else
			return null;
	}

	protected float GetAgeMultiplier()
	{
		for (int ageIndex = 0; ageIndex < DataLookup.__PENS_SHEEP_AGE_THRESHOLD.Length; ++ageIndex)
		{
			if (_SheepAge < DataLookup.__PENS_SHEEP_AGE_THRESHOLD[ageIndex])
				return DataLookup.__PENS_SHEEP_ACTIONS_AGE_MULTIPLIERS[ageIndex];
		}
		return DataLookup.__PENS_SHEEP_ACTIONS_AGE_MULTIPLIERS[DataLookup.__PENS_SHEEP_AGE_THRESHOLD.Length];
	}

	protected float GetHealthMultiplier()
	{
		Vector2 range = DataLookup.__PENS_SHEEP_ACTIONS_HEALTH_MULTIPLIER_RANGE;

		return range.x + ((range.y - range.x) * SheepHealth / 100.0f);
	}

	protected float GetFlaggedMultiplier(string flagID, float multiplier)
	{
		GameFlag flag = string.IsNullOrEmpty(flagID) ? null : TPSingleton<GameFlags>.Get().GetFlag(flagID);

		return flag != null && flag.value ? multiplier : 1.0f;
	}

	protected float GetEffectMultiplier()
	{
		CampEntity pens = TPSingleton<Logic>.Get().GetCampEntity("Pens");

		return pens.GetActionEstimatedResults(0, pens._AssignedCharacters).x;
	}

	protected Vector2 GetItemGainEstimation(Vector2 quantityRange, string upgradeFlagID, float upgradeMultiplier, bool campEntityAction)
	{
		if (campEntityAction)
			quantityRange *= GetEffectMultiplier();

		quantityRange *= GetAgeMultiplier() *
						 GetHealthMultiplier() *
						 GetFlaggedMultiplier(upgradeFlagID, upgradeMultiplier);

		return quantityRange;
	}

	protected void TakeItemFromSheep(string itemID, Vector2 quantityRange, string upgradeFlagID, float upgradeMultiplier, float effectMultiplier)
	{
		float quantity = RandomManager.RandomInt((int)quantityRange.x, (int)quantityRange.y, false);

		quantity *= GetAgeMultiplier() *
					GetHealthMultiplier() *
					GetFlaggedMultiplier(upgradeFlagID, upgradeMultiplier) *
					effectMultiplier;

		CActionEffect.GiveItem(itemID, Mathf.RoundToInt(quantity), false, E_CritType.None);

		if (_extendedDebug.Logs)
			Debug.LogFormat(this, "PENS - Extract {0} {1} from {2}", quantity, itemID, _sheepName);
	}

	protected void ButcherSheep()
	{
		SheepHealth = 0;

        DisplayNotification(false);
    }

	protected void KillSheep()
	{
		_SheepAge = -1;

        _notification.spriteName = DeathIconSpriteName;
        DisplayNotification(true);

        if (SheepPresenceChanged != null)
			SheepPresenceChanged();

		if (TPSingleton<SteamStatsAndAchievements>.Get(true))
		{
			TPSingleton<SteamStatsAndAchievements>.Get().SheepsCount -= 1;
		}
	}
    
	public void OnAddSheepButtonClicked()
	{
		AddSheep(true,false);
	}

	public void OnLocalize()
	{
        _penTitle.text = Localization.Format("PensPopup_Pen_Title", (_penIndex + 1).ToString());
		_healthGauge.Init(Localization.Get("PensPopup_Pen_Health"), SheepHealth, 100f, 0f);
		_milkGauge.Init(Localization.Get("PensPopup_Pen_Milk"), _SheepMilk, 100f, 0f);
		_woolGauge.Init(Localization.Get("PensPopup_Pen_Wool"), _SheepWool, 100f, 0f);
	}

	#region Private and protected

	protected override void DebugInputs()
	{
		base.DebugInputs();
	}

	[System.Serializable]
	public class PenDebug
	{
		public float sheepAge = 0;
		public float sheepHealth = 0;
		public float sheepMilk = 0;
		public float sheepWool = 0;
	};


	[Space(10.0f)]
	public PenDebug DbgPenParcel;

	[ContextMenu("Set Age")]
	protected void SetSheepAgeDbg()
	{
		_SheepAge = DbgPenParcel.sheepAge;

		Refresh();
	}

	[ContextMenu("Set Health")]
	protected void SetSheepHealthDbg()
	{
		SheepHealth = DbgPenParcel.sheepHealth;

		Refresh();
	}

	[ContextMenu("Set Milk")]
	protected void SetSheepMilkDbg()
	{
		_SheepMilk = DbgPenParcel.sheepMilk;

		Refresh();
	}

	[ContextMenu("Set Wool")]
	protected void SetSheepWoolDbg()
	{
		_SheepWool = DbgPenParcel.sheepWool;

		Refresh();
	}

	[ContextMenu("RandomizeSheep")]
	protected void RandomizeSheepDbg()
	{
		_sheepColor = (SheepColor)(Random.Range(0,100) > 50 ? 1 : 0);
		_SavedData.SheepColor = (int)_sheepColor;
		SheepHealth = Random.Range(0, 100);
		_SheepAge = Random.Range(0, 25);
	}

	#endregion
}
