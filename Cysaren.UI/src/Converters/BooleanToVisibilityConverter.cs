/*
 * Turns a bool or nullable bool into a Visibility for data binding, and InvertVisibility can flip
 * the outcome before it is mapped. A null source counts as true, so it shows the element unless
 * inversion is on. False gives Collapsed rather than Hidden, so the element takes no layout space.
 * ConvertBack always throws.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Cysaren.UI.Converters
{
	/// <summary> 
	/// Converter that converts a boolean value to a Visibility value: If true, Visible will be returned, if false 'Collapsed' will be returned.
	/// </summary>
	[ValueConversion(typeof(bool?), typeof(Visibility))]
	public sealed class BooleanToVisibilityConverter : IValueConverter
	{
		/// <summary>
		/// Invert the <see cref="Visibility"/> value if <c>true</c>.
		/// </summary>
		public bool InvertVisibility
		{
			get;
			set;
		}

		/// <summary>
		/// Converts a boolean value to a <see cref="Visibility"/> value. Target type can be either a bool or Nullable&lt;bool&gt;
		/// </summary>
		/// <param name="pValue">The value produced by the binding source.</param>
		/// <param name="pTargetType">The type of the binding target property.</param>
		/// <param name="pParameter">The converter parameter to use.</param>
		/// <param name="pCulture">The culture to use in the converter.</param>
		/// <returns>
		/// A <see cref="Visibility"/> value of the if value is of type bool or boolean nullable is true, otherwise <see cref="Visibility.Collapsed"/>
		/// </returns>
		public object Convert(object pValue, Type pTargetType, object pParameter, CultureInfo pCulture)
		{
			// Null short-circuits to true before Convert.ToBoolean runs. Other values go through
			// Convert.ToBoolean with the binding culture, so the string "False" also works, and a
			// value it cannot convert throws.
			var lResult = pValue == null || System.Convert.ToBoolean(pValue, pCulture);

			// Inversion applies to the combined result, so null with InvertVisibility set gives
			// Collapsed.
			if (InvertVisibility)
			{
				lResult = !lResult;
			}

			return lResult ? Visibility.Visible : Visibility.Collapsed;
		}

		/// <summary>
		/// Converts back.
		/// </summary>
		/// <param name="pValue">The value.</param>
		/// <param name="pTargetType">Type of the target.</param>
		/// <param name="pParameter">The parameter.</param>
		/// <param name="pCulture">The culture.</param>
		/// <exception cref="System.InvalidOperationException">Converter cannot convert back.</exception>
		public object ConvertBack(object pValue, Type pTargetType, object pParameter, CultureInfo pCulture)
		{
			// One-way only: writing a value back always throws.
			throw new InvalidOperationException("Converter cannot convert back.");
		}
	}
}
