/*
 * Keeps one chart-content factory for each sensor data type, created the first time that type is
 * asked for and reused on every later request. The factories live in a static dictionary that is
 * itself created on first use.
 */
using System.Collections.Generic;
using System.Data.SqlTypes;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.Utils;

namespace Cysaren.ServerSentinel.GUI.Controls.ChartView
{
    public class SensorDataChartContentFactoryTChart : SensorDataChartContentFactoryChartBase<FormattedLineTChart, UserControlTChartComponent>
    {
		/// <summary>
		/// A type seen for the first time gets a new factory, and later calls with the same Type
		/// return that same instance; a null type makes the dictionary throw ArgumentNullException.
		/// </summary>
		public static SensorDataChartContentFactoryTChart GetSensorDataListViewItemFactory(System.Type pType)
		{
			if (!TypeCache.ContainsKey(pType))
				TypeCache.Add(pType, new SensorDataChartContentFactoryTChart(pType));
			return TypeCache[pType];
		}

		private static Dictionary<System.Type, SensorDataChartContentFactoryTChart> m_TypeCache;
		private static Dictionary<System.Type, SensorDataChartContentFactoryTChart> TypeCache
		{
			get
			{
				if (m_TypeCache == null)
					m_TypeCache = new Dictionary<System.Type, SensorDataChartContentFactoryTChart>();
				return m_TypeCache;
			}
		}

        /// <summary>
        /// Protected, so outside code gets instances only through GetSensorDataListViewItemFactory.
        /// </summary>
        protected SensorDataChartContentFactoryTChart(System.Type pSensorDataType)
            : base(pSensorDataType)
        {
        }
    }
}
