using System;
using System.Reflection;

namespace RalmeNo.GCommon.MicroKernel
{
    public static class EnumExtension
    {
        /// <summary>
        /// The attribute of type T on the enum field of the value, or null when the field has none
        /// or the value names no single field.
        /// </summary>
        public static T GetAttribute<T>(Enum value) where T : Attribute
        {
            FieldInfo field = value.GetType().GetField(value.ToString());
            return field == null ? null : field.GetCustomAttribute<T>();
        }
    }
}
