using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.ListView;
using Cysaren.DataModel.Sensors.Sys;
using Cysaren.ServerSentinel.Core.Converter;
using Cysaren.TemplateEngine;
using Cysaren.Utils;
using NHibernate.Mapping.Attributes;
using System;
using System.ComponentModel;
using System.Linq;

namespace Cysaren.ServerSentinel.OSLibrary.Sensors
{
    /// <summary>
    /// Subclasses of <see cref="SensorData"/> can contain specific information retrieved from the sensor. 
    /// </summary>
    /// <remarks>
    /// There are several predefined DataTypes that can be used in conditions. When data types are added do not forget
    /// to add columns for these types to the column definition. If not done the Data Browser will not be able to 
    /// use values of the new type in sorting and filtering. Further information about column definitions can be found
    /// in <see cref="BaseColumnDefinition"/>. Here are the predefined DataTypes:
    /// <list type="bullet"><item><see cref="FileNameDataType"/></item><item><see
    /// cref="SimpleTextDataType"/></item><item><see cref="StatusDataType"/></item><item><see
    /// cref="SimpleTextCollectionDataType"/></item></list> if you need a new type implement
    /// a new DataType with custom comparison functionality yourself. </remarks>
    [UnionSubclass(ExtendsType = typeof(WmiSensorData))]
    [Key(1, Column = "WmiSensorData_Id")]
    [SentinelSince(Version = "1.6.0.4")]
    public class WmiCpuSensorData : WmiSensorData
    {
        private const string cPropertyCpuUsagePercent = "CpuUsagePercent";
        private const string cPropertyDiskLoadPercent = "DiskLoadPercent";
        private const string cPropertyMemoryAvailable = "MemoryAvailable";
        private const string cPropertyInterruptsPerSecond = "InterruptsPerSecond";

        #region Fields

        //-----------------------------------------------------------------------------------------------------------

        private long m_MemoryAvailable;

        #endregion

        #region Properties

        //-----------------------------------------------------------------------------------------------------------

        [LocalizedDisplayName(typeof (WmiCpuSensorData), cPropertyInterruptsPerSecond)]
        [TemplateEngineToolStripIcon("book16")]
        [Property]
        [TemplateEngineSource(cPropertyInterruptsPerSecond, "SensorData")]
        [Validation(Minimum = "0")]
        [Visibility(Visibility.ShowInDetailsViewAndHideFromSensorEdit)]
        [Browsable(false)]
        [ListViewDisplay(typeof (DefaultDefinition))]
        [LocalizedDescription(typeof (WmiCpuSensorData), "InterruptsPerSecond_Description")]
        public virtual int InterruptsPerSecond { get; set; }

        [LocalizedDisplayName(typeof (WmiCpuSensorData), cPropertyCpuUsagePercent)]
        [TemplateEngineToolStripIcon("book16")]
        [Property]
        [TemplateEngineSource(typeof (WmiCpuSensorData), cPropertyCpuUsagePercent, "SensorData")]
        [ImportantProperty]
        [TypeConverter(typeof (TypeConverterPercentage))]
        [ListViewDisplay(typeof (CpuUsagePercentDefinition))]
        [Validation(Minimum = "0", Maximum = "100")]
        [ReadOnly(true)]
        [LocalizedDescription(typeof (WmiCpuSensorData), "CpuUsagePercent_Description")]
        public virtual float CpuUsagePercent { get; set; }


        [LocalizedDisplayName(typeof (WmiCpuSensorData), cPropertyDiskLoadPercent)]
        [TemplateEngineToolStripIcon("book16")]
        [Property]
        [TemplateEngineSource(typeof (WmiCpuSensorData), cPropertyDiskLoadPercent, "SensorData")]
        [ImportantProperty]
        [TypeConverter(typeof (TypeConverterPercentage))]
        [ListViewDisplay(typeof (DiskLoadPercentDefinition))]
        [Validation(Minimum = "0", Maximum = "100")]
        [ReadOnly(true)]
        [LocalizedDescription(typeof (WmiCpuSensorData), "DiskLoadPercent_Description")]
        public virtual float DiskLoadPercent { get; set; }


        [LocalizedDisplayName(typeof (WmiCpuSensorData), cPropertyMemoryAvailable)]
        [TemplateEngineToolStripIcon("book16")]
        [Property]
        [TemplateEngineSource(typeof (WmiCpuSensorData), cPropertyMemoryAvailable, "SensorData")]
        [ImportantProperty]
        [TypeConverter(typeof (ByteUnitConverter))]
        [ReadOnly(true)]
        [ListViewDisplay(typeof (MemoryAvailableDefinition))]
        [Validation(Minimum = "0")]
        [LocalizedDescription(typeof (WmiCpuSensorData), "MemoryAvailable_Description")]
        public virtual long MemoryAvailable
        {
            get { return m_MemoryAvailable; }
            set { m_MemoryAvailable = value; }
        }

        #endregion
    }
}
