// Written for the project (missing from the repo): the display name of an enum value, as EnumLocalizationConverter shows it.
using System;
using System.ComponentModel;
using System.Reflection;
using Cysaren.Utils;

namespace Cysaren.ServerSentinel.Core.Utils
{
    public static class EnumExtensions
    {
        /// <summary>
        /// The localized display name of the value (<see cref="LocalizedDisplayNameAttribute"/>), its description or its name.
        /// </summary>
        public static string GetDisplayName(this Enum pValue)
        {
            FieldInfo lField = pValue.GetType().GetField(pValue.ToString());
            if (lField == null)
                return pValue.ToString();
            LocalizedDisplayNameAttribute lDisplayName = (LocalizedDisplayNameAttribute)Attribute.GetCustomAttribute(lField, typeof(LocalizedDisplayNameAttribute));
            if (lDisplayName != null)
                return lDisplayName.DisplayName;
            DescriptionAttribute lDescription = (DescriptionAttribute)Attribute.GetCustomAttribute(lField, typeof(DescriptionAttribute));
            return lDescription != null ? lDescription.Description : pValue.ToString();
        }
    }
}
