/*
 * Formats a percentage with a "%" unit. NaN and infinite doubles or floats are shown as not
 * applicable, doubles get two decimals, floats none, and other types keep their raw text.
 */
using System;
using Cysaren.Utils;
using Cysaren.ServerSentinel.Core.Properties;
using System.Globalization;

namespace Cysaren.DataModel.Attributes
{
	public class TypeConverterPercentage : BaseFormattedTypeConverter
	{
		public override FormattedObject FormatObject(object pValue)
		{
			// This default is used only for types other than double and float, and it already ends
			// in " %".
			String s = String.Format(CultureInfo.CurrentCulture, "{0} %", pValue.ToString());

			if (pValue is double)
			{
				double d = (double)pValue;

				if (Double.IsNaN(d))
				{
					// NaN or infinity returns the not-applicable text with no unit set.
					return new FormattedObject(Resources.TypeConverterPercentageNotApplicable);
				}

				if (Double.IsInfinity(d))
				{
					return new FormattedObject(Resources.TypeConverterPercentageNotApplicable);
				}

				// For example, 12.345 becomes "12.35" in en-US. The unit is supplied separately
				// through UnitString.
				s = String.Format(CultureInfo.CurrentCulture, "{0:n2}", d);
			}


			if (pValue is float)
			{
				float f = (float)pValue;

				if (Single.IsNaN(f))
				{
					return new FormattedObject(Resources.TypeConverterPercentageNotApplicable);
				}

				if (Single.IsInfinity(f))
				{
					return new FormattedObject(Resources.TypeConverterPercentageNotApplicable);
				}

				// n0 rounds to a whole number, so 12.6f becomes "13".
				s = String.Format(CultureInfo.CurrentCulture, "{0:n0}", f);
			}

			FormattedObject fo = new FormattedObject(s);

			fo.UnitString = "%";

			return fo;
		}
	}
}
