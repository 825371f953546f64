/*
 * Reports as a bool whether a bound value is non-null, and InvertConversion can flip the answer.
 * The target type is never checked, and ConvertBack always throws.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Cysaren.UI.Converters
{
	/// <summary> 
	/// Converter that converts a not a null value to a bool value 
	/// </summary>
	[ValueConversion(typeof(object), typeof(bool))]
	public sealed class NotNullToBooleanConverter : IValueConverter
	{
		/// <summary>
		/// Invert the resulting bool value if <c>true</c>.
		/// </summary>
		public bool InvertConversion
		{
			get;
			set;
		}

		/// <summary>
		/// Converts a value to a bool value that tells whether the value is not null.
		/// </summary>
		/// <param name="pValue">The value produced by the binding source.</param>
		/// <param name="pTargetType">The type of the binding target property.</param>
		/// <param name="pParameter">The converter parameter to use.</param>
		/// <param name="pCulture">The culture to use in the converter.</param>
		/// <returns>
		/// A bool value of the if value  is not null
		/// </returns>
		public object Convert(object pValue, Type pTargetType, object pParameter, CultureInfo pCulture)
		{
			// Only a null reference counts as missing, so an empty string or 0 gives true.
			var lResult = pValue != null;

			if (InvertConversion)
			{
				// With inversion on, null gives true and any other value gives false.
				return !lResult;
			}

			return lResult;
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
