using System;
using System.Collections;
using System.Text;

using UnityEngine;

public partial class DevConsole // API
{
	/// <summary>
	/// sets up the console
	/// </summary>
	public void Init()
	{
		// Safe to call every frame; OnGUI calls it on each draw and only the first call registers
		// commands and handlers.
		if (!_Inited)
		{
			_commandsManager.InitCommandsList();
			// The history size is read once here, so the serialized value must be set before the
			// first Init.
			_commandHistory = new CircularList<string>(_commandHistoryMaxCount);
			CommandEmitted += OnCommandEmitted;
			Displayed += OnDisplayed;
			AppendText("Use the command \"Help\" for basic hotkeys\n");

			_Inited = true;
		}
	}

	/// <summary>
	/// link to existing commands
	/// </summary>
	public event Action<string[]> CommandEmitted
	{
		// Forwards to the manager, so subscribers only hear commands that no registered command
		// matched.
		add { _commandsManager.CommandEmitted += value; }
		remove { _commandsManager.CommandEmitted -= value; }
	}

	/// <summary>
	/// gets whether the console is Inited
	/// </summary>
	public bool _Inited { get; private set; }

	/// <summary>
	/// gets or sets whether the console is displayed or not
	/// </summary>
	public bool Visible
	{
		get
		{
			return _visible;
		}
		set
		{
			if (_visible != value)
			{
				_visible = value;
				// Raised only on an actual change, so setting the same value twice does not
				// refocus the command line.
				if (Displayed != null)
				{
					Displayed(value);
				}
			}
		}
	}

	/// <summary>
	/// link to check if the console is displayed or not
	/// </summary>
	public event Action<bool> Displayed;

	/// <summary>
	/// emits the command
	/// </summary>
	public void EmitCommand(string command)
	{
		if (_Inited)
		{
			StartCoroutine(EmitCommand_Coroutine(command));
		}
		else
		{
			TPDebug.LogError("Init the console before using it");
		}
	}

	/// <summary>
	/// emits the command after waiting for one frame
	/// </summary>
	protected IEnumerator EmitCommand_Coroutine(string command)
	{
		// add the command to the history
		if (!String.IsNullOrEmpty(command))
		{
			// Adding a command ends history browsing so the next Up starts from the newest entry.
			_commandHistoryEnumerator = null;
			_commandHistory.Add(command);
		}
		// Echoed before the one-frame wait so the typed line appears in the log ahead of the
		// command's output.
		AppendText("> " + command + "\n");

		yield return null;

		// execute the command and output the result
		AppendText(_commandsManager.Execute(command));
	}

	/// <summary>
	/// append text to the console.
	/// </summary>
	public void AppendText(string text)
	{
		_log.Append(text);
		// Scrolls the log to the bottom; the scroll view clamps this to the real content height.
		_scrollbarPosition.y = float.MaxValue;
	}

	/// <summary>
	/// clears the log
	/// </summary>
	public void Clear()
	{
		_log = new StringBuilder();
	}
}
