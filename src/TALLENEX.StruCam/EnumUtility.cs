using System;
using System.ComponentModel;
using System.Reflection;

namespace TALLENEX.StruCam
{
    /// <summary>
    /// Reads the text of an enum value's Description attribute.
    /// </summary>
    public static class EnumUtility
    {
        /// <summary>
        /// True with the value's Description text; false with an empty string when the value has
        /// no Description.
        /// </summary>
        public static bool GetEnumDescription(Enum value, out string description)
        {
            DescriptionAttribute attribute = value.GetType().GetField(value.ToString())?.GetCustomAttribute<DescriptionAttribute>();
            description = attribute?.Description ?? string.Empty;
            return attribute != null;
        }
    }
}
