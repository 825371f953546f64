/*
 * Negates a boolean for data binding in both directions through the same method, because negation
 * undoes itself. The target type picks the branch: bool or nullable bool, and any other type
 * throws.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows.Data;

namespace Cysaren.UI.Converters
{
  /// <summary>
  /// Converter that inverses a boolean value
  /// </summary>
  [ValueConversion(typeof(bool), typeof(bool))]
  public class InverseBooleanConverter : IValueConverter
  {
    /// <summary>Converts a value. </summary>
    /// <param name="value">The value that is produced by the binding target.</param>
    /// <param name="targetType">The type to convert to.</param>
    /// <param name="parameter">The converter parameter to use.</param>
    /// <param name="culture">The culture to use in the converter.</param>
    /// <returns>A converted value. If the method returns null, the valid null value is used.</returns>
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // If target is a boolean, return the opposite value
      if (targetType == typeof(bool))
      {
        // The cast needs a boxed bool, so null or any other type throws here even when the target
        // type is bool.
        return !(bool)value;
      }
      // if target is a nullable boolean, restore null or booleans
      if (targetType == typeof(bool?))
      {
        // Unboxing to bool? accepts both a boxed bool and null.
        bool? boolean = (bool?)value;
        // Null stays null; true becomes false and false becomes true.
        return boolean.HasValue ? !boolean.Value : default(bool?);
      }
      // Reached for any other target type, such as object or Visibility.
      throw new InvalidOperationException("The target must be a boolean or nullable boolean");
    }
    
    /// <summary>Converts a value. </summary>
    /// <param name="value">The value that is produced by the binding target.</param>
    /// <param name="targetType">The type to convert to.</param>
    /// <param name="parameter">The converter parameter to use.</param>
    /// <param name="culture">The culture to use in the converter.</param>
    /// <returns>A converted value. If the method returns null, the valid null value is used.</returns>
    [SuppressMessage("Microsoft.Globalization", "CA1303:Literale dürfen nicht als lokalisierte Parameter übergeben werden", MessageId = "System.InvalidOperationException.#ctor(System.String)", Justification = "No message for direct usage of OOB converter in WPF Databinding available")]
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // Reuses Convert, so a value written back by the target is negated again before it reaches
      // the source. Here targetType is the source property's type, which must also be bool or
      // bool?.
      return Convert(value, targetType, parameter, culture);
    }
  }
}
