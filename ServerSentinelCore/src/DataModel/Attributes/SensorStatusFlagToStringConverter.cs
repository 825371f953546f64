/*
 * Lets a property grid show a sensor status as one of three localized texts and turn the chosen
 * text back into a SensorStatus value. GetStandardValues and GetStandardValuesExclusive together
 * make the grid offer only the error, warning and OK resource strings as a fixed list. ConvertTo
 * maps each status onto its text, and ConvertFrom matches a text back onto its status.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Cysaren.DataModel.Sensors;
using Cysaren.ServerSentinel.Core.Properties;

namespace Cysaren.DataModel.Attributes
{
    public class SensorStatusFlagToStringConverter : StringConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // The resource strings are read on each call, and their order here (ERROR, WARNING,
            // OK) is the order the list shows them in.
            string[] values = { 
                                  Resources.SensorStatusERROR,
                                  Resources.SensorStatusWARNING,
                                  Resources.SensorStatusOK
                              };

            return new TypeConverter.StandardValuesCollection(values);
        }

        /// <summary>
        /// Returning true limits the value to the standard list, so the user picks one of the three
        /// texts instead of typing free text.
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, System.Type sourceType)
        {
            if (sourceType == typeof(SensorStatus))
                return true;

            if (sourceType == typeof(System.String))
                return true;

            return base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, System.Type destinationType)
        {
            if (destinationType == typeof(SensorStatus))
                return true;

            if (destinationType == typeof(System.String))
                return true;

            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, System.Type destinationType)
        {
            // Only string targets with a SensorStatus value are handled here; any other
            // destination type or value type goes to StringConverter's default conversion.
            if (destinationType == typeof(string))
            {
                if (value.GetType() == typeof(SensorStatus))
                {
                    switch ((SensorStatus)value)
                    {
                        case SensorStatus.ERROR:
                            return Resources.SensorStatusERROR;

                        case SensorStatus.WARNING:
                            return Resources.SensorStatusWARNING;

                        case SensorStatus.OK:
                            return Resources.SensorStatusOK;

                        // A status outside the three named members, for example one cast from an
                        // unlisted integer, is shown as the warning text.
                        default:
                            return Resources.SensorStatusWARNING;
                    }
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            System.String stringValue = value as System.String;

            // Comparison is ordinal and ignores case, so "ok" still yields SensorStatus.OK when
            // the resource text is "OK"; the checks run OK, WARNING, ERROR and the first match
            // wins.
            if (stringValue != null)
            {
                if (stringValue.Equals(Resources.SensorStatusOK, StringComparison.OrdinalIgnoreCase))
                    return SensorStatus.OK;
                
                if (stringValue.Equals(Resources.SensorStatusWARNING, StringComparison.OrdinalIgnoreCase))
                    return SensorStatus.WARNING;
                
                if (stringValue.Equals(Resources.SensorStatusERROR, StringComparison.OrdinalIgnoreCase))
                    return SensorStatus.ERROR;
            }

            // Non-string input and strings that match none of the three texts are left to
            // StringConverter, which hands a string back unchanged rather than as a SensorStatus.
            return base.ConvertFrom(context, culture, value); 
        }
    }
}
