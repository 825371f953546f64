/*
 * Infers a value type from an object's text form and writes text into object properties through
 * reflection as a given type. GetTypeOfValue tries one TryParse after another and returns the type
 * of the first one that accepts the string, ending with string. SetValue takes a type and a
 * property, parses the text for that type and assigns it. For each type it uses the same parse
 * call and culture settings as GetTypeOfValue, so a string classified as some type there also
 * parses as that type here.
 */
using System;
using System.Globalization;
using System.Reflection;

namespace Cysaren.DataModel
{
    public static class Parser
    {
        /// <summary>
        ///     Ermittelt den Type des spezifizierten Objekts.
        /// </summary>
        /// <param name="pValue">
        ///     Wert, der Typisiert werden soll.
        /// </param>
        /// <returns>
        ///     Type vom Typ <see cref="Type" />.
        /// </returns>
        public static Type GetTypeOfValue(object pValue)
        {
            // The checks run in a fixed order and the first match wins, so their order decides the
            // result whenever a string fits several types. pValue.ToString() is called on each
            // step, so a null pValue throws NullReferenceException rather than returning a type.
            int x;
            // Invariant culture with integer style, so "42" and "-7" become int, but "1,000" and
            // values beyond the int range fall through to the next check.
            if (int.TryParse(pValue.ToString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out x))
            {
                return typeof (int);
            }

            double dbl;
            // NumberStyles.Number with invariant culture allows a decimal point and thousands
            // separators but no exponent. So "3.5" and "1,000" become double, and "3000000000"
            // becomes double too, because it overflows int but parses here.
            if (double.TryParse(pValue.ToString(), NumberStyles.Number, CultureInfo.InvariantCulture, out dbl))
            {
                return typeof (double);
            }

            uint ui;
            // From here on, the numeric, bool, char and DateTime checks use the current culture
            // and the default number style, unlike the int, double and float checks.
            if (uint.TryParse(pValue.ToString(), out ui))
            {
                return typeof (uint);
            }

            short s;
            if (short.TryParse(pValue.ToString(), out s))
            {
                return typeof (short);
            }

            ushort us;
            if (ushort.TryParse(pValue.ToString(), out us))
            {
                return typeof (ushort);
            }

            long l;
            if (long.TryParse(pValue.ToString(), out l))
            {
                return typeof (long);
            }

            ulong ul;
            if (ulong.TryParse(pValue.ToString(), out ul))
            {
                return typeof (ulong);
            }

            float f;
            if (float.TryParse(pValue.ToString(), NumberStyles.Number, CultureInfo.InvariantCulture, out f))
            {
                return typeof (float);
            }

            byte @byte;
            if (byte.TryParse(pValue.ToString(), out @byte))
            {
                return typeof (byte);
            }

            sbyte @sbyte;
            if (sbyte.TryParse(pValue.ToString(), out @sbyte))
            {
                return typeof (sbyte);
            }

            bool boolean;
            // bool.TryParse accepts only the words true or false, ignoring case and surrounding
            // whitespace, so "True" returns bool and "yes" does not.
            if (bool.TryParse(pValue.ToString(), out boolean))
            {
                return typeof (bool);
            }

            char c;
            // char.TryParse succeeds only for a string of exactly one character, so "x" returns
            // char and "xy" goes on to the date check.
            if (char.TryParse(pValue.ToString(), out c))
            {
                return typeof (char);
            }

            DateTime time;
            // Date parsing follows the current culture's formats, so the same text can be a
            // DateTime on one machine and a string on another.
            if (DateTime.TryParse(pValue.ToString(), out time))
            {
                return typeof (DateTime);
            }

            // Anything no parser accepted, such as "abc", is reported as string.
            return typeof (string);
        }

        /// <summary>
        ///     Setzt den Wert des Propertys im Datenobjekt entsprechend des übergebenen Typs.
        /// </summary>
        public static void SetValue(PropertyInfo pProperty, object pDataObject, Type pType, string pValue)
        {
            int x;
            // Only the branch whose type equals pType exactly runs, and each branch returns, so
            // parsed values never reach the raw string assignment at the end.
            if (pType == typeof (int))
            {
                x = 0;
                // If parsing fails, including for null pValue, the property keeps its current
                // value and no error is raised.
                if (int.TryParse(pValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out x))
                {
                    pProperty.SetValue(pDataObject, x, null);
                }
                return;
            }

            if (pType == typeof (double))
            {
                var d = (double) 0;
                if (double.TryParse(pValue, NumberStyles.Number, CultureInfo.InvariantCulture, out d))
                {
                    pProperty.SetValue(pDataObject, d, null);
                }
                return;
            }
            if (pType == typeof (uint))
            {
                uint ui = 0;
                if (uint.TryParse(pValue, out ui))
                {
                    pProperty.SetValue(pDataObject, ui, null);
                }
                return;
            }

            if (pType == typeof (short))
            {
                var s = (short) 0;
                if (short.TryParse(pValue, out s))
                {
                    pProperty.SetValue(pDataObject, s, null);
                }
                return;
            }

            if (pType == typeof (ushort))
            {
                ushort us = 0;
                if (ushort.TryParse(pValue, out us))
                {
                    pProperty.SetValue(pDataObject, us, null);
                }
                return;
            }

            if (pType == typeof (long))
            {
                long l = 0;
                if (long.TryParse(pValue, out l))
                {
                    pProperty.SetValue(pDataObject, l, null);
                }
                return;
            }
            if (pType == typeof (ulong))
            {
                ulong ul = 0;
                if (ulong.TryParse(pValue, out ul))
                {
                    pProperty.SetValue(pDataObject, ul, null);
                }
                return;
            }

            if (pType == typeof (float))
            {
                var f = (float) 0;
                if (float.TryParse(pValue, NumberStyles.Number, CultureInfo.InvariantCulture, out f))
                {
                    pProperty.SetValue(pDataObject, f, null);
                }
                return;
            }

            if (pType == typeof (byte))
            {
                byte b = 0;
                if (byte.TryParse(pValue, out b))
                {
                    pProperty.SetValue(pDataObject, b, null);
                }
                return;
            }

            if (pType == typeof (sbyte))
            {
                sbyte sb = 0;
                if (sbyte.TryParse(pValue, out sb))
                {
                    pProperty.SetValue(pDataObject, sb, null);
                }
                return;
            }

            if (pType == typeof (bool))
            {
                var b = false;
                if (bool.TryParse(pValue, out b))
                {
                    pProperty.SetValue(pDataObject, b, null);
                }
                return;
            }

            if (pType == typeof (char))
            {
                char c = ' ';
                if (char.TryParse(pValue, out c))
                {
                    pProperty.SetValue(pDataObject, c, null);
                }
                return;
            }

            if (pType == typeof (DateTime))
            {
                DateTime dt = new DateTime();
                if (DateTime.TryParse(pValue, out dt))
                {
                    pProperty.SetValue(pDataObject, dt, null);
                }
                return;
            }

            // For string and any type not listed above, the raw text is assigned unchanged, and
            // PropertyInfo.SetValue throws if the property cannot hold a string.
            pProperty.SetValue(pDataObject, pValue, null);
        }
    }
}
