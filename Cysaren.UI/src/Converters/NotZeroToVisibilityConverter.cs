/*
 * Shows an element only when its bound value is a positive boxed int, and InvertVisibility can
 * flip this. Values that are not a boxed int are treated as 0 instead of being converted. The
 * target type must be Visibility, and ConvertBack always throws.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Cysaren.UI.Converters
{
	/// <summary> 
	/// Converter that converts a not zero integer to a Visibility value: If true, Visible will be returned, if false 'Collapsed' will be returned.
	/// </summary>
	[ValueConversion(typeof(int), typeof(Visibility))]
	public sealed class NotZeroToVisibilityConverter : IValueConverter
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
		/// Converts a not zero int value to a <see cref="Visibility"/> value. Target type has to be <see cref="Visibility"/>.
		/// </summary>
		/// <param name="pValue">The value produced by the binding source.</param>
		/// <param name="pTargetType">The type of the binding target property (has to be Visibility).</param>
		/// <param name="pParameter">The converter parameter to use.</param>
		/// <param name="pCulture">The culture to use in the converter.</param>
		/// <returns>
		/// <see cref="Visibility.Visible"/> if the value is a positive int, otherwise <see cref="Visibility.Collapsed"/>
		/// </returns>
		public object Convert(object pValue, Type pTargetType, object pParameter, CultureInfo pCulture)
		{
			if (pTargetType == typeof(Visibility))
			{
				// Only a boxed int is read. A long, double, string or null falls back to 0, so 5L
				// or "3" both end up Collapsed.
				int lValue = (pValue is int ? (int)pValue : 0);
				// Negative values also fail this test: -2 and 0 both give Collapsed, while 1 gives
				// Visible.
				var lResult = lValue > 0;

				// With InvertVisibility set the mapping flips: 0 or a value that is not an int
				// shows the element, and 3 collapses it.
				if (InvertVisibility)
				{
					lResult = !lResult;
				}

				return lResult ? Visibility.Visible : Visibility.Collapsed;
			}

			// Any target type other than Visibility is rejected here.
			throw new InvalidOperationException("Converter can only convert to value of type Visibility.");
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
