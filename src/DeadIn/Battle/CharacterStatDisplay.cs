/*
 * Shows one stat's localized name, formatted value and buff icon, and forwards tooltip requests to
 * listeners. Localization.onLocalize is subscribed from Awake until OnDestroy so the name follows
 * language changes. Refresh also reapplies the name before writing the value.
 */
using UnityEngine;



namespace DeadIn.Battle
{
	public class CharacterStatDisplay : TPBehavior
	{
		#region Nested classes

		[System.Serializable]
		public class CharacterStatDisplayDebug
		{
		}

		#endregion

		#region Params

		[SerializeField] protected E_BuffEffectStat _stat;

		#endregion

		#region Refs

		[Header("Refs")]
		[SerializeField] protected UILabel _statNameDisplay;
		[SerializeField] protected UILabel _statValueDisplay;
		[SerializeField] protected UISprite _statBuffDisplay;
		[SerializeField] protected DataStringTable _buffIconsTable;

		#endregion

		#region Debug

		[Space(10f)]
		public CharacterStatDisplayDebug DbgDataCharacterStatDisplay;

		#endregion

		#region TPBehavior implementation

		protected override void Awake()
		{
			base.Awake();

			//Localization.
			Localization.onLocalize += OnLocalize;
		}

		protected void OnDestroy()
		{
			//Localization.
			Localization.onLocalize -= OnLocalize;
		}

		#endregion

		#region Public implementation

		public E_BuffEffectStat _Stat
		{
			get { return _stat; }
		}

		public void Refresh(int value)
		{
			OnLocalize();

			// Non-zero values are formatted with the two buff colors from DataLookupBattle; zero
			// uses the plain format.
			if(_statValueDisplay)
				_statValueDisplay.text =
					value != 0 ? DataBattleBuff.FormatBuffEffectStatValue(_stat, value, true, DataLookupBattle.GetBuffColor(false), DataLookupBattle.GetBuffColor(true))
						: DataBattleBuff.FormatBuffEffectStatValue(_stat, value);

			if(_statBuffDisplay)
			{
				_statBuffDisplay.gameObject.SetActive(value != 0);
				// The icon is hidden at zero; entry 0 of the icon table is used for positive
				// values and entry 1 for negative ones.
				_statBuffDisplay.spriteName = _buffIconsTable._Strings[value >= 0 ? 0 : 1];
			}
		}

		public event UnityEngine.Events.UnityAction<CharacterStatDisplay, bool> OnTooltipReceived;
		protected void OnTooltip(bool show)
		{
			// Passes this instance along so a single listener can tell which stat display raised
			// the tooltip.
			if(OnTooltipReceived != null)
				OnTooltipReceived(this, show);
		}

		protected void OnLocalize()
		{
			if(_statNameDisplay)
				_statNameDisplay.text = DataLookupBattle.GetStatName(_stat);
		}

		#endregion

		protected override void DebugInputs()
		{
			base.DebugInputs();
		}
	}
}
