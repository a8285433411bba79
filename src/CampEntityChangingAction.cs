/*
 * Holds several CampEntityAction components and forwards execution and most getters to whichever
 * one is current, so the owner keeps one action reference while its behaviour switches. Awake
 * clamps the starting index, selects that action and hands itself to every non-null child through
 * InitWithChangingAction, so children can subscribe to switches. Assigning CurrentAction raises
 * _OnActionChanged with the new action, then _OnImportantThingsChanged, then stores the new index
 * in the owner's saved data.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using CydaRex;

public class CampEntityChangingAction : CampEntityAction
{
	#region Attributes
	[SerializeField] protected CampEntityAction[] _actions;
	/// <summary>
	/// Clamped into range in Awake, so with 5 actions a value of 7 becomes 4.
	/// </summary>
	[SerializeField] protected int _startingActionIndex = 0;
	/// <summary>
	/// Stays null when _actions is missing or empty, because Awake returns before selecting
	/// anything; every forwarding member reads through it.
	/// </summary>
	protected CampEntityAction _currentAction;



	private CampEntityActionEvent _onActionChanged;
	#endregion

	#region Debug
	[System.Serializable]
	public class CampEntityChangingActionDebug
	{
		public int NewActionIndex = 1;
	}

	public CampEntityChangingActionDebug CustomDebug;
	#endregion



	#region MonoBehaviour & co.
	protected override void Awake()
	{
		base.Awake();
		
		// base.Awake has already found the owner at this point, so an empty list still leaves a
		// valid owner.
		if (_actions == null || _actions.Length == 0)
		{
			return;
		}
		
		_startingActionIndex = Mathf.Clamp(_startingActionIndex, 0, _actions.Length - 1);
		SetCurrentActionToDefault();

		// A null slot at the starting index leaves no current action, and the children are then
		// never initialised.
		if (_currentAction == null)
		{
			TPDebug.LogError("Awake() => No action for this CampEntityChangingAction. Give me something to work with! Aborting...", this);
			return;
		}

		// All children are initialised, not just the current one, so each of them hears every
		// later switch.
		foreach (var action in _actions)
		{
			if (action != null)
			{
				action.InitWithChangingAction(this);
			}
		}
	}

	#endregion

	#region Other methods
	public override IEnumerator Execute(System.Collections.Generic.List<CharacterEntity> actors)
	{
		// Runs the child's Execute on the Logic singleton's coroutine runner and waits for it;
		// uses and Kill are handled by the child.
		yield return TPSingleton<Logic>.Get().StartCoroutine(CurrentAction.Execute(actors));
	}
	#endregion
	#region Getters / Setters
	public CampEntityAction CurrentAction
	{
		get { return _currentAction; }
		// The setter does not compare against the previous value, so reassigning the same action
		// still raises both events and saves again.
		set
		{
			_currentAction = value;
			_OnActionChanged.Invoke(_currentAction);
			_OnImportantThingsChanged.Invoke();

			if (_OwnerEntity != null)
			{
				// Saves a reference-based index, which is -1 if the assigned action is not in
				// _actions.
				_OwnerEntity._SavedData.UpdateCurrentActionIndex(CurrentActionIndex);
			}
		}
	}

	public int CurrentActionIndex
	{
		// Matches by reference and returns -1 when the current action is null or not in the array.
		get { return System.Array.FindIndex(_actions, delegate(CampEntityAction a) { return a == _currentAction; }); }
		set
		{
			// An out-of-range value is ignored silently and the current action is kept.
			if (_actions == null ||
				value < 0 || value >= _actions.Length)
			{
				return;
			}

			CurrentAction = _actions[value];
		}
	}



	public CampEntityActionEvent _OnActionChanged
	{
		get { return _onActionChanged ?? (_onActionChanged = new CampEntityActionEvent()); }
	}



	public void SetCurrentActionToDefault()
	{
		CurrentActionIndex = _startingActionIndex;
	}
	#endregion

	// Redirect all getters to current action
	#region CampEntityAction's Var Access
	public override int _ExpectedItemIndexInEffectList
	{ get { return CurrentAction._ExpectedItemIndexInEffectList; } }

	public override int[] _ExpectedItemIndices
	{ get { return CurrentAction._ExpectedItemIndices; } }



	public override int _AmmoIndex
	{ get { return CurrentAction._AmmoIndex; } }



	public override string _ExpectedItemName
	{ get { return CurrentAction._ExpectedItemName; } }

	public override string _ExpectedItemId
	{ get { return CurrentAction._ExpectedItemId; } }



	public override string _AmmoName
	{ get { return CurrentAction._AmmoName; } }
	
	public override string _AmmoId
	{ get { return CurrentAction._AmmoId; } }



	public override float _AmmoNeededQuantity
	{ get { return CurrentAction._AmmoNeededQuantity; } }
		
	public override bool _HasEnoughAmmo
	{ get { return CurrentAction._HasEnoughAmmo; } }

	

	/// <summary>
	/// Both reads and writes go to the child, whose own setter updates the saved use count.
	/// </summary>
	public override int NbUses
	{
		get { return CurrentAction.NbUses; }
		set { CurrentAction.NbUses = value; }
	}

	public override string _TitleOnActionRemoved
	{
		get { return CurrentAction._TitleOnActionRemoved; }
	}

	public override string _DescriptionOnActionRemoved
	{
		get { return CurrentAction._DescriptionOnActionRemoved; }
	}

	public override string _EffectOnActionRemoved
	{
		get { return CurrentAction._EffectOnActionRemoved; }
	}
	  
	public override string _EffectsListId
	{
		get { return CurrentAction._EffectsListId; }
	}

	public override string _Name
	{
		get { return CurrentAction._Name; }
	}



	public override string _ActionPowerText
	{
		get { return CurrentAction._ActionPowerText; }
	}

	public override string _EstimatedResultCustomText
	{
		get { return CurrentAction._EstimatedResultCustomText; }
	}



	public override DataSkill _AssociatedSkill
	{
		get { return CurrentAction._AssociatedSkill; }
	}

	public override StateImpact[] _ImpactOnStates
	{
		get { return CurrentAction._ImpactOnStates; }
	}

	public override E_StateImpact GetImpactOnState(string stateId)
	{
		return CurrentAction.GetImpactOnState(stateId);
	}

	public override AudioSource _ActionSfxSource
	{
		get { return CurrentAction._ActionSfxSource; }
	}



	public override string _ActionARHSprite
	{
		get { return CurrentAction._ActionARHSprite; }
	}

	public override string _ActionArhTooltipId
	{
		get { return CurrentAction._ActionArhTooltipId; }
	}
	#endregion

	#region Inputs
	protected override void DebugInputs()
	{
		base.DebugInputs();
	}
	#endregion
}
