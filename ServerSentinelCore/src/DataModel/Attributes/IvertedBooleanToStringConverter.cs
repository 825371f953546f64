/*
 * Reverses a boolean before BooleanToStringConverter turns it into text, and negates booleans
 * parsed back from text. A property that holds the opposite of what the label says can then be
 * edited as displayed.
 */
using System;
using Cysaren.Forms;
using System.ComponentModel;
using System.Globalization;

namespace Cysaren.DataModel.Attributes
{
	public class IvertedBooleanToStringConverter : BooleanToStringConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			bool b = false;

			// Only a value whose exact runtime type is bool is negated; any other value goes to
			// the base converter unchanged.
			if (value.GetType() == typeof(bool))
			{
				b = (bool)value;
				return base.ConvertTo(context, culture, !b, destinationType);
			}

			return base.ConvertTo(context, culture, value, destinationType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			bool b = false;

			if (value.GetType() == typeof(bool))
			{
				b = (bool)value;
				return base.ConvertFrom(context, culture, b);
			}

			// Text input, for example, is parsed by the base class first. A bool result is then
			// negated to mirror ConvertTo.
			object result = base.ConvertFrom(context, culture, value);
			if (result is bool)
				return !(bool)result;
			return result;
		}
	}
}
