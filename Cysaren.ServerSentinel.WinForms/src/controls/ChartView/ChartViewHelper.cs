/*
 * Builds chart label text from a shared static map from PropertyInfo to FormattingChartData, which
 * supplies a unit and a formatter index. GetUnit returns the unit in parentheses, and GetValue
 * formats the value through TemplateEngineWrapper and appends the unit. Each property must be in
 * the map before either call.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using System.Reflection;
using Cysaren.DataModel;

namespace Cysaren.ServerSentinel.GUI.Controls.ChartView
{
    public static class ChartViewHelper
    {
        private static Dictionary<PropertyInfo, FormattingChartData> m_UnitFormatterDictionary;
        public static Dictionary<PropertyInfo, FormattingChartData> UnitFormatterDictionary
        {
            get
            {
                // The map is created on first read, so assigning null through the setter yields a
                // fresh empty map on the next read.
                if (m_UnitFormatterDictionary == null)
                    m_UnitFormatterDictionary = new Dictionary<PropertyInfo, FormattingChartData>();
                return m_UnitFormatterDictionary;
            }
            set { m_UnitFormatterDictionary = value; }
        }

        public static string GetUnit(PropertyInfo pPropInfo)
        {
            string lRetVal = string.Empty;
            // The indexer throws KeyNotFoundException if the property is not in the map.
            string lSUnits = UnitFormatterDictionary[pPropInfo].Unit;

            // A unit of "ms" gives "(ms)", and no unit gives an empty string.
            if (!string.IsNullOrEmpty(lSUnits))
                lRetVal = lRetVal + "(" + lSUnits + ")";

            return lRetVal.ToString(CultureInfo.CurrentCulture);
        }

        public static string GetValue(PropertyInfo pPropInfo, object pData)
        {
            // With an empty map no lookup is attempted, so the label is blank.
            if (UnitFormatterDictionary == null || UnitFormatterDictionary.Count == 0) return string.Empty;


            object lRetVal = null;
            double lD = 0;

            var lValue = TemplateEngineWrapper.GetFormattedValue(
                pPropInfo, 
                pData, 
                UnitFormatterDictionary[pPropInfo].Index, 
                true);

            // Text that parses as a double is kept as a number, so with a dot-decimal current
            // culture "12.5" and unit "ms" give "12.5 ms"; any other value passes through
            // unchanged.
            if (double.TryParse(lValue.Value.ToString(), out lD))
                lRetVal = lD;
            else
                lRetVal = lValue.Value;
            var lSUnits = UnitFormatterDictionary[pPropInfo].Unit;

            if (!string.IsNullOrEmpty(lSUnits))
                lRetVal = string.Concat(lRetVal, " ", lSUnits);

            return lRetVal.ToString();
        }
    }
}
