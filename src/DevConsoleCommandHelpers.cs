/*
 * Colors type names with rich-text tags for help output and splits a console line into arguments.
 * RichTextColoredToString checks the keyword alias table first, then enums, then any other type.
 * ParseCommand reads the line once, keeping quoted spans whole and noting which argument holds the
 * cursor, for auto-completion.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Rich text colouring of types and command line parsing used by the console.
/// </summary>
public static class DevConsoleCommandHelpers
{
    public const string __KeywordColor = "#569CD6";
    public const string __TypeColor = "#4EC9B0";
    public const string __EnumValueColor = "#B8D7A3";
    public const string __DefaultValueColor = "#7F7F7F";

    /// <summary>
    /// Types here print as their C# keyword, such as int for Int32. Lookup is by exact Type, so
    /// int? or int[] fall through to the later branches.
    /// </summary>
    public static readonly Dictionary<Type, string> __StandardTypeAliases = new Dictionary<Type, string>
    {
        { typeof(byte), "byte" },
        { typeof(sbyte), "sbyte" },
        { typeof(short), "short" },
        { typeof(ushort), "ushort" },
        { typeof(int), "int" },
        { typeof(uint), "uint" },
        { typeof(long), "long" },
        { typeof(ulong), "ulong" },
        { typeof(float), "float" },
        { typeof(double), "double" },
        { typeof(decimal), "decimal" },
        { typeof(object), "object" },
        { typeof(bool), "bool" },
        { typeof(char), "char" },
        { typeof(string), "string" },
        { typeof(void), "void" }
    };

    /// <summary>
    /// Type name colored like in a code editor (keywords, enums, other types)
    /// </summary>
    /// <param name="target"></param>
    /// <returns></returns>
    public static string RichTextColoredToString(this Type target)
    {
        if (__StandardTypeAliases.ContainsKey(target))
        {
            return $"<color={__KeywordColor}>{__StandardTypeAliases[target]}</color>";
        }
        // Enums and other types print Type.Name only, so the namespace is dropped.
        if (target.IsEnum)
        {
            return $"<color={__EnumValueColor}>{target.Name}</color>";
        }
        return $"<color={__TypeColor}>{target.Name}</color>";
    }

    public static string[] ParseCommand(string command)
    {
        int editedArgumentIndex;
        // A cursor of -1 lies before every argument start, so the edited index stays -1 and is
        // dropped.
        return ParseCommand(command, -1, out editedArgumentIndex);
    }

    /// <summary>
    /// Splits the command line on spaces, keeping quoted arguments together (\" escapes a quote)
    /// and gives the index of the argument under the cursor
    /// </summary>
    /// <param name="command"></param>
    /// <param name="cursorIndex"></param>
    /// <param name="currentlyEditedArgumentIndex"></param>
    /// <returns></returns>
    public static string[] ParseCommand(string command, int cursorIndex, out int currentlyEditedArgumentIndex)
    {
        currentlyEditedArgumentIndex = -1;
        List<string> res = new List<string>();
        if (command != null)
        {
            bool inQuotes = false;
            int argumentStart = -1;
            for (int i = 0; i < command.Length; i++)
            {
                if (argumentStart >= 0)
                {
                    // && binds tighter than ||: an unquoted argument ends at a space, and a quoted
                    // one only at a quote not preceded by a backslash. Every backslash is then
                    // stripped. Example: say "a b" 3 gives say, a b and 3.
                    if (!inQuotes && command[i] == ' ' || inQuotes && command[i] == '"' && command[i - 1] != '\\')
                    {
                        if (cursorIndex >= argumentStart && cursorIndex <= i)
                        {
                            currentlyEditedArgumentIndex = res.Count;
                        }
                        res.Add(command.Substring(argumentStart, i - argumentStart).Replace("\\", string.Empty));
                        argumentStart = -1;
                    }
                    else if (i == command.Length - 1)
                    {
                        // Reaching the end of the line inside an argument keeps the rest of the
                        // line, so an unclosed quote runs to the end. Being last, this argument
                        // needs no upper bound on the cursor.
                        if (cursorIndex >= argumentStart)
                        {
                            currentlyEditedArgumentIndex = res.Count;
                        }
                        res.Add(command.Substring(argumentStart, command.Length - argumentStart).Replace("\\", string.Empty));
                    }
                }
                else if (command[i] != ' ')
                {
                    inQuotes = command[i] == '"';
                    argumentStart = inQuotes ? i + 1 : i;
                    // The loop's i++ then lands on argumentStart, so an unquoted argument's first
                    // character is read again in argument mode. This is how a one-character last
                    // argument still reaches the end-of-line branch.
                    i = argumentStart - 1;
                }
            }
            // A cursor past the end and outside any argument means a new argument is being typed:
            // 'help ' with cursor 5 gives index 1, one past the array.
            if (cursorIndex >= command.Length && currentlyEditedArgumentIndex < 0)
            {
                currentlyEditedArgumentIndex = res.Count;
            }
        }
        return res.ToArray();
    }
}
