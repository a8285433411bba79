/*
 * Describes one item turning into another, with a chance range held as fractions in 0..1. The
 * constructor orders and clamps the range, and both properties scale it by the current difficulty
 * modifier on every read.
 */
using UnityEngine;
using System;

[Serializable]
public class DataDailyItemTransformation {
	#region Properties
	public readonly string _ItemId;
	public readonly string _TransformedItemId;
	/// <summary>
	/// Draws a fresh random chance on each read; a range of (0.2, 0.4) with modifier 1.5 gives a
	/// value in 0.3..0.6.
	/// </summary>
	public float _Percentage {
		get {
			float m = 1f;
			Logic.Get()._DifficultyManager.GetDifficultyModifier( E_DifficultyModifierID.RotingChancesMultiplier, ref m );
			return Mathf.Clamp01( m * RandomManager.Random( _percentageRange.x, _percentageRange.y ) );
		}
	}
	public Vector2 _PercentageRangeDisplay {
		get {
			float m = 1f;
			Logic.Get()._DifficultyManager.GetDifficultyModifier( E_DifficultyModifierID.RotingChancesMultiplier, ref m );
			Vector2 pr = 100f * m * _percentageRange;
			return new Vector2(
				Mathf.Round( Mathf.Clamp( pr.x, 0f, 100f ) ),
				Mathf.Round( Mathf.Clamp( pr.y, 0f, 100f ) )
			);
		}
	}
	
	private readonly Vector2 _percentageRange;
	#endregion

	#region Methods
	public DataDailyItemTransformation( string itemId, string transformedItemId, Vector2 percentageRange ) {
		_ItemId = itemId;
		_TransformedItemId = transformedItemId;
		_percentageRange = percentageRange;
		
		// Swaps reversed ends so that x is the lower bound before clamping.
		if ( _percentageRange.y < _percentageRange.x ) {
			float t = _percentageRange.x;
			_percentageRange.x = _percentageRange.y;
			_percentageRange.y = t;
		}

		_percentageRange.x = Mathf.Clamp01( _percentageRange.x );
		_percentageRange.y = Mathf.Clamp01( _percentageRange.y );
	}
	#endregion
}
