// Stand-in for the Dialogue System's DialogueLua: the dialogue variables, held in the Lua table
// Variable[...] that entries' Conditions and Scripts read and write.
using MoonSharp.Interpreter;

namespace PixelCrushers.DialogueSystem
{
    public static class DialogueLua
    {
        public static void SetVariable(string variable, bool value)
        {
            Table variables = Lua.Environment.Globals.Get("Variable").Table;
            if (variables == null)
            {
                variables = new Table(Lua.Environment);
                Lua.Environment.Globals["Variable"] = variables;
            }
            variables.Set(variable, DynValue.NewBoolean(value));
        }
    }
}
