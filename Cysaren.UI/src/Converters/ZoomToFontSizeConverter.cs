/*
 * Scales a base font size by a zoom factor, so text size can follow a bound zoom level. The base
 * size defaults to the system message font size and can be replaced through OriginalFontSize. The
 * target type must be double, and ConvertBack always throws.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Cysaren.UI.Converters
{
	/// <summary>
	/// Multiplies OriginalFontSize by the bound zoom value; zoom values below zero are rejected.
	/// </summary>
	[ValueConversion(typeof(double), typeof(double))]
	public sealed class ZoomToFontSizeConverter : IValueConverter
	{
		#region Fields

		/// <summary>
		/// Read once when the converter instance is created, so later changes to the system font
		/// setting do not reach an existing instance.
		/// </summary>
		private double m_OriginalFontSize = SystemFonts.MessageFontSize;

		#endregion Fields

		#region Properties

		/// <summary>
		/// Set this to scale from a fixed size instead of the system message font size.
		/// </summary>
		public double OriginalFontSize
		{
			get { return m_OriginalFontSize; }

			set { m_OriginalFontSize = value; }
		}

		#endregion Properties

		#region Public Methods

		/// <summary>Converts a value.</summary>
		/// <param name="pValue">The <see cref="double"/> value that is produced by the binding target.</param>
		/// <param name="pTargetType">The type to convert to.</param>
		/// <param name="pParameter">The converter parameter to use.</param>
		/// <param name="pCulture">The culture to use in the converter.</param>
		/// <returns>A converted proportionate <see cref="double"/> based on the original size.</returns>
		public object Convert(object pValue, Type pTargetType, object pParameter, CultureInfo pCulture)
		{
			if (pTargetType == typeof(double))
			{
				// Unboxing needs a boxed double, so an int zoom or null throws here.
				double lZoom = (double)pValue;
				// Zero is allowed and gives a size of 0; only negative values are rejected.
				if (lZoom < 0)
				{
					throw new ArgumentException("Cannot zoom below zero.");
				}
				// For example, an OriginalFontSize of 12 with a zoom of 1.5 gives 18.
				return OriginalFontSize*lZoom;
			}
			throw new InvalidOperationException("Converter can only convert to value of type double.");
		}

		/// <summary>Converts back.</summary>
		/// <param name="pValue">The value that is produced by the binding target.</param>
		/// <param name="pTargetType">The type to convert to.</param>
		/// <param name="pParameter">The converter parameter to use.</param>
		/// <param name="pCulture">The culture to use in the converter.</param>
		/// <exception cref="System.InvalidOperationException">Converter cannot convert back.</exception>
		public object ConvertBack(object pValue, Type pTargetType, object pParameter, CultureInfo pCulture)
		{
			// One-way only: writing a value back always throws.
			throw new InvalidOperationException("Converter cannot convert back.");
		}

		#endregion Public Methods
	}
}
