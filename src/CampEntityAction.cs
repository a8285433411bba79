/*
 * Describes one action that a camp entity offers to its assigned characters, driven by an effects
 * list looked up by id. Awake finds the owning CampEntity among the parents and falls back to a
 * sibling AudioSource. Start links the effects list back to that owner. Execute flushes the
 * effects log, plays the sound, applies the list to the actors and waits for the log display. It
 * then spends one use and runs Kill when the uses reach zero. The getters read the same list to
 * estimate results, name the expected item or ammo, and check ammo stock in the water supplies or
 * the inventory.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;
using CydaRex;

public class CampEntityAction : TPBehavior
{
	#region Attributes
	/// <summary>
	/// Removal texts exposed only through the _...OnActionRemoved getters; this class never reads
	/// them itself.
	/// </summary>
	[SerializeField] protected string _titleOnActionRemoved;
	[SerializeField] protected string _descriptionOnActionRemoved;
	[SerializeField] protected string _effectOnActionRemoved;

	[Tooltip("Id of the effect list that will be executed when some characters are assigned to this action.")]
	[SerializeField] protected string _effectsListId;

	[Tooltip("Used to display the skill that is prevalent in the execution of this action.")]
	[SerializeField] protected DataSkill _associatedSkill;

	[Tooltip("Amount of remaining uses for this action.\n-1 for infinite uses.")]
	[SerializeField] protected int _nbUses = -1;

	[Tooltip("Used to display the states that are prevalent in the execution of this action.")]
	[SerializeField] protected StateImpact[] _impactOnStates = new StateImpact[]{new StateImpact("Hunger", E_StateImpact.None),
																				 new StateImpact("Fatigue", E_StateImpact.None),
																				 new StateImpact("Sickness", E_StateImpact.None),
																				 new StateImpact("Injury", E_StateImpact.None),
																				 new StateImpact("Depression", E_StateImpact.None)};

	[Tooltip("Each entry in this array links to a given effect in this action's effect list that will potentially be used to display an expected result of this action.\n" +
			 "Each entry is hence the index of the wanted effect within the effect list.")]
	[SerializeField] protected int[] _expectedItemIndices;
	
	[Tooltip("Links to a given effect in this action's effect list that will potentially be used to display the ammo needed to use this action.\n" +
		"It is hence the index of the wanted effect within the effect list.")]
	[SerializeField] protected int _ammoIndex = -1;

	[SerializeField, Tooltip("Ref to the AudioSource responsible for playing the sfx associated to the execution of this action.")]
	protected AudioSource _actionSfxSource;

	[SerializeField] protected string _actionARHSprite;
	[SerializeField] protected string _actionArhTooltipId;
	/// <summary>
	/// Created lazily by _OnImportantThingsChanged, so it stays null until something first reads
	/// that property.
	/// </summary>
	private UnityEvent _onImportantThingsChanged;
	#endregion

	#region Properties
	/// <summary>
	/// Found once in Awake. GetEstimatedResults(int), GetActionPower(int), the ammo getters and the
	/// state check all dereference it without a null check.
	/// </summary>
	public CampEntity _OwnerEntity { get; protected set; }
	#endregion

	#region MonoBehaviour & co.
	protected override void Awake()
	{
		TPFlagsHelper.SetToZero(ref _cacheMask);

		base.Awake();

		// Searched up the hierarchy, so the action can sit on a child object of its CampEntity.
		_OwnerEntity = gameObject.FindInParents<CampEntity>();

		if (_actionSfxSource == null)
		{
			_actionSfxSource = GetComponent<AudioSource>();
		}
	}
	
	protected virtual void Start()
	{
		// An action without a list has nothing to link; Execute still plays its sound and counts
		// uses.
		if (string.IsNullOrEmpty(_EffectsListId))
		{
			return;
		}

		DataUsableItemEffectList effectsList = DataLookup.GetEffectsList(_EffectsListId);
		if (effectsList == null)
		{
			TPDebug.LogError(string.Format("Init() => No effects found for effectsList with id \"{0}\". Aborting...", _EffectsListId), this);
			return;
		}

		// Gives the shared list data a back reference to this owner. An unknown id only logs the
		// error above and the component keeps running.
		effectsList.AssociatedCampEntity = _OwnerEntity;
	}

	#endregion

	#region Other Methods
	public virtual void InitWithChangingAction(CampEntityChangingAction changingAction)
	{
		// Doesn't need to do anything for common actions.
	}

	public virtual IEnumerator Execute(List<CharacterEntity> actors)
	{
		// Flushed first so that the log shown after the effects holds only this execution's
		// entries.
		TPSingleton<EffectsLog>.Get().FlushDynamicLog();

		if (_ActionSfxSource != null)
		{
			_ActionSfxSource.Play();
		}

		CActionEffect.ApplyEffectsList(actors, _EffectsListId);
		// Uses are counted only after the log display coroutine has finished.
		yield return StartCoroutine(TPSingleton<EffectsLog>.Get().DisplayCurrentDynamicLog());
		
		// With NbUses 1, the count drops to 0 and Kill runs; with 3 it becomes 2; with -1 nothing
		// changes. Each decrement also goes through the setter, which writes the owner's saved
		// data.
		if (NbUses > 0)
		{
			NbUses--;
			if (NbUses == 0)
			{
				yield return StartCoroutine(Kill());
			}
		}

		yield break;
	}
	#endregion

	#region Getters / Setters
	public Vector2 GetEstimatedResults(List<CharacterEntity> targets, int listElemIndex = 0)
	{
		DataUsableItemEffectList effectsList = DataLookup.GetEffectsList(_EffectsListId);
		if (effectsList == null)
		{
			// Sentinel vector returned when the list id has no data; callers compare against it
			// rather than getting an exception.
			return TPHelpers.__VECTOR2_ERROR;
		}
		
		return effectsList.GetEstimatedResults(targets, listElemIndex);
	}
	
	public Vector2 GetEstimatedResults(int listElemIndex = 0)
	{
		// Estimates for the characters currently assigned to the owner, not for an arbitrary
		// group.
		return GetEstimatedResults(_OwnerEntity._AssignedCharacters, listElemIndex);
	}

	public float GetActionPower(List<CharacterEntity> targets, int listElemIndex = 0)
	{
		DataUsableItemEffectList effectsList = DataLookup.GetEffectsList(_EffectsListId);
		if (effectsList == null)
		{
			// A missing list yields float.MaxValue instead of zero.
			return float.MaxValue;
		}

		return effectsList.GetActionPower(targets, listElemIndex);
	}

	public float GetActionPower(int listElemIndex = 0)
	{
		return GetActionPower(_OwnerEntity._AssignedCharacters, listElemIndex);
	}

	/// <summary>
	/// Shows the removal popup for the owner and waits until it closes. It only flags the owner;
	/// the actual removal is left to CampEntity.
	/// </summary>
	public virtual IEnumerator Kill()
	{
		TPSingleton<Logic>.Get().PopupsRef.EntityRemovePopup.Display(_OwnerEntity);
		yield return TPSingleton<Logic>.Get().PopupsRef.EntityRemovePopup.WaitForClosure();
			
		_OwnerEntity.NeedToRemoveCampAction = true;
		yield break;
	}


	
	public virtual int _ExpectedItemIndexInEffectList
	{
		get { return GetExpectedItemIndexInEffectList(0); }
	}
	public virtual int[] _ExpectedItemIndices
	{
		get { return _expectedItemIndices; }
	}

	public virtual int GetExpectedItemIndexInEffectList(int indexInExpectedItemIndices)
	{
		// Any index outside the configured array, or a missing array, gives -1, which the
		// ammo path treats as "none" and the formatted text as the first effect.
		return _ExpectedItemIndices == null || indexInExpectedItemIndices < 0 || indexInExpectedItemIndices >= _ExpectedItemIndices.Length ?
			   -1 :
			   _ExpectedItemIndices[indexInExpectedItemIndices];
	}
	
	public virtual int _AmmoIndex { get { return _ammoIndex; } }



	/// <summary>
	/// Virtual so subclasses can replace the lookup; returns null when the list id has no data.
	/// </summary>
	public virtual string GetEffectContentId(int listElemIndex = 0)
	{
		DataUsableItemEffectList effectsList = DataLookup.GetEffectsList(_EffectsListId);
		return effectsList == null ? null : effectsList.GetEffectContentId(listElemIndex);
	}

	public string GetEffectContentName(int listElemIndex = 0)
	{
		DataUsableItemEffectList effectsList = DataLookup.GetEffectsList(_EffectsListId);
		return effectsList == null ? null : effectsList.GetEffectContentName(listElemIndex);
	}

	public virtual string _ExpectedItemName
	{
		get { return GetEffectContentName(_ExpectedItemIndexInEffectList); }
	}
	public virtual string _ExpectedItemId
	{
		get { return GetEffectContentId(_ExpectedItemIndexInEffectList); }
	}

	public virtual string _AmmoName
	{
		get { return GetEffectContentName(_AmmoIndex); }
	}
	public virtual string _AmmoId
	{
		get { return GetEffectContentId(_AmmoIndex); }
	}



	public virtual float _AmmoNeededQuantity
	{
		get
		{
			if (_AmmoIndex < 0)
			{
				return 0f;
			}

			// The sign of the estimate's x is dropped, so an effect that reports -3 counts as 3
			// needed.
			return Mathf.Abs(GetEstimatedResults(_OwnerEntity._AssignedCharacters, _AmmoIndex).x);
		}
	}

	public virtual bool _HasEnoughAmmo
	{
		get
		{
			float neededQuantity = _AmmoNeededQuantity;
			return HasEnoughAmmo(neededQuantity);
		}
	}

	/// <summary>
	/// Checks run in order. Zero needed always passes, and so does an action with no ammo id. The
	/// two water ids are checked against WaterSupplies, and any other id is treated as an inventory
	/// item. For example, needing 2 with 1 in the inventory returns false.
	/// </summary>
	public virtual bool HasEnoughAmmo(float neededQuantity)
	{
		if (neededQuantity == 0f)
		{
			return true;
		}

		string ammoType = GetEffectContentId(_AmmoIndex);
		
		if (string.IsNullOrEmpty(ammoType))
		{
			return true;
		}

		if (ammoType == "PotableWater")
		{
			return TPSingleton<WaterSupplies>.Get().GetSupplies(E_WaterType.PotableWater).Value >= neededQuantity;
		}
		else if (ammoType == "NonPotableWater")
		{
			return TPSingleton<WaterSupplies>.Get().GetSupplies(E_WaterType.NonPotableWater).Value >= neededQuantity;
		}
		else
		{
			return TPSingleton<Inventory>.Get().GetItemQuantity(ammoType) >= neededQuantity;
		}
	}

	/// <summary>
	/// Returns false as soon as any assigned character has a value above 0 in any state marked
	/// Positive. It also returns false when no state is Positive. It returns true only when at
	/// least one state is Positive and every assigned character is at 0 or below in each of them,
	/// which includes the case of no assigned characters. For example, Fatigue Positive with
	/// characters at 0 and 0.3 gives false.
	/// </summary>
	public virtual bool _PositivelyImpactedStatesWontChange
	{
		get
		{
			int negativeAndNoneImpactedStates = 0;
			for (int k = 0; k < _ImpactOnStates.Length; k++)
			{
				if (_ImpactOnStates[k].Impact == E_StateImpact.Positive)
				{
					for (int a = 0; a < _OwnerEntity._AssignedCharacters.Count; a++)
					{
						float stateValue = _OwnerEntity._AssignedCharacters[a].GetStateValueFromId(_ImpactOnStates[k].Name);
						if (stateValue > 0f)
						{
							return false;
						}
					}
				}
				else
				{
					negativeAndNoneImpactedStates++;
				}
			}


			// If only negative and/or none impact states
			if (negativeAndNoneImpactedStates == _ImpactOnStates.Length)
			{
				return false;
			}

			return true; // If 100% of assigned characters can rest
		}
	}

	public virtual int NbUses
	{
		get { return _nbUses; }
		// Every change is mirrored into the owner's saved data when an owner exists, so a restored
		// game resumes with the same count.
		set
		{
			_nbUses = value;
			if (_OwnerEntity != null)
			{
				_OwnerEntity._SavedData.UpdateCurrentActionNbUse(value);
			}
		}
	}

	public virtual string _TitleOnActionRemoved
	{
		get { return _titleOnActionRemoved; }
	}

	public virtual string _DescriptionOnActionRemoved
	{
		get { return _descriptionOnActionRemoved; }
	}

	public virtual string _EffectOnActionRemoved
	{
		get { return _effectOnActionRemoved; }
	}
	  
	public virtual string _EffectsListId
	{
		get { return _effectsListId; }
	}

	public virtual string _Name
	{
		// The key is built from the GameObject's name, so renaming the object changes which text
		// is shown.
		get { return Localization.Get("CampEntity_Action_Name_" + name); }
	}



	public virtual string _ActionPowerText
	{
		get
		{
			// Uses the per-action efficiency label when one is localized, otherwise the generic
			// "Efficiency" label.
			string key = "CampEntity_Action_Efficiency_" + name;
			return Localization.Exists(key) ? Localization.Get(key) :
											  Localization.Get("Efficiency");
		}
	}

	public virtual string _ActionPowerFormattedText
	{
		// The power of the expected item's effect, or of the first effect when the action expects
		// no item.
		get { return GetActionPowerFormattedText(_ExpectedItemIndexInEffectList == -1 ? 0 : _ExpectedItemIndexInEffectList); }
	}

	/// <summary>
	/// -1 gives null. Otherwise the power comes from the owner's GetActionPower, not this class's,
	/// so with the label "Efficiency" and a power of 120 the text is "Efficiency x120%".
	/// </summary>
	public virtual string GetActionPowerFormattedText(int indexInEffectsList)
	{
		return indexInEffectsList == -1 ? null : $"{_ActionPowerText} x{_OwnerEntity.GetActionPower(indexInEffectsList)}%";
	}
	
	public virtual string _EstimatedResultCustomText
	{
		get { return Localization.Get("CampEntity_Action_EstimatedResult_" + name); }
	}



	public virtual DataSkill _AssociatedSkill
	{
		get { return _associatedSkill; }
	}

	public virtual StateImpact[] _ImpactOnStates
	{
		get { return _impactOnStates; }
	}

	/// <summary>
	/// Linear search in which the first entry whose Name matches wins. A missing array or an
	/// unknown id gives None.
	/// </summary>
	public virtual E_StateImpact GetImpactOnState(string stateId)
	{
		if (_impactOnStates != null)
		{
			for (int i = 0; i < _impactOnStates.Length; i++)
			{
				if (_impactOnStates[i].Name == stateId)
				{
					return _impactOnStates[i].Impact;
				}
			}
		}

		return E_StateImpact.None;
	}

	public virtual AudioSource _ActionSfxSource
	{
		get { return _actionSfxSource; }
	}



	public virtual string _ActionARHSprite
	{
		get { return _actionARHSprite; }
	}

	public virtual string _ActionArhTooltipId
	{
		// Returns null rather than an empty string when no tooltip id is set, and otherwise the
		// localized text.
		get { return string.IsNullOrEmpty(_actionArhTooltipId) ? null : Localization.Get(_actionArhTooltipId); }
	}



	public UnityEvent _OnImportantThingsChanged
	{
		get { return _onImportantThingsChanged ?? (_onImportantThingsChanged = new UnityEvent()); }
	}
	#endregion
}
