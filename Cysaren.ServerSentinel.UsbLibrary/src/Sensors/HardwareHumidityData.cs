/*
 * Persisted humidity sensor reading that carries both a temperature and a humidity value.
 * NHibernate maps it as a union subclass of SensorData keyed on SensorData_Id. Both values are
 * read-only and exposed to the template engine. Each is localized through keys built from the
 * property-name constants and shown in list views with its own column definition.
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
    [Key(1, Column=@"SensorData_Id")]
    public class HardwareHumidityData : SensorData
    {

        /// <summary>
        /// The constants are keys for the template source, display name and description;
        /// description keys append "_Description", for example "Humidity_Description".
        /// </summary>
        internal const string cPropertyTemperature = @"Temperature";
        internal const string cPropertyHumidity = @"Humidity";
        
        /// <summary>
        /// Temperature is validated between -25 and 85, the same bounds ClewareTemperatureData
        /// uses.
        /// </summary>
        [Property]
        [TemplateEngineToolStripIcon(@"book16")]
        [ImportantProperty]
        [ReadOnly(true)]
        [TemplateEngineSource(typeof(HardwareHumidityData), cPropertyTemperature, @"SensorData")]
        [TypeConverter(typeof(FormattedTemperatureTypeConverter))]
        [Validation(Minimum = "-25",
            Maximum = "85")]

        [LocalizedDescription(typeof(HardwareHumidityData), cPropertyTemperature + "_Description")]
        [LocalizedDisplayName(typeof(HardwareHumidityData), cPropertyTemperature)]
        [ListViewDisplay(typeof(TemperatureColumnDefinition))]
        public virtual
        double Temperature
        {
            get { return m_Temperature; }
            set { m_Temperature = value; }
        }

        /// <summary>
        /// Humidity has a lower bound of 0 but no maximum, and it is formatted and listed as a
        /// percentage.
        /// </summary>
        [Property]
        [TemplateEngineToolStripIcon(@"book16")]
        [ImportantProperty]
        [ReadOnly(true)]
        [TemplateEngineSource(typeof(HardwareHumidityData), cPropertyHumidity, @"SensorData")]
        [TypeConverter(typeof(TypeConverterPercentage))]
        [Validation(Minimum = "0")]
        [LocalizedDescription( typeof(HardwareHumidityData) , cPropertyHumidity + "_Description" )]
        [LocalizedDisplayName( typeof(HardwareHumidityData) , cPropertyHumidity )]
        [ListViewDisplay(typeof(PercentColumnDefinition))]
        public virtual
        double Humidity
        {
            get { return m_Humidity; }
            set { m_Humidity = value; }
        }

        /// <summary>
        /// Both backing fields stay 0 until a value is assigned.
        /// </summary>
        private double m_Temperature;
        private double m_Humidity;
    }
}
