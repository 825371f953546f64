using System;
using System.Text;
using System.ComponentModel;
using Cysaren.ServerSentinel.Core.Utils;
using Cysaren.ServerSentinel.Core.Sensors;
using log4net;

namespace Cysaren.DataModel.Attributes
{
    public class EnumLocalizationConverter : BaseFormattedTypeConverter
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(EnumLocalizationConverter));

        public override Cysaren.Utils.FormattedObject FormatObject(Object pValue)
        {
            Cysaren.Utils.FormattedObject formattedObject = new Cysaren.Utils.FormattedObject();
            formattedObject.Value = pValue.ToString();

            try
            {
                if (pValue.GetType().IsEnum)
                    formattedObject.Value = ((Enum)pValue).GetDisplayName();
            }
            catch 
            {
                // catch all exceptions and use unconverted value
            }

            return formattedObject;
        }

        /// <summary>
        /// Converts the given property value to the specified type
        /// </summary>
        /// <param name="pContext">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"></see> that provides a format context.</param><param name="pCulture">A <see cref="T:System.Globalization.CultureInfo"></see>.</param><param name="pValue">The <see cref="T:System.Object"></see> to convert.</param><param name="pDestinationType">The <see cref="T:System.Type"></see> to convert the pValue parameter to.</param>
        /// <returns>
        /// An <see cref="T:System.Object"></see> that represents the converted pValue.
        /// </returns>
        public override object ConvertTo(ITypeDescriptorContext pContext, System.Globalization.CultureInfo pCulture, Object pValue, Type pDestinationType)
        {
            if (pContext != null && pContext.PropertyDescriptor.IsReadOnly)
                return pValue;

            try
            {
                if (pValue.GetType().IsEnum)
                {
                    // convert the ENUM into its display name using the ResourceHelper
                    // when it fails.. the exceptions will be catched and logged...
                    return ((Enum)pValue).GetDisplayName();
                }
            }
            catch (Exception e)
            {
                logger.ErrorFormat(ReceiveBufferSizeDefinition.GetString(27, 8, 109650716, null), pContext != null ? pContext.PropertyDescriptor.Name : null, e);
            }

            return base.ConvertTo(pContext, pCulture, pValue, pDestinationType);
        }

        /// <summary>
        /// Converts the given value to the type of this converter.
        /// </summary>
        /// <param name="pContext">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"></see> that provides a format context.</param><param name="pCulture">A <see cref="T:System.Globalization.CultureInfo"></see>. If null is passed, the current culture is assumed.</param><param name="pValue">The <see cref="T:System.Object"></see> to convert.</param>
        /// <returns>
        /// An <see cref="T:System.Object"></see> that represents the converted pValue.
        /// </returns>
        public override object ConvertFrom(ITypeDescriptorContext pContext, System.Globalization.CultureInfo pCulture, Object pValue)
        {
            return base.ConvertFrom(pContext, pCulture, pValue);
        }
    }
}
