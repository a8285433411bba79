/*
 * Holds a battle buff or debuff as per-stat integer offsets, plus a debuff flag and a stack cap,
 * all set through chainable setters. Buffs combine by summing offsets per stat (Add) or scale by a
 * float factor (operator *). The static formatters turn stat/value pairs into display strings,
 * which GetTooltipText and GetTooltipTextForTrait join into one line or a bulleted column. The
 * offsets dictionary is created lazily, so every reader treats null as no offsets.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DeadIn.Battle
{
	[Serializable]
	public class DataBattleBuff
	{
		/// <summary>
		/// Null until the first AddStatOffset or Add brings in offsets; a missing stat reads as 0.
		/// </summary>
		protected Dictionary<E_BuffEffectStat, int> _statsOffsets;

		/// <summary>
		/// A new buff starts as a non-debuff that stacks once; id may be null, as the combining
		/// code passes.
		/// </summary>
		public DataBattleBuff( string id )
		{
			_ID = id;
			_IsDebuff = false;
			_MaxStack = 1;
		}

		public string _ID { get; protected set; }

		// if this buff is a debuff ? 
		public bool _IsDebuff { get; protected set; }
		
		// how many times this buff can be stacked
		public int _MaxStack { get; protected set; }

		/// <summary>
		/// Sets rather than adds: calling twice for the same stat keeps only the last offset.
		/// </summary>
		public DataBattleBuff AddStatOffset( E_BuffEffectStat stat, int offset )
		{
			if( _statsOffsets == null )
			{
				_statsOffsets = new Dictionary< E_BuffEffectStat, int >();
			}

			_statsOffsets[ stat ] = offset;

			return this;
		}

		public DataBattleBuff SetIsDebuff()
		{
			_IsDebuff = true;

			return this;
		}

		/// <summary>
		/// Negative counts are clamped to 0; e.g. SetMaxStack(-2) stores 0.
		/// </summary>
		public DataBattleBuff SetMaxStack( int maxStack )
		{
			_MaxStack = Mathf.Max( 0, maxStack );

			return this;
		}

		/// <summary>
		/// TryGetValue leaves offset at 0 on a miss, so unknown stats and a null dictionary both
		/// give 0.
		/// </summary>
		public int GetOffsetForStat( E_BuffEffectStat stat )
		{
			int offset = 0;

			if(	_statsOffsets != null	)
			{
				_statsOffsets.TryGetValue(	stat, out offset	);
			}

			return offset;
		}

		/// <summary>
		/// Returns a new list on each call, so callers can modify it without touching the buff; it
		/// includes stats whose offset is 0.
		/// </summary>
		public List< E_BuffEffectStat > GetAffectedStats()
		{
			return _statsOffsets != null ?
						new List< E_BuffEffectStat >( _statsOffsets.Keys ) :
						new List< E_BuffEffectStat >();
		}

		/// <summary>
		/// Builds the text from non-zero offsets only, in dictionary order, separated by ", " or by
		/// a newline and bullet when displayInColumn is set. Returns null when there are no offsets
		/// at all; with useColor it wraps the text in the buff or debuff color.
		/// </summary>
		public string GetTooltipText( bool useColor = true, bool displayInColumn = false )
		{
			string statModifierText = null;

			if( _statsOffsets != null )
			{
				var enumerator = _statsOffsets.GetEnumerator();
				// The first entry is handled on its own so no separator goes before it; later
				// entries are appended with one.
				if( enumerator.MoveNext() )
				{
					if( enumerator.Current.Value != 0 )
					{
						statModifierText =	( displayInColumn ? "• " : string.Empty ) +
											FormatBuffEffectStat(	enumerator.Current.Key,
																	enumerator.Current.Value	);
					}

					while( enumerator.MoveNext() )
					{
						if( enumerator.Current.Value != 0 )
						{
							statModifierText =	string.Format( "{0}{1}{2}",
																statModifierText,
																displayInColumn ?
																	"\n• " :
																	", ",
																FormatBuffEffectStat(	enumerator.Current.Key,
																						enumerator.Current.Value	)	);
						}
					}
				}

				if( useColor )
				{
					return TPHelpers.NguiFormattedColoredStringDisplay(	statModifierText,
																		DataLookupBattle.GetBuffColor( _IsDebuff )	);
				}
			}

			return statModifierText;
		}

		/// <summary>
		/// Same joining as GetTooltipText, but each entry gets the caller's bullet and lines are
		/// separated by newlines. Values are bold and colored, and no offsets gives string.Empty
		/// rather than null.
		/// </summary>
		public string GetTooltipTextForTrait( string bullet = "" )
		{
			string statModifierText = string.Empty;

			if( _statsOffsets != null )
			{
				var enumerator = _statsOffsets.GetEnumerator();
				if( enumerator.MoveNext() )
				{
					if( enumerator.Current.Value != 0 )
					{
						statModifierText =	bullet +
											FormatBuffEffectStatForTrait(	enumerator.Current.Key,
																			enumerator.Current.Value	);
					}

					while( enumerator.MoveNext() )
					{
						if( enumerator.Current.Value != 0 )
						{
							statModifierText =	string.Format(	"{0}{1}{2}{3}",
																statModifierText,
																"\n",
																bullet,
																FormatBuffEffectStatForTrait(	enumerator.Current.Key,
																								enumerator.Current.Value	)	);
						}
					}
				}
			}

			return statModifierText;
		}

		/// <summary>
		/// Merges another buff into this one in place: offsets for shared stats are summed and new
		/// stats are copied. Example: {Hit:5} Add {Hit:-2, Crit:3} gives {Hit:3, Crit:3}. The
		/// result stays a debuff only if both buffs were debuffs.
		/// </summary>
		public DataBattleBuff Add( DataBattleBuff buff )
		{
			_IsDebuff = _IsDebuff && buff._IsDebuff;

			if( buff._statsOffsets != null )
			{
				if( _statsOffsets == null )
				{
					_statsOffsets = new Dictionary< E_BuffEffectStat, int >();
				}

				foreach( var kvp in buff._statsOffsets )
				{
					if( _statsOffsets.ContainsKey(	kvp.Key	)	)
					{
						_statsOffsets[ kvp.Key ] += kvp.Value;
					}
					else
					{
						_statsOffsets[ kvp.Key ] = kvp.Value;
					}
				}
			}

			return this;
		}

		/// <summary>
		/// Returns a new buff with every offset multiplied and rounded by Mathf.RoundToInt; e.g.
		/// 0.4 × 7 gives 3. A negative factor flips the debuff flag, and a factor of 0 gives an
		/// empty non-debuff buff. The new buff has a null ID and MaxStack 1 whatever the source
		/// holds.
		/// </summary>
		public static DataBattleBuff operator *( float factor, DataBattleBuff buff )
		{
			DataBattleBuff b = new DataBattleBuff( null );

			if(	factor == 0	)
			{
				b._IsDebuff = false;
			}
			else
			{
				if(	factor < 0	)
				{
					b._IsDebuff = !buff._IsDebuff;
				}
				else
				{
					b._IsDebuff = buff._IsDebuff;
				}

				if(	buff._statsOffsets != null	)
				{
					b._statsOffsets = new Dictionary< E_BuffEffectStat, int >();

					foreach( E_BuffEffectStat stat in buff._statsOffsets.Keys )
					{
						b._statsOffsets[ stat ] = Mathf.RoundToInt(	buff._statsOffsets[ stat ] * factor	);
					}
				}
			}

			return b;
		}

		public static string FormatBuffEffectStat( E_BuffEffectStat stat, int value )
		{
			return string.Format(	"{0} {1}",
									DataLookupBattle.GetBuffEffectStatName( stat ),
									FormatBuffEffectStatValue( stat, value )	);
		}

		public static string FormatBuffEffectStatForTrait( E_BuffEffectStat stat, int value )
		{
			return string.Format(	"{0} [b]{1}[/b]",
									DataLookupBattle.GetBuffEffectStatName( stat ),
									FormatBuffEffectStatValue( stat, value, true, Color.green, Color.red )	);
		}

		/// <summary>
		/// Hit, Crit, HitResist, CritResist and EffectsResist are grouped apart. Uncolored, they
		/// get a trailing %; colored, they differ from the other stats only in the last flag passed
		/// to the helper. Uncolored output is the sign string followed by the number, e.g. 5 on
		/// Crit gives the sign, then 5%.
		/// </summary>
		public static string FormatBuffEffectStatValue(	E_BuffEffectStat stat,
														int value,
														bool colored = false,
														Color positiveValueColor = default( Color ),
														Color negativeValueColor = default( Color ) )
		{
			if( colored )
			{
				switch( stat )
				{
					case E_BuffEffectStat.Hit:
					case E_BuffEffectStat.Crit:
					case E_BuffEffectStat.HitResist:
					case E_BuffEffectStat.CritResist:
					case E_BuffEffectStat.EffectsResist:
						return TPHelpers.NguiFormattedSignedAndColoredIntDisplay(	value,
																					positiveValueColor,
																					negativeValueColor,
																					false,
																					false,
																					true	);
					default:
						return TPHelpers.NguiFormattedSignedAndColoredIntDisplay(	value,
																					positiveValueColor,
																					negativeValueColor,
																					false,
																					false,
																					false	);
				}
			}
			else
			{
				string returnedString = TPHelpers.GetFloatSignString( value, false ) + value;

				switch(	stat	)
				{
					case E_BuffEffectStat.Hit:
					case E_BuffEffectStat.Crit:
					case E_BuffEffectStat.HitResist:
					case E_BuffEffectStat.CritResist:
					case E_BuffEffectStat.EffectsResist:
						returnedString += "%";
						break;
				}

				return returnedString;
			}
		}
	}
}
