/*
 * Negates a bound width for a sliding panel and returns the result as a boxed double. The incoming
 * value is converted to double, so the binding source may supply any numeric value. The target type and the
 * parameter are ignored, and ConvertBack always throws.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Cysaren.UI.Converters
{
	/// <summary>
	/// <c>PanelWidthConverter</c> will convert a <c>double</c> value to another negative value.
	/// Will be used when sliding panel out to cover the screenshot option panel.
	/// </summary>
	[ValueConversion(typeof(double), typeof(double))]
	public sealed class PanelWidthConverter : IValueConverter
	{
		/// <summary>Converts a &lt;c&gt;double&lt;/c&gt; value to a &lt;c&gt;double&lt;/c&gt; value. Target type has to be <see cref="double"/>. The value will be turned to a negative one.</summary>
		/// <param name="pValue">The value produced by the binding source.</param>
		/// <param name="pTargetType">The type of the binding target property.</param>
		/// <param name="pPArameter">The converter parameter to use.</param>
		/// <param name="pCulture">The culture to use in the converter.</param>
		/// <returns>
		/// </returns>
		public object Convert(object pValue, Type pTargetType, object pPArameter, CultureInfo pCulture)
		{
			// Converts any numeric value (boxed double or int) to double.
			var lValue = System.Convert.ToDouble(pValue, pCulture);
			// Multiplying by -1 flips the sign, so 250 becomes -250 and -40 becomes 40; the result
			// is a double.
			return lValue * -1;
		}

		/// <summary>
		/// Converts backs as there is no convert back we will raise an exception.
		/// </summary>
		/// <param name="pValue">The value.</param>
		/// <param name="pTargetType">Type of the target.</param>
		/// <param name="pPArameter">The parameter.</param>
		/// <param name="pCulture">The culture.</param>
		/// <exception cref="System.InvalidOperationException">Converter cannot convert back.</exception>
		public object ConvertBack(object pValue, Type pTargetType, object pPArameter, CultureInfo pCulture)
		{
			// One-way only: writing a value back always throws.
			throw new InvalidOperationException("Converter can only convert from double to a negative value of the double value");
		}
	}
}
