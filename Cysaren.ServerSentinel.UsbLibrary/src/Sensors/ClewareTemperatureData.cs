/*
 * Persisted sensor reading holding one temperature value. NHibernate maps it as a union subclass
 * of SensorData keyed on SensorData_Id. Attributes make the value read-only, localized, available
 * to the template engine and shown in list views through a temperature column, with validation
 * bounds of -25 to 85.
 */
using System.ComponentModel;

using NHibernate.Mapping.Attributes;

using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.ListView;

using Cysaren.ServerSentinel.Core;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.TemplateEngine;
using Cysaren.Utils;

namespace Cysaren.ServerSentinel.UsbLibrary.Sensors
{
    [UnionSubclass(0, ExtendsType = typeof(SensorData))]
    [Key( 1, Column = "SensorData_Id" )]
    public class ClewareTemperatureData : SensorData
    {
        /// <summary>
        /// Key for the template source and display-name lookups; the description key is this name
        /// plus "_Description".
        /// </summary>
        internal const string cPropertyTemperature = @"Temperature";

        [TemplateEngineSource(typeof(ClewareTemperatureData), cPropertyTemperature, @"SensorData")]
        [TemplateEngineToolStripIcon(@"book16")]
        [Property]
        [Validation(Minimum = "-25",
            Maximum = "85")]
        [TypeConverter(typeof(FormattedTemperatureTypeConverter))]
        [LocalizedDisplayName(typeof(ClewareTemperatureData), cPropertyTemperature)]
        [LocalizedDescription( typeof( ClewareTemperatureData ) , cPropertyTemperature + "_Description" )]
        [ImportantProperty]
        [ReadOnly( true )]
        [ListViewDisplay(typeof(TemperatureColumnDefinition))]
        public virtual
        double Temperature
        {
            get { return m_Temperature; }
            set { m_Temperature = value; }
        }

        private double m_Temperature;
    }
}
