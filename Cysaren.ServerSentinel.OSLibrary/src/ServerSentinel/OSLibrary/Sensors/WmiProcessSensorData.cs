/*
 * Holds one WMI process sample as a persistable record that extends WmiSensorData; NHibernate
 * attributes map it as a union subclass keyed by the WmiSensorData_Id column. Each property
 * carries attributes read by other parts of the program: NHibernate column mapping, localized
 * display names and descriptions, template-engine source keys drawn from the string constants,
 * list-view column definitions, type converters for byte and percentage display, and validation
 * ranges. Values arrive only through the property setters, and the properties do not depend on one
 * another, so they can be set in any order.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;

using Cysaren.DataModel;
using Cysaren.DataModel.Attributes;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Core.Converter;
using Cysaren.TemplateEngine;
using Cysaren.Utils;
using NHibernate.Mapping.Attributes;
using Cysaren.DataModel.ListView;
using Cysaren.DataModel.Sensors.Sys;

namespace Cysaren.ServerSentinel.OSLibrary.Sensors
{
    /// <summary>
    /// This holds data refering to a Wmi process
    /// </summary>
    [Key(1, Column = "WmiSensorData_Id")]
	[UnionSubclass(0, ExtendsType=typeof(WmiSensorData))]
    public class WmiProcessSensorData : WmiSensorData
    {
        #region Constants

        /// <summary>
        /// Public so other code can name the working-set property without a literal; its text
        /// equals cPropertyMemoryUsageBytes, so both refer to MemoryUsageBytes.
        /// </summary>
        public const string WorkingSetSizePropertyName = "MemoryUsageBytes";
        public const string C_PROCESS_EXIT_CODE = "Result";

        /// <summary>
        /// Template-engine source keys; where one is passed to a TemplateEngineSource attribute
        /// below, it becomes that property's key, so changing a string changes the key templates
        /// must use.
        /// </summary>
        private const string cPropertyCaption = "Caption";
        private const string cPropertyCommandLine = "WmiProcessCommandLine";
        private const string cPropertyExecutionState = "ExecutionState";
        private const string cPropertyParentProcessId = "ParentProcessId";
        private const string cPropertyPriority = "Priority";
        private const string cPropertyProcessId = "ProcessId";
        private const string cPropertyThreadCount = "ThreadCount";
        private const string cPropertyMemoryUsageBytes = "MemoryUsageBytes";
        private const string cPropertyMemoryUsageVirtualBytes = "MemoryUsageVirtualBytes";
        private const string cPropertyMemoryUsagePrivateBytes = "MemoryUsagePrivateBytes";       
        private const string cPropertyMemoryUsageKilobytes = "MemoryUsageKilobytes";
        private const string cPropertyMemoryUsageMegabytes = "MemoryUsageMegabytes";
        private const string cPropertyPercentKernelMode = "PercentKernelMode";
        private const string cPropertyPercentUserMode = "PercentUserMode";
        /// <summary>
        /// The constant's name says percent CPU usage, but the key it supplies for the CpuLoad
        /// property is "CpuLoad".
        /// </summary>
        private const string cPropertyPercentCpuUsage = "CpuLoad";
        
        #endregion

        #region Fields

        /// <summary>
        /// Backing fields for the properties whose setters do more than assign, or that are written
        /// with an explicit getter and setter.
        /// </summary>
        private string m_Caption;
        private string m_CommandLine;
        private string m_ExecutionState;
        private int m_CpuLoad;

        #endregion


        #region Properties

        /// <summary>
        /// Mapped with a 255-length column, and the setter passes the value through Truncate(255)
        /// so the stored text matches that mapping.
        /// </summary>
        [NHibernate.Mapping.Attributes.Property(Length = 255)]
        [LocalizedDisplayName(typeof(WmiProcessSensorData), "Caption")]
        [LocalizedDescription(typeof(WmiProcessSensorData), "Caption_Description")]
		[TemplateEngineSourceAttribute(cPropertyCaption)]
		[TemplateEngineToolStripIcon("book16")]
		[ReadOnly(true)]
		[ListViewDisplay(typeof(DefaultDefinition))]
		public virtual string Caption
		{
			get { return m_Caption; }
            set { m_Caption = value.Truncate(255); }
		}

        /// <summary>
        /// Unlike Caption, this carries no NHibernate Property attribute and its setter stores the
        /// value unchanged, with no length limit applied here. It is marked NeverVisible yet still
        /// has a list-view definition.
        /// </summary>
        [LocalizedDisplayName(typeof(WmiProcessSensorData), "WmiProcessCommandLine")]
        [LocalizedDescription(typeof(WmiProcessSensorData), "WmiProcessCommandLine_Description")]
        [TemplateEngineSourceAttribute(cPropertyCommandLine)]
        [TemplateEngineToolStripIcon("book16")]
        [ReadOnly(true)]
		[Visibility(Visibility.NeverVisible)]
		[ListViewDisplay(typeof(DefaultDefinition))]
        public virtual string CommandLine
        {
            get { return m_CommandLine; }
            set { m_CommandLine = value; }
        }

        /// <summary>
        /// Persisted with the same 255 length and truncation as Caption, but it has no display
        /// name, description or template key, and both NeverVisible and Browsable(false) keep it
        /// out of the property views.
        /// </summary>
        [NHibernate.Mapping.Attributes.Property(Length = 255)]
        [Visibility(Visibility.NeverVisible)]
        [Browsable(false)]
        public virtual string ExecutionState
        {
            get { return m_ExecutionState; }
            set { m_ExecutionState = value.Truncate(255); }
        }

        /// <summary>
        /// The Validation minimum of 0 is the only range declared for this identifier; no maximum
        /// is set.
        /// </summary>
        [NHibernate.Mapping.Attributes.Property]
        [LocalizedDisplayName(typeof(WmiProcessSensorData), "ParentProcessId")]
        [LocalizedDescription(typeof(WmiProcessSensorData), "ParentProcessId_Description")]
        [TemplateEngineSource(typeof(WmiProcessSensorData), cPropertyParentProcessId)]
        [TemplateEngineToolStripIcon("book16")]
        [ReadOnly(true)]
        [Validation(Minimum = "0")]
		[ListViewDisplay(typeof(DefaultDefinition))]
        public virtual int ParentProcessId { get; set; }
        
        /// <summary>
        /// Uses the same pattern as ParentProcessId, with the value bounded below by 0 and shown
        /// through the default list-view definition.
        /// </summary>
        [NHibernate.Mapping.Attributes.Property]
        [LocalizedDisplayName(typeof(WmiProcessSensorData), "Priority")]
        [LocalizedDescription(typeof(WmiProcessSensorData), "Priority_Description")]
        [TemplateEngineSource(typeof(WmiProcessSensorData), cPropertyPriority)]
        [TemplateEngineToolStripIcon("book16")]
        [ReadOnly(true)]
        [Validation(Minimum = "0")]
		[ListViewDisplay(typeof(DefaultDefinition))]
        public virtual int Priority { get; set; }

        /// <summary>
        /// Validated the same way as the other identifiers; the template key comes from
        /// cPropertyProcessId.
        /// </summary>
        [NHibernate.Mapping.Attributes.Property]
        [LocalizedDisplayName(typeof(WmiProcessSensorData), "ProcessId")]
        [LocalizedDescription(typeof(WmiProcessSensorData), "ProcessId_Description")]
        [TemplateEngineSource(typeof(WmiProcessSensorData), cPropertyProcessId)]
        [TemplateEngineToolStripIcon("book16")]
        [ReadOnly(true)]
        [Validation(Minimum = "0")]
		[ListViewDisplay(typeof(DefaultDefinition))]
        public virtual int ProcessId { get; set; }

        /// <summary>
        /// Stored as Int64 so byte counts above the Int32 range fit. ByteUnitConverter formats the
        /// raw count for display, and ImportantProperty marks it alongside CpuLoad.
        /// </summary>
        [NHibernate.Mapping.Attributes.Property(Type = "Int64")]
        [LocalizedDisplayName(typeof(WmiProcessSensorData), "MemoryUsageBytes")]
        [LocalizedDescription(typeof(WmiProcessSensorData), "MemoryUsageBytes_Description")]
        [TemplateEngineSource(typeof(WmiProcessSensorData), cPropertyMemoryUsageBytes)]
        [TypeConverter(typeof(ByteUnitConverter))]
        [TemplateEngineToolStripIcon("book16")]
        [ReadOnly(true)]
        [Validation(Minimum = "0")]
		[ListViewDisplay(typeof(MemoryUsageBytesDefinition))]
        [ImportantProperty]
        public virtual long MemoryUsageBytes { get; set; }

        /// <summary>
        /// Follows the MemoryUsageBytes pattern (Int64 column, ByteUnitConverter,
        /// MemoryUsageBytesDefinition list column) but is not marked important.
        /// </summary>
        [NHibernate.Mapping.Attributes.Property(Type = "Int64")]
        [LocalizedDisplayName(typeof(WmiProcessSensorData), "MemoryUsageVirtualBytes")]
        [LocalizedDescription(typeof(WmiProcessSensorData), "MemoryUsageVirtualBytes_Description")]
        [TemplateEngineSource(typeof(WmiProcessSensorData), cPropertyMemoryUsageVirtualBytes)]
        [TypeConverter(typeof(ByteUnitConverter))]
        [TemplateEngineToolStripIcon("book16")]
        [ReadOnly(true)]
        [Validation(Minimum = "0")]
		[ListViewDisplay(typeof(MemoryUsageBytesDefinition))]
        public virtual long MemoryUsageVirtualBytes { get; set; }

        /// <summary>
        /// Follows the same byte pattern as MemoryUsageVirtualBytes, with its own template key.
        /// </summary>
        [NHibernate.Mapping.Attributes.Property(Type = "Int64")]
        [LocalizedDisplayName(typeof(WmiProcessSensorData), "MemoryUsagePrivateBytes")]
        [LocalizedDescription(typeof(WmiProcessSensorData), "MemoryUsagePrivateBytes_Description")]
        [TemplateEngineSource(typeof(WmiProcessSensorData), cPropertyMemoryUsagePrivateBytes)]
        [TypeConverter(typeof(ByteUnitConverter))]
        [TemplateEngineToolStripIcon("book16")]
        [ReadOnly(true)]
        [Validation(Minimum = "0")]
		[ListViewDisplay(typeof(MemoryUsageBytesDefinition))]
        public virtual long MemoryUsagePrivateBytes { get; set; }

        /// <summary>
        /// Declared as a whole-number percentage, with validation from 0 to 100 and
        /// TypeConverterPercentage for display; the setter itself does not clamp, so a value such
        /// as 120 is stored as given.
        /// </summary>
        [NHibernate.Mapping.Attributes.Property]
        [LocalizedDisplayName(typeof(WmiProcessSensorData), "CpuLoad")]
        [LocalizedDescription(typeof(WmiProcessSensorData), "CpuLoad_Description")]
        [TypeConverter(typeof(TypeConverterPercentage))]
        [TemplateEngineSource(typeof(WmiProcessSensorData), cPropertyPercentCpuUsage)]
        [TemplateEngineToolStripIcon("book16")]
        [ReadOnly(true)]
        [Validation(Minimum = "0", Maximum = "100")]
		[ListViewDisplay(typeof(CpuLoadDefinition))]
        [ImportantProperty]
        public virtual int CpuLoad
        {
            get { return m_CpuLoad; }
            set { m_CpuLoad = value; }
        }

        /// <summary>
        /// Uses its own list-view definition, ThreadCountDefinition, rather than the default one.
        /// </summary>
        [NHibernate.Mapping.Attributes.Property]
        [LocalizedDisplayName(typeof(WmiProcessSensorData), "ThreadCount")]
        [LocalizedDescription(typeof(WmiProcessSensorData), "ThreadCount_Description")]
        [TemplateEngineSource(typeof(WmiProcessSensorData), cPropertyThreadCount)]
        [TemplateEngineToolStripIcon("book16")]
        [ReadOnly(true)]
        [Validation(Minimum = "0")]
		[ListViewDisplay(typeof(ThreadCountDefinition))]
        public virtual int ThreadCount { get; set; }

        #endregion


        internal static string Ⴅ(int p0, int p1, char p2)
        {
            return string.Empty;
        }
    }
}
