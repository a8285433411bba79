// Stand-ins for Odin Inspector's group attributes (FoldoutGroup, BoxGroup, TabGroup,
// HorizontalGroup): in the editor they gather fields into foldouts, boxes, tabs and rows. Here
// they only hold their arguments; nothing draws an inspector.
using System;

namespace Sirenix.OdinInspector
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    public class FoldoutGroupAttribute : Attribute
    {
        public string GroupName;
        public float Order;

        public FoldoutGroupAttribute(string groupName, float order = 0f)
        {
            GroupName = groupName;
            Order = order;
        }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    public class BoxGroupAttribute : Attribute
    {
        public string GroupName;
        public bool ShowLabel;
        public bool CenterLabel;
        public float Order;

        public BoxGroupAttribute(string group, bool showLabel = true, bool centerLabel = false, float order = 0f)
        {
            GroupName = group;
            ShowLabel = showLabel;
            CenterLabel = centerLabel;
            Order = order;
        }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    public class TabGroupAttribute : Attribute
    {
        public string TabName;

        public TabGroupAttribute(string tab)
        {
            TabName = tab;
        }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    public class HorizontalGroupAttribute : Attribute
    {
        public float Width;

        public HorizontalGroupAttribute(float width)
        {
            Width = width;
        }
    }
}
