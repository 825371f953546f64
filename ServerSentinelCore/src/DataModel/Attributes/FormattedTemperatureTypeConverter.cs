/*
 * Formats a temperature as a value with a "°C" unit. One integer value is treated as a marker for
 * no reading.
 */
using System;
using Cysaren.Utils;
using Cysaren.ServerSentinel.Core.Properties;
using System.Globalization;

namespace Cysaren.DataModel.Attributes
{
	public class FormattedTemperatureTypeConverter : BaseFormattedTypeConverter
	{
		public override FormattedObject FormatObject(object pValue)
		{

			FormattedObject fn = new FormattedObject();
			int i = 0;

			if (int.TryParse(pValue.ToString(), out i))
			{
				// int.MinValue is the marker for no reading. Only InvalidString is set, with the
				// not-applicable text, so no unit is shown.
				if (i == int.MinValue)
				{
					fn.InvalidString = Resources.TypeConverterPercentageNotApplicable;
					return fn;
				}
			}

			// Values that are not integers, such as 21.5, skip the marker check and still get the
			// unit.
			fn.UnitString = "°C";
			fn.Value = String.Format(CultureInfo.CurrentCulture, "{0}", pValue);

			return fn;

		}
	}
}
