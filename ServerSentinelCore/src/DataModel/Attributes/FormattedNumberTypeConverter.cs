/*
 * Wraps any number in a FormattedObject as text written with the current culture, so separators
 * follow the user's locale, and adds no unit.
 */
using System;
using Cysaren.Utils;
using System.Globalization;

namespace Cysaren.DataModel.Attributes
{
	public class FormattedNumberTypeConverter : BaseFormattedTypeConverter
	{
		public override FormattedObject FormatObject(object pValue)
		{
			return new FormattedObject(String.Format(CultureInfo.CurrentCulture, "{0}", pValue));
		}
	}
}
