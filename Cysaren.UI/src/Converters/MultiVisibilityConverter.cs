/*
 * Folds several bound Visibility values into one: with OnlyOneNeedsToBeVisible any Visible input
 * suffices, otherwise every input must be Visible; the result is Visible or Hidden, never
 * Collapsed.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using System.Windows;
using System.Linq;

namespace Cysaren.UI.Converters
{
    [ValueConversion(typeof(object), typeof(Visibility))]
    public sealed class MultiVisibilityConverter : IMultiValueConverter
    {
        #region Public Properties
        public bool OnlyOneNeedsToBeVisible { get; set; }
        #endregion

        #region Public Methods
        /// <summary>
        /// Converts a set of visibility values into a single visibility value based on the value of OnlyOneNeedsToBeVisible.
        /// </summary>
        public Object Convert(object[] pValue, Type pTargetType, object pParameter, CultureInfo pCulture)
        {
            if (pValue == null) { return null; }

            // The target type must be exactly Visibility, so a binding to a property of any other
            // type reaches the exception below.
            if (pTargetType == typeof(Visibility))
            {
                if (OnlyOneNeedsToBeVisible)
                {
                    // Inputs of any other type, such as DependencyProperty.UnsetValue, are skipped
                    // before the test.
                    return pValue.Where(x => x is Visibility).Any(x => (Visibility)x == Visibility.Visible) ? Visibility.Visible : Visibility.Hidden;
                }
                // If no input is a Visibility, All returns true and the result is Visible; for the
                // inputs Visible and Collapsed the result is Hidden.
                return pValue.Where(x => x is Visibility).All(x => (Visibility)x == Visibility.Visible) ? Visibility.Visible : Visibility.Hidden;
            }
            throw new System.InvalidOperationException("Converter can only convert to value of type Visibility.");
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new System.InvalidOperationException("Converter cannot convert back.");
        }
        #endregion
    }
}
