using System.ComponentModel;
using System.Linq;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Core.Converter;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.OSLibrary.Sensors;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.ListView;
using Cysaren.DataModel.Sensors.Sys;
using Cysaren.TemplateEngine;
using Cysaren.Utils;
using NHibernate.Mapping.Attributes;

namespace Cysaren.DataModel.Sensors.Sys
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
    [UnionSubclass(ExtendsType = typeof (WmiSensorData))]
    [Key(1, Column = "WmiSensorData_Id")]
    public class WmiDiskSensorData : WmiSensorData
    {
        #region PropertyNames

        public const string cPropertyPercentageFree = "PercentageFree";
        private const string cPropertyPercentageUsed = "PercentageUsed";
        private const string cPropertySpaceFree = "SpaceFree";
        private const string cPropertySpaceTotal = "SpaceTotal";
        private const string cPropertySpaceUsed = "SpaceUsed";
        private const string cPropertyFreeKilobytes = "FreeKilobytes";
        private const string cPropertyTotalKilobytes = "TotalKilobytes";
        private const string cPropertyUsedKilobytes = "UsedKilobytes";
        private const string cPropertyFreeMegabytes = "FreeMegabytes";
        private const string cPropertyTotalMegabytes = "TotalMegabytes";
        private const string cPropertyUsedMegabytes = "UsedMegabytes";
        private const string cPropertyFreeGigabytes = "FreeGigabytes";
        private const string cPropertyTotalGigabytes = "TotalGigabytes";
        private const string cPropertyUsedGigabytes = "UsedGigabytes";

        #endregion

        #region Properties
        //-----------------------------------------------------------------------------------------------------------

        /// <summary>
        /// Space Free of the disk
        /// </summary>
        [LocalizedDisplayName(typeof (WmiDiskSensorData), cPropertySpaceFree)]
        [LocalizedDescription(typeof (WmiDiskSensorData), "SpaceFree_Description")]
        [ListViewDisplay(typeof (SpaceFreeDefinition))]
        [Property]
        [TemplateEngineSource(typeof (WmiDiskSensorData), cPropertySpaceFree, "SensorData")]
        [TemplateEngineToolStripIcon("book16")]
        [ReadOnly(true)]
        [TypeConverter(typeof (ByteUnitConverter))]
        [Validation(Minimum = "0")]
        [ImportantProperty]
        public virtual long SpaceFree { get; set; }

        /// <summary>
        /// Space Total of the disk
        /// </summary>
        [LocalizedDisplayName(typeof (WmiDiskSensorData), cPropertySpaceTotal)]
        [LocalizedDescription(typeof (WmiDiskSensorData), "SpaceTotal_Description")]
        [ListViewDisplay(typeof (SpaceTotalDefinition))]
        [Property]
        [TemplateEngineSource(typeof (WmiDiskSensorData), cPropertySpaceTotal, "SensorData")]
        [TemplateEngineToolStripIcon("book16")]
        [ReadOnly(true)]
        [TypeConverter(typeof (ByteUnitConverter))]
        [Validation(Minimum = "0")]
        public virtual long SpaceTotal { get; set; }

        /// <summary>
        /// Space Used of the disk
        /// </summary>
        [LocalizedDisplayName(typeof (WmiDiskSensorData), cPropertySpaceUsed)]
        [LocalizedDescription(typeof (WmiDiskSensorData), "SpaceUsed_Description")]
        [ListViewDisplay(typeof (SpaceUsedDefinition))]
        [TemplateEngineSource(typeof (WmiDiskSensorData), cPropertySpaceUsed, "SensorData")]
        [TemplateEngineToolStripIcon("book16")]
        [TypeConverter(typeof (ByteUnitConverter))]
        [ReadOnly(true)]
        [Validation(Minimum = "0")]
        public virtual long SpaceUsed
        {
            get { return SpaceTotal - SpaceFree; }
        }

        [LocalizedDisplayName(typeof (WmiDiskSensorData), cPropertyPercentageUsed)]
        [LocalizedDescription(typeof (WmiDiskSensorData), "PercentageUsed_Description")]
        [ListViewDisplay(typeof (PercentageUsedDefinition))]
        [TemplateEngineSource(typeof (WmiDiskSensorData), cPropertyPercentageUsed, "SensorData")]
        [TemplateEngineToolStripIcon("book16")]
        [Validation(Minimum = "0", Maximum = "100")]
        [TypeConverter(typeof (TypeConverterPercentage))]
        [ReadOnly(true)]
        public virtual double PercentageUsed
        {
            get { return SpaceTotal == 0 ? 0 : SpaceUsed/(double) SpaceTotal*100; }
        }

        /// <summary>
        /// Percentage Free on the disk
        /// </summary>
        [LocalizedDisplayName(typeof (WmiDiskSensorData), cPropertyPercentageFree)]
        [LocalizedDescription(typeof (WmiDiskSensorData), "PercentageFree_Description")]
        [ListViewDisplay(typeof (PercentageFreeDefinition))]
        [TemplateEngineSource(typeof (WmiDiskSensorData), cPropertyPercentageFree, "SensorData")]
        [TemplateEngineToolStripIcon("book16")]
        [Validation(Minimum = "0", Maximum = "100")]
        [TypeConverter(typeof (TypeConverterPercentage))]
        [ReadOnly(true)]
        public virtual double PercentageFree
        {
            get { return SpaceTotal == 0 ? 0 : SpaceFree/(double) SpaceTotal*100; }
        }

        #endregion
    }
}
