using System.Text;

using UnityEngine;

public partial class DevConsole : MonoBehaviour
{
	#region _Var
	[SerializeField]
	private GUISkin _skin;
	
	[SerializeField]
	private int _commandHistoryMaxCount = 100;
	
	[SerializeField, Tooltip("the size is relative to the screen size")]
	private Vector2 _consoleRelativeSize = new Vector2(0.75f, 0.5f);
	private TextEditor _commandLineTextEditor;                          /// stores the command being edited
	private Vector2 _scrollbarPosition;                           /// position of the scrollbars in the text displayings
	private bool _visible;                                /// whether the console is displayed or not
	private bool _visibilitySwitched;                     /// saves the fact the console visibility was switched (used in OnGUI)
	private CircularList<string> _commandHistory;                       /// history of the commands
	/// <summary>
	/// Null when not browsing history; Up creates it at the newest entry, Down past the newest or
	/// Escape resets it to null.
	/// </summary>
	private CircularList<string>.Enumerator _commandHistoryEnumerator;
	private DevConsoleCommandsManager _commandsManager = new DevConsoleCommandsManager();

	private const string __CommandInputFieldName = "CommandInputField";
	private const string __LogTextAreaStyle = "label";                  /// GUIStyle used for the log
	private const string __LogBackgroundStyle = "background";           /// GUIStyle used for the log's background
	private const string __CommandLineBackgroundStyle = "background";   /// GUIStyle used for the command line's background
	private const string __HelpBoxBackgroundStyle = "background"; /// GUIStyle used for the command's help box's background
	/// <summary>
	/// Measured on the previous Repaint, so it is zero on the first frame the console is drawn.
	/// </summary>
	private float _commandLineHeight;                                   /// command line's height
	private float _helpBoxHeight;                                 /// command's infos height

	private const string __AutoCompleteBoxBackgroundStyle = "background";    /// GUILabelStyle used for the autocomplete text area's background
	private const string __SelectedAutoCompleteLabelStyle = "selectedautocompletelabel";    /// GUILabelStyle used for the selected autocomplete text
	private const string __AutoCompleteLabelStyle = "autocompletelabel";    /// GUILabelStyle used for the unselected autocomplete texts
	private string _autoCompleteCommandBackup = null;                   /// backup of the command before beginning auto completion
	private CircularList<string> _autoCompleteTexts = null;             /// current autocomplete texts
	/// <summary>
	/// Tracks the selected suggestion; null whenever autocompletion is not running.
	/// </summary>
	private CircularList<string>.Enumerator _autoCompleteTextsEnumerator;
	private float _autoCompleteBoxHeight;                               /// current autocomplete text's height
	private bool _autoCompleteTextsFitInBox;                            /// describes if all autocomplete texts fit in the alloted horizontal space
	/// <summary>
	/// Indices into the autocomplete list, x the first shown and y the last shown; both may wrap
	/// since the list is circular.
	/// </summary>
	private Vector2Int _displayedAutoCompleteTextsIndexRange;           /// range of displayed autocomplete texts when not sufficient horizontal space

	/// <summary>
	/// When false the visible window is pinned to the right edge, used after moving backwards past
	/// the start.
	/// </summary>
	private bool _autoCompleteAlignLeft = true;

	private const string __LeftArrow = "<";
	private const string __RightArrow = ">";

	StringBuilder _log = new StringBuilder();                           /// the log describes all outputs including the command line
	#endregion

	#region Builtin Commands
	/// <summary>
	/// Fallback for input that matched no registered command; Help accepts zero or one extra
	/// argument, and "--all" lists every command.
	/// </summary>
	private void OnCommandEmitted(string[] arguments)
	{
		// Arguments are never empty here because the manager only raises this event when parsing
		// gave at least one argument.
		if (arguments.Length == 1 && arguments[0] == "Clear")
		{
			Clear();
		}
		else if (arguments.Length == 1 && arguments[0] == "Hide")
		{
			Visible = false;
		}
		else if (arguments.Length <= 2 && arguments[0] == "Help")
		{
			if (arguments.Length == 1)
			{
				AppendText(_commandsManager.GetHelp(false)+"\n");
			}
			else if (arguments[1] == "--all")
			{
				AppendText(_commandsManager.GetHelp(true)+"\n");
			}
			else
			{
				AppendText(_commandsManager.GetHelp(arguments[1])+"\n");
			}
		}
	}

	/// <summary>
	/// notes that the console visibility was switched
	/// </summary>
	private void OnDisplayed(bool visible)
	{
		// Consumed in OnGUI, which moves keyboard focus to the command line once after the console
		// is shown.
		_visibilitySwitched = true;
	}
	#endregion
}
