// Stand-ins for Odin Inspector's drawing attributes (ShowIf, Title, PropertyOrder,
// PropertyTooltip, ListDrawerSettings): in the editor they change how a field is shown. Here they
// only hold their arguments; nothing draws an inspector.
using System;

namespace Sirenix.OdinInspector
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    public class ShowIfAttribute : Attribute
    {
        /// <summary>The name of the member whose value decides whether the field is shown.</summary>
        public string Condition;

        public ShowIfAttribute(string condition)
        {
            Condition = condition;
        }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    public class TitleAttribute : Attribute
    {
        public string Title;

        public TitleAttribute(string title)
        {
            Title = title;
        }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    public class PropertyOrderAttribute : Attribute
    {
        public float Order;

        public PropertyOrderAttribute(float order)
        {
            Order = order;
        }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    public class PropertyTooltipAttribute : Attribute
    {
        public string Tooltip;

        public PropertyTooltipAttribute(string tooltip)
        {
            Tooltip = tooltip;
        }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    public class ListDrawerSettingsAttribute : Attribute
    {
        /// <summary>The name of the method drawn before each element of the list.</summary>
        public string OnBeginListElementGUI;

        /// <summary>The name of the method drawn after each element of the list.</summary>
        public string OnEndListElementGUI;

        /// <summary>The name of the element member used as each element's label.</summary>
        public string ListElementLabelName;
    }
}
