/*
 * Substitutes a configurable fallback text for null bound values and passes every other value
 * through untouched; conversion is one-way only.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace Cysaren.UI.Converters
{
    [ValueConversion(typeof(object), typeof(string))]
    public sealed class NullToStringConverter : IValueConverter
    {
        #region Public Properties
        /// <summary>
        /// Fallback returned for null values; it starts as an empty string, and setting it to null
        /// makes null input come back as null.
        /// </summary>
        public string StringValue
        {
            get { return m_String; }
            set { m_String = value; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Converts a null value into the value of StringValue; any other value is returned unchanged.
        /// </summary>
        /// <returns>StringValue if the value is null, otherwise the value itself.</returns>
        public object Convert(object pValue, Type pTargetType, object pParameter, CultureInfo pCulture)
        {
            // Non-null values keep their own type, so a number bound here reaches the target as a
            // number, not as text.
            return (pValue == null) ? StringValue : pValue;
        }

        /// <summary>
        /// Not supported; always throws an InvalidOperationException.
        /// </summary>
        public object ConvertBack(object pValue, Type pTargetType, object pParameter, CultureInfo pCulture)
        {
            throw new System.InvalidOperationException("Converter cannot convert back.");
        }
        #endregion

        #region Private Member Variables
        private string m_String = string.Empty;
        #endregion
    }
}
