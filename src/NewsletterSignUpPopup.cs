/*
 * Keeps the validate button enabled only while the input text matches an address pattern. On
 * submit, it appends the text and a comma to a file in the streaming assets folder. Awake wires
 * the field's change and submit callbacks to these checks, and game keyboard inputs are switched
 * off while the popup is shown so typing reaches the field.
 */
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;

public class NewsletterSignUpPopup : FadingPopup {
	#region Private Fields
	[Header("SUBCLASS: NewsletterSignUpPopup", order = -1)] // Used as a quick documentation system in the editor
	#region Unity Editor Parameters
	[Space]
	[SerializeField]
	protected UIInput _inputField;
	[SerializeField]
	protected UIButton _validateButton;
	[SerializeField]
	protected string _saveFileName;
	#endregion
	protected const string __EMAIL_REGEX = 
		@"[^@]+@[^@]+\..+";
	
	#endregion
	#region MonoBehaviour Methods
	protected override void Awake() {
		base.Awake();
		_validateButton.isEnabled = false;
		
		_inputField.onChange.Add(
			new EventDelegate(
				new EventDelegate.Callback(
					ValidateInputField
				)
			)
		);
		
		_inputField.onSubmit.Add(
			new EventDelegate(
				new EventDelegate.Callback(
					SubmitEmail
				)
			)
		);
	}

	/// <summary>
	/// Runs the check once so the button reflects whatever text the field starts with.
	/// </summary>
	protected override void Start() {
		base.Start();
		ValidateInputField();
	}
	#endregion
	#region Display Methods
	public override void OnPopupDisplay() {
		TPSingleton<Logic>.Get(false).KeyboardInputsAllowed = false;
		TPDebug.EnableAllInputs(false);
		
		base.OnPopupDisplay();
	}

	public override void OnPopupHidden() {
		base.OnPopupHidden();
		TPSingleton<Logic>.Get(false).KeyboardInputsAllowed = true;
		_inputField.Set(null);
	}
	#endregion
	#region Logic Methods
	protected void ValidateInputField() {
		_validateButton.isEnabled = Regex.IsMatch(_inputField.value, __EMAIL_REGEX);
	}
	protected void SubmitEmail() {
		// Submitting only writes when the pattern matched and a file name is set; otherwise the
		// text stays in the field.
		if (_validateButton.isEnabled && !string.IsNullOrEmpty(_saveFileName)) {
			string filePath = 
				string.Format(
					"{0}/{1}",
					Application.streamingAssetsPath,
					_saveFileName
				);
			
			// Each submission adds to the end of the file, so entries build up as one
			// comma-separated list.
			File.AppendAllText(
				filePath,
				string.Format("{0},", _inputField.value)
			);

			_inputField.Set(null);
		}
	}
	#endregion
	#region DEBUG
	[ContextMenu("Display")]
	protected void DisplayDbg
	() {
		Display();
	}
	#endregion
}
