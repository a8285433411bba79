/*
 * Shows a battle character's small portrait from its background and foreground sprite names, and
 * exposes a highlight toggle; SetContent ignores a null character.
 */
using UnityEngine;



namespace DeadIn.Battle
{
	public class CharacterPortrait : TPBehavior
	{
		[System.Serializable]
		public class CharacterPortraitDebug
		{
		}

		#region Refs

		[SerializeField] protected UISprite _bgSprt;
		[SerializeField] protected UISprite _characterSprt;
		[SerializeField] protected UISprite _highlightSprt;

		#endregion

		#region Debug

		public CharacterPortraitDebug CustomDebug;

		#endregion

		public void SetContent(BattleCharacter character)
		{
			if(character == null)
				return;

			_bgSprt.spriteName = character._PortraitBgSmallSpriteName;
			_characterSprt.spriteName = character._PortraitFgSmallSpriteName;
		}

		public bool _Highlighted
		{
			// Reads as false, and ignores writes, when no highlight sprite is assigned.
			get { return _highlightSprt != null && _highlightSprt.gameObject.activeSelf; }
			set { if(_highlightSprt == null) return; _highlightSprt.gameObject.SetActive(value); }
		}

		protected override void DebugInputs()
		{
			base.DebugInputs();
		}
	}
}
