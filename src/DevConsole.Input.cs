/*
 * Handles events for the command field while OnGUI draws the command line. A mouse press cancels
 * autocompletion; everything else needs the field to have focus. During autocompletion, navigation
 * keys are consumed, and key releases cycle, apply or cancel. Otherwise, Ctrl+Space starts
 * autocompletion, and releases browse history or send the command.
 */
using UnityEngine;

public partial class DevConsole
{
	/// <summary>
	/// check for history browsing and autocomplete
	/// </summary>
	private void CheckInputsForCommandInputField()
	{
		var e = Event.current;

		// stop auto complete on mouse click
		if (_AutoCompleting && e.type == EventType.MouseDown)
		{
			StopAutoComplete(false);
		}

		if (GUI.GetNameOfFocusedControl() != __CommandInputFieldName)
		{
			return;
		}

		// key down events
		if (_AutoCompleting && e.type == EventType.KeyDown)
		{
			switch (e.keyCode)
			{
				case KeyCode.RightArrow:
				case KeyCode.LeftArrow:
				case KeyCode.None:
				case KeyCode.Return:
				case KeyCode.Escape:
					{
						e.Use();
					}
					break;

				default:
					{
						// Any other key ends autocompletion: Space applies the candidate, other
						// keys restore the saved command, and the key then acts normally.
						StopAutoComplete(e.keyCode == KeyCode.Space);
					}
					break;
			}
		}

		// key up events
		if (_AutoCompleting && e.type == EventType.KeyUp)
		{
			// autocompletion
			switch (e.keyCode)
			{
				case KeyCode.RightArrow:
					MoveToNextAutoCompleteText();
					break;

				case KeyCode.LeftArrow:
					MoveToPreviousAutoCompleteText();
					break;

				case KeyCode.Return:
					StopAutoComplete(true);
					break;

				case KeyCode.Escape:
					StopAutoComplete(false);
					break;
			}

			// Use turns the event type into Used, so the history handling below ignores this
			// release.
			e.Use();
		}

		// autocomplete activation
		if (e.type == EventType.KeyDown)
		{
			// Use keeps the space from reaching the field.
			if (e.character == ' ' && e.control)
			{
				StartAutoComplete();
				e.Use();
			}
		}

		// history browsing
		else if (e.type == EventType.KeyUp)
		{
			switch (Event.current.keyCode)
			{
				case KeyCode.UpArrow:
					if (_commandHistory._Count > 0)
					{
						if (_commandHistoryEnumerator == null)
						{
							// The first Up shows the enumerator's starting entry; later presses
							// step back while MoveBack succeeds.
							_commandHistoryEnumerator = _commandHistory.GetFrontEnumerator(false);
							_commandLineTextEditor.text = _commandHistoryEnumerator._Current;
							_commandLineTextEditor.MoveTextEnd();
						}
						else if (_commandHistoryEnumerator.MoveBack())
						{
							_commandLineTextEditor.text = _commandHistoryEnumerator._Current;
							_commandLineTextEditor.MoveTextEnd();
						}
						e.Use();
					}
					break;
				
				case KeyCode.DownArrow:
					if (_commandHistoryEnumerator != null)
					{
						if (_commandHistoryEnumerator.MoveFront())
						{
							_commandLineTextEditor.text = _commandHistoryEnumerator._Current;
							_commandLineTextEditor.MoveTextEnd();
						}
						else
						{
							// Once MoveFront fails, browsing ends and the line is emptied.
							_commandHistoryEnumerator = null;
							_commandLineTextEditor.text = string.Empty;
						}
						e.Use();
					}
					break;
				
				case KeyCode.Escape:
					if (_commandHistoryEnumerator != null)
					{
						_commandHistoryEnumerator = null;
						_commandLineTextEditor.text = string.Empty;
						e.Use();
					}
					break;
				
				case KeyCode.Return:
					var command = _commandLineTextEditor.text;
					// The line is cleared before emitting; EmitCommand records history and runs
					// the command a frame later.
					_commandLineTextEditor.text = string.Empty;
					EmitCommand(command);
					e.Use();
					break;
			}
		}
	}
}
