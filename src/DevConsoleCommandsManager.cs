/*
 * Holds the console's command list and resolves command lines against it. InitCommandsList scans
 * every class of the calling assembly, registers converters and wraps each method or property
 * marked with DevConsoleCommandAttribute as a command. Lookup, help, execution and autocompletion
 * then test parsed arguments against that list in registration order. Execute runs a command only
 * when exactly one matches, and hands unmatched lines to CommandEmitted, where DevConsole handles
 * its built-in commands. InitCommandsList must run first, since _commands is null until then.
 */
using UnityEngine;

using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

public class DevConsoleCommandsManager // Commands Manager
{
	/// <summary>
	/// initializes the list of commands
	/// </summary>
	public void InitCommandsList()
	{
		_commands = new List<DevConsoleCommand>();

		// loop on all types in assmbly
		var types = Assembly.GetCallingAssembly().GetTypes();
		for (int i = 0; i < types.Length; i++)
		{
			// Non-class types are skipped, so members of structs never become commands.
			if (!types[i].IsClass)
			{
				continue;
			}

			// Runs for every class while the commands are listed; argument types are parsed only
			// when a command is completed or run, once every converter exists.
			StringConverters.TryAddConverter(types[i]);

			// find commands
			MethodInfo[] methods = types[i].GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
			for (int j = 0; j < methods.Length; j++)
			{
				// Inherited attributes are included in the search.
				var attributes = methods[j].GetCustomAttributes(true);
				for (int k = 0; k < attributes.Length; k++)
				{
					var attribute = attributes[k] as DevConsoleCommandAttribute;
					if (attribute != null)
					{
						DevConsoleCommand command = new DevConsoleCommand_Method(methods[j], attribute);
						// A member becomes a command only if TryMakeCommandUnique succeeds against
						// those already listed; the break stops at the first matching attribute,
						// so each member yields at most one command.
						if(command.TryMakeCommandUnique(_commands))
						{
							_commands.Add(command);
						}			
						break;
					}
				}
			}

			// find commands
			PropertyInfo[] properties = types[i].GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
			for (int j = 0; j < properties.Length; j++)
			{
				var attributes = properties[j].GetCustomAttributes(true);
				for (int k = 0; k < attributes.Length; k++)
				{
					var attribute = attributes[k] as DevConsoleCommandAttribute;
					if (attribute != null)
					{
						DevConsoleCommand command = new DevConsoleCommand_Property(properties[j], attribute);
						if(command.TryMakeCommandUnique(_commands))
						{
							_commands.Add(command);
						}
						break;
					}
				}
			}
		}
	}
	/// <summary>
	/// Registration order decides which command GetCommand and GetHelp return when several are
	/// compatible.
	/// </summary>
	private List<DevConsoleCommand> _commands;

	/// <summary>
	/// notifies that a command should be executed
	/// </summary>
	public event Action<string[]> CommandEmitted;

	/// <summary>
	/// gets the first command compatible with the specified command line
	/// </summary>
	public DevConsoleCommand GetCommand(string commandName)
	{
		// The whole line is parsed, so the first command compatible with the arguments typed so
		// far is returned; the console uses it for the help box.
		var arguments = DevConsoleCommandHelpers.ParseCommand(commandName);
		for (int i = 0; i < _commands.Count; i++)
		{
			if (_commands[i].IsCompatible(arguments))
			{
				return _commands[i];
			}
		}
		return null;
	}

	/// <summary>
	/// gets the help of the specified command
	/// </summary>
	public string GetHelp(string commandName = null)
	{
		if (!string.IsNullOrEmpty(commandName))
		{
			for (int i = 0; i < _commands.Count; i++)
			{
				// Compatibility is tested as if the name were the whole line; when nothing
				// matches, the result is an empty string.
				if (_commands[i].IsCompatible(new string[] { commandName }))
				{
					return _commands[i].GetHelp();
				}
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// gets the hotkeys help, and the help of all commands if full
	/// </summary>
	public string GetHelp(bool full)
	{
		var text = new StringBuilder("               <b>--- Hotkeys ---</b>\r\nReturn                          => send command\r\n---\r\nUp/Down                         => browse the history\r\nEscape                          => stop history browsing\r\n---\r\nCtrl + Space                    => start autocomplete\r\nSpace/Return                    => apply autocomplete\r\nLeft/Right                      => browse autocomplete\r\nAny key (while in autocomplete) => stop autocomplete");
		// With full set, each command's help follows the hotkeys, one per line.
		if (full)
		{
			text.AppendLine("\n\n              <b>--- Commands ---</b>");
			for (int i = 0; i < _commands.Count; i++)
			{
				text.AppendLine(_commands[i].GetHelp());
			}
		}
		text.AppendLine();
		return text.ToString();
	}

	/// <summary>
	/// executes the command and returns its output
	/// </summary>
	public string Execute(string command)
	{
		var output = new StringBuilder();
		var arguments = DevConsoleCommandHelpers.ParseCommand(command);
		// When parsing yields no arguments, the output is empty.
		if (arguments.Length > 0)
		{
			var compatibleCommands = new List<DevConsoleCommand>();
			for (int i = 0; i < _commands.Count; i++)
			{
				if (_commands[i].IsCompatible(arguments))
				{
					compatibleCommands.Add(_commands[i]);
				}
			}

			// Ambiguity is reported by listing the candidate names instead of running any of them.
			if (compatibleCommands.Count > 1)
			{
				output.AppendLine("There are multiple compatible commands :");
				for (int i = 0; i < compatibleCommands.Count; i++)
				{
					output.AppendLine("- " + compatibleCommands[i].GetName());
				}
			}
			else if (compatibleCommands.Count == 1)
			{
				var result = compatibleCommands[0].Execute(arguments);
				if (result != null)
				{
					// A single match runs, and its result is printed through ToString unless it is
					// null.
					output.AppendLine(result.ToString());
				}
			}
			else
			{
				// Unmatched lines go to subscribers, such as DevConsole's handler for Clear, Hide
				// and Help; those handlers write their own output, so this returns an empty
				// string.
				CommandEmitted(arguments);
			}
		}
		return output.ToString();
	}

	/// <summary>
	/// gets the autocompletion texts for the specified arguments and cursor positions
	/// </summary>
	public List<string> GetAutoCompleteTexts(string command, int cursorIndex)
	{
		var ret = new List<string>();

		int argumentIndex;
		// argumentIndex is the index of the argument under the cursor.
		var arguments = DevConsoleCommandHelpers.ParseCommand(command, cursorIndex, out argumentIndex);

		if (arguments.Length > 0)
		{
			for (int i = 0; i < _commands.Count; i++)
			{
				ret.AddRange(_commands[i].GetAutoCompleteTexts(arguments, argumentIndex));
			}

			// Only while the first argument is being typed are the DevConsoleCommandClass texts
			// added after the commands' texts.
			if (argumentIndex == 0)
			{
				ret.AddRange(DevConsoleCommandClass.GetAutoCompleteTexts(arguments[0]));
			}
		}

		return ret;
	}

	/// <summary>
	/// autocompletes the command using the supplied argument details
	/// </summary>
	public string AutoComplete(string command, int cursorIndex, string text, out int newCursorIndex)
	{
		// Stays -1 when no branch sets it, for example with a null command or a negative cursor.
		newCursorIndex = -1;

		if (command != null && cursorIndex >= 0)
		{
			int argumentIndex = 0;
			Vector2Int argumentRange = new Vector2Int(-1, -1);

			var quote = false;
			var start = -1;
			// start marks the current token's first character, after any opening quote, and is -1
			// between tokens.
			for (int i = 0; i < command.Length; i++)
			{
				if (start >= 0)
				{
					// An unquoted token ends at a space, and a quoted one at a quote not preceded
					// by a backslash. i is the delimiter's index, so Substring(i) keeps the
					// delimiter.
					if ((!quote && command[i] == ' ') || (quote && command[i] == '\"' && command[i - 1] != '\\'))
					{
						argumentIndex++;

						if (cursorIndex >= start && cursorIndex <= i)
						{
							newCursorIndex = start + text.Length;
							// The first argument is not replaced yet, because the next token
							// decides whether a -- specifier is replaced along with it.
							if (argumentIndex == 1)
							{
								argumentRange = new Vector2Int(start, i);
							}
							else
							{
								return command.Substring(0, start) + text + command.Substring(i);
							}
						}
						else if (argumentRange.x >= 0)
						{
							if (command.Substring(start, i - start).StartsWith("--"))
							{
								// For example, "hel --x a" with the cursor at 2 and text "help"
								// gives "help a": the name and the specifier are replaced
								// together.
								return command.Substring(0, argumentRange.x) + text + command.Substring(i);
							}
							// When the next token is not a specifier, only the first argument is
							// replaced and the rest of the line is kept.
							return command.Substring(0, argumentRange.x) + text + command.Substring(argumentRange.y);
						}

						start = -1;

					}
					else if (i == command.Length - 1)
					{
						argumentIndex++;

						if (cursorIndex >= start)
						{
							newCursorIndex = start + text.Length;
							// The last character belongs to the token, so the whole tail is
							// replaced. For example, "set val" with the cursor at 5 and text
							// "value" gives "set value" and newCursorIndex 9.
							return command.Substring(0, start) + text;
						}
						else if (argumentRange.x >= 0)
						{
							if (command.Substring(start, command.Length - start).StartsWith("--"))
							{
								return command.Substring(0, argumentRange.x) + text;
							}
							return command.Substring(0, argumentRange.x) + text + command.Substring(argumentRange.y);
						}
					}
				}
				else if (command[i] != ' ') // start == -1
				{
					quote = command[i] == '\"';
					start = quote ? i + 1 : i;
					// After a quote, scanning resumes past it; otherwise it resumes on the same
					// character, which is then treated as part of the token.
					i = start - 1;
				}
			}

			// Reached when the first argument ended at a delimiter and no token followed; for
			// example, "hel " with text "help" gives "help ".
			if (argumentRange.x >= 0)
			{
				return command.Substring(0, argumentRange.x) + text + command.Substring(argumentRange.y);
			}

			// When the cursor is past every token, such as after a trailing space, the text is
			// appended.
			if (cursorIndex >= command.Length)
			{
				newCursorIndex = command.Length + text.Length;
				return command + text;
			}
		}

		// A cursor on a space between tokens, for example, leaves the command unchanged with
		// newCursorIndex -1.
		return command;
	}
}
