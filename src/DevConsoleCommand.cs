using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;

/// <summary>
/// Represent a command usable in console. Search implementation for commands through your code !
/// </summary>
public abstract class DevConsoleCommand
{
    /// <summary>
    /// Represent if the command name and type specification must be taken into account
    /// </summary>
    public enum E_NameDepth
    {
        NameOnly,
        Class,
        Namespace
    }

    protected string _name;
    public DevConsoleCommandClass Class;
    public string Specifier; //Ensured to begin with --
    public DevConsoleCommandOptions Options;
    public E_NameDepth NameDepth;

    /// <summary>
    /// Invoke or set of property or get of property. Auto-complete needs a separate function.
    /// </summary>
    /// <param name="arguments"></param>
    public abstract object Execute(params string[] arguments);

    /// <summary>
    /// This command's name is matching if there is no other command with the same name or if
    /// there is, then this one has a Specifier
    /// NAME [--Specifier]
    /// </summary>
    /// <param name="memberInfo"></param>
    /// <param name="attribute"></param>
    protected DevConsoleCommand(MemberInfo memberInfo, DevConsoleCommandAttribute attribute)
    {
        // An empty or null attribute name falls back to the member's own name, so the attribute
        // only needs a name to rename.
        _name = string.IsNullOrEmpty(attribute.Name) ? memberInfo.Name : attribute.Name;
        // Class is shared per declaring type, so two commands of the same type compare equal with
        // == in TryMakeCommandUnique.
        Class = DevConsoleCommandClass.Get(memberInfo.DeclaringType);
        Specifier = attribute.Specifier;
        Options = attribute.Options;
    }

    /// <summary>
    /// Called before starting console execution.
    /// If namespace is not required, forget about it !
    /// </summary>
    /// <param name="otherCommands"></param>
    public bool TryMakeCommandUnique(List<DevConsoleCommand> otherCommands)
    {
        // Each pair is seen twice, once from each side, so a command can be adjusted both as this
        // and as otherCommands[i].
        for (int i = 0; i < otherCommands.Count; i++)
        {
            // The list is expected to exclude this command; if it contained it, a command would
            // clash with itself and get a specifier.
            if (GetName(E_NameDepth.NameOnly, false) == otherCommands[i].GetName(E_NameDepth.NameOnly, false))
            {
                //Now the task is to make each one's name depth one step further
                if (Class == otherCommands[i].Class)
                {
                    //Pour les commandes dans le même namespace : 
                    //If no specifier -> generate one
                    //Else -> Add a one to the specifier
                    if (Specifier == otherCommands[i].Specifier)
                    {
                        if (string.IsNullOrEmpty(Specifier))
                        {
                            // First clash with no specifier: this command becomes NAME --N, N being the
                            // lowest number not yet used by a same-named command of this class, while
                            // the other keeps no specifier.
                            int n = 1;
                            while (otherCommands.Exists(c => c.Class == Class && c.GetName(E_NameDepth.NameOnly, false) == GetName(E_NameDepth.NameOnly, false) && c.Specifier == "--" + n)) n++;
                            Specifier = "--" + n;
                        }
                        else
                        {
                            // The trailing digits of the other specifier are bumped: "--1" gives
                            // "--2", "--A" has no digits so num is 0 and the result is "--A1".
                            string specifierNumber = Regex.Match(otherCommands[i].Specifier, @"\d+$").Value;
                            int.TryParse(specifierNumber, out int num);
                            num++;
                            Specifier = otherCommands[i].Specifier.Substring(0, otherCommands[i].Specifier.Length - specifierNumber.Length) + num;
                        }
                        // A clash inside one class is settled by renaming the specifier, never by
                        // deepening the name.
                        TPDebug.LogWarning($"Specifier conflict for {otherCommands[i].GetName()} : Generating a different one {Specifier}\n");
                    }
                }
                else if (Class._Name == otherCommands[i].Class._Name)
                {
                    //Pour les commandes dans des namespaces différents mais avec le même nom de classe, on utilisera Class.Name en plus du command.Name à l'avenir
                    NameDepth = otherCommands[i].NameDepth = E_NameDepth.Namespace;
                }
                else
                {
                    //On fera donc appel à Main.Name en plus de command.Name
                    if (NameDepth == E_NameDepth.NameOnly) NameDepth = E_NameDepth.Class;
                    // Depth only grows here, so a command already set to Namespace by an earlier
                    // clash is not lowered to Class.
                    if (otherCommands[i].NameDepth == E_NameDepth.NameOnly) otherCommands[i].NameDepth = E_NameDepth.Class;
                }
            }
        }
        // Always true; every clash is resolved in place rather than reported.
        return true;
    }

    /// <summary>
    /// Uses the current name depth and if the specifier is needed
    /// </summary>
    /// <returns></returns>
    public string GetName() => GetName(NameDepth, !string.IsNullOrEmpty(Specifier));

    /// <summary>
    /// With choice on header depth and if the specifier is needed
    /// </summary>
    /// <param name="depth"></param>
    /// <param name="withSpecifier"></param>
    /// <returns></returns>
    public string GetName(E_NameDepth depth, bool withSpecifier)
    {
        // An unknown depth value yields an empty name rather than throwing.
        string res = string.Empty;
        switch(depth)
        {
            case E_NameDepth.NameOnly:
                res = _name;
                break;
            case E_NameDepth.Class:
                res = Class._Name + "." + _name;
                break;
            case E_NameDepth.Namespace:
                res = Class._FullName + "." + _name;
                break;
        }
        // An empty specifier is never appended, so GetName(depth, true) equals the plain name for
        // commands without one.
        if (withSpecifier && !string.IsNullOrEmpty(Specifier))
        {
            res += " " + Specifier;
        }
        return res;
    }

    public virtual string GetHelp()
    {
        return GetName();
    }

    /// <summary>
    /// Commande name or argument. Using name depth & argument index
    /// Name if enough to guess
    /// Specifier is asked if it is needed to guess (note that arguments.Length = argumentIndex)
    /// Parameters are asked according to the other arguments
    /// Be careful with specifiers and argument index, command name is in the same list in arguments[0] !
    /// </summary>
    /// <param name="arguments"></param>
    /// <param name="argumentIndex"></param>
    public virtual List<string> GetAutoCompleteTexts(string[] arguments, int argumentIndex)
    {
        List<string> res = new List<string>();

        // argumentIndex may equal arguments.Length when the cursor sits after the last argument on
        // a new, empty one.
        if (argumentIndex <= arguments.Length)
        {
            if (argumentIndex == 0) //Command name (can be anything during the write process)
            {
                if (arguments.Length > 0 && !string.IsNullOrEmpty(arguments[0]))
                {
                    string[] names = arguments[0].Split('.');
                    // Only the part after the last dot is matched against the bare name, so
                    // "Cls.Na" completes like "Na".
                    string endOfName = names[names.Length - 1];
                    //Testing directly this command if no further ifs, which is why having distinct NameDepth matter here
                    if (!string.IsNullOrEmpty(arguments[0]) && GetName(E_NameDepth.NameOnly, false).StartsWith(endOfName, StringComparison.InvariantCultureIgnoreCase))
                    {
                        // The typed prefix before the last dot is kept and the full bare name
                        // appended: "Cls.Na" with name "Name" becomes "Cls.Name".
                        endOfName = (endOfName.Length > 0 ? arguments[0].Remove(arguments[0].Length - endOfName.Length) : arguments[0]) + GetName(E_NameDepth.NameOnly, false);
                        //Pour chaque nom possible, si la suite est une nom valide pour l'exécution, on l'ajoute dans la liste des noms
                        if (IsOneOfNames(endOfName, false))
                        {
                            string fullName = GetName(NameDepth, false);
                            // The longer of what was typed and the name at the current depth is
                            // offered, so a qualified entry is not shortened to a bare one.
                            res.Add((endOfName.Length > fullName.Length ? endOfName : fullName) + (!string.IsNullOrEmpty(Specifier) ? " " + Specifier : string.Empty));
                        }
                    }
                }
            }
            else if (argumentIndex == 1 && arguments.Length > 1 && arguments[1].StartsWith("--", StringComparison.InvariantCultureIgnoreCase))
            {
                // Specifiers are only proposed when the second argument already starts with "--".
                if (IsOneOfUniqueNames(arguments[0], false) && !string.IsNullOrEmpty(Specifier) && Specifier.StartsWith(arguments[1], StringComparison.InvariantCultureIgnoreCase))
                {
                    res.Add(Specifier);
                }
            }
            else if(argumentIndex >= 1)
            {
                // A second argument starting with "--" is treated as the specifier and must match
                // exactly before parameters are proposed.
                if (IsOneOfUniqueNames(arguments[0], true, arguments.Length > 1 && arguments[1].StartsWith("--", StringComparison.InvariantCultureIgnoreCase) ? arguments[1] : null))
                {
                    res.AddRange(GetParameterAutoCompleteTexts(arguments, argumentIndex));
                }
            }
        }
        return res;
    }

    /// <summary>
    /// Return the list of agruments proposals fitting argument index and/or current arguments
    /// </summary>
    /// <param name="arguments"></param>
    /// <param name="argumentIndex"></param>
    /// <returns></returns>
    protected virtual List<string> GetParameterAutoCompleteTexts(string[] arguments, int argumentIndex)
    {
        return new List<string>();
    }

    public bool IsCompatible(params string[] arguments)
    {
        // Without a "--" second argument only commands with a null specifier match; an
        // empty-string specifier would not.
        return arguments != null && arguments.Length >= 1 && IsOneOfUniqueNames(arguments[0], true, arguments.Length >= 2 && arguments[1].StartsWith("--", StringComparison.InvariantCultureIgnoreCase) ? arguments[1] : null);
    }

    /// <summary>
    /// Is the name one of those this command can have ? And the Specifier :
    /// - If it checks it, specifier has to match it
    /// - Else the name has to fit it
    /// Eg. NAME @or USING.NAME @and Specifier == {nothing}
    /// Eg. USING.NAME @and Specifier == --A
    /// </summary>
    /// <param name="name"></param>
    /// <param name="testSpecifier"></param>
    /// <param name="specifier"></param>
    /// <returns></returns>
    protected bool IsOneOfUniqueNames(string name, bool testSpecifier, string specifier = null)
    {
        //Specifier ok ?
        if (testSpecifier && specifier != Specifier)
        {
            return false;
        }

        // The namespace-qualified name is always accepted, whatever the depth the clashes forced.
        if (name == GetName(E_NameDepth.Namespace, false))
        {
            return true;
        }
        // Shorter names are refused once clashes made them ambiguous: a Namespace-depth command
        // answers only to its full name.
        if (NameDepth != E_NameDepth.Namespace && name == GetName(E_NameDepth.Class, false))
        {
            return true;
        }
        if (NameDepth == E_NameDepth.NameOnly && name == GetName(E_NameDepth.NameOnly, false))
        {
            return true;
        }
        return false;
    }

    protected bool IsOneOfNames(string name, bool testSpecifier, string specifier = null)
    {
        //Specifier ok ?
        if (!testSpecifier || specifier == Specifier)
        {
            // Unlike IsOneOfUniqueNames, every depth is accepted regardless of NameDepth; used for
            // completion, not execution.
            if (name == GetName(E_NameDepth.Namespace, false)
                || name == GetName(E_NameDepth.Class, false)
                || name == GetName(E_NameDepth.NameOnly, false))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Is the name one of those this command can have ? (very different from IsOneOfNames)
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    protected bool IsStartOfNames(string name)
    {
        // Same prefix test as the name branch of GetAutoCompleteTexts, returning a bool instead of
        // a proposal.
        string[] names = name.Split('.');
        string endOfName = names[names.Length - 1];
        //Testing directly this command if no further ifs, which is why having distinct NameDepth matter here
        if (!string.IsNullOrEmpty(name) && GetName(E_NameDepth.NameOnly, false).StartsWith(endOfName, StringComparison.InvariantCultureIgnoreCase))
        {
            endOfName = (endOfName.Length > 0 ? name.Remove(name.Length - endOfName.Length) : name) + GetName(E_NameDepth.NameOnly, false);
            //Pour chaque nom possible, si la suite est une nom valide pour l'exécution, on l'ajoute dans la liste des noms
            if (IsOneOfNames(endOfName, false))
            {
                return true;
            }
        }
        return false;
    }
}
