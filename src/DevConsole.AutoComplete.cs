/*
 * Runs the command line's autocompletion. StartAutoComplete asks the commands manager for
 * candidate texts at the cursor. If there are any, it saves the typed command, writes the current
 * candidate into the line and works out which candidates fit in the box. The two move methods step
 * the shared candidate enumerator and rewrite the line. When the list is too wide, they also
 * rebuild the visible window at its edges. StopAutoComplete applies the candidate or restores the
 * saved command, then clears the state the others rely on, so the move methods assume a started
 * session.
 */
using UnityEngine;

public partial class DevConsole // AutoComplete
{
	/// <summary>
	/// gets whether autocompletion is running or not
	/// </summary>
	private bool _AutoCompleting
	{
		// Autocompletion counts as active exactly while a candidate list is held; StopAutoComplete
		// sets it back to null.
		get { return _autoCompleteTexts != null; }
	}

	/// <summary>
	/// starts the autocompletion of the command line
	/// </summary>
	private void StartAutoComplete()
	{
		var texts = new CircularList<string>(_commandsManager.GetAutoCompleteTexts(_commandLineTextEditor.text, _commandLineTextEditor.cursorIndex), 0);
		// With no candidates nothing is stored, so _AutoCompleting stays false and the typed line
		// is untouched.
		if (texts._Count > 0)
		{
			_autoCompleteTexts = texts;
			_autoCompleteTextsEnumerator = _autoCompleteTexts.GetBackEnumerator(true);
			RefreshAutoCompleteTextsFitting(0, true);
			// When everything fits, the window is forced to span the whole list, 0 to count - 1;
			// otherwise the partial window set by RefreshAutoCompleteTextsFitting stands.
			if (_autoCompleteTextsFitInBox)
			{
				_displayedAutoCompleteTextsIndexRange = new Vector2Int(0, _autoCompleteTexts._Count - 1);
			}

			// Saved before the line is rewritten so that StopAutoComplete(false) can put back the
			// text exactly as typed.
			_autoCompleteCommandBackup = _commandLineTextEditor.text;

			int newCursorIndex;
			_commandLineTextEditor.text = _commandsManager.AutoComplete(_commandLineTextEditor.text, _commandLineTextEditor.cursorIndex, _autoCompleteTextsEnumerator._Current, out newCursorIndex);
			// The cursor stays put and the selection runs to the index AutoComplete returns, so
			// the inserted candidate appears selected.
			_commandLineTextEditor.selectIndex = newCursorIndex;
		}
	}

	/// <summary>
	/// stops the autocompletion, applying the selected text or restoring the command
	/// </summary>
	private void StopAutoComplete(bool apply)
	{
		// Applying needs a valid current candidate; otherwise, or when apply is false, the saved
		// command returns and the selection collapses onto the cursor.
		if (apply && _autoCompleteTextsEnumerator != null && _autoCompleteTextsEnumerator._Valid)
		{
			int newCursorIndex;
			_commandLineTextEditor.text = _commandsManager.AutoComplete(_commandLineTextEditor.text, _commandLineTextEditor.cursorIndex, _autoCompleteTextsEnumerator._Current, out newCursorIndex);
			// Cursor and selection both move to the end of the candidate, leaving nothing
			// selected.
			_commandLineTextEditor.cursorIndex = newCursorIndex;
			_commandLineTextEditor.selectIndex = newCursorIndex;
		}
		else
		{
			_commandLineTextEditor.text = _autoCompleteCommandBackup;
			_commandLineTextEditor.selectIndex = _commandLineTextEditor.cursorIndex;
		}

		_autoCompleteTexts = null;
		_autoCompleteTextsEnumerator = null;
		// The next session then starts with its window anchored on the left.
		_autoCompleteAlignLeft = true;
	}

	/// <summary>
	/// selects the next autocomplete text
	/// </summary>
	private void MoveToNextAutoCompleteText()
	{
		// The index before the step tells whether it crossed the right edge of the visible window.
		int previousIndex = _autoCompleteTextsEnumerator._CurrentIndex;
		_autoCompleteTextsEnumerator.MoveFront();

		int newCursorIndex;
		_commandLineTextEditor.text = _commandsManager.AutoComplete(_commandLineTextEditor.text, _commandLineTextEditor.cursorIndex, _autoCompleteTextsEnumerator._Current, out newCursorIndex);
		_commandLineTextEditor.selectIndex = newCursorIndex;

		// When every candidate fits, the window is the whole list and never scrolls.
		if (!_autoCompleteTextsFitInBox)
		{
			// wrapped around to the first text
			if (_autoCompleteTextsEnumerator._CurrentIndex == 0)
			{
				RefreshAutoCompleteTextsFitting(_autoCompleteTextsEnumerator._CurrentIndex, true);
				_autoCompleteAlignLeft = true;
			}
			// went past the last displayed text
			if (previousIndex == _displayedAutoCompleteTextsIndexRange.y)
			{
				// The window is rebuilt backward so the new text is the rightmost one shown. For
				// example, with window 2..5 and selection 5, stepping to 6 gives a window ending
				// at 6. If the step also wrapped to 0, this refresh overrides the one above.
				RefreshAutoCompleteTextsFitting(_autoCompleteTextsEnumerator._CurrentIndex, false);
				_autoCompleteAlignLeft = false;
			}
		}
	}

	/// <summary>
	/// selects the previous autocomplete text
	/// </summary>
	private void MoveToPreviousAutoCompleteText()
	{
		int previousIndex = _autoCompleteTextsEnumerator._CurrentIndex;
		_autoCompleteTextsEnumerator.MoveBack();

		int newCursorIndex;
		_commandLineTextEditor.text = _commandsManager.AutoComplete(_commandLineTextEditor.text, _commandLineTextEditor.cursorIndex, _autoCompleteTextsEnumerator._Current, out newCursorIndex);
		_commandLineTextEditor.selectIndex = newCursorIndex;

		if (!_autoCompleteTextsFitInBox)
		{
			// wrapped around to the last text
			if (previousIndex == 0)
			{
				// The window is rebuilt backward, ending on the new current text, and aligned
				// right.
				RefreshAutoCompleteTextsFitting(_autoCompleteTextsEnumerator._CurrentIndex, false);
				_autoCompleteAlignLeft = false;
			}
			// went before the first displayed text
			else if (previousIndex == _displayedAutoCompleteTextsIndexRange.x)
			{
				// The window is rebuilt forward so the new current text becomes the leftmost one
				// shown.
				RefreshAutoCompleteTextsFitting(_autoCompleteTextsEnumerator._CurrentIndex, true);
				_autoCompleteAlignLeft = true;
			}
		}
	}

	/// <summary>
	/// computes which autocomplete texts can be displayed starting from the specified index
	/// </summary>
	private void RefreshAutoCompleteTextsFitting(int startIndex, bool moveFront)
	{
		// Walks from startIndex in the chosen direction, adding label widths until the arrowless
		// width is exceeded or the walk comes back to startIndex.
		var iter = new CircularList<string>.Enumerator(_autoCompleteTexts, startIndex, true);
		var labelStyle = _skin.GetStyle(__AutoCompleteLabelStyle);
		var backgroundPadding = _skin.GetStyle(__AutoCompleteBoxBackgroundStyle).padding;
		var labelMargin = _skin.label.margin;
		// Console width in pixels; for example, 0.75 of a 1920-pixel screen gives 1440.
		var consoleWidth = _consoleRelativeSize.x * Screen.width;

		// x : available width with the arrows, y : available width without them
		var availableWidth = new Vector2(
			consoleWidth
				- Mathf.Max(backgroundPadding.left, labelMargin.left)
				- Mathf.Max(backgroundPadding.right, labelMargin.right)
				- _skin.label.CalcSize(new GUIContent(__LeftArrow)).x
				- _skin.label.CalcSize(new GUIContent(__RightArrow)).x
				- Mathf.Max(labelMargin.right, labelStyle.margin.left)
				- Mathf.Max(labelMargin.left, labelStyle.margin.right),
			consoleWidth
				- Mathf.Max(backgroundPadding.left, labelStyle.margin.left)
				- Mathf.Max(backgroundPadding.right, labelStyle.margin.right));

		// Each label after the first adds its larger side margin plus its horizontal padding.
		// Starting at minus one spacing makes the first label add only its own size.
		float spacing = Mathf.Max(labelStyle.margin.left, labelStyle.margin.right) + labelStyle.padding.right + labelStyle.padding.left;
		float width = -spacing;

		_autoCompleteTextsFitInBox = true;
		do
		{
			width += spacing + labelStyle.CalcSize(new GUIContent(iter._Current)).x;
			// The window grows only while the texts still fit beside both arrows, since the arrows
			// are drawn whenever the whole list does not fit.
			if (width <= availableWidth.x)
			{
				// x is the first text shown and y the last in forward order; for example, walking
				// back from 6 to 3 gives (3, 6).
				_displayedAutoCompleteTextsIndexRange = moveFront ? new Vector2Int(startIndex, iter._CurrentIndex) : new Vector2Int(iter._CurrentIndex, startIndex);
			}
			// Passing the arrowless width means the whole list can never fit, so the walk stops
			// and keeps the last window that fitted with arrows.
			if (width > availableWidth.y)
			{
				_autoCompleteTextsFitInBox = false;
				break;
			}

			if (moveFront)
			{
				iter.MoveFront();
			}
			else
			{
				iter.MoveBack();
			}
		} while (iter._CurrentIndex != startIndex);
	}
}
