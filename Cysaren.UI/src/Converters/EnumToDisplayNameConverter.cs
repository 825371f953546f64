/*
 * Maps an enum value to the text of its LocalizedDescriptionAttribute by reflecting on the field
 * named like the value, and falls back to the value's own string form; conversion is one-way only.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using System.ComponentModel;
using System.Reflection;
using Cysaren.Utils;

namespace Cysaren.UI.Converters
{
    [ValueConversion(typeof(object), typeof(string))]
    public class EnumToDisplayNameConverter : IValueConverter
    {
        /// <summary>
        /// Converts an enumerated type value to its display name, if the LocalizedDescriptionAttribute is present,
        /// otherwise converts to the type's default string representation.
        /// </summary>
        public object Convert(object pValue, Type pTargetType, object pParameter, CultureInfo pCulture)
        {
            if (pValue == null) { return string.Empty; }

            // An enum value's ToString text names its public static field, but a flags combination
            // such as "A, B" matches no field and so yields an empty string.
            var _MemberInfo = pValue.GetType().GetField(pValue.ToString());
            if (_MemberInfo == null) { return string.Empty; }

            var _Attributes = (LocalizedDescriptionAttribute[])_MemberInfo.GetCustomAttributes(typeof(LocalizedDescriptionAttribute), false);
            // An attribute whose Description is empty still falls back to the member name.
            return (_Attributes.Length > 0 && !string.IsNullOrEmpty(_Attributes[0].Description)) ? _Attributes[0].Description : pValue.ToString();
        }

        public object ConvertBack(object pValue, Type pTargetType, object pParameter, CultureInfo pCulture)
        {
            throw new System.InvalidOperationException("Converter cannot convert back.");
        }
    }
}
