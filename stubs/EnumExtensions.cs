// Stand-in for the maker's framework: its extension that reads an enum member's description.
using System;
using System.ComponentModel;
using System.Reflection;

namespace TortaVia
{
    public static class EnumExtensions
    {
        /// <summary>
        /// The text of the member's DescriptionAttribute, or empty when it has none.
        /// </summary>
        public static string GetDescription(this Enum value)
        {
            return value.GetType().GetField(value.ToString())?.GetCustomAttribute<DescriptionAttribute>()?.Description ?? string.Empty;
        }
    }
}
