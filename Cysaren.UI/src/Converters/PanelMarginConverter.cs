/*
 * Turns a bound double into a Thickness whose right side is the negated value, so the result can
 * be bound straight to a Margin. Only boxed doubles are accepted and anything else throws.
 * ConvertBack always throws.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Cysaren.UI.Converters
{
	/// <summary>
	/// <c>PanelMarginConverter</c> will convert a <c>double</c> value to another negative value.
	/// Will be used when sliding panels out with a negative value to cover other comntrols of a window.
	/// Resulting value will be packed into an margin, so it can fit into an MarginProperty.
	/// </summary>
	[ValueConversion(typeof(double), typeof(double))]
	public sealed class PanelMarginConverter : IValueConverter
	{
		/// <summary>Converts a &lt;c&gt;double&lt;/c&gt; value to a &lt;c&gt;double&lt;/c&gt; value. Target type has to be <see cref="double"/>. The value will be turned to a negative one.</summary>
		/// <param name="pValue">The value produced by the binding source.</param>
		/// <param name="pTargetType">The type of the binding target property.</param>
		/// <param name="pParameter">The converter parameter to use.</param>
		/// <param name="pCulture">The culture to use in the converter.</param>
		/// <returns>
		/// </returns>
		public object Convert(object pValue, Type pTargetType, object pParameter, CultureInfo pCulture)
		{
			// The is-double test is exact, so an int, a string or null goes to the exception.
			if (pValue is double)
			{
				var lValue = (double)pValue;
				// Left, top and bottom stay 0. For example, 300.0 gives a Thickness of 0,0,-300,0,
				// and a negative input gives a positive right margin.
				return new Thickness(0, 0, lValue*-1, 0);
			}

			throw new InvalidOperationException("Only double value can convert");
		}

		/// <summary>
		/// Converts back as there is no convert back we will raise an exception.
		/// </summary>
		/// <param name="pValue">The value.</param>
		/// <param name="pTargetType">Type of the target.</param>
		/// <param name="pParameter">The parameter.</param>
		/// <param name="pCulture">The culture.</param>
		/// <exception cref="System.InvalidOperationException">Converter cannot convert back.</exception>
		public object ConvertBack(object pValue, Type pTargetType, object pParameter, CultureInfo pCulture)
		{
			// One-way only: writing a value back always throws.
			throw new InvalidOperationException("Converter can only convert from double to double");
		}
	}
}
