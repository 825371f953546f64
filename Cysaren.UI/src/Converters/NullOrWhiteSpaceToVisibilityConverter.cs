/*
 * Shows an element only when its bound value has visible text, and InvertVisibility can flip this.
 * Any object is judged by its ToString text, and null, empty or whitespace-only text counts as
 * empty. The negative case uses Hidden rather than Collapsed, so the element keeps its layout
 * space. ConvertBack always throws.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Cysaren.UI.Converters
{
	/// <summary> 
	/// Converter that converts a not-null or whitespace string to a Visibility value: If not empty, Visible will be returned, if empty or whitespace or null 'Hidden' will be returned.
	/// </summary>
	[ValueConversion(typeof(object), typeof(Visibility))]
	public sealed class NullOrWhiteSpaceToVisibilityConverter : IValueConverter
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
		/// Converts a value to a <see cref="Visibility"/> value.
		/// </summary>
		/// <param name="pValue">The value produced by the binding source.</param>
		/// <param name="pTargetType">The type of the binding target property.</param>
		/// <param name="pParameter">The converter parameter to use.</param>
		/// <param name="pCulture">The culture to use in the converter.</param>
		/// <returns>
		/// <see cref="Visibility.Visible"/> if the value's text is not null or whitespace, otherwise <see cref="Visibility.Hidden"/>
		/// </returns>
		public object Convert(object pValue, Type pTargetType, object pParameter, CultureInfo pCulture)
		{
			// Null gives false here and skips the text check below.
			var lResult = pValue != null;

			if (pValue != null)
			{
				// The check uses ToString, so values that are not strings count too: 0 becomes "0"
				// and shows the element, while "  " hides it.
				lResult = !String.IsNullOrWhiteSpace(pValue.ToString());
			}

			// Inversion swaps the result, so null with InvertVisibility set gives Visible.
			if (InvertVisibility)
			{
				lResult = !lResult;
			}

			return lResult ? Visibility.Visible : Visibility.Hidden;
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
