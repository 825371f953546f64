/*
 * Holds the readings of an IMAP mailbox check as an NHibernate-persisted subclass of
 * NetworkSensorData. It covers unseen and total message figures, subscribed folders, and
 * per-folder message and storage counts with their limits and quota root name. Each property is
 * read-only in the property grid and is published to the template engine and the list view through
 * attributes keyed by the name constants. Size values also pass through ByteUnitConverter for
 * display.
 */
using System;
using System.ComponentModel;
using Cysaren.DataModel.ListView;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Service;
using Cysaren.ExtensionMethods;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.Utils;
using Cysaren.ServerSentinel.Core.Converter;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.TemplateEngine;
using Cysaren.Utils;
using NHibernate.Mapping.Attributes;

namespace Cysaren.ServerSentinel.MailLibrary.Sensors
{
	[UnionSubclass(0, ExtendsType = typeof(NetworkSensorData))]
	[Key(1, Column = "NetworkSensorData_Id")]
	public class ImapSensorData : NetworkSensorData
	{

        #region properties
		
		/// <summary>
		/// These strings are the resource keys passed to the localized display name and template
		/// source attributes, so renaming one changes the lookup, not the property; only the unseen
		/// count key is public.
		/// </summary>
		public const string cPropertyMessagesCountUnseen = "MessagesCountUnseen";
		private const string cPropertyMessagesTotalSize = "MessagesTotalSize";
		private const string cPropertySubscribedFolders = "SubscribedFolders";
		private const string cPropertyFolderMaxMessages = "FolderMaxMessages";
		private const string cPropertyFolderMaxStorage = "FolderMaxStorage";
		private const string cPropertyFolderMessages = "FolderMessages";
		private const string cPropertyFolderStorage = "FolderStorage";
		private const string cPropertyFolderQuotaRootName = "FolderQuotaRootName";

		private string m_SubscribedFolders;
		/// <summary>
		/// Both limit fields start at -1, which their Validation minimum of -1 admits, while the
		/// measured counters require at least 0; a record whose limits are never assigned keeps -1
		/// rather than 0.
		/// </summary>
		private long m_FolderMaxMessages = -1;
		private long m_FolderMaxStorage = -1;
		
		/// <summary>
		/// Being an auto-property, this reads 0 on a new record until the sensor assigns it, unlike
		/// the limit fields below that start at -1.
		/// </summary>
		[ImportantProperty]
		[Property(Type = "Int64")]
		[TypeConverter(typeof(ByteUnitConverter))]
		[Validation(Minimum = "0")]
		[LocalizedDisplayName(typeof(ImapSensorData),cPropertyMessagesTotalSize)]
		[LocalizedDescription(typeof(ImapSensorData), "MessagesTotalSize_Description")]
		[TemplateEngineToolStripIcon("book16")]
		[TemplateEngineSource(typeof(ImapSensorData), cPropertyMessagesTotalSize, "SensorData")]
		[ListViewDisplay(typeof(MessagesTotalSizeDefinition))]
		[ReadOnly(true)]
		public virtual long MessagesTotalSize
		{
			get;
			set;
		}

		[Property(Type = "Int64")]
		[Validation(Minimum="0")]
		[LocalizedDisplayName(typeof(ImapSensorData),cPropertyMessagesCountUnseen)]
		[LocalizedDescription(typeof(ImapSensorData), "MessagesCountUnseen_Description")]
		[TemplateEngineToolStripIcon("book16")]
		[TemplateEngineSource(typeof(ImapSensorData), cPropertyMessagesCountUnseen, "SensorData")]
		[ListViewDisplay(typeof(MessagesCountUnseenDefinition))]
		[ReadOnly(true)]
		public virtual long MessagesCountUnseen
		{
			get;
			set;
		}

		[Property(Length = 512)]
		[LocalizedDisplayName(typeof(ImapSensorData),cPropertySubscribedFolders)]
		[LocalizedDescription(typeof(ImapSensorData), "SubscribedFolders_Description")]
		[TemplateEngineSource(typeof(ImapSensorData), cPropertySubscribedFolders, "SensorData")]
		[TemplateEngineToolStripIcon("book16")]
		[ListViewDisplay(typeof(DefaultNoneGroupingDefinition))]
		[ReadOnly(true)]
		public virtual string SubscribedFolders
		{
			get { return m_SubscribedFolders; }
			// Every value goes through StringExtensions.Truncate with 512, the same number as the
			// Length in the Property attribute above; change both together.
			set { m_SubscribedFolders = StringExtensions.Truncate(value, 512); }
		}

		/// <summary>
		/// FolderMaxMessages and FolderMaxStorage use explicit backing fields only to carry the -1
		/// initial value; their accessors add no other logic.
		/// </summary>
		[Property(Type = "Int64")]
		[Validation(Minimum = "-1")]
		[LocalizedDisplayName(typeof(ImapSensorData), cPropertyFolderMaxMessages)]
		[LocalizedDescription(typeof(ImapSensorData), "FolderMaxMessages_Description")]
		[TemplateEngineSource(typeof(ImapSensorData), cPropertyFolderMaxMessages, "SensorData")]
		[TemplateEngineToolStripIcon("book16")]
		[ListViewDisplay(typeof(FolderMaxMessagesDefinition))]
		[ReadOnly(true)]
		public virtual long FolderMaxMessages
		{
		  get { return m_FolderMaxMessages; }
		  set { m_FolderMaxMessages = value; }
		}

		[Property(Type = "Int64")]
		[Validation(Minimum = "-1")]
		[LocalizedDisplayName(typeof(ImapSensorData), cPropertyFolderMaxStorage)]
		[LocalizedDescription(typeof(ImapSensorData), "FolderMaxStorage_Description")]
		[TemplateEngineSource(typeof(ImapSensorData), cPropertyFolderMaxStorage, "SensorData")]
		[TemplateEngineToolStripIcon("book16")]
		[TypeConverter(typeof(ByteUnitConverter))]
		[ListViewDisplay(typeof(FolderMaxStorageDefinition))]
		[ReadOnly(true)]
		public virtual long FolderMaxStorage
		{
		  get { return m_FolderMaxStorage; }
		  set { m_FolderMaxStorage = value; }
		}
	
		/// <summary>
		/// FolderMessages and MessagesTotalSize are the two properties in this class flagged
		/// ImportantProperty; both map to Int64 columns and require a value of at least 0.
		/// </summary>
		[ImportantProperty]
		[Property(Type = "Int64")]
		[Validation(Minimum = "0")]
		[LocalizedDisplayName(typeof(ImapSensorData), cPropertyFolderMessages)]
		[LocalizedDescription(typeof(ImapSensorData), "FolderMessages_Description")]
		[TemplateEngineToolStripIcon("book16")]
		[TemplateEngineSource(typeof(ImapSensorData), cPropertyFolderMessages, "SensorData")]
		[ListViewDisplay(typeof(FolderMessagesDefinition))]
		[ReadOnly(true)]
		public virtual long FolderMessages
		{
			get;
			set;
		}

		[Property(Type = "Int64")]
		[Validation(Minimum = "0")]
		[LocalizedDisplayName(typeof(ImapSensorData), cPropertyFolderStorage)]
		[LocalizedDescription(typeof(ImapSensorData), "FolderStorage_Description")]
		[TemplateEngineToolStripIcon("book16")]
		[TemplateEngineSource(typeof(ImapSensorData), cPropertyFolderStorage, "SensorData")]
		[ListViewDisplay(typeof(FolderStorageDefinition))]
		[TypeConverter(typeof(ByteUnitConverter))]
		[ReadOnly(true)]
		public virtual long FolderStorage
		{
			get;
			set;
		}
		  
		/// <summary>
		/// Unlike every other property here, FolderQuotaRootName has no Property attribute, so
		/// NHibernate.Mapping.Attributes produces no column for it and its value is not stored
		/// through this mapping.
		/// </summary>
		[LocalizedDisplayName(typeof(ImapSensorData), cPropertyFolderQuotaRootName)]
		[LocalizedDescription(typeof(ImapSensorData), "FolderQuotaRootName_Description")]
		[TemplateEngineToolStripIcon("book16")]
		[TemplateEngineSource(typeof(ImapSensorData), cPropertyFolderQuotaRootName, "SensorData")]
		[ListViewDisplay(typeof(DefaultDefinition))]
		[ReadOnly(true)]
		public virtual string FolderQuotaRootName
		{
			get;
			set;
		}

		#endregion
	}
}
