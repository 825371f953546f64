/*
 * Turns raw property values into unit-formatted time and size text by parsing the value's string
 * form as a number and passing a formatting options object to
 * UnitFormater.AutomaticFormattedValue. A value that does not parse falls back to a
 * FormattedObject holding the original text and a null unit. The overloads that take a unit index
 * pick the unit by its position in the TimeUnit or SizeUnit enum, so the index must lie within
 * that enum's range.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Cysaren.ServerSentinel.Core.Settings;
using Cysaren.Utils;

namespace Cysaren.DataModel.Attributes
{
   public class FormattedTimeTypeConverter : BaseFormattedTypeConverter
   {
      public override FormattedObject FormatObject(object pValue)
      {
         double vDouble;

         // Parsing the string form lets boxed numbers and numeric strings both reach the automatic
         // time formatting; pValue must not be null because ToString is called on it.
         if (double.TryParse(pValue.ToString(), out vDouble))
         {
            return UnitFormater.AutomaticFormattedValue(new SentinelTimeFormattingOptions(vDouble));
         }
         return new FormattedObject(pValue.ToString(), null);
      }

      public override FormattedObject FormatObject(object pValue, int UnitIndex, int pNumberOfDecimals)
      {
         long vValue;
         var vFormattingMode = ApplicationSettings.FormattingMode;
         // Any explicit unit other than the first enum value forces singular formatting over the
         // application-wide mode; index 0 keeps the configured mode.
         if (UnitIndex > 0)
         {
            vFormattingMode = FormattingMode.Singular;
         }

         // Whole numbers are tried first so they keep long precision, and only text such as "1.5"
         // falls through to the double branch.
         if (long.TryParse(pValue.ToString(), out vValue))
         {
            // GetValues returns the members sorted by underlying value, so UnitIndex is a position
            // and not the enum's numeric value; an out-of-range index makes GetValue throw
            // IndexOutOfRangeException.
            TimeUnit vTimeUnit = (TimeUnit) Enum.GetValues(typeof (TimeUnit)).GetValue(UnitIndex);

            TimeFormattingOptions vFormattingOptionsLong =
               new TimeFormattingOptions(vValue, vFormattingMode, 0, pNumberOfDecimals, vTimeUnit);
            return UnitFormater.AutomaticFormattedValue(vFormattingOptionsLong);
         }

         double vDouble;

         if (double.TryParse(pValue.ToString(), out vDouble))
         {
            TimeUnit vTimeUnit = (TimeUnit) Enum.GetValues(typeof (TimeUnit)).GetValue(UnitIndex);

            TimeFormattingOptions vFormattingOptions = new TimeFormattingOptions(
               vDouble,
               vFormattingMode,
               0,
               pNumberOfDecimals,
               vTimeUnit);

            return UnitFormater.AutomaticFormattedValue(vFormattingOptions);
         }
         return new FormattedObject(pValue.ToString(), null);
      }

      public override FormattedObject FormatObject(object pValue, int UnitIndex)
      {
         // Uses the application's configured number of decimals.
         return FormatObject(pValue, UnitIndex, ApplicationSettings.NumberOfDecimal);
      }
   }

   public class FormattedSizeTypeConverter : BaseFormattedTypeConverter
   {
      public override string FormatObjectAsString(object pValue)
      {
         return FormatObject(pValue).ToString();
      }

      public override FormattedObject FormatObject(object pValue)
      {
         long vValue;
         // Sizes accept only whole numbers, so "1.5" fails here and comes back as plain text.
         var result = long.TryParse(pValue.ToString(), out vValue);

         if (result)
         {
            return UnitFormater.AutomaticFormattedValue(
               new SentinelSizeFormattingOptions(vValue));
         }
         return new FormattedObject(pValue.ToString(), null);
      }

      public override FormattedObject FormatObject(object pValue, int UnitIndex)
      {
         long vValue;
         var result = long.TryParse(pValue.ToString(), out vValue);

         if (result)
         {
            SizeUnit vSizeUnit = (SizeUnit) Enum.GetValues(typeof (SizeUnit)).GetValue(UnitIndex);
            return UnitFormater.AutomaticFormattedValue(
               new SentinelSizeFormattingOptions(vValue, vSizeUnit));
         }
         return new FormattedObject(pValue.ToString(), null);
      }

      public override object ConvertTo(ITypeDescriptorContext pContext, CultureInfo pCulture, object pValue,
         Type pDestinationType)
      {
         long vValue;
         var result = long.TryParse(pValue.ToString(), out vValue);

         // A parsable value returns formatted text whatever pDestinationType asks for; only
         // unparsable values reach the base converter.
         if (result)
            return UnitFormater.AutomaticFormattedValue(
               new SentinelSizeFormattingOptions(vValue)).ToString();
         return base.ConvertTo(pContext, pCulture, pValue, pDestinationType);
      }
   }
}
