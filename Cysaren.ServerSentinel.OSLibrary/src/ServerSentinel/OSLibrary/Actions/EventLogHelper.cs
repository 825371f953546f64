/*
 * Wraps a Windows EventLog used for writing entries and registers the event source on the target
 * machine when it is missing. WindowsEventLog creates its log lazily through
 * CreateWindowsEventLog. That method either opens an existing source or registers a new one,
 * falling back to another name pair when registration throws ArgumentException. After an
 * IOException on a remote machine it tries to start a service there and retries. WriteEntry
 * derives the event ID from the source name; on a Win32Exception it changes the overflow policy
 * and retries with a shortened message.
 */
using System;
using System.Diagnostics;
using System.Management;
using System.ServiceProcess;
using Cysaren.DataModel;
using Cysaren.DataModel.sensorcontrols;
using Cysaren.ExtensionMethods;
using Cysaren.Net;
using Cysaren.Utils;
using Cysaren.ServerSentinel.Management.CIMV2;
using Cysaren.ServerSentinel.OSLibrary.Resources;
using Cysaren.ServerSentinel.Core.Resources;

namespace Cysaren.ServerSentinel.OSLibrary.Actions
{
    public class EventLogHelper
    {
        private const string cAlternativeEventlogName = "SerSen";
        private const string cDefaultEventLogName = "ServerSentinel";
        private const string cLogDateTime = "dd.MM.yy HH:mm:ss";
        private const int cDisplayedMessageLength = 100;
        private const int cMaximumEventLogSize = 20480;
        private const string cRemoteRegistryService = "RemoteRegistry";
        private const int cServiceTimeout = 10000;
        private const string cLocalMachine = ".";
        
        private EventLog m_WindowsEventLog;
        
        public EventLog WindowsEventLog
        {
            get
            {
                // On first read the log is created with the name returned by
                // WindowsServiceManagementAction.Ⴈ; later reads reuse the stored instance.
                if (m_WindowsEventLog == null)
                    CreateWindowsEventLog(WindowsServiceManagementAction.Ⴈ(1699483926, 'Q', 1));

                return m_WindowsEventLog;
            }
            set { m_WindowsEventLog = value; }
        }

        public void CreateWindowsEventLog(string pName)
        {
            CreateWindowsEventLog(pName, ProcessesComboBox.Ⴓ(pName, null, 0, 838801338));
        }

        public void CreateWindowsEventLog(string pName, string pMachineName)
        {
            try
            {
                // When a new source is registered, it and its log share pName, so its entries go
                // to a log of that name.
                if (!EventLog.SourceExists(pName, pMachineName))
                {
                    try
                    {
                        EventSourceCreationData data = new EventSourceCreationData(pName, pName);
                        data.MachineName = pMachineName;

                        EventLog.CreateEventSource(data);
                        WindowsEventLog = new EventLog(pName, pMachineName) { Source = pName };
                    }
                    catch (ArgumentException e)
                    {
                        // If registering pName throws ArgumentException, the source and log names
                        // returned by ProcessesComboBox.Ⴓ are used instead, and that pair is
                        // registered only when its log does not yet exist on the machine.
                        if (!EventLog.Exists(ProcessesComboBox.Ⴓ(pName, null, 2, 838799574), pMachineName))
                        {
                            EventSourceCreationData data = new EventSourceCreationData(ProcessesComboBox.Ⴓ(null, null, 3, 838799575), ProcessesComboBox.Ⴓ(null, null, 4, 838799568));
                            data.MachineName = pMachineName;
                            EventLog.CreateEventSource(data);
                            WindowsEventLog = new EventLog(ProcessesComboBox.Ⴓ(pName, null, 2, 838799574), pMachineName);
                            WindowsEventLog.Source = ProcessesComboBox.Ⴓ(null, null, 5, 838799569);
                        }
                        else
                        {
                            WindowsEventLog = new EventLog(ProcessesComboBox.Ⴓ(null, null, 3, 838799575), pMachineName);
                            WindowsEventLog.Source = ProcessesComboBox.Ⴓ(null, null, 4, 838799568);
                        }
                    }

                    // Size and overflow settings are applied only after a source was registered in
                    // this branch. 20480 KB is 20 MB and a multiple of 64 KB, as EventLog
                    // requires.
                    WindowsEventLog.MaximumKilobytes = cMaximumEventLogSize;
                    WindowsEventLog.ModifyOverflowPolicy(OverflowAction.OverwriteAsNeeded, 3);
                }
                else
                {
                    // An existing source is opened with no log name, and the log it belongs to is
                    // resolved when writing.
                    WindowsEventLog = new EventLog(string.Empty, pMachineName);
                    WindowsEventLog.Source = pName;
                }
            }
            catch (System.IO.IOException e)
            {
                // For the machine name returned by this Ⴓ call, the IOException is rethrown as an
                // EventLogException; any other machine gets an attempt to start the service named
                // by ShutdownAction.Ⴅ.
                if (pMachineName.Equals(ProcessesComboBox.Ⴓ(null, null, 8, 838801330)))
                    throw new EventLogException(e.Message, e);
                else
                {
                    try
                    {
                        using (ServiceController serviceController = new ServiceController(ShutdownAction.Ⴅ(null, null, 684719340, 5), pMachineName))
                        {
                            // If that service already reports Running, the original IOException is
                            // wrapped in an EventLogException and thrown.
                            if (serviceController.Status != ServiceControllerStatus.Running)
                            {
                                // Start is skipped when a start is already pending. The code then
                                // waits up to cServiceTimeout (10000 ms) for Running and retries
                                // the whole creation recursively.
                                if (serviceController.Status != ServiceControllerStatus.StartPending)
                                    serviceController.Start();
                                var serviceTimeout = TimeSpan.FromMilliseconds(cServiceTimeout);
                                serviceController.WaitForStatus(ServiceControllerStatus.Running, serviceTimeout);

                                CreateWindowsEventLog(pName, pMachineName);
                            }
                            else
                                if (serviceController.Status == ServiceControllerStatus.StartPending)
                                {

                                }
                                else
                                    throw new EventLogException(ProcessesComboBox.Ⴓ(null, null, 5, 838799528), e);

                        }
                    }
                    catch (InvalidOperationException exception)
                    {
                        // An InvalidOperationException from the service controller, such as for a
                        // service that cannot be found or started, becomes an EventLogException.
                        throw new EventLogException(ProcessesComboBox.Ⴓ(pName, null, 0, 838799533), exception);
                    }
                }
            }
            catch (System.Security.SecurityException e)
            {
                // Rethrows as a new SecurityException with a resource message and the original
                // exception as its inner exception.
                throw new System.Security.SecurityException(Resources.ActionWriteEventLog.Ⴍ(null, 5, 264546689), e);
            }
        }

        private static string FormatMessage(string pMessage)
        {
            // Keeps at most 100 characters: a 40-character message is returned as is, while a
            // 250-character one is cut to its first 100.
            if (pMessage.Length < cDisplayedMessageLength)
                return pMessage;
            return pMessage.Substring(0, cDisplayedMessageLength);
        }

        public void WriteEntry(string pMessage, EventLogEntryType pType)
        {
            // The event ID depends only on the source name, and modulo 65535 keeps it between 0
            // and 65534, within the range WriteEntry accepts.
            int eventId = Math.Abs(WindowsEventLog.Source.GetHashCode()) % 65535;

            try
            {
                // The full message is also attached as raw data, serialized by
                // Converting.ObjectToByteArray.
                WindowsEventLog.WriteEntry(pMessage, pType, eventId, 0, Converting.ObjectToByteArray(pMessage));
            }
            catch (System.ComponentModel.Win32Exception)
            {
                // After a Win32Exception the log is set to overwrite as needed, keeping its
                // current minimum retention days. The write is then retried once with the message
                // shortened by FormatMessage, and a second failure propagates.
                WindowsEventLog.ModifyOverflowPolicy(OverflowAction.OverwriteAsNeeded, WindowsEventLog.MinimumRetentionDays);
                WindowsEventLog.WriteEntry(FormatMessage(pMessage), pType, eventId, 0, Converting.ObjectToByteArray(pMessage));
            }
        }
    }
}
