using UnityEngine;

namespace DeadIn.Battle
{
	/// <summary>
	/// One lane of one side of the battlefield: the two spots (front row and back row) where that
	/// side's character of this lane stands, and how high above it its HUD floats. Each side has
	/// DataLookupBattle.__BATTLEGROUND_MAX_CHARACTER lanes, each holding at most one character.
	/// </summary>
	public class BattleLane : TPBehavior
	{
		#region Serialized fields

		[SerializeField] protected float _characterHudOffset = 200f;
		[SerializeField] protected Transform _frontSpot;
		[SerializeField] protected Transform _backSpot;

		#endregion

		#region Accessors

		public float _CharacterHudOffset => _characterHudOffset;

		/// <summary>
		/// True for the human player's side.
		/// </summary>
		public bool _Player1 { get; protected set; }

		public int _Index { get; protected set; }

		/// <summary>
		/// The character standing in this lane, null when it is free.
		/// </summary>
		public BattleCharacter _Character { get; set; }

		#endregion

		/// <summary>
		/// Names the lane's side and index. A missing spot is made at the given position, relative
		/// to the lane.
		/// </summary>
		public void Setup(bool player1, int index, Vector3 frontSpotLocalPosition, Vector3 backSpotLocalPosition)
		{
			_Player1 = player1;
			_Index = index;
			_Character = null;

			if (_frontSpot == null)
			{
				_frontSpot = CreateSpot("FrontSpot", frontSpotLocalPosition);
			}

			if (_backSpot == null)
			{
				_backSpot = CreateSpot("BackSpot", backSpotLocalPosition);
			}
		}

		public Transform GetSpot(E_BattleRow row)
		{
			return row == E_BattleRow.Front ? _frontSpot : _backSpot;
		}

		protected Transform CreateSpot(string spotName, Vector3 localPosition)
		{
			GameObject spot = new GameObject(spotName);
			spot.transform.SetParent(transform, false);
			spot.transform.localPosition = localPosition;

			return spot.transform;
		}

		protected override void DebugInputs()
		{
			base.DebugInputs();
		}
	}
}
