using System;
using System.ComponentModel;
using System.Management;
using System.Diagnostics;

using Cysaren.Utils;
using Cysaren.ExtensionMethods;
using Cysaren.DataModel.ListView;
using Cysaren.DataModel.Attributes;
using Cysaren.TemplateEngine;
using NHibernate.Mapping.Attributes;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.DataModel;
using Cysaren.DataModel.Sensors;

namespace Cysaren.ServerSentinel.OSLibrary.Sensors
{
	[SentinelObject]
	[KeyAttribute(1, Column = "WmiEventSensorData_Id" )]
	[UnionSubclass( 0, ExtendsType = typeof( WmiSensorData ) )]
	public class WmiEventLogSensorData : WmiSensorData
	{
		/// <summary>
		/// Property name for EventCode
		/// </summary>
		public const string cPropertyEventCode = "EventCode";
		/// <summary>
		/// Property name for EventType
		/// </summary>
		public const string cPropertyEventType = "EventType";

		/// <summary>
		/// Property name for EventIdentifier
		/// </summary>
		public const string cPropertyEventIdentifier = "EventIdentifier";

		/// <summary>
		/// Property name for RecordNumber
		/// </summary>
		public const string cPropertyRecordNumber = "RecordNumber";

		/// <summary>
		/// Property name fro Time
		/// </summary>
		public const string cPropertyTime = "Time";

		/// <summary>
		/// Property name for Category
		/// </summary>
		public const string cPropertyCategory = "Category";

		/// <summary>
		/// Property name for ComputerName
		/// </summary>
		public const string cPropertyComputerName = "ComputerName";

		/// <summary>
		/// Property name for Message
		/// </summary>
		public const string cPropertyMessage = "Message";

		/// <summary>
		/// Property name for SourceName
		/// </summary>
		public const string cPropertySourceName = "SourceName";

		/// <summary>
		/// ImageResource name for the EventLog Sensor icon
		/// </summary>
		public const string cWmiEventIcon = "sensor_wmieventlog_16";

		/// <summary>
		/// ImageResource name for the EventLog Sensor Icon(Large)
		/// </summary>
		public const string cWmiEventLargeIcon = "sensor_wmieventlog_32";

		#region Constructors

		public WmiEventLogSensorData()
			: base()
		{ }

		/// <summary>
		/// Constructor for WmiEventLogSensorData
		/// </summary>
		/// <param name="pSensor">Parent sensor</param>
		/// <param name="pEntry">A <see cref="EventLogEntry"/></param>
		/// <see cref="WmiEventLogSensorData"/>
		public WmiEventLogSensorData( Sensor pSensor, EventLogEntry pEntry )
		{
			if ( pEntry == null )
			{
				throw new ArgumentNullException( "pEntry" );
			}

			DataOrigin					= pSensor;
			Category					= pEntry.Category;
			EventCode					= (int)( pEntry.InstanceId & 0xFFFF );
			ComputerName				= pEntry.MachineName;
			RecordNumber				= pEntry.Index;
			EventType					= pEntry.EntryType;
			EventIdentifier				= pEntry.InstanceId;
			Time						= pEntry.TimeGenerated;
			Message						= pEntry.Message;
			SourceName					= pEntry.Source;

			switch ( pEntry.EntryType )
			{
				case EventLogEntryType.Warning:
					StatusFlag = SensorStatus.WARNING;
					break;
				case EventLogEntryType.Error:
				case EventLogEntryType.FailureAudit:
					StatusFlag = SensorStatus.ERROR;
					break;
			}
		}

		#endregion

		#region Properties
		/// <summary>
		/// EventLog entry code
		/// </summary>
		[ImportantProperty]
		[Validation( Minimum = "0" )]
		[ListViewDisplay( typeof( DefaultDefinition ) )]
		[TemplateEngineToolStripIcon( "book16" )]
		[ReadOnly( true )]
		[Property]
		[LocalizedDescription( typeof( WmiEventLogSensorData ), "EventCode_Description" )]
		[LocalizedDisplayName( typeof( WmiEventLogSensorData ), "EventCode" )]
		[TemplateEngineSource( typeof( WmiEventLogSensorData ), "EventCode", "SensorData" )]
		public virtual int EventCode
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the Type of Event
		/// </summary>
		[Property]
		[ReadOnly( true )]
		[ListViewDisplay( typeof( DefaultDefinition ) )]
		[TemplateEngineToolStripIcon( "book16" )]
		[LocalizedDescription( typeof( WmiEventLogSensorData ), "EventType_Description" )]
		[LocalizedDisplayName( typeof( WmiEventLogSensorData ), "EventType" )]
		[TemplateEngineSource( typeof( WmiEventLogSensorData ), "EventType", "SensorData" )]
		public virtual EventLogEntryType EventType
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the Event Identifier
		/// </summary>
		[Property]
		[ReadOnly( true )]
		[Validation( Minimum = "0" )]
		[ListViewDisplay( typeof( DefaultDefinition ) )]
		[TemplateEngineToolStripIcon( "book16" )]
		[LocalizedDescription( typeof( WmiEventLogSensorData ), "EventIdentifier_Description" )]
		[LocalizedDisplayName( typeof( WmiEventLogSensorData ), "EventIdentifier" )]
		[TemplateEngineSource( typeof( WmiEventLogSensorData ), "EventIdentifier", "SensorData" )]
		public virtual long EventIdentifier
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the Record number
		/// </summary>
		[Property]
		[ReadOnly( true )]
		[Validation( Minimum = "0" )]
		[ListViewDisplay( typeof( DefaultDefinition ) )]
		[TemplateEngineToolStripIcon( "book16" )]
		[LocalizedDescription( typeof( WmiEventLogSensorData ), "RecordNumber_Description" )]
		[LocalizedDisplayName( typeof( WmiEventLogSensorData ), "RecordNumber" )]
		[TemplateEngineSource( typeof( WmiEventLogSensorData ), "RecordNumber", "SensorData" )]
		public virtual int RecordNumber
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the Time generated for this event
		/// </summary>
		[Property]
		[Visibility(Visibility.Hide)]
		[ReadOnly( true )]
		[ListViewDisplay( typeof( TimeDefinition ) )]
		[TemplateEngineToolStripIcon( "book16" )]
		[LocalizedDescription( typeof( WmiEventLogSensorData ), "Time_Description" )]
		[LocalizedDisplayName( typeof( WmiEventLogSensorData ), "Time" )]
		[TemplateEngineSource( typeof( WmiEventLogSensorData ), "Time", "SensorData" )]
		public virtual Nullable<DateTime> Time
		{
			get;
			set;
		}

		private string m_Category;
		/// <summary>
		/// Gets or sets the Category of the event
		/// </summary>
		[Property( Length = 32 )]
		[ReadOnly( true )]
		[ListViewDisplay( typeof( DefaultDefinition ) )]
		[TemplateEngineToolStripIcon( "book16" )]
		[LocalizedDescription( typeof( WmiEventLogSensorData ), "Category_Description" )]
		[LocalizedDisplayName( typeof( WmiEventLogSensorData ), "Category" )]
		[TemplateEngineSource( typeof( WmiEventLogSensorData ), "Category", "SensorData" )]
		public virtual string Category
		{
			get
			{
				return m_Category;
			}
			set
			{
				m_Category = value.Truncate( 32 );
			}
		}

		private string m_ComputerName;
		/// <summary>
		/// Gets or sets the ComputerName
		/// </summary>
		[Property( Length = 32 )]
		[ReadOnly( true )]
		[ListViewDisplay( typeof( DefaultDefinition ) )]
		[TemplateEngineToolStripIcon( "book16" )]
		[LocalizedDescription( typeof( WmiEventLogSensorData ), "ComputerName_Description" )]
		[LocalizedDisplayName( typeof( WmiEventLogSensorData ), "ComputerName" )]
		[TemplateEngineSource( typeof( WmiEventLogSensorData ), "ComputerName", "SensorData" )]
		public virtual string ComputerName
		{
			get
			{
				return m_ComputerName;
			}
			set
			{
				m_ComputerName = value.Truncate( 32 );
			}
		}

		private string m_Message;
		/// <summary>
		/// Gets or sets the Log entry Message
		/// </summary>
		[ImportantProperty]
		[Property( Length = 512 )]
		[ReadOnly( true )]
		[ListViewDisplay( typeof( DefaultDefinition ) )]
		[TemplateEngineToolStripIcon( "book16" )]
		[LocalizedDescription( typeof( WmiEventLogSensorData ), "Message_Description" )]
		[LocalizedDisplayName( typeof( WmiEventLogSensorData ), "Message" )]
		[TemplateEngineSource( typeof( WmiEventLogSensorData ), "Message", "SensorData" )]
		public virtual string Message
		{
			get
			{
				return m_Message;
			}
			set
			{
				m_Message = value.Truncate( 512 );
			}
		}

		private string m_SourceName;
		/// <summary>
		/// Gets or sets the source name
		/// </summary>
		[Property( Length = 32 )]
		[ReadOnly( true )]
		[ListViewDisplay( typeof( DefaultDefinition ) )]
		[TemplateEngineToolStripIcon( "book16" )]
		[LocalizedDescription( typeof( WmiEventLogSensorData ), "SourceName_Description" )]
		[LocalizedDisplayName( typeof( WmiEventLogSensorData ), "SourceName" )]
		[TemplateEngineSource( typeof( WmiEventLogSensorData ), "SourceName", "SensorData" )]
		public virtual string SourceName
		{
			get
			{
				return m_SourceName;
			}
			set
			{
				m_SourceName = value.Truncate( 32 );
			}
		}
		#endregion
	}

	/// <summary>
	/// This class defines a list view column defintion for <see cref="WmiEventLogSensorData.Time"/> values.
	/// </summary>
	public class TimeDefinition : BaseColumnDefinition
	{
		#region Properties

		/// <summary>
		/// Gets the data type <see cref="Type"/> that is associated with this column definition.
		/// </summary>
		public override Type SensorDataType
		{
			get
			{
				return typeof( WmiEventLogSensorData );
			}
		}

		/// <summary>
		/// Gets a boolean value indicating whether or not the column's width should grow
		/// to fill any remaining space in the list view after the other colums have been accounted for.
		/// </summary>
		public override bool FillsFreeSpace
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Gets a grouping options for the column.
		/// </summary>
		public override SensorListViewGroup GroupOptions
		{
			get
			{
				return SensorListViewGroup.None;
			}
		}
		#endregion
	}
}
