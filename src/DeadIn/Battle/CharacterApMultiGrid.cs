using System.Collections.Generic;
using UnityEngine;

namespace DeadIn.Battle
{
	/// <summary>
	/// A character's action points as a row of pips, one per point of its maximum, the first ones
	/// full for the points it still has. Sibling of CharacterHpMultiGauge. Pips are copies of the
	/// template sprite, made as they are needed.
	/// </summary>
	public class CharacterApMultiGrid : TPBehavior
	{
		#region Serialized fields

		[Header("Refs")]
		[SerializeField] protected UIGrid _grid;
		[SerializeField] protected UISprite _pipTemplate;
		[SerializeField] protected UILabel _apLbl;

		[Header("Styles")]
		[SerializeField] protected string _fullPipSpriteName = "UI_Combat_AP_Full";
		[SerializeField] protected string _emptyPipSpriteName = "UI_Combat_AP_Empty";

		#endregion

		protected List<UISprite> _pips = new List<UISprite>();

		protected override void Awake()
		{
			base.Awake();

			if (_pipTemplate != null)
			{
				_pipTemplate.gameObject.SetActive(false);
			}
		}

		public void UpdateAp(int apMax, int ap)
		{
			apMax = Mathf.Max(0, apMax);
			ap = Mathf.Clamp(ap, 0, apMax);

			if (_apLbl != null)
			{
				_apLbl.text = string.Format("{0}/{1}", ap, apMax);
			}

			if (_pipTemplate == null)
			{
				return;
			}

			Transform parent = _grid != null ? _grid.transform : transform;
			while (_pips.Count < apMax)
			{
				UISprite pip = Instantiate(_pipTemplate, parent);
				pip.name = "Pip" + _pips.Count;
				_pips.Add(pip);
			}

			for (int i = 0; i < _pips.Count; i++)
			{
				_pips[i].gameObject.SetActive(i < apMax);
				_pips[i].spriteName = i < ap ? _fullPipSpriteName : _emptyPipSpriteName;
			}

			if (_grid != null)
			{
				_grid.Reposition();
			}
		}

		protected override void DebugInputs()
		{
			base.DebugInputs();
		}
	}
}
