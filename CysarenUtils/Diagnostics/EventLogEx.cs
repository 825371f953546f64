/*
 * Gathers event source names for a set of logs on the local machine or a remote one. It reads the
 * source names from the registry subkeys under each log's EventLog service key. When nothing has
 * been found so far, it scans the Source of each of the log's entries instead. A case-insensitive
 * sorted set removes duplicates and orders the result. Access, I/O and event log failures are
 * swallowed, so a log that cannot be read adds nothing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Security;
using Microsoft.Win32;

namespace Cysaren.Diagnostics
{
    /// <summary>
    /// Event log helpers.
    /// </summary>
    public static class EventLogEx
    {
        private const string cEventLogKey = @"SYSTEM\CurrentControlSet\Services\EventLog";

        /// <summary>
        /// The event sources registered for the logs of a machine (registry), sorted; where no source is registered,
        /// the sources that appear in the logs' entries.
        /// </summary>
        public static IList<string> GetSources(string pMachineName, string[] pLogNames)
        {
            var vSources = new SortedSet<string>(StringComparer.OrdinalIgnoreCase);
            // A null or empty machine name means the local machine, which opens the registry
            // directly; any other name opens the remote registry.
            string vMachine = string.IsNullOrEmpty(pMachineName) ? "." : pMachineName;
            foreach (string vLog in pLogNames ?? new string[0])
            {
                try
                {
                    using (RegistryKey vBase = vMachine == "." ? RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default) : RegistryKey.OpenRemoteBaseKey(RegistryHive.LocalMachine, vMachine))
                    using (RegistryKey vKey = vBase.OpenSubKey(cEventLogKey + @"\" + vLog))
                        if (vKey != null)
                            vSources.UnionWith(vKey.GetSubKeyNames());
                }
                catch (SecurityException) { }
                catch (UnauthorizedAccessException) { }
                catch (System.IO.IOException) { }
                // The set is shared by all logs, so once any log has yielded a source, no later
                // log's entries are scanned; for "Application" then "System", registry sources
                // under "Application" mean "System" is read from the registry only.
                if (vSources.Count > 0)
                    continue;
                try
                {
                    // Every entry of the log is enumerated; a caught failure keeps the sources
                    // already added.
                    using (var vEventLog = new EventLog(vLog, vMachine))
                        foreach (EventLogEntry vEntry in vEventLog.Entries)
                            vSources.Add(vEntry.Source);
                }
                catch (Exception e) when (e is InvalidOperationException || e is ArgumentException || e is NotImplementedException || e is SecurityException)
                {
                }
            }
            // The list comes out in case-insensitive order, and null or empty log names give an
            // empty list.
            return vSources.ToList();
        }
    }
}
