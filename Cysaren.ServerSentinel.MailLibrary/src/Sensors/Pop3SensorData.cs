/*
 * Holds the values Pop3Sensor.Check writes for one POP3 server: greeting, capability list, message
 * count and total message size. Only the count and size carry Property attributes and so get
 * columns. Both are flagged ImportantProperty, must be at least 0, and use the column definitions
 * from Pop3ColumnDefinition for list view grouping.
 */
using System.ComponentModel;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.ListView;
using Cysaren.ServerSentinel.Core.Converter;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.TemplateEngine;
using Cysaren.Utils;
using NHibernate.Mapping.Attributes;

namespace Cysaren.ServerSentinel.MailLibrary.Sensors
{
    [UnionSubclass(0, ExtendsType = typeof(NetworkSensorData))]
    [Key(1, Column = "NetworkSensorData_Id")]
    public class Pop3SensorData : NetworkSensorData
    {
        private const string cPropertyExtendedCapabilities = "ExtendedCapabilities";
        private const string cPropertyGreetingText = "GreetingText";
        private const string cPropertyNumberOfMessages = "NumberOfMessages";
        private const string cPropertySizeOfMessages = "SizeOfMessages";

        /// <summary>
        /// Check assigns this only when CAPA succeeds, so after a failed capability query it keeps
        /// whatever value it already held.
        /// </summary>
        [LocalizedDisplayName(typeof(Pop3SensorData), cPropertyExtendedCapabilities)]
        [TemplateEngineToolStripIcon("book16")]
        [TemplateEngineSource(typeof(Pop3SensorData), cPropertyExtendedCapabilities, "SensorData")]
        [LocalizedDescription(typeof(Pop3SensorData), "ExtendedCapabilitiesPOP3_Description")]
        [ListViewDisplay(typeof(DefaultDefinition))]
        [ReadOnly(true)]
        public virtual string ExtendedCapabilities
        {
            get;
            set;
        }

        /// <summary>
        /// Set on each check right after a successful connect, before any capability query, STLS or
        /// login.
        /// </summary>
        [LocalizedDisplayName(typeof(Pop3SensorData), cPropertyGreetingText)]
        [TemplateEngineToolStripIcon("book16")]
        [TemplateEngineSource(typeof(Pop3SensorData), cPropertyGreetingText, "SensorData")]
        [LocalizedDescription(typeof(Pop3SensorData), "GreetingText_Description")]
        [ListViewDisplay(typeof(DefaultDefinition))]
        [ReadOnly(true)]
        public virtual string GreetingsText
        {
            get;
            set;
        }

        /// <summary>
        /// Filled from lClient.Messages.Count and stored with the mapping's default type for int,
        /// whereas the size below is set to Int64 explicitly.
        /// </summary>
        [ImportantProperty]
        [Property(0)]
        [Validation(Minimum = "0")]
        [LocalizedDisplayName(typeof(Pop3SensorData), cPropertyNumberOfMessages)]
        [LocalizedDescription(typeof(Pop3SensorData), "NumberOfMessages_Description")]
        [TemplateEngineToolStripIcon("book16")]
        [TemplateEngineSource(typeof(Pop3SensorData), cPropertyNumberOfMessages, "SensorData")]
        [ListViewDisplay(typeof(NumberOfMessagesTotalDefinition))]
        [ReadOnly(true)]
        public virtual int NumberOfMessagesTotal
        {
            get;
            set;
        }

        /// <summary>
        /// Filled from lClient.Messages.TotalSize and shown through ByteUnitConverter;
        /// SizeMessagesTotalDefinition groups it by value with SizeLongGroup.
        /// </summary>
        [ImportantProperty]
        [Property(0, Type = "Int64")]
        [Validation(Minimum = "0")]
        [LocalizedDisplayName(typeof(Pop3SensorData), cPropertySizeOfMessages)]
        [LocalizedDescription(typeof(Pop3SensorData), "SizeOfMessages_Description")]
        [TemplateEngineToolStripIcon("book16")]
        [TemplateEngineSource(typeof(Pop3SensorData), cPropertySizeOfMessages, "SensorData")]
        [TypeConverter(typeof(ByteUnitConverter))]
        [ListViewDisplay(typeof(SizeMessagesTotalDefinition))]
        [ReadOnly(true)]
        public virtual long SizeMessagesTotal
        {
            get;
            set;
        }
    }
}
