/*
 * Formats a numeric value for display, turning two extreme values into NaN. Values that cannot be
 * converted are shown as their raw text.
 */
using System;
using Cysaren.Utils;
using Cysaren.ServerSentinel.Core.Converter;
using System.Globalization;

namespace Cysaren.DataModel.Attributes
{
	public class NullableNumberTypeConverter : BaseFormattedTypeConverter
	{
		public override FormattedObject FormatObject(object pValue)
		{
			FormattedObject fn = null;
			double sql = 0.0;

			try
			{
				// The invariant culture means a string such as "1.5" is read with a dot as the
				// decimal separator. Unconvertible input throws and ends in the catch block.
				sql = Convert.ToDouble(pValue, CultureInfo.InvariantCulture);

				// double.MinValue and double.MaxValue act as markers for no value. Both are shown
				// as the culture's NaN symbol.
				if (sql == double.MinValue)
				{
					sql = double.NaN;
				}

				if (sql == double.MaxValue)
				{
					sql = double.NaN;
				}

				fn = new FormattedObject(String.Format(CultureInfo.CurrentCulture, "{0}", sql));

			}
			catch (Exception)
			{
				// The raw value is shown as its own text instead of failing.
				fn = new FormattedObject(String.Format(CultureInfo.CurrentCulture, "{0}", pValue));
			}

			return fn;
		}
	}
}
