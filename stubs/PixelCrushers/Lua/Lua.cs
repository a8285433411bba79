// Stand-in for the Dialogue System's Lua: the one Lua environment of the dialogues, run by the
// MoonSharp interpreter (NuGet package MoonSharp). It holds the "Variable" table (see DialogueLua),
// runs code (Run), and exposes C# methods as global Lua functions (RegisterFunction). The dialogue
// manager evaluates entries' Conditions and runs their Script here.
using System;
using System.IO;
using System.Reflection;
using MoonSharp.Interpreter;
using UnityEngine;

namespace PixelCrushers.DialogueSystem
{
    public static class Lua
    {
        /// <summary>The value a chunk of Lua code returned.</summary>
        public struct Result
        {
            private readonly DynValue m_Value;

            internal Result(DynValue value)
            {
                m_Value = value;
            }

            /// <summary>True when the code returned a value other than nil.</summary>
            public bool HasReturnValue
            {
                get { return m_Value != null && !m_Value.IsNil(); }
            }

            /// <summary>The returned value as text (numbers as Lua writes them), or "" for none.</summary>
            public string AsString
            {
                get { return HasReturnValue ? m_Value.ToPrintString() : string.Empty; }
            }

            internal bool AsBool
            {
                get { return HasReturnValue && m_Value.CastToBool(); }
            }
        }

        /// <summary>When true, registering a function under a name already in use logs a warning.</summary>
        public static bool WarnRegisteringExistingFunction = false;

        private static Script s_Environment;

        internal static Script Environment
        {
            get
            {
                if (s_Environment == null)
                {
                    // MoonSharp takes a process holding UnityEngine types for a Unity player: on
                    // first use it looks for Unity's own Resources by reflection and prints an
                    // error to standard output when it can't. That message is kept off the screen.
                    TextWriter output = Console.Out;
                    Console.SetOut(TextWriter.Null);
                    try
                    {
                        s_Environment = new Script(CoreModules.Preset_SoftSandbox);
                    }
                    finally
                    {
                        Console.SetOut(output);
                    }
                    s_Environment.Globals["Variable"] = new Table(s_Environment);
                    // A new play session (the host's reset) starts with a new environment.
                    UnityEngine.StandIn.Engine.Resetting += () => s_Environment = null;
                }
                return s_Environment;
            }
        }

        /// <summary>
        /// Runs the code and returns what it returned; code that is a bare expression (as in the
        /// "{lua:...}" text tags) gives its value. Code that fails is reported and gives no value.
        /// </summary>
        public static Result Run(string luaCode)
        {
            if (string.IsNullOrEmpty(luaCode))
            {
                return new Result(null);
            }
            try
            {
                return new Result(Environment.DoString(luaCode));
            }
            catch (SyntaxErrorException e)
            {
                try
                {
                    return new Result(Environment.DoString("return " + luaCode));
                }
                catch (SyntaxErrorException)
                {
                    Report(luaCode, e.DecoratedMessage ?? e.Message);
                }
                catch (Exception expressionError)
                {
                    Report(luaCode, expressionError is InterpreterException ? ((InterpreterException)expressionError).DecoratedMessage ?? expressionError.Message : expressionError.Message);
                }
            }
            catch (InterpreterException e)
            {
                Report(luaCode, e.DecoratedMessage ?? e.Message);
            }
            catch (Exception e)
            {
                Report(luaCode, e.Message);
            }
            return new Result(null);
        }

        private static void Report(string luaCode, string message)
        {
            Debug.LogError(string.Format("Dialogue System: Lua code '{0}' threw exception '{1}'", luaCode, message));
        }

        /// <summary>Evaluates a condition: true when it is empty or its value is true.</summary>
        internal static bool IsTrue(string luaCondition)
        {
            if (string.IsNullOrEmpty(luaCondition) || luaCondition.Trim().Length == 0)
            {
                return true;
            }
            return Run("return " + luaCondition).AsBool;
        }

        /// <summary>
        /// Makes the method a global Lua function: its arguments are converted to the method's
        /// parameter types (number, boolean or string) and its result back to Lua. An instance
        /// method is called on target.
        /// </summary>
        public static void RegisterFunction(string functionName, object target, MethodInfo method)
        {
            if (string.IsNullOrEmpty(functionName) || method == null)
            {
                Debug.LogWarning("Dialogue System: can't register a Lua function without a name and a method");
                return;
            }
            if (WarnRegisteringExistingFunction && !Environment.Globals.Get(functionName).IsNil())
            {
                Debug.LogWarning(string.Format("Dialogue System: registering Lua function {0}, which is already registered", functionName));
            }
            ParameterInfo[] parameters = method.GetParameters();
            Environment.Globals[functionName] = DynValue.NewCallback((context, arguments) =>
            {
                object[] values = new object[parameters.Length];
                for (int i = 0; i < parameters.Length; i++)
                {
                    values[i] = ToClr(arguments[i], parameters[i].ParameterType);
                }
                object result;
                try
                {
                    result = method.Invoke(method.IsStatic ? null : target, values);
                }
                catch (TargetInvocationException e)
                {
                    throw new ScriptRuntimeException(e.InnerException != null ? e.InnerException.Message : e.Message);
                }
                return method.ReturnType == typeof(void) ? DynValue.Nil : DynValue.FromObject(context.GetScript(), result);
            }, functionName);
        }

        /// <summary>Removes the global Lua function of this name.</summary>
        public static void UnregisterFunction(string functionName)
        {
            if (string.IsNullOrEmpty(functionName))
            {
                return;
            }
            Environment.Globals.Remove(functionName);
        }

        private static object ToClr(DynValue value, Type type)
        {
            if (type == typeof(double))
            {
                double? number = value.CastToNumber();
                return number.HasValue ? number.Value : 0.0;
            }
            if (type == typeof(bool))
            {
                return value.CastToBool();
            }
            if (type == typeof(string))
            {
                return value.IsNil() ? null : value.ToPrintString();
            }
            return value.ToObject(type);
        }
    }
}
