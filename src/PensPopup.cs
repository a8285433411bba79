/*
 * Runs the sheep pens screen: it finds every child Pen in Awake, links each pen's saved data into
 * one SavedData_Pens by index, and keeps a shared food stock that ApplyNightEffects spends one
 * unit per fed pen. Each night, pens with sheep are handled from lowest to highest health: each is
 * fed while food lasts, and its breeding eligibility is noted. Then a single roll may add a
 * newborn to the first free pen, at the cost of health for one eligible breeder. The breeding
 * chance comes from a table keyed by the adult count, plus a bonus when a game flag is set. That
 * chance drives the percentage label and the tooltip, which are refreshed whenever a pen reports a
 * change in its sheep.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Steamworks;
using CydaRex;
using UnityEngine;
using UnityEngine.Events;


public class PensPopup : CampEntityBasicPopup
{
	//////////////////////////////////// INSPECTOR VARIABLES ////////////////////////////////////////////////////////////
	#region INSPECTOR VARIABLES

	//UI
	[HeaderAttribute ("SUBCLASS: PensPopup", order = -1)]
	[SerializeField] protected UILabel _foodQuantityDisplay;
	/// <summary>
	/// Set to "1" in Awake and not changed anywhere else in this class.
	/// </summary>
	[SerializeField] protected UILabel _recipyFoodCreatedQuantity;
	[SerializeField] protected UILabel _breedingProbabilityDisplay;

	/// <summary>
	/// Maps the number of adult breeding candidates to a probability between 0 and 1;
	/// GetBreedingProbabilityRaw reads it.
	/// </summary>
	[SerializeField] protected CydaRex.DataFloatToFloatTable _adultCountToBreedingProbabilityTable;

	#endregion // INSPECTOR VARIABLES //////////////////////////////////////////////////////////////////////////////////





	//////////////////////////////////// PROTECTED VARIABLES ////////////////////////////////////////////////////////////
	#region PRIVATE VARIABLES

	protected Pen[] _pens;
	/// <summary>
	/// Read and write it through _FoodQuantity so the value stays non-negative and the saved data
	/// stays in step.
	/// </summary>
	protected int _foodQuantity = 0;

	/// <summary>
	/// When this flag is set, GetBreedingProbabilityRaw adds 0.15 to the table value.
	/// </summary>
	protected const string __BreedingWisdom_FlagID = "CAMP_ENTITY_Pens_BreedingWisdom";

	/// <summary>
	/// After Awake, Pens[i] is the same object as _pens[i]._SavedData, so the array order must
	/// match the child order returned by GetComponentsInChildren.
	/// </summary>
	public SavedData_Pens _SavedData = new SavedData_Pens();

	#endregion // PROTECTED VARIABLES //////////////////////////////////////////////////////////////////////////////////










	//////////////////////////////////// ACCESSORS  /////////////////////////////////////////////////////////////////////
	#region ACCESSORS

	protected int _FoodQuantity
	{
		get { return _foodQuantity; }
		// Clamping means a decrement at 0 stays at 0, and every write is copied into
		// _SavedData.FoodQuantity for saving.
		set {	_foodQuantity = Mathf.Max(value, 0);
				_SavedData.FoodQuantity = _foodQuantity;
	}	}


	public bool _IsAnySheepAlive
	{
		get
		{
			// Only active pens count, so a pen object that is disabled in the scene never counts
			// as holding a sheep.
			foreach(Pen pen in _pens)
			{
				if(pen.gameObject.activeSelf && !pen._Empty)
					return true;
			}

			return false;
		}
	}


	#endregion // ACCESSORS ///////////////////////////////////////////////////////////////////////////////////////////





	////////////////////////////////////// MONOBEHAVIORS ////////////////////////////////////////////////////////////////
	#region MONOBEHAVIORS

	protected override void Awake()
	{
		base.Awake();


		// The child order found here fixes the index used by the saved data array, by Load and by
		// ExecuteAction.
		_pens = GetComponentsInChildren<Pen>();
		_SavedData.Pens = new SavedData_Pen[_pens.Length];
		for(int i = 0; i < _pens.Length; i++)
		{
			_pens[i].SheepPresenceChanged += Pen_SheepNumberChanged;
			_SavedData.Pens[i] = _pens[i]._SavedData;
		}

		_recipyFoodCreatedQuantity.text = "1";
	}



	protected void OnDestroy()
	{
		// The flag is only checked when the stats singleton exists; when it does, the sheep count
		// stat is reset as the pens go away.
		if(TPSingleton<SteamStatsAndAchievements>.Get(true) != null)
			TPSingleton<SteamStatsAndAchievements>.Get().SheepsCount = 0;
	}

	#endregion // MONOBEHAVIORS ///////////////////////////////////////////////////////////////////////////////////////










	////////////////////////////////// PUBLIC METHODS ///////////////////////////////////////////////////////////////////
	#region PUBLIC METHODS

	public override void Init()
	{
		base.Init();


		for(int i = 0; i < _pens.Length; i++)
		{
			// Runs for every pen, including inactive ones, unlike the refresh loops that skip
			// them.
			_pens[i].ModifySheepVisual();
		}
	}



	/// <summary>
	/// Replaces the saved data object. Entries are matched to pens by index: saved entries beyond
	/// the pen count are ignored, and pens without an entry keep their current state.
	/// </summary>
	public void Load(SavedData_Pens savedData)
	{
		_SavedData = savedData;

		// Assigned to the field directly, not through the setter, because the value already comes
		// from the new saved data.
		_foodQuantity = _SavedData.FoodQuantity;
		for(int i = 0; i < _SavedData.Pens.Length; i++)
		{
			if(i < _pens.Length)
				_pens[i].Load(_SavedData.Pens[i]);
		}
	}
		


	// Override
	public override void OnPopupDisplay()
	{
		base.OnPopupDisplay();


		foreach(Pen pen in _pens)
		{
			// Inactive pens are skipped, so their visuals are not refreshed while the popup opens.
			if(pen.gameObject.activeSelf)
				pen.Refresh();
		}

		_foodQuantityDisplay.text = _FoodQuantity.ToString();

		RefreshBreedingProbabilityDisplay();
	}



	// Override
	public override void OnPopupHidden()
	{
		base.OnPopupHidden();


		foreach(Pen pen in _pens)
		{
			if(pen.gameObject.activeSelf)
				pen.DisplayNotification(false);
		}
	}



	/// <summary>
	/// Example: food 2, with pens of health 20, 60 and 80. The pens at 20 and 60 are fed and food
	/// drops to 0, so the pen at 80 gets false.
	/// </summary>
	public void ApplyNightEffects()
	{
		List<int> _availableBreeders = new List<int>();
		List<Pen> activePens = new List<Pen>(_pens);
		// Drops pens without a sheep. Inactive pens stay in the list and are skipped inside the
		// loop, so indices stored in _availableBreeders refer to activePens.
		activePens.RemoveAll((Pen pen) => { return pen._Empty; });
		// Ascending health order means the weakest sheep are fed first when food is short.
		activePens.Sort((Pen pen1, Pen pen2) => { return pen1.SheepHealth.CompareTo(pen2.SheepHealth); });
		for(int i = 0; i < activePens.Count; i++)
		{
			if(!activePens[i].gameObject.activeSelf)
				continue;

			activePens[i].DisplayNotification(false);

			// The flag is evaluated before the decrement, so the last unit of food still feeds the
			// current pen.
			activePens[i].ApplyNightEffects(_FoodQuantity > 0);
			if(_FoodQuantity > 0)
				_FoodQuantity--;

			// Checked after this pen's night effects have run, so eligibility uses the updated
			// health; newborns and sheep under 50 health cannot breed.
			if(activePens[i].GetAge() != SheepAge.Newborn && activePens[i].SheepHealth >= 50f)
				_availableBreeders.Add(i);
		}

		// Breeding
		float probability = GetBreedingProbability();
		if(RandomManager.RandomBool(probability))
		{
			foreach(Pen pen in _pens)
			{
				// Only the first active empty pen, in child order, receives the newborn, because
				// of the break below.
				if(!pen.gameObject.activeSelf || !pen._Empty) continue;
				Pen sourcePen = activePens[_availableBreeders[UnityEngine.Random.Range(0, _availableBreeders.Count)]];
				// The breeder is picked at random among eligible pens and loses health in the
				// range given by the x and y bounds of the breeding health loss.
				sourcePen.SheepHealth -= RandomManager.Random(DataLookup.__PENS_SHEEP_NIGHT_BREEDING_HEALTH_LOSS.x,
							DataLookup.__PENS_SHEEP_NIGHT_BREEDING_HEALTH_LOSS.y);
				pen.AddSheep();
				break;
			}
		}
	}



	public bool NeedToExecuteAction()
	{
		foreach(Pen pen in _pens)
		{
			if(!pen.gameObject.activeSelf || !pen._NeedToExecuteAction)
				continue;

			return true;
		}

		return false;
	}



	public void ExecuteAction(float effectBonus)
	{
		for(int i = 0; i < _pens.Length; i++)
		{
			if(_pens[i] == null || !_pens[i].gameObject.activeSelf)
				continue;

			// Before each pen acts, the effects log gets that pen's target position by index from
			// the Pens camp entity, so effects created by the pen appear at its place.
			TPSingleton<EffectsLog>.Get().TargetPosOverrideForDLE = (TPSingleton<Logic>.Get().GetCampEntity(eBATCampEntity.Pens) as PensCampEntity).GetPensDleTargetOverride(i);
			_pens[i].ExecuteAction(effectBonus);
		}
		// Cleared after the loop so effects logged later do not reuse the last pen's position.
		TPSingleton<EffectsLog>.Get().TargetPosOverrideForDLE = null;
	}



	public event UnityAction SheepNumberChanged;

	#endregion // PUBLIC METHODS //////////////////////////////////////////////////////////////////////////////////////










	////////////////////////////////// MAIN METHODS /////////////////////////////////////////////////////////////////////
	#region MAIN METHODS

	public void AddSheepFood()
	{
		_FoodQuantity++;
		// The label is updated here directly; other changes to the food stock only show on the
		// next OnPopupDisplay.
		_foodQuantityDisplay.text = _FoodQuantity.ToString();
	}



	/// <summary>
	/// Returns 0 unless at least two pens have a sheep that can breed and at least one active pen
	/// is empty; otherwise it uses the adult count.
	/// </summary>
	public float GetBreedingProbability()
	{
		int breedingCandidateCount;
		int adultCount;
		int emptyPenCount;
		if(!IsBreedingPossible(out breedingCandidateCount, out adultCount, out emptyPenCount))
			return 0f;

		return GetBreedingProbabilityRaw(adultCount);
	}



	/// <summary>
	/// Counts only active pens. A candidate is a non-newborn sheep with at least 50 health; adults
	/// are the candidates whose age is Adult.
	/// </summary>
	public bool IsBreedingPossible(out int breedingCandidateCount, out int adultCount, out int emptyPenCount)
	{
		breedingCandidateCount = 0;
		adultCount = 0;
		emptyPenCount = 0;
		for(int i = 0; i < _pens.Length; i++)
		{
			if(!_pens[i].gameObject.activeSelf)
				continue;

			if(_pens[i]._Empty)
				emptyPenCount++;
			else
			{
				if(_pens[i].GetAge() != SheepAge.Newborn && _pens[i].SheepHealth >= 50f)
				{
					breedingCandidateCount++;

					if(_pens[i].GetAge() == SheepAge.Adult)
						adultCount++;
				}
			}
		}

		return IsBreedingCandidatesRequirementMet(breedingCandidateCount)
				&& IsBreedingPenRequirementMet(emptyPenCount);
	}



	public bool IsBreedingCandidatesRequirementMet(int breedingCandidateCount)
	{
		return breedingCandidateCount >= 2;
	}



	public bool IsBreedingPenRequirementMet(int emptyPenCount)
	{
		return emptyPenCount > 0;
	}



	protected float GetBreedingProbabilityRaw(int adultCount)
	{
		// Example: a table value of 0.30 with the flag set gives 0.45, which is shown as "45%".
		GameFlag flag = TPSingleton<GameFlags>.Get().GetFlag(__BreedingWisdom_FlagID);
		if(flag != null && flag.value)
			return _adultCountToBreedingProbabilityTable.GetValue(adultCount) + 0.15f;

		return _adultCountToBreedingProbabilityTable.GetValue(adultCount);
	}



	protected void RefreshBreedingProbabilityDisplay()
	{
		float probability = GetBreedingProbability();
		// The probability is scaled to a whole percent, so 0.456 becomes "46%".
		_breedingProbabilityDisplay.text = string.Format("{0}%", Mathf.Round(100f * probability));

		// A zero chance, for example when breeding requirements are unmet, is shown in red.
		if(probability <= 0f)
			_breedingProbabilityDisplay.text = TPHelpers.NguiFormattedColoredStringDisplay(_breedingProbabilityDisplay.text, Color.red);
	}



	public void OnFoodStockTooltip(bool show)
	{
		if(show)
		{
			UITooltip.Show(string.Format("[b]{0}[/b]", Localization.Get("PensPopup_Tooltip_FoodStock")));
		}
		else
		{
			UITooltip.Hide();
		}
	}



	public void OnBreedingTooltip(bool show)
	{
		if(show)
		{
			int breedingCandidateCount;
			int adultCount;
			int emptyPenCount;
			bool isBreedingPossible = IsBreedingPossible(out breedingCandidateCount, out adultCount, out emptyPenCount);
			// The 50 passed to the message matches the health threshold used in
			// IsBreedingPossible; if one changes, the other must change too.
			string requirements = VinlandHelpers.RedIfNot("   ◦ " + Localization.Format("PensPopup_Breeding_Tooltip_NeedSheeps", 50f),
															IsBreedingCandidatesRequirementMet(breedingCandidateCount));
			requirements += VinlandHelpers.RedIfNot(Environment.NewLine + "   ◦ " + Localization.Get("PensPopup_Breeding_Tooltip_NeedPen"),
													IsBreedingPenRequirementMet(emptyPenCount));
			// The tooltip lists the chance for no adults, one adult and two or more adults; only
			// the case matching the current adult count stays unattenuated, and only when breeding
			// is possible.
			string chances = VinlandHelpers.AttenuatedIfNot("   ◦ " + Localization.Format("PensPopup_Breeding_Tooltip_ChancesNoAdult",
															string.Format("{0}%", Mathf.Round(100f * GetBreedingProbabilityRaw(0)))),
															isBreedingPossible && adultCount == 0);
			chances += VinlandHelpers.AttenuatedIfNot(Environment.NewLine + "   ◦ " + Localization.Format("PensPopup_Breeding_Tooltip_ChancesSingleAdult",
															string.Format("{0}%", Mathf.Round(100f * GetBreedingProbabilityRaw(1)))),
															isBreedingPossible && adultCount == 1);
			chances += VinlandHelpers.AttenuatedIfNot(Environment.NewLine + "   ◦ " + Localization.Format("PensPopup_Breeding_Tooltip_ChancesManyAdults",
															string.Format("{0}%", Mathf.Round(100f * GetBreedingProbabilityRaw(2)))),
															isBreedingPossible && adultCount > 1);
			if(!isBreedingPossible)
				chances = chances.Insert(0, TPHelpers.NguiColored("   ◦ [b]0%[/b] " + Localization.Get("RequirementsNotMet") + Environment.NewLine, "[FC3A3AFF]"));
			UITooltip.Show(Localization.Format("PensPopup_Breeding_Tooltip_Base",
												requirements,
												chances,
												TPHelpers.NguiFormattedColoredFloatDisplay(DataLookup.__PENS_SHEEP_NIGHT_BREEDING_HEALTH_LOSS.x),
												TPHelpers.NguiFormattedColoredFloatDisplay(DataLookup.__PENS_SHEEP_NIGHT_BREEDING_HEALTH_LOSS.y)));
		}
		else
		{
			UITooltip.Hide();
		}
	}



	/// <summary>
	/// Subscribed to every pen in Awake; it refreshes the percentage and then forwards the change
	/// to this popup's own listeners.
	/// </summary>
	public void Pen_SheepNumberChanged()
	{
		RefreshBreedingProbabilityDisplay();

		if(SheepNumberChanged != null)
			SheepNumberChanged();
	}

	#endregion // MAIN METHODS ////////////////////////////////////////////////////////////////////////////////////////










	//////////////////////////////////// DEBUG //////////////////////////////////////////////////////////////////////////
	#region DEBUG

	public PensPopupDebug DbgDataPensPopup;
	[System.Serializable]
	public class PensPopupDebug
	{

	}





	protected override void DebugInputs()
	{
		base.DebugInputs();

	}

	#endregion ////////////////////////////////////////////////////////////// DEBUG ///////////////////////////////////





	#region CONTEXTUAL DEBUG

	[ContextMenu("Display")]
	protected void DisplayDbg()
	{
		Display();
	}



	[ContextMenu("Simulate Night")]
	protected void SimulateNightDbg()
	{
		// The coroutine is started on the Logic singleton, not on this component.
		TPSingleton<Logic>.Get().StartCoroutine(SimulateNightDbg_Coroutine());
	}
	protected IEnumerator SimulateNightDbg_Coroutine()
	{
		// When the popup is visible, it is closed first and the night is applied once closing has
		// finished. It is then shown again, so OnPopupDisplay refreshes the pens and the labels.
		bool wasVisible = _Visible;
		if(wasVisible)
		{
			Hide();

			yield return WaitForClosure();
		}

		ApplyNightEffects();

		if(wasVisible)
			Display();
	}

	#endregion ////////////////////////////////// CONTEXTUAL DEBUG //////////////////////////////////////////////////
}
