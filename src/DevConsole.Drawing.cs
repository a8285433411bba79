/*
 * Draws the visible console on each GUI pass, stacked up from the screen bottom. The command line
 * is lowest, with the autocomplete box and the matching command's help box above it and the log
 * filling the rest. Heights of the command line and both boxes are measured on Repaint and used on
 * the next pass to place the areas, so the layout settles one pass after a change. Input is
 * handled inside the command-line area, and the field's TextEditor is captured once the field has
 * focus. Afterwards, an F2 release hides the console and a pending show focuses the field.
 */
using UnityEngine;

public partial class DevConsole // Drawing
{
	/// <summary>
	/// Draws the console
	/// </summary>
	private void OnGUI()
	{
		if (!Visible)
		{
			// While hidden, a pending visibility switch is dropped so it cannot move focus later.
			if (_visibilitySwitched)
			{
				_visibilitySwitched = false;
			}
			return;
		}

		// Init does nothing after its first run, so calling it every pass is harmless.
		Init();

		var previousSkin = GUI.skin;
		GUI.skin = _skin;
		float height;
		
		var size = Vector2.Scale(new Vector2(Screen.width, Screen.height), _consoleRelativeSize);
		// The help box appears only when the current text matches a command; the empty string is
		// matched until the editor is captured.
		var helpBox = _commandsManager.GetCommand(_commandLineTextEditor == null ? string.Empty : _commandLineTextEditor.text);
		bool drawHelpBox = helpBox != null;
		
		// draw the command line
		#region Command Line
		GUILayout.BeginArea(new Rect(0, Screen.height - _commandLineHeight, size.x, _commandLineHeight));
		GUILayout.BeginHorizontal(__CommandLineBackgroundStyle);
		GUILayout.Label("> ", GUILayout.ExpandWidth(false));

		if (Event.current.type != EventType.Repaint || Event.current.type != EventType.Layout) // Cant CheckInputsForCommandInputField because one is executed after textfield update, resulting in crash
		{
			CheckInputsForCommandInputField();
		}
		// command area
		GUI.SetNextControlName(__CommandInputFieldName);
		// The returned string is discarded; the shown text comes from the captured TextEditor,
		// which the input and autocomplete code rewrite directly.
		GUILayout.TextField(_commandLineTextEditor != null ? _commandLineTextEditor.text : string.Empty);

		if (GUI.GetNameOfFocusedControl() == __CommandInputFieldName && _commandLineTextEditor == null)
		{
			// The editor is the state object of the focused control, so it can be fetched only
			// after the named field gains focus.
			_commandLineTextEditor = GUIUtility.GetStateObject(typeof(TextEditor), GUIUtility.keyboardControl) as TextEditor;
		}

		GUILayout.EndHorizontal();
		if (Event.current.type == EventType.Repaint)
		{
			// Real rect sizes exist only on Repaint, so the height is stored for the next pass's
			// layout.
			_commandLineHeight = GUILayoutUtility.GetLastRect().height;
		}
		GUILayout.EndArea();
		#endregion

		// draw the log
		#region Log
		height = size.y - _commandLineHeight;
		GUILayout.BeginArea(new Rect(0, Screen.height - size.y, size.x, height));
		GUILayout.BeginVertical(__LogBackgroundStyle);
		_scrollbarPosition = GUILayout.BeginScrollView(_scrollbarPosition);
		GUILayout.TextArea(_log.ToString(), __LogTextAreaStyle);
		if (_AutoCompleting)
		{
			// Space at the bottom of the log matches the boxes drawn over it, so the last log
			// lines can still scroll into view.
			GUILayout.Space(_autoCompleteBoxHeight);
		}
		if (drawHelpBox)
		{
			GUILayout.Space(_helpBoxHeight);
		}
		GUILayout.EndScrollView();
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
		#endregion

		// draw autocomplete
		if (_AutoCompleting)
		{
			#region AutoComplete
			height = _autoCompleteBoxHeight;
			GUILayout.BeginArea(new Rect(0, Screen.height - _commandLineHeight - _autoCompleteBoxHeight, size.x, height));
			GUILayout.BeginHorizontal(__AutoCompleteBoxBackgroundStyle);
			if (!_autoCompleteTextsFitInBox)
			{
				GUILayout.Label(__LeftArrow, GUILayout.ExpandWidth(false), GUILayout.ExpandHeight(false));

				// Flexible space before the labels pushes them against the right arrow; placed
				// after them, it pushes them against the left arrow.
				if (!_autoCompleteAlignLeft)
				{
					GUILayout.FlexibleSpace();
				}
			}

			// Labels run forward from x to y, wrapping past the list end if needed; the selected
			// candidate gets the selected style.
			var iter = new CircularList<string>.Enumerator(_autoCompleteTexts, _displayedAutoCompleteTextsIndexRange.x, true);
			do
			{
				GUILayout.Label(iter._Current, iter._CurrentIndex != _autoCompleteTextsEnumerator._CurrentIndex ? __AutoCompleteLabelStyle : __SelectedAutoCompleteLabelStyle, GUILayout.ExpandWidth(false), GUILayout.ExpandHeight(false));
				iter.MoveFront();
			} while (iter._CurrentIndex != _displayedAutoCompleteTextsIndexRange.y && _displayedAutoCompleteTextsIndexRange.x != _displayedAutoCompleteTextsIndexRange.y);
			// The loop stops before drawing y, so y is drawn here unless the window holds one
			// text, which the loop already drew.
			if (_displayedAutoCompleteTextsIndexRange.x != _displayedAutoCompleteTextsIndexRange.y)
			{
				GUILayout.Label(iter._Current, iter._CurrentIndex != _autoCompleteTextsEnumerator._CurrentIndex ? __AutoCompleteLabelStyle : __SelectedAutoCompleteLabelStyle, GUILayout.ExpandWidth(false), GUILayout.ExpandHeight(false));
			}

			if (!_autoCompleteTextsFitInBox)
			{
				if (_autoCompleteAlignLeft)
				{
					GUILayout.FlexibleSpace();
				}

				GUILayout.Label(__RightArrow, GUILayout.ExpandWidth(false), GUILayout.ExpandHeight(false));
			}
			
			GUILayout.EndHorizontal();
			if (Event.current.type == EventType.Repaint)
			{
				_autoCompleteBoxHeight = GUILayoutUtility.GetLastRect().height;
			}
			GUILayout.EndArea();
			#endregion
		}

		// draw the info box
		if (drawHelpBox)
		{
			#region Command's Help
			height = _helpBoxHeight;
			// The help box sits above the autocomplete box when one is shown, otherwise right
			// above the command line.
			GUILayout.BeginArea(new Rect(0, Screen.height - _commandLineHeight - (_AutoCompleting ? _autoCompleteBoxHeight : 0) - _helpBoxHeight, size.x, height));
			GUILayout.BeginHorizontal(__HelpBoxBackgroundStyle);
			GUILayout.Label(helpBox.GetHelp());
			GUILayout.EndHorizontal();
			if (Event.current.type == EventType.Repaint)
			{
				_helpBoxHeight = GUILayoutUtility.GetLastRect().height;
			}
			GUILayout.EndArea();
			#endregion
		}
		
		GUI.skin = previousSkin;

		// if F2 is released, hide the console
		if (Event.current.type == EventType.KeyUp && Event.current.keyCode == KeyCode.F2)
		{
			// Setting Visible raises Displayed, which sets _visibilitySwitched; below, the flag is
			// only cleared because the console is now hidden.
			Visible = false;
		}
		if (_visibilitySwitched)
		{
			if (Visible)
			{
				GUI.FocusControl(__CommandInputFieldName);
			}
			_visibilitySwitched = false;
		}
	}
}
