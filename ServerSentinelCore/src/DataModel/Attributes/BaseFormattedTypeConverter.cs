using System;
using System.ComponentModel;
using System.Globalization;
using Cysaren.Utils;

namespace Cysaren.DataModel.Attributes
{
    /// <summary>
    /// Provides an abstract base class for converting one type into another one, used by formattable properties
    /// </summary>
    public abstract class BaseFormattedTypeConverter : TypeConverter
    {
        /// <summary>
        /// Tries to convert the given property value
        /// </summary>
        /// <param name="pValue">The property value that should be converted</param>
        /// <returns>Returns the formatted property value</returns>
        public abstract FormattedObject FormatObject(Object pValue);

        public virtual FormattedObject FormatObject(Object pValue, int pUnitIndex)
        {
            return FormatObject(pValue);
        }

        public virtual FormattedObject FormatObject(Object pValue, int pUnitIndex, int pNumberOfDecimals)
        {
            return FormatObject(pValue, pUnitIndex);
        }

        public virtual string FormatObjectAsString(Object pValue)
        {
            return FormatObject(pValue).ToString();
        }

        /// <summary>
        /// Converts the given property value to the specified type
        /// </summary>
        /// <param name="pContext">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"></see> that provides a format context.</param><param name="pCulture">A <see cref="T:System.Globalization.CultureInfo"></see>.</param><param name="pValue">The <see cref="T:System.Object"></see> to convert.</param><param name="pDestinationType">The <see cref="T:System.Type"></see> to convert the pValue parameter to.</param>
        /// <returns>
        /// An <see cref="T:System.Object"></see> that represents the converted pValue.
        /// </returns>
        public override object ConvertTo(ITypeDescriptorContext pContext, CultureInfo pCulture, Object pValue, Type pDestinationType)
        {
            return FormatObject(pValue).ToString();
        }
    }
}
