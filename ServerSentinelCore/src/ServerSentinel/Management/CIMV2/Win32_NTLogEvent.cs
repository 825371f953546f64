using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;

using Cysaren.ServerSentinel.Core.Management;


namespace Cysaren.ServerSentinel.Management.CIMV2
{
    /// <summary>
    /// Maps the Win32_NTLogEvent class.
    /// </summary>
    [Namespace("ROOT\\CIMV2")]
    public class Win32_NTLogEvent : WmiWrapperBase
    {
        public Win32_NTLogEvent(System.Management.ManagementBaseObject pManagementObject, WmiSession pSession) : base(pManagementObject, pSession) { }


        /// <summary>
        /// Value that contains a category specific to the source that generated the log file entry. 
        /// You can use this property to filter records.
        /// </summary>
        public ushort
        Category
        {
            get
            {
                return (ushort)GetValue("Category");
            }
        }

        /// <summary>
        /// Value that specifies the category of the event.
        /// You can use this property to filter records.
        /// </summary>
        public string
        CategoryString
        {
            get
            {
                return (string)GetValue("CategoryString");
            }
        }

        /// <summary>
        /// Name of the computer that generated the log.
        /// You can use this property to filter records.
        /// </summary>
        public string
        ComputerName
        {
            get
            {
                return (string)GetValue("ComputerName");
            }
        }

        /// <summary>
        /// Binary data returned from the event.
        /// You can use this property to filter records.
        /// </summary>
        public byte[]
        Data
        {
            get
            {
                return (byte[])GetValue("Data");
            }
        }

        /// <summary>
        /// Event code.
        /// You can use this property to filter records.
        /// </summary>
        public ushort
        EventCode
        {
            get
            {
                return (ushort)GetValue("EventCode");
            }
        }

        /// <summary>
        /// The only events with an event identifier between 0 and 1000 are those defined by Microsoft.
        /// You can use this property to filter records.
        /// </summary>
        public uint
        EventIdentifier
        {
            get
            {
                return (uint)GetValue("EventIdentifier");
            }
        }

        /// <summary>
        /// Type of event:
        /// - 1 – Error ("Error").
        /// - 2 – Warning ("Warning").
        /// - 3 – Information ("Information").
        /// - 4 – Security audit success ("SecurityAudit").
        /// - 5 – Security audit failure ("SecurityAudit").
        /// You can use this property to filter records.
        /// </summary>
        public EventLogEntryType
        EventType
        {
            get
            {
                var wType = (byte)GetValue("EventType");
                switch(wType)
                {
                    case 1:
                        return EventLogEntryType.Error;
                    case 2:
                        return EventLogEntryType.Warning;
                    case 3:
                        return EventLogEntryType.Information;
                    case 4:
                        return EventLogEntryType.SuccessAudit;
                    case 5:
                        return EventLogEntryType.FailureAudit;
                    default:
                        throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Unknown event type: {0}.", wType));
                }
            }
        }

        /// <summary>
        /// Array of strings.
        /// You can use this property to filter records.
        /// </summary>
        public IEnumerable<string>
        InsertionStrings
        {
            get
            {
                return new ReadOnlyCollection<string>((string[])GetValue("InsertionStrings") ?? new string[0]);
            }
        }

        /// <summary>
        /// Value of the log file.
        /// You can use this property to filter records.
        /// </summary>
        [Key]
        public string
        Logfile
        {
            get
            {
                return (string)GetValue("Logfile");
            }
        }

        /// <summary>
        /// Message attributed to an event log entry.
        /// You can use this property to filter records.
        /// </summary>
        public string
        Message
        {
            get
            {
                return (string)GetValue("Message");
            }
        }

        /// <summary>
        /// Unique record number associated with a particular event.
        /// You can use this property to filter records.
        /// </summary>
        [Key]
        public uint
        RecordNumber
        {
            get
            {
                return (uint)GetValue("RecordNumber");
            }
        }

        /// <summary>
        /// Value that specifies the source name of the event log.
        /// You can use this property to filter records.
        /// </summary>
        public string
        SourceName
        {
            get
            {
                return (string)GetValue("SourceName");
            }
        }

        /// <summary>
        /// Date and time when the event log entry was generated.
        /// You can use this property to filter records.
        /// </summary>
        public System.DateTime
        TimeGenerated
        {
            get
            {
                return (System.DateTime)GetValue("TimeGenerated");
            }
        }

        /// <summary>
        /// Date and time when the event log entry was written.
        /// You can use this property to filter records.
        /// </summary>
        public System.DateTime
        TimeWritten
        {
            get
            {
                return (System.DateTime)GetValue("TimeWritten");
            }
        }

        /// <summary>
        /// One of the following strings that represent the type of event log entry:
        /// - Error
        /// - Warning
        /// - Information
        /// - Security audit success
        /// - Security audit failure
        /// You can use this property to filter records.
        /// </summary>
        public string
        Type
        {
            get
            {
                return (string)GetValue("Type");
            }
        }

        /// <summary>
        /// A null-terminated string that specifies the user name of the user on whose behalf the event occurred.
        /// You can use this property to filter records.
        /// </summary>
        public string
        User
        {
            get
            {
                return (string)GetValue("User");
            }
        }
    }
}
