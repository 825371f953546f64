/*
 * Binds a group of radio buttons to one source value. Each button passes its own value as the
 * converter parameter.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Cysaren.UI.Converters
{
	/// <summary>
	/// Converter that initializes an RadioButton Group with its currently selected value.
	/// </summary>
	public class RadioButtonCheckedConverter : IValueConverter
	{
		#region IValueConverter Members

		/// <summary>
		/// Converts the value to a boolean, depending on if the given parameter matches the value or not
		/// </summary>
		public object Convert(object pValue, Type pTargetType, object pParameter, CultureInfo pCulture)
		{
			// A button is checked when the source value equals its parameter; a null source value
			// throws here.
			return pValue.Equals(pParameter);
		}

		/// <summary>
		/// Converts the value back. If value is not <c>true</c>, it returns <c>Binding.DoNothing</c>, therefore the value of the radiogroup doesn't change
		/// </summary>
		public object ConvertBack(object pValue, Type pTargetType, object pParameter, CultureInfo pCulture)
		{
			if (!pValue.Equals(true))
			{
				// Unchecking a button reports false, and DoNothing keeps that from overwriting the
				// source, so only the newly checked button's parameter is written.
				return Binding.DoNothing;
			}

			return pParameter;
		}

		#endregion IValueConverter Members
	}
}
