/*
 * Defines a skill test against a fixed difficulty. GetSuccessOdds turns the actor's skill, or an
 * override, into a percent chance scaled by a difficulty modifier and clamped to the odds bounds.
 * SkillCheck rolls against that percentage and logs the outcome.
 */
using UnityEngine;

public class DataSkillCheck {
	#region Properties
	public readonly string _SkillId;
	public readonly float _Difficulty;
	public readonly Vector2 _OddsBoundaries;
	/// <summary>
	/// -1 means no override, so the actor's modified skill value is used.
	/// </summary>
	public float OverrideSkillValue = -1;
	#endregion

	#region Variables
	private E_DifficultyModifierID _difficultyModifierID;
	private bool _invertDifficultyModifier;
	#endregion

	#region Methods
	public DataSkillCheck( string skillId, float difficulty, Vector2 oddsBoundaries, E_DifficultyModifierID difficultyModifierID = E_DifficultyModifierID.SkillChecksSuccessRateMultiplier, bool invertDifficultyModifier = false ) {
		_SkillId = skillId;
		_Difficulty = difficulty;
		_OddsBoundaries = oddsBoundaries;
		OverrideSkillValue = -1;
		_difficultyModifierID = difficultyModifierID;
		_invertDifficultyModifier = invertDifficultyModifier;
	}

	/// <summary>
	/// Defaults the odds bounds to 5..100 percent.
	/// </summary>
	public DataSkillCheck( string skillId, float difficulty, E_DifficultyModifierID difficultyModifierID = E_DifficultyModifierID.SkillChecksSuccessRateMultiplier, bool invertDifficultyModifier = false ) : this( skillId, difficulty, new Vector2( 5, 100 ), difficultyModifierID, invertDifficultyModifier ) { }

	public bool SkillCheck( CharacterEntity actor ) {
		float odds = GetSuccessOdds( actor );
		bool result = RandomManager.RandomBool( odds * 0.01f );

		TPDebug.Log( string.Format( "SkillCheck: target {0} => {1}", odds, result ? "Success" : "Fail" ) );

		return result;
	}

	public float GetSuccessOdds( CharacterEntity actor ) {
		float skillCheckDifficulty = 1f;
		Logic.Get()._DifficultyManager.GetDifficultyModifier( _difficultyModifierID, ref skillCheckDifficulty );
		
		if ( _invertDifficultyModifier ) {
			// Inverted mode scales the failure chance instead: skill 30, difficulty 40, modifier
			// 1.2 gives 100 - 1.2 * 60 = 28.
			return Mathf.Clamp( Mathf.Round( 100f - skillCheckDifficulty * ( 100f - ( 50f + ( OverrideSkillValue == -1 ? actor.GetSkillModifiedValue( _SkillId, false, true ) : OverrideSkillValue ) - _Difficulty ) ) ), _OddsBoundaries.x, _OddsBoundaries.y );
		}
		// Base odds are 50 plus skill minus difficulty; for example, skill 30, difficulty 40 and
		// modifier 1 give 40, which is then rounded and clamped.
		return Mathf.Clamp( Mathf.Round( skillCheckDifficulty * ( 50f + ( OverrideSkillValue == -1 ? actor.GetSkillModifiedValue( _SkillId, false, true ) : OverrideSkillValue ) - _Difficulty ) ), _OddsBoundaries.x, _OddsBoundaries.y );
	}
	#endregion
}
