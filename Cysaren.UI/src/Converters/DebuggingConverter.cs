/*
 * Passes every bound value through unchanged in both directions, so a breakpoint inside Convert or
 * ConvertBack can inspect binding traffic.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace Cysaren.UI.Converters
{
    public class DebuggingConverter : IValueConverter
    {
        public object Convert(object pValue, Type pTargetType, object pParameter, CultureInfo pCulture)
        {
            return pValue;
        }

        public object ConvertBack(object pValue, Type pTargetType, object pParameter, CultureInfo pCulture)
        {
            return pValue;
        }
    }
}
