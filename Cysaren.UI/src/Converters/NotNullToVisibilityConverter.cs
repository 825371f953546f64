/*
 * Shows an element when its bound value is non-null and collapses it otherwise, and
 * InvertVisibility can flip this. The target property must be of type Visibility; any other target
 * type throws. ConvertBack always throws.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Cysaren.UI.Converters
{
	/// <summary> 
	/// Converter that converts a not-null to a Visibility value: If true, Visible will be returned, if false 'Collapsed' will be returned.
	/// </summary>
	[ValueConversion(typeof(object), typeof(Visibility))]
	public sealed class NotNullToVisibilityConverter : IValueConverter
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
		/// Converts a value to a <see cref="Visibility"/> value. Target type has to be <see cref="Visibility"/>
		/// </summary>
		/// <param name="pValue">The value produced by the binding source.</param>
		/// <param name="pTargetType">The type of the binding target property.</param>
		/// <param name="pParameter">The converter parameter to use.</param>
		/// <param name="pCulture">The culture to use in the converter.</param>
		/// <returns>
		/// <see cref="Visibility.Visible"/> if the value is not null, otherwise <see cref="Visibility.Collapsed"/>
		/// </returns>
		public object Convert(object pValue, Type pTargetType, object pParameter, CultureInfo pCulture)
		{
			if (pTargetType == typeof (Visibility))
			{
				// Null is the only value that counts as absent; an empty string still counts as
				// present.
				var lResult = pValue != null;

				// Inversion happens before the mapping, so null with InvertVisibility set gives
				// Visible.
				if (InvertVisibility)
				{
					lResult = !lResult;
				}

				// Collapsed rather than Hidden, so a hidden element gives up its layout space.
				return lResult ? Visibility.Visible : Visibility.Collapsed;
			}

			// Reached whenever the target type is anything other than Visibility.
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
