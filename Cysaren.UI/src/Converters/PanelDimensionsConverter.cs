/*
 * Adds up several bound values and negates the total, for a multi-binding that offsets a panel by
 * the combined size of other elements. Each value is parsed from its text as a number, and
 * values that do not parse are skipped. The result comes back as a boxed nullable double, and
 * ConvertBack always throws.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Cysaren.UI.Converters
{
	/// <summary>
	/// <c>PanelDimensionsConverter</c> will convert multiple <c>double</c> values to the sum of all of them multiplied with -1.
	/// Will be used when sliding panels out to cover other comntrols of a window
	/// </summary>
	[ValueConversion(typeof(double[]), typeof(double))]
	public sealed class PanelDimensionsConverter : IMultiValueConverter
	{
		/// <summary>Converts a &lt;c&gt;double&lt;/c&gt; value to a &lt;c&gt;double&lt;/c&gt; value. Target type has to be <see cref="double"/>.</summary>
		/// <param name="pValues">The value produced by the binding source.</param>
		/// <param name="pTargetType">The type of the binding target property.</param>
		/// <param name="pParameter">The converter parameter to use.</param>
		/// <param name="pCulture">The culture to use in the converter.</param>
		/// <returns></returns>
		public object Convert(object[] pValues, Type pTargetType, object pParameter, CultureInfo pCulture)
		{
			// Starts at 0, so an empty value array, or one where nothing parses, returns 0.
			double? lDimensionsValue = 0;

			foreach (var lValue in pValues)
			{
				double lConvertedValue;
				// Parses the ToString text with double.TryParse, so numeric text counts:
				// 120 adds 120, a fractional double such as 12.5 adds 12.5, text that does not parse
				// is skipped, and a null element throws on ToString.
				var lParsedSucceeded = double.TryParse(lValue.ToString(), out lConvertedValue);
				if (lParsedSucceeded)
				{
					lDimensionsValue += lConvertedValue;
				}
			}

			// For example, inputs 100, "50" and 12.5 add up to 162.5, and -162.5 is returned.
			lDimensionsValue = lDimensionsValue*-1;

			return lDimensionsValue;
		}

		/// <summary>
		/// Converts back but does nothing except throwing an <see cref="InvalidOperationException"/>.
		/// </summary>
		/// <param name="pValue">The value.</param>
		/// <param name="pTargetTypes">The target types.</param>
		/// <param name="pParameter">The parameter.</param>
		/// <param name="pCulture">The culture.</param>
		/// <exception cref="System.InvalidOperationException">Converter can only convert from double[] to a negative value of the double values and sum then.</exception>
		public object[] ConvertBack(object pValue, Type[] pTargetTypes, object pParameter, CultureInfo pCulture)
		{
			// One-way only: writing values back always throws.
			throw new InvalidOperationException("Converter can only convert from double[] to a negative value of the double values and sum then");
		}
	}
}
