/*
 * Maps a bound value to a font style for data binding. A null value becomes italic, and any other
 * value becomes normal, including an empty string. Only the forward direction works: the target
 * type must be exactly FontStyles, and ConvertBack always throws.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Cysaren.UI.Converters
{
	/// <summary>
	/// Converter that converts from a string to italic font style if the string has a nullvalue.
	/// </summary>
	/// <remarks>
	/// Benoetigt werden die ValueConversion Attribute fuer das XAML behandling von der OOB Fkt. im Binding
	/// </remarks>
	[ValueConversion(typeof(object), typeof(FontStyles))]
	public sealed class NullToItalicConverter : IValueConverter
	{
		/// <summary>Converts a value to a <see cref="FontStyle"/> value. Target type has to be <see cref="FontStyles"/>.</summary>
		/// <param name="pValue">The value produced by the binding source.</param>
		/// <param name="pTargetType">The type of the binding target property.</param>
		/// <param name="pParameter">The converter parameter to use.</param>
		/// <param name="pCulture">The culture to use in the converter.</param>
		/// <returns><see cref="FontStyles.Italic"/> if the value is null, otherwise <see cref="FontStyles.Normal"/>.</returns>
		public object Convert(object pValue, Type pTargetType, object pParameter, CultureInfo pCulture)
		{
			// The target type is compared by exact type, so every type other than FontStyles falls
			// through to the exception below.
			if (pTargetType == typeof (FontStyles))
			{
				// Only a null reference counts here, so an empty string or 0 still gives Normal.
				return pValue == null ? FontStyles.Italic : FontStyles.Normal;
			}

			// Thrown for every target type other than FontStyles, instead of returning a fallback
			// value.
			throw new InvalidOperationException("Converter can only convert to value of type FontStyles.");
		}

		/// <summary>Converts back.</summary>
		/// <param name="pValue">The value that is produced by the binding target.</param>
		/// <param name="pTargetType">The type to convert to.</param>
		/// <param name="pParameter">The converter parameter to use.</param>
		/// <param name="pCulture">The culture to use in the converter.</param>
		/// <exception cref="System.InvalidOperationException">Converter cannot convert back.</exception>
		public object ConvertBack(object pValue, Type pTargetType, object pParameter, CultureInfo pCulture)
		{
			// One-way only: writing a value back through this converter always throws.
			throw new InvalidOperationException("Converter cannot convert back.");
		}
	}
}
