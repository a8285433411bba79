/*
 * Static item description whose text comes from localization keys built from its loc id. The text
 * properties look up their keys on every read, and GetTooltipText joins them into one markup
 * string. Tags are copied into a list at construction and searched linearly.
 */
using UnityEngine;
using System.Collections.Generic;

public class DataItem {
	#region Fields
	protected readonly string _locId = "Item";
	#endregion

	#region Properties
	public readonly E_ItemType _Type;
	public readonly string _SpriteName;
	public readonly List<string> _Tags;
	
	/// <summary>
	/// Prefers the prefixed name key and falls back to using the loc id itself as the key.
	/// </summary>
	public string _Name {
		get {
			if ( Localization.Exists( "Item_Name_" + _locId ) ) {
				return Localization.Get( "Item_Name_" + _locId );
			}
			return Localization.Get( _locId );
		}
	}
	public string _Description {
		get {
			return Localization.Get( "Item_Desc_" + _locId );
		}
	}
	/// <summary>
	/// If an effects key exists and some daily transformation's source item shares this loc id, the
	/// key is formatted with that rule's displayed percent range and the target item's name;
	/// otherwise the raw text is used, or empty when no key exists.
	/// </summary>
	public string _Effects {
		get {
			string key = "Item_Effects_" + _locId;
			if ( Localization.Exists( key ) ) {
				for ( int i = 0; i < DataLookup._DailyTransformedItems.Length; ++i ) {
					if ( DataLookup.GetItem( DataLookup._DailyTransformedItems[i]._ItemId )._locId == _locId ) {
						return Localization.Format( key, DataLookup._DailyTransformedItems[i]._PercentageRangeDisplay.x, DataLookup._DailyTransformedItems[i]._PercentageRangeDisplay.y, DataLookup.GetItem( DataLookup._DailyTransformedItems[i]._TransformedItemId )._Name );
					}
				}
				return Localization.Get( key );
			}
			return string.Empty;
		}
	}
	public string _DisplayType {
		get {
			return Localization.Get( "Item_Type_" + _Type.ToString() );
		}
	}
	#endregion

	#region Methods
	/// <summary>
	/// A stock of -1 leaves out the stock part.
	/// </summary>
	public string GetTooltipText( int stock = -1 ) {
		string text = string.Format( "[b]{0}[/b]", _Name );

		if ( stock != -1 ) {
			text = string.Format( "{0} ({1} {2})", text, Localization.Get( "Stock_Title" ), stock );
		}

		text = string.Format( "{0}\n[i]{1}[/i]", text, _DisplayType );
		if ( !string.IsNullOrEmpty( _Effects.Trim() ) ) {
				text = string.Format( "{0}\n\n{1}", text, _Effects );
		}

		return text;
	}

	public bool IsTaggedByAny( List<string> tags ) {
		for ( int i = 0; i < tags.Count; ++i ) {
			if ( IsTagged( tags[ i ] ) ) {
				return true;
			}
		}
		return false;
	}
	public bool IsTagged( string tag ) {
		return _Tags.Contains( tag );
	}

	public DataItem( string locId, E_ItemType type, string spriteName, params string[] tags ) {
		_locId = locId;
		_Type = type;
		_SpriteName = spriteName;
		_Tags = new List<string>( tags );
	}
	#endregion
}
