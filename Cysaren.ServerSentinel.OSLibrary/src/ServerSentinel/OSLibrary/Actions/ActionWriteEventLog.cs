/*
 * Writes a notification message into the Windows event log of the local machine or a remote host
 * and reports the outcome as an ActionResult. NHibernate stores the action as a joined subclass of
 * ActionNotification and saves the entry type as its enum name through EventLogEntryTypeMapper.
 * SetupInitialValues supplies defaults for a new action. Execute normalizes the host and marks
 * messages sent outside the service as tests, then writes them under a fixed source. ShowAssistant
 * opens the setup dialog.
 */
using Cysaren.DataModel.Actions;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.OSLibrary.Resources;
using Cysaren.ServerSentinel.OSLibrary.Sensors;
using Cysaren.Utils;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.Service;
using Cysaren.ExtensionMethods;
using Cysaren.Net;
using Cysaren.ServerSentinel.OSLibrary.Properties;
using Cysaren.ServerSentinel.Management;
using Cysaren.ServerSentinel.Core.Actions;
using NHibernate.Mapping.Attributes;
using System;
using System.Diagnostics;
using System.ServiceProcess;
using System.ComponentModel;
using System.Security;
using System.IO;
using System.Windows.Forms;
using Cysaren.DataModel;
using Cysaren.DataModel.ActionControls;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Interfaces;

namespace Cysaren.ServerSentinel.OSLibrary.Actions
{
    [SentinelObject(HelpUrl = @"Actions_WindowsEventLog.html")]
    [JoinedSubclass(ExtendsType = typeof(ActionNotification))]
    [Key(Column = "Action_Id")]
    public class ActionWriteEventLog : ActionNotification, IProvideInitialSetup, IProvideAssistance
    {
        private const string cPropertyHost = "EventActionHost";
        private const string cPropertyMessage = "Message";
        private const string cPropertyEventLogName = "EventLogName";
        private const string cEventLogEntryType = "EventLogEntryType";

        private string m_UncHost;
        private EventLogEntryType m_EventLogEntryType;

        #region properties

        public override string ExecuteDescription
        {
            get { return Properties.Resources.ActionWriteEventLog.FormatString(m_UncHost, Message); }
        }

        [LocalizedDescription(typeof(ActionWriteEventLog), "EventActionHost_Description")]
        [Property(Length = 255)]
        [LocalizedDisplayName(typeof(ActionWriteEventLog), "EventActionHost")]
        public virtual string UncHost
        {
            get { return m_UncHost; }
            set
            {
                // Truncates to the 255-length column and raises a change notification under the
                // EventActionHost name.
                m_UncHost = value.Truncate(255);
                OnPropertyChanged(cPropertyHost);
            }
        }

        /// <summary>
        /// ReadOnly only affects the property grid; code can still assign the value, as
        /// SetupInitialValues does.
        /// </summary>
        [ReadOnly(true)]
        [Category("3 ActionWriteEventLog")]
        [LocalizedDescription(typeof(ActionWriteEventLog), "EventLogEntryType_Description")]
        [LocalizedDisplayName(typeof(ActionWriteEventLog), "EventLogEntryType")]
        [Property(TypeType = typeof(EventLogEntryTypeMapper))]
        [TypeConverter(typeof(EnumLocalizationConverter))]
        public virtual EventLogEntryType EventLogEntryType
        {
            get { return m_EventLogEntryType; }
            set { m_EventLogEntryType = value; }
        }

        #endregion

        public override ActionResult Execute(Sensor pSensor, Condition pCondition)
        {
            base.Execute(pSensor, pCondition);

            var host = UncHost;

            // The null check keeps StartsWith from running on an unset host, and a UNC prefix is
            // stripped so that \\srv01 becomes srv01.
            if (!String.IsNullOrEmpty(UncHost))
            {
                if (UncHost.StartsWith(@"\\", StringComparison.CurrentCultureIgnoreCase))
                    host = UncHost.Substring(2);
            }

            var message = Message;

            // Outside the service process the message is wrapped in the TestMessage resource
            // format before it is written.
            if (!WatchConfig.IsService)
            {
                message = Properties.Resources.TestMessage.FormatString(message);

            }

            EventLog winEventLog = null;
            try
            {
                // The local machine is opened without a machine name and a remote host by its
                // stripped name. With an empty log name, the log is resolved from the source at
                // write time.
                if (Net.Network.IsLocalHost(host, true))
                {
                    winEventLog = new EventLog(string.Empty) { Source = WindowsServiceManagementAction.Ⴈ(1699483926, 'Á', 1) };
                }
                else
                {
                    winEventLog = new EventLog(string.Empty, host) { Source = WindowsServiceManagementAction.Ⴈ(1699483926, 'Á', 1) };
                }

                // Only an IOException from the write becomes a failed result; exceptions from
                // constructing the log or setting its source propagate out of Execute.
                try
                {
                    winEventLog.WriteEntry(message, EventLogEntryType);
                }
                catch (IOException e)
                {
                    return ActionResult.Failed(e);
                }

                return ActionResult.Successful();
            }
            finally
            {
                // Runs on every path, including both returns above, so the EventLog handle is
                // released after the write.
                if (winEventLog != null)
                    winEventLog.Dispose();
            }
        }

        public override void SetupInitialValues()
        {
            base.SetupInitialValues();
            // The default host is the value returned by WmiProcessSensorData.Ⴅ, and new actions
            // default to the Error entry type.
            UncHost = WmiProcessSensorData.Ⴅ(6, 1286010048, '\u0019');
            EventLogEntryType = EventLogEntryType.Error;
        }


        public virtual DialogResult ShowAssistant(IWin32Window pOwner)
        {
            using (var window = new AssistanceFormActionWriteEventLog())
                return window.ShowDialog(pOwner, this);
        }
    }

    public class EventLogEntryTypeMapper : NHibernate.Type.EnumStringType
    {
        /// <summary>
        /// Stores the enum by name in a column of length 14, enough for the longest names,
        /// FailureAudit and SuccessAudit, at 12 characters each.
        /// </summary>
        public EventLogEntryTypeMapper() : base(typeof(EventLogEntryType), 14) { }
    }
}
