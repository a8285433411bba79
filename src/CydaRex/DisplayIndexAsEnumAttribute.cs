/*
 * Unity PropertyAttribute that only records the System.Type passed to its constructor, exposed
 * read-only as _Type.
 */
using UnityEngine;

namespace CydaRex
{
    public class DisplayIndexAsEnumAttribute : PropertyAttribute
    {
        public readonly System.Type _Type;
        
        public DisplayIndexAsEnumAttribute(System.Type type)
        {
            this._Type = type;
        }
    }
}
