// Stand-in for UnityEngine.GUILayoutOption: a layout hint given to a GUILayout control
// (GUILayout.ExpandWidth / ExpandHeight make them). The stand-in's layout only measures content,
// so the hint is held and not applied.
namespace UnityEngine
{
    public sealed class GUILayoutOption
    {
        internal enum Kind
        {
            StretchWidth,
            StretchHeight
        }

        internal readonly Kind kind;
        internal readonly bool value;

        internal GUILayoutOption(Kind kind, bool value)
        {
            this.kind = kind;
            this.value = value;
        }
    }
}
