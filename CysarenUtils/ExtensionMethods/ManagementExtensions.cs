/*
 * Converts WMI data into .NET terms. A qualifier collection can be searched by name, and each
 * property can report a .NET type and a .NET value. GetSystemValue routes DMTF date strings,
 * single or in arrays, through the private ToDateTime helper. Every other value passes through
 * unchanged.
 */
using System;
using System.Linq;
using System.Management;

namespace Cysaren.ExtensionMethods.Management
{
    /// <summary>
    /// Extensions of WMI data. In their own namespace, so that only the code that imports it needs System.Management.
    /// </summary>
    public static class ManagementExtensions
    {
        /// <summary>
        /// Returns true on the first qualifier whose name matches ignoring case, so "key" finds
        /// "Key". An empty collection returns false.
        /// </summary>
        public static bool Contains(this QualifierDataCollection pQualifiers, string pName)
        {
            foreach (QualifierData vQualifier in pQualifiers)
                if (string.Equals(vQualifier.Name, pName, StringComparison.OrdinalIgnoreCase))
                    return true;
            return false;
        }

        /// <summary>
        /// The .NET type of a WMI property (arrays for array properties).
        /// </summary>
        public static Type GetSystemType(this PropertyData pProperty)
        {
            Type vType;
            switch (pProperty.Type)
            {
                case CimType.SInt8: vType = typeof(sbyte); break;
                case CimType.UInt8: vType = typeof(byte); break;
                case CimType.SInt16: vType = typeof(short); break;
                case CimType.UInt16: vType = typeof(ushort); break;
                case CimType.SInt32: vType = typeof(int); break;
                case CimType.UInt32: vType = typeof(uint); break;
                case CimType.SInt64: vType = typeof(long); break;
                case CimType.UInt64: vType = typeof(ulong); break;
                case CimType.Real32: vType = typeof(float); break;
                case CimType.Real64: vType = typeof(double); break;
                case CimType.Boolean: vType = typeof(bool); break;
                case CimType.Char16: vType = typeof(char); break;
                case CimType.DateTime: vType = typeof(DateTime); break;
                case CimType.Object: vType = typeof(ManagementBaseObject); break;
                // Any CimType not listed above, such as String or Reference, maps to string.
                default: vType = typeof(string); break;
            }
            // The element type becomes an array type for array properties, so an array of
            // CimType.UInt32 gives uint[].
            return pProperty.IsArray ? vType.MakeArrayType() : vType;
        }

        /// <summary>
        /// The value of a WMI property as its .NET type (DMTF dates as DateTime).
        /// </summary>
        public static object GetSystemValue(this PropertyData pProperty)
        {
            object vValue = pProperty.Value;
            // Null values and every non-date property are returned as WMI delivered them, so only
            // DateTime properties are converted.
            if (vValue == null || pProperty.Type != CimType.DateTime)
                return vValue;
            if (vValue is string[] vTexts)
                return vTexts.Select(ToDateTime).ToArray();
            // A value that is not a string arrives here as null and becomes DateTime.MinValue.
            return ToDateTime(vValue as string);
        }

        private static DateTime ToDateTime(string pDmtf)
        {
            // Null or empty text, and text the converter rejects as out of range, yield
            // DateTime.MinValue instead of an exception; other exceptions still propagate.
            if (string.IsNullOrEmpty(pDmtf))
                return DateTime.MinValue;
            try
            {
                return ManagementDateTimeConverter.ToDateTime(pDmtf);
            }
            catch (ArgumentOutOfRangeException)
            {
                return DateTime.MinValue;
            }
        }

    }
}
