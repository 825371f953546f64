/*
 * Masks a string for display by replacing every character except the last with an asterisk. Empty
 * input and values that are not strings give an empty string, and ConvertBack always throws.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Cysaren.UI.Converters
{
	/// <summary> 
	/// Converter that converts a string value all string characters except the last one to stars.
	/// </summary>
	[ValueConversion(typeof(string), typeof(string))]
	public sealed class TextToStarConverter : IValueConverter
	{
		/// <summary>Converts a <see cref="string"/> value to a <c>string value</c>.</summary>
		/// <param name="pValue">The value produced by the binding source.</param>
		/// <param name="pTargetType">The type of the binding target property.</param>
		/// <param name="pParameter">The converter parameter to use.</param>
		/// <param name="pCulture">The culture to use in the converter.</param>
		/// <returns>
		///  string value with the last character restored.
		/// </returns>
		public object Convert(object pValue, Type pTargetType, object pParameter, CultureInfo pCulture)
		{
			// The is-string test comes first, so null or a number never reaches ToString and
			// simply gives an empty string.
			if (pValue is string && !string.IsNullOrEmpty(pValue.ToString()))
			{
				// Writes Length minus one stars and then the last character, so "secret" becomes
				// "*****t" and a single "a" stays "a".
				return new string('*', pValue.ToString().Length - 1) + pValue.ToString().Last();
			}

			return string.Empty;
		}

		/// <summary>
		/// Converts backs as there is no convert back we will raise an exception.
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
