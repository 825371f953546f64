using System;
using System.ComponentModel;
using System.Globalization;

namespace Cysaren.Forms
{
    /// <summary>
    /// Shows a bool as "Yes" or "No" and reads those words (or "true"/"false") back.
    /// </summary>
    public class BooleanToStringConverter : BooleanConverter
    {
        private const string cYes = "Yes";
        private const string cNo = "No";

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is bool)
                return (bool)value ? cYes : cNo;
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string lText = value as string;
            if (lText != null)
            {
                lText = lText.Trim();
                if (string.Equals(lText, cYes, StringComparison.OrdinalIgnoreCase))
                    return true;
                if (string.Equals(lText, cNo, StringComparison.OrdinalIgnoreCase))
                    return false;
            }
            if (value is bool)
                return value;
            return base.ConvertFrom(context, culture, value);
        }
    }
}
