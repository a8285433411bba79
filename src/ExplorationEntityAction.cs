/*
 * Camp action for exploring that can end in a battle. Execute applies the effects list and then
 * uses a skill check: in Hunt mode a success sets up a battle, and in the other modes a failure
 * does. UpdateSkillCheck rebuilds the check from the base battle probability and the average skill
 * of the assigned characters. It runs on Start, whenever characters enter or leave the owner, when
 * a changing action switches to this one, and whenever the estimate text is read. Fast-forward
 * changes are blocked while a waiting battle launches, and the earlier speed is restored
 * afterwards.
 */
using System.Collections;
using System.Collections.Generic;
using CydaRex;
using UnityEngine;
using UnityEngine.Events;

public class ExplorationEntityAction : CampEntityAction
{
	#region Type definitions
	protected enum E_Mode
	{
		Exploration,
		Stealth,
		Hunt
	}
	#endregion

	#region Attributes
	[Header("Battle")]
	[SerializeField, Range(0f, 100f), Tooltip("Base chance for a battle to occur")]
	protected float _battleProbability;

	[SerializeField, Tooltip("0 = Story\n1 = Endless")]
	protected DataFloatToStringListTable[] _battleIDs;

	[SerializeField]
	protected E_Mode _mode;

	/// <summary>
	/// Rebuilt rather than updated; it is null until Start or another trigger calls
	/// UpdateSkillCheck, and Execute dereferences it.
	/// </summary>
	protected DataSkillCheck _skillCheck;

	[SerializeField, Tooltip("ID of the skill used to avoid (Exploration/Stealth) or seek (Hunt) battle")]
	protected string _secondarySkillID;

	/// <summary>
	/// Percentage cut by camouflage capes: a base chance of 40 becomes 40 - 40 * 0.25 = 30.
	/// </summary>
	protected const float __EXPLO_UPGRADE_CHANCE_REDUC = 25;
	#endregion

	#region Debug
	[System.Serializable]
	public class ExplorationEntityActionDebug
	{
		
	}
	[Space(10f)]
	public ExplorationEntityActionDebug DbgDataExplorationEntityAction;
	#endregion

	#region MonoBehaviour & co.
	protected override void Start()
	{
		base.Start();

		// Entering and leaving both rebuild the check, because the averaged skill depends on who
		// is assigned.
		_OwnerEntity._OnCharacterIn.AddListener(OnCharacterAssigned);
		_OwnerEntity._OnCharacterOut.AddListener(OnCharacterAssigned);

		UpdateSkillCheck();
	}
	#endregion
	#region Other methods
	public override void InitWithChangingAction(CampEntityChangingAction changingAction)
	{
		base.InitWithChangingAction(changingAction);
		// Subscribes to the parent's switch event; OnActionChanged reacts only when the new action
		// is this one.
		changingAction._OnActionChanged.AddListener(OnActionChanged);
	}

	public override IEnumerator Execute(System.Collections.Generic.List<CharacterEntity> actors)
	{
		TPSingleton<EffectsLog>.Get().FlushDynamicLog();

		if (_ActionSfxSource != null)
		{
			_ActionSfxSource.Play();
		}

		CActionEffect.ApplyEffectsList(actors, _EffectsListId);
		
		// A Hunt success or a non-Hunt failure leads to a battle, so the same check means "seek"
		// in one mode and "avoid" in the others.
		if((_mode == E_Mode.Hunt && _skillCheck.SkillCheck(null)) || (_mode != E_Mode.Hunt && !_skillCheck.SkillCheck(null)))
		{
			List<string> selectedBattle = new List<string>();
			
			// Picks the battle ids listed for the current difficulty in this game mode's table.
			// One is chosen at random and its trailing whitespace is trimmed.
			if (_battleIDs[(int)TPSingleton<Logic>.Get().GameMode].FindValue(ref selectedBattle,
			                                                                 TPSingleton<BattleLauncher>.Get().BattleDifficulty,
			                                                                 TPHelpers.E_GenericComparison.Error,
			                                                                 CydaRex.E_Bounds.Error))
			{
				TPSingleton<BattleLauncher>.Get().SetBattle(selectedBattle.RandomElement().TrimEnd(),
				                                            actors);
				// The log entry is added only if SetBattle actually left a battle waiting.
				if(TPSingleton<BattleLauncher>.Get()._BattleWaiting)
					TPSingleton<EffectsLog>.Get().AddDynamicLogEntry(new DLE_FightAfterExploration(_OwnerEntity));
			}

		}

		yield return StartCoroutine(TPSingleton<EffectsLog>.Get().DisplayCurrentDynamicLog());

		// Remembers the current speed and locks it so the launch runs without fast-forward
		// toggles.
		bool fastForward = TPSingleton<FastForwardManager>.Get()._FastForward;
		TPSingleton<FastForwardManager>.Get().AllowChange = false;

		if (TPSingleton<BattleLauncher>.Get()._BattleWaiting)
		{
			yield return TPSingleton<BattleLauncher>.Get().TryLaunchBattle();
		}

		TPSingleton<FastForwardManager>.Get().AllowChange = true;
		// Unlocks the speed and restores the value remembered before the launch.
		TPSingleton<FastForwardManager>.Get().SetFastForward(fastForward, false); // Going back to normal

		if (NbUses > 0)
		{
			NbUses--;
			if (NbUses == 0)
			{
				yield return StartCoroutine(Kill());
			}
		}
	}	

	void OnActionChanged(CampEntityAction newAction)
	{
		if(newAction == this)
		{
			// Publishes the mode through game flags whenever this action becomes current.
			TPSingleton<GameFlags>.Get().GetFlag("CAMP_ENTITY_Exploration_StealthMode").value = _mode == E_Mode.Stealth;
			TPSingleton<GameFlags>.Get().GetFlag("CAMP_ENTITY_Exploration_HuntMode").value = _mode == E_Mode.Hunt;

			UpdateSkillCheck();
		}
	}

	#endregion

	#region Getters / Setters
	protected float _BaseBattleProbability
	{
		get 
		{
			float baseBattleProbability = _battleProbability;

			// Circumstance effect (camouflage capes)
			if (_mode != E_Mode.Hunt)
			{
				GameFlag camoCapesSubEffect = TPSingleton<GameFlags>.Get().GetFlag("CAMP_ENTITY_Exploration_CamoCapes");
				if (camoCapesSubEffect != null && camoCapesSubEffect.value)
				{
					baseBattleProbability -= baseBattleProbability * (ExplorationEntityAction.__EXPLO_UPGRADE_CHANCE_REDUC / 100);
				}
			}

			return baseBattleProbability;
		}
	}

	protected float _SkillCheckChanceSucces
	{
		get	{ return _skillCheck.GetSuccessOdds(null); }
	}

	public override string _EstimatedResultCustomText
	{
		get	
		{
			UpdateSkillCheck();
			// Shows the chance of a battle in every mode. In Hunt that is the success odds;
			// otherwise it is 100 minus them, so odds of 70 display as "30".
			return (_mode == E_Mode.Hunt ? _SkillCheckChanceSucces : 100 - _SkillCheckChanceSucces).ToString();
		}
	}

	public void UpdateSkillCheck()
	{
		// In Hunt mode the check is built on 100 minus the base chance, so a base of 40 becomes
		// 60.
		_skillCheck = new DataSkillCheck(_secondarySkillID, _mode == E_Mode.Hunt ? 100 -  _BaseBattleProbability : _BaseBattleProbability, E_DifficultyModifierID.EncountersProbabilityMultiplier, _mode != E_Mode.Hunt);

		float testSkillValue = 0f;
		// Averages the secondary skill over the assigned characters; with nobody assigned the
		// value stays 0.
		foreach (CharacterEntity character in _OwnerEntity._AssignedCharacters)
		{
			testSkillValue += character.GetSkillModifiedValue(_secondarySkillID);
		}
		if (_OwnerEntity._AssignedCharacters.Count > 0)
		{
			testSkillValue /= _OwnerEntity._AssignedCharacters.Count;
		}

		if (_mode == E_Mode.Hunt)
		{
			// Hunt narrows the averaged skill from 0–100 onto 30–70, so a skill of 0 maps to 30
			// and 100 maps to 70.
			testSkillValue = TPHelpers.Remap(testSkillValue, 0f, 100f, 50f + __HUNT_BATTLEPROBABILITY_SKILL_MODIFIER_RANGE.x, 50f + __HUNT_BATTLEPROBABILITY_SKILL_MODIFIER_RANGE.y);
		}

		_skillCheck.OverrideSkillValue = testSkillValue;
	}

	/// <summary>
	/// The same Hunt remap as UpdateSkillCheck, exposed for callers outside the instance.
	/// </summary>
	public static float GetHuntSkillRemapped(float skillValue)
	{
		return TPHelpers.Remap(skillValue, 0f, 100f, 50f + __HUNT_BATTLEPROBABILITY_SKILL_MODIFIER_RANGE.x, 50f + __HUNT_BATTLEPROBABILITY_SKILL_MODIFIER_RANGE.y);
	}

	/// <summary>
	/// Offsets around 50 that bound the remapped Hunt skill.
	/// </summary>
	protected static Vector2 __HUNT_BATTLEPROBABILITY_SKILL_MODIFIER_RANGE = new Vector2(-20f, 20f);
	#endregion

	#region EventListeners
	public void OnCharacterAssigned(CampEntitySlot slot = null)
	{
		UpdateSkillCheck();
	}

	#endregion

	#region Inputs
	protected override void DebugInputs()
	{
		base.DebugInputs();

		// Debug key H logs the base battle chance and the current success odds for this mode.
		if (Input.GetKeyDown(KeyCode.H))
		{
			TPDebug.Log("Base Battle Chance for mode : " + _mode.ToString() + " are equal to : " + _BaseBattleProbability);
			TPDebug.Log("Skill Check Chance Succes for mode : " + _mode.ToString() + " are equal to : " + _SkillCheckChanceSucces);
		}
	}

	/// <summary>
	/// Inspector command that runs a full Execute with the owner's assigned characters on the Logic
	/// singleton's coroutine runner.
	/// </summary>
	[ContextMenu("Simulate Exploration")]
	void SimulateExploDebug()
	{
		TPSingleton<Logic>.Get().StartCoroutine(Execute(_OwnerEntity._AssignedCharacters));
	}
	#endregion
}
