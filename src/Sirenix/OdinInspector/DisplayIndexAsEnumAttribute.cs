using System;

namespace Sirenix.OdinInspector
{
    /// <summary>
    /// Odin-side twin of the CydaRex attribute, allowed once per field.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public class DisplayIndexAsEnumAttribute : Attribute
    {
        public readonly Type _EnumType;
        
        public DisplayIndexAsEnumAttribute(Type enumType)
        {
            _EnumType = enumType;
        }
    }
}
