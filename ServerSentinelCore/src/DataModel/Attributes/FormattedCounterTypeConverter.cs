/*
 * Turns a counter value into a FormattedObject whose text is the value written with the current
 * culture, with no unit added; a null value gives an empty string.
 */
using System;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.Utils;
using System.Globalization;

namespace Cysaren.DataModel.Attributes
{
	public class FormattedCounterTypeConverter : BaseFormattedTypeConverter
	{
		public override FormattedObject FormatObject(object pValue)
		{
			return new FormattedObject(String.Format(CultureInfo.CurrentCulture, "{0}", pValue));
		}
	}
}
