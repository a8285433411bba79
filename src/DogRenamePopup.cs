/*
 * A modal rename dialog. Display blocks keyboard and debug inputs, clears the input field and
 * plays the show animation. Clicking OK invokes _OnNameValidated with the typed text and then
 * hides the dialog. Hiding restores the saved debug-input state and keyboard input before
 * animating out. _Visible turns true when display starts and false only after the hide animation
 * ends, so repeated show or hide calls are ignored meanwhile.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Asks the player for a new name for his dog
/// </summary>
public class DogRenamePopup : TPBehavior 
{
	//=============================================================================
	//==== PROPERTIES =============================================================

	//---- SERIALIZED -------------------------------------------

	[SerializeField] private UIInput _inputField = null;
	[SerializeField] protected UIButton _okBtn = null;

	//---- NON-SERIALIZED ---------------------------------------

	protected TPAnimatedDisplay _animatedDisplay;

	//---- for demobug ------------------------------------------

	private bool _debugInputsEnabledBckp = false;

	//---- EVENTS  ----------------------------------------------

	private CydaRex.StringEvent _onNameValidated;

	//---- DEBUG ------------------------------------------------

	[Space(10)]
	public DogRenamePopupDebug	DbgDataDogRenamePopup;

	[System.Serializable]
	public class DogRenamePopupDebug
	{

	}

	//============================================================================================//

	//---------------------------------------------------------------
	protected override void Awake()
	{
		base.Awake();

		// Get refs
		_animatedDisplay = GetComponent<TPAnimatedDisplay>();

		// Run once at start so the OK button reflects the field's initial contents.
		ValidateInputField();
	}
	//---------------------------------------------------------------
	// Stores wether the popup is currently displayed, WHATEVER the display state of this GO's UIPanel
	//(display anim might even not be over yet)
	public bool _Visible { get; private set; }
	//---------------------------------------------------------------
	public void Display()
	{
		// Does nothing on an inactive object, where coroutines cannot start, or when already
		// visible.
		if(!gameObject.activeInHierarchy || _Visible)
			return;

		// A call made while the show animation is still playing is ignored.
		if(!_animatedDisplay._IsDisplaying)
		{
			_Visible = true;
			// Disable inputs
			TPSingleton<Logic>.Get().KeyboardInputsAllowed = false;
			_debugInputsEnabledBckp = TPDebug.__GlobalInputs;
			TPDebug.EnableAllInputs(false);

			// Refresh content
			SetContent();

			// Animate
			StartCoroutine(_animatedDisplay.Display(display: true));
		}
	}
	//---------------------------------------------------------------
	public void Hide()
	{
		if(!gameObject.activeInHierarchy || !_Visible)
			return;

		// Inputs are restored immediately, before the animation ends. _Visible stays true until
		// HideCoroutine finishes, so a Display call during the hide is ignored.
		if(!_animatedDisplay._IsHiding)
		{
			// Re-enable inputs
			TPDebug.EnableAllInputs(_debugInputsEnabledBckp);
			TPSingleton<Logic>.Get().KeyboardInputsAllowed = true;

			// Animate
			StartCoroutine(HideCoroutine());
		}
	}
	//---------------------------------------------------------------
	protected IEnumerator HideCoroutine()
	{
		// Animate
		yield return _animatedDisplay.Display(display: false);
		_Visible = false;
	}

	//---------------------------------------------------------------
	private void SetContent()
	{
		// Clears the field with notify true, so the field's change callbacks run on the empty
		// value.
		_inputField.Set(null, notify: true);
	}

	//============================================================================================//

	//---------------------------------------------------------------
	public CydaRex.StringEvent _OnNameValidated	{	get { if(_onNameValidated == null) _onNameValidated = new CydaRex.StringEvent(); return _onNameValidated; } }

	//============================================================================================//

	//---------------------------------------------------------------
	public void ValidateInputField()
	{
		// Null or empty text disables OK. After SetContent clears the field, OK stays disabled
		// until something is typed.
		_okBtn.isEnabled = !string.IsNullOrEmpty(_inputField.value);
	}
//---------------------------------------------------------------
	public void OnOkBtnClicked()
	{
		// Clicks on a disabled button are ignored.
		if(!_okBtn.isEnabled) return ;
		
		// Listeners receive the field's value before the popup starts hiding.
		_OnNameValidated.Invoke(_inputField.value);

		Hide();
	}

	//============================================================================================//

	//=============================================================================
	//==== DEBUG ==================================================================

	//---------------------------------------------------------------
	protected override void DebugInputs()
	{
		base.DebugInputs();
	}

	//============================================================================================//
}
