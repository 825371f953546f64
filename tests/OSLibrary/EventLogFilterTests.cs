/*
 * Tests EventLogFilter against Mono's local event log, redirected through MONO_EVENTLOG_TYPE to a
 * per-user temp folder. One path writes entries and collects what a ManagementEventWatcher on the
 * filter's WMI query delivers. The other reads entries back from the Application log and calls
 * IsMatch. Each run tags its messages with a fresh GUID mark, so entries from earlier runs are
 * ignored. ErrorsOfTheTestSource is the baseline filter: the Application log, the test source, the
 * Error type, and empty lists otherwise.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using Cysaren.DataModel;
using Xunit;

namespace Cysaren.Tests.OSLibrary
{
    /// <summary>
    /// The event-log filter of the event-log sensor's editor: the WMI event query it builds picks the matching new entries of
    /// this machine's (Mono's local) event log, and IsMatch applies the same rules to an entry.
    /// </summary>
    public class EventLogFilterTests
    {
        /// <summary>
        /// The source name carries the user name, like the per-user log folder.
        /// </summary>
        private static readonly string cSource = "SentinelFilterTest" + Environment.UserName;

        public EventLogFilterTests()
        {
            // xUnit builds a new instance for each test, so the redirect is in place before any
            // EventLog call of that test.
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + Path.Combine(Path.GetTempPath(), "sentinel-oslibrary-eventlog-" + Environment.UserName));
        }

        private static EventLogFilter ErrorsOfTheTestSource()
        {
            // The lists other than logs, sources and types are empty, so they restrict nothing.
            return new EventLogFilter
            {
                EventLogs = new List<string> { "Application" },
                EventSources = new List<string> { cSource },
                EventTypes = new List<EventLogEntryType> { EventLogEntryType.Error },
                EventIDs = new List<int>(),
                EventCategories = new List<string>(),
                Usernames = new List<string>(),
                Computers = new List<string>()
            };
        }

        [Fact]
        public void WmiQueryOfTheFilterDeliversOnlyTheMatchingNewEntries()
        {
            // The warning fails on type and the other source's error fails on source, so only
            // "error" is left.
            Assert.Equal(new[] { "error" }, DeliveredByTheQueryOf(ErrorsOfTheTestSource()));
            // Lists never set filter nothing, as empty ones do.
            Assert.Equal(new[] { "error" }, DeliveredByTheQueryOf(new EventLogFilter
            {
                EventSources = new List<string> { cSource },
                EventTypes = new List<EventLogEntryType> { EventLogEntryType.Error }
            }));
            var vExclude = ErrorsOfTheTestSource();
            vExclude.Exclude = true;
            // Exclude inverts the match: the two entries the baseline rejects come back, in the
            // order they were written.
            Assert.Equal(new[] { "warning", "other error" }, DeliveredByTheQueryOf(vExclude));
        }

        /// <summary>The messages (less their mark) of a warning and an error of the test source and an error of another source that the filter's WMI query delivers.</summary>
        private static string[] DeliveredByTheQueryOf(EventLogFilter pFilter)
        {
            // The mark starts with a space, so removing it leaves exactly "warning", "error" or
            // "other error".
            var vMark = " " + Guid.NewGuid().ToString("N");
            var vArrived = new List<string>();
            using (var vWatcher = new ManagementEventWatcher(new ManagementScope(@"root\cimv2"), pFilter.CreateWMIQuery()))
            {
                vWatcher.EventArrived += (pSender, pArgs) =>
                {
                    // EventArrived is raised off the test thread, so additions and the final read
                    // share a lock on the list.
                    lock (vArrived) vArrived.Add((string)((ManagementBaseObject)pArgs.NewEvent["TargetInstance"])["Message"]);
                };
                // The watcher starts before the writes, so all three entries arrive as new
                // instances.
                vWatcher.Start();
                EventLog.WriteEntry(cSource, "warning" + vMark, EventLogEntryType.Warning);
                EventLog.WriteEntry(cSource, "error" + vMark, EventLogEntryType.Error);
                EventLog.WriteEntry(cSource + "Other", "other error" + vMark, EventLogEntryType.Error);
                // This waits up to 50 × 100 ms for the first event, then 1.5 s more so later
                // matching or stray events can still arrive before Stop.
                for (var i = 0; i < 50 && !vArrived.Any(); i++)
                    System.Threading.Thread.Sleep(100);
                System.Threading.Thread.Sleep(1500);
                vWatcher.Stop();
            }

            lock (vArrived)
                return vArrived.Where(x => x.EndsWith(vMark)).Select(x => x.Substring(0, x.Length - vMark.Length)).ToArray();
        }

        [Fact]
        public void IsMatchTakesTheEntryTypesAndSourcesOfTheFilter()
        {
            var vMark = Guid.NewGuid().ToString("N");
            EventLog.WriteEntry(cSource, "error " + vMark, EventLogEntryType.Error);
            EventLog.WriteEntry(cSource, "warning " + vMark, EventLogEntryType.Warning);
            // Only entries whose message ends with this run's mark are kept, one error and one
            // warning.
            var vEntries = new EventLog("Application").Entries.Cast<EventLogEntry>().Where(x => x.Message.EndsWith(vMark)).ToList();
            var vFilter = ErrorsOfTheTestSource();

            Assert.True(vFilter.IsMatch(vEntries.Single(x => x.EntryType == EventLogEntryType.Error)));
            Assert.False(vFilter.IsMatch(vEntries.Single(x => x.EntryType == EventLogEntryType.Warning)));
            vFilter.EventSources = new List<string> { cSource + "Other" };
            Assert.False(vFilter.IsMatch(vEntries.Single(x => x.EntryType == EventLogEntryType.Error)));

            // Lists empty or never set filter nothing, as in the WMI query.
            vFilter = ErrorsOfTheTestSource();
            vFilter.EventTypes = new List<EventLogEntryType>();
            Assert.True(vFilter.IsMatch(vEntries.Single(x => x.EntryType == EventLogEntryType.Warning)));
            // A filter with no lists set at all matches any entry.
            Assert.True(new EventLogFilter().IsMatch(vEntries.Single(x => x.EntryType == EventLogEntryType.Warning)));
        }

        [Fact]
        public void ConfiguratorOpensAFilterWhoseListsWereNeverSet()
        {
            var vFilter = new EventLogFilter { EventTypes = new List<EventLogEntryType> { EventLogEntryType.Error } };
            // Only EventTypes is set, so the configurator must open a filter with null lists and
            // keep the same instance.
            using (var vConfigurator = new Cysaren.DataModel.sensorcontrols.EventLogFilterConfigurator(vFilter))
                Assert.Same(vFilter, vConfigurator.EventLogFilter);
        }

        [Fact]
        public void IsMatchTakesTheEventIdsAndExcludeOfTheFilter()
        {
            var vMark = Guid.NewGuid().ToString("N");
            // Two errors differ only in event ID, 1234 and 4321.
            EventLog.WriteEntry(cSource, "error " + vMark, EventLogEntryType.Error, 1234);
            EventLog.WriteEntry(cSource, "error " + vMark, EventLogEntryType.Error, 4321);
            var vEntries = new EventLog("Application").Entries.Cast<EventLogEntry>().Where(x => x.Message.EndsWith(vMark)).ToList();
            var vFilter = ErrorsOfTheTestSource();
            vFilter.EventIDs = new List<int> { 1234 };

            // The entries are compared in write order, so the 1234 entry comes first: [true,
            // false], and Exclude flips this to [false, true].
            Assert.Equal(new[] { true, false }, vEntries.Select(x => vFilter.IsMatch(x)).ToArray());
            vFilter.Exclude = true;
            Assert.Equal(new[] { false, true }, vEntries.Select(x => vFilter.IsMatch(x)).ToArray());
        }
    }
}
