using System;

/// <summary>
/// marks a method or a property as a console command
/// </summary>
[AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
public class DevConsoleCommandAttribute : Attribute
{
	private string _specifier;

	public string Name;

	public DevConsoleCommandOptions Options;

	/// <summary>
	/// gets or sets the specifier, always prefixed with "--"
	/// </summary>
	public string Specifier
	{
		get
		{
			return _specifier;
		}
		set
		{
			// Null or empty leaves the specifier unchanged; otherwise leading dashes are
			// normalised, e.g. "-v" and "v" both give "--v".
			if (!string.IsNullOrEmpty(value))
			{
				_specifier = "--" + value.TrimStart('-');
			}
		}
	}
}
