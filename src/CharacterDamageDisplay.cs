/*
 * Fills a character's post-battle damage panel and then animates it. SetCharacter binds the
 * portrait, the level display and every state gauge under the gauge holder to the character.
 * PrepareForDisplay sets the injury or no-damage text and stores the wound trait while hiding the
 * injury and wound displays. PlayAnimation then reveals those displays as its effect sequence.
 * Call the three in that order, because the later steps read the character that SetCharacter
 * stored on the injury gauge.
 */
using UnityEngine;
using System.Collections;



public class CharacterDamageDisplay : TPBehavior
{
	#region Nested classes

	[System.Serializable]
	public class CharacterDamageDisplayDebug
	{
	}

	#endregion

	#region Refs

		[SerializeField] protected CharacterPortrait _portrait;
		[SerializeField] protected CharacterLevelDisplay _levelDisplay;

		[SerializeField] protected GameObject _stateGaugesHolder;
		[SerializeField] protected UIGrid _damagesHolder;

		[SerializeField] protected UILabel _injuryDescription;
		[SerializeField] protected CharacterStateGauge _injuryDisplay;

		[SerializeField] protected GameObject _woundDisplayHolder;
		[SerializeField] protected UILabel _noDamageDescription;
		protected TraitDisplay _woundDisplay;

	#endregion

	#region Debug

		[Space(10f)]
		public CharacterDamageDisplayDebug DbgDataCharacterDamageDisplay;

	#endregion

	#region TPBehavior implementation

		protected override void Awake()
		{
			base.Awake();

			// Sets the injury gauge's InvertValue flag once, so every later Refresh and tween uses
			// it.
			_injuryDisplay.InvertValue = true;
			// The true argument lets the lookup find the wound display while its holder is
			// inactive, which is how PrepareForDisplay leaves it.
			_woundDisplay = _woundDisplayHolder.GetComponentInChildren<TraitDisplay>(true);
		}

	#endregion

		public void SetCharacter(CharacterEntity character)
		{
			//Header.
			_portrait.SetContent(character);
			_levelDisplay.Init(character);

			//Damages.
			CharacterStateGauge[] stateGauges = _stateGaugesHolder.GetComponentsInChildren<CharacterStateGauge>();
			foreach(CharacterStateGauge characterStateGauge in stateGauges)
			{
				characterStateGauge.TargetCharacter = character;
				characterStateGauge.Refresh();
			}

			//Injury.
			_injuryDisplay.TargetCharacter = character;
			_injuryDisplay.Refresh();
		}

		public void PrepareForDisplay(string injuryDescription, bool injured, CharacterTrait trait)
		{
			//Injury.
			_noDamageDescription.gameObject.SetActive(!injured);
			_injuryDescription.gameObject.SetActive(injured);
			// Cleared first so a trait from a previous display can't linger when the character is
			// not injured; PlayAnimation skips the wound step while it is null.
			_woundDisplay.Trait = null;
			if(injured)
			{
				_injuryDescription.text = Localization.Format("BattleEndPopup_InjuryDescription", _injuryDisplay.TargetCharacter._Name, injuryDescription);
				_woundDisplayHolder.gameObject.SetActive(trait != null);
				_woundDisplay.Trait = trait;
				_damagesHolder.Reposition();
			}
			else
				_noDamageDescription.text = Localization.Format("BattleEndPopup_InjuryDescription", _injuryDisplay.TargetCharacter._Name, injuryDescription);

			//Displays enabled at the end of the fx sequence.
			_injuryDisplay.gameObject.SetActive(false);
			_woundDisplayHolder.gameObject.SetActive(false);
		}

		public IEnumerator PlayAnimation()
		{
			//Level update.
			yield return _levelDisplay.Refresh();

			//Injury.
			float newInjury = _injuryDisplay.TargetCharacter.GetStateValueFromId(_injuryDisplay.StateId);
			// The injury gauge is revealed and tweened only when the stored state value differs
			// from what it currently shows; for example, a value of 2 against a shown 2 skips
			// straight to the wound step.
			if(newInjury != _injuryDisplay.Value)
			{
				_injuryDisplay.gameObject.SetActive(true);
				CharacterStateGauge[] stateGauges = _stateGaugesHolder.GetComponentsInChildren<CharacterStateGauge>();
				foreach(CharacterStateGauge characterStateGauge in stateGauges)
				{
					if(characterStateGauge.StateId == _injuryDisplay.StateId)
					{
						characterStateGauge.Attenuated = false;
						// Started as a separate coroutine so the matching gauge in the holder
						// tweens alongside the injury gauge; the break means only the first gauge
						// with the injury's state id moves.
						StartCoroutine(characterStateGauge.TweenTo(newInjury));
						break;
					}
				}
				yield return _injuryDisplay.TweenTo(newInjury);
			}

			//Wound.
			if(_woundDisplay.Trait != null)
			{
				_woundDisplayHolder.gameObject.SetActive(true);
				yield return _woundDisplay.TweenTo(addingTrait: true);
			}
		}

		protected override void DebugInputs()
		{
			base.DebugInputs();
		}
}
