/*
 * Stand-in for the WMI host: the classes this machine answers and where their values come from.
 * root\cimv2: processes (/proc), services (/etc/init.d and the running processes), logical disks (DriveInfo),
 * disk drives and partitions (/sys/block), the operating system and computer (/proc, /etc/os-release),
 * raw performance data of processors, memory, processes and disks (/proc/stat, /proc/meminfo, /proc/diskstats),
 * event-log entries (Mono's local event log), USB devices (/sys/bus/usb).
 * root\wmi: SMART data of each disk drive; this machine's disks give none to a process, so the stand-in
 * stands in for the device too: attributes counted from this machine (power-on hours, power cycles) and a
 * healthy rest, with thresholds as drives report them; a state file (WMI_SMART_STATE) may wear attributes down.
 * root\default: SystemRestore, whose restore points are recorded in the journal, not taken.
 * Methods: Win32_Process.Create starts the process here; shutdown, service control and restore points are
 * recorded in the journal (Journal.FilePath).
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace System.Management
{
    internal static class LocalProviders
    {
        private const string cCimv2 = @"root\cimv2";
        private const string cWmi = @"root\wmi";
        private const string cDefault = @"root\default";
        private const long cTicksPerClock = 100000; // one USER_HZ tick (10 ms) in 100 ns units

        public static List<WmiClass> CreateClasses()
        {
            var lClasses = new List<WmiClass>();

            // Terminate and SetPriority only write the call to the journal and answer 0, so the
            // process keeps running at its old priority. WMI instead ends the process or changes
            // its priority class.
            lClasses.Add(new WmiClass(cCimv2, "Win32_Process", "Handle",
                "Caption", "CommandLine", "CreationClassName", "CreationDate:datetime", "CSCreationClassName", "CSName", "Description",
                "ExecutablePath", "ExecutionState:uint16", "Handle", "HandleCount:uint32", "InstallDate:datetime", "KernelModeTime:uint64",
                "MaximumWorkingSetSize:uint32", "MinimumWorkingSetSize:uint32", "Name", "OSCreationClassName", "OSName",
                "OtherOperationCount:uint64", "OtherTransferCount:uint64", "PageFaults:uint32", "PageFileUsage:uint32", "ParentProcessId:uint32",
                "PeakPageFileUsage:uint32", "PeakVirtualSize:uint64", "PeakWorkingSetSize:uint32", "Priority:uint32", "PrivatePageCount:uint64",
                "ProcessId:uint32", "QuotaNonPagedPoolUsage:uint32", "QuotaPagedPoolUsage:uint32", "QuotaPeakNonPagedPoolUsage:uint32",
                "QuotaPeakPagedPoolUsage:uint32", "ReadOperationCount:uint64", "ReadTransferCount:uint64", "SessionId:uint32", "Status",
                "TerminationDate:datetime", "ThreadCount:uint32", "UserModeTime:uint64", "VirtualSize:uint64", "WindowsVersion",
                "WorkingSetSize:uint64", "WriteOperationCount:uint64", "WriteTransferCount:uint64") { Provider = Processes }
                .Method("Create", true, "CommandLine,CurrentDirectory,ProcessStartupInformation:object", "ProcessId:uint32", CreateProcess)
                .Method("Terminate", false, "Reason:uint32", "", (o, i, r) => Record(o, "Terminate", i, r))
                .Method("GetOwner", false, "", "Domain,User", (o, i, r) =>
                {
                    r["ReturnValue"] = 0u;
                    r["User"] = Owner(Convert.ToInt32(o["ProcessId"], CultureInfo.InvariantCulture));
                    r["Domain"] = Environment.MachineName;
                })
                .Method("SetPriority", false, "Priority:sint32", "", (o, i, r) => Record(o, "SetPriority", i, r)));

            // ChangeStartMode only writes the call to the journal, so StartMode keeps following
            // /etc/rc2.d. WMI changes the service's configured start mode. InterrogateService
            // answers 0 without asking the service anything.
            lClasses.Add(new WmiClass(cCimv2, "Win32_Service", "Name",
                "AcceptPause:boolean", "AcceptStop:boolean", "Caption", "CheckPoint:uint32", "CreationClassName", "Description",
                "DesktopInteract:boolean", "DisplayName", "ErrorControl", "ExitCode:uint32", "InstallDate:datetime", "Name", "PathName",
                "ProcessId:uint32", "ServiceSpecificExitCode:uint32", "ServiceType", "Started:boolean", "StartMode", "StartName", "State",
                "Status", "SystemCreationClassName", "SystemName", "TagId:uint32", "WaitHint:uint32") { Provider = Services }
                .Method("StartService", false, "", "", (o, i, r) => Control(o, "StartService", "Stopped", "Running", 10u, i, r))
                .Method("StopService", false, "", "", (o, i, r) => Control(o, "StopService", "Running", "Stopped", 5u, i, r))
                .Method("PauseService", false, "", "", (o, i, r) => Control(o, "PauseService", "Running", "Paused", 5u, i, r))
                .Method("ResumeService", false, "", "", (o, i, r) => Control(o, "ResumeService", "Paused", "Running", 5u, i, r))
                .Method("InterrogateService", false, "", "", (o, i, r) => r["ReturnValue"] = 0u)
                .Method("ChangeStartMode", false, "StartMode", "", (o, i, r) => Record(o, "ChangeStartMode", i, r)));

            lClasses.Add(new WmiClass(cCimv2, "Win32_DependentService", "Antecedent,Dependent", "Antecedent:ref", "Dependent:ref", "TypeOfDependency:uint16")
                { Provider = ServiceDependencies });

            lClasses.Add(new WmiClass(cCimv2, "Win32_LogicalDisk", "DeviceID",
                "Access:uint16", "Availability:uint16", "BlockSize:uint64", "Caption", "Compressed:boolean", "ConfigManagerErrorCode:uint32",
                "ConfigManagerUserConfig:boolean", "CreationClassName", "Description", "DeviceID", "DriveType:uint32", "ErrorCleared:boolean",
                "ErrorDescription", "ErrorMethodology", "FileSystem", "FreeSpace:uint64", "InstallDate:datetime", "LastErrorCode:uint32",
                "MaximumComponentLength:uint32", "MediaType:uint32", "Name", "NumberOfBlocks:uint64", "PNPDeviceID",
                "PowerManagementCapabilities:uint16[]", "PowerManagementSupported:boolean", "ProviderName", "Purpose", "QuotasDisabled:boolean",
                "QuotasIncomplete:boolean", "QuotasRebuilding:boolean", "Size:uint64", "Status", "StatusInfo:uint16", "SupportsDiskQuotas:boolean",
                "SupportsFileBasedCompression:boolean", "SystemCreationClassName", "SystemName", "VolumeDirty:boolean", "VolumeName",
                "VolumeSerialNumber") { Provider = LogicalDisks });

            lClasses.Add(new WmiClass(cCimv2, "Win32_DiskDrive", "DeviceID",
                "Availability:uint16", "BytesPerSector:uint32", "Caption", "ConfigManagerErrorCode:uint32", "CreationClassName", "Description",
                "DeviceID", "FirmwareRevision", "Index:uint32", "InterfaceType", "Manufacturer", "MediaLoaded:boolean", "MediaType", "Model",
                "Name", "Partitions:uint32", "PNPDeviceID", "SCSIBus:uint32", "SCSILogicalUnit:uint16", "SCSIPort:uint16", "SCSITargetId:uint16",
                "SerialNumber", "Size:uint64", "Status", "SystemCreationClassName", "SystemName", "TotalSectors:uint64") { Provider = DiskDrives });

            lClasses.Add(new WmiClass(cCimv2, "Win32_DiskPartition", "DeviceID",
                "BlockSize:uint64", "Bootable:boolean", "BootPartition:boolean", "Caption", "CreationClassName", "Description", "DeviceID",
                "DiskIndex:uint32", "Index:uint32", "Name", "NumberOfBlocks:uint64", "PrimaryPartition:boolean", "Size:uint64",
                "StartingOffset:uint64", "Status", "SystemCreationClassName", "SystemName", "Type") { Provider = Partitions });

            lClasses.Add(new WmiClass(cCimv2, "Win32_DiskDriveToDiskPartition", "Antecedent,Dependent", "Antecedent:ref", "Dependent:ref")
                { Provider = DriveToPartition });

            lClasses.Add(new WmiClass(cCimv2, "Win32_LogicalDiskToPartition", "Antecedent,Dependent", "Antecedent:ref", "Dependent:ref",
                "EndingAddress:uint64", "StartingAddress:uint64") { Provider = PartitionToLogicalDisk });

            lClasses.Add(new WmiClass(cCimv2, "Win32_OperatingSystem", "Name",
                "BootDevice", "BuildNumber", "BuildType", "Caption", "CodeSet", "CountryCode", "CreationClassName", "CSCreationClassName",
                "CSDVersion", "CSName", "CurrentTimeZone:sint16", "Debug:boolean", "Description", "Distributed:boolean",
                "FreePhysicalMemory:uint64", "FreeSpaceInPagingFiles:uint64", "FreeVirtualMemory:uint64", "InstallDate:datetime",
                "LastBootUpTime:datetime", "LocalDateTime:datetime", "Locale", "Manufacturer", "MaxNumberOfProcesses:uint32",
                "MaxProcessMemorySize:uint64", "MUILanguages:string[]", "Name", "NumberOfLicensedUsers:uint32", "NumberOfProcesses:uint32",
                "NumberOfUsers:uint32", "OperatingSystemSKU:uint32", "Organization", "OSArchitecture", "OSLanguage:uint32",
                "OSProductSuite:uint32", "OSType:uint16", "OtherTypeDescription", "PAEEnabled:boolean", "PortableOperatingSystem:boolean",
                "Primary:boolean", "ProductType:uint32", "RegisteredUser", "SerialNumber", "ServicePackMajorVersion:uint16",
                "ServicePackMinorVersion:uint16", "SizeStoredInPagingFiles:uint64", "Status", "SuiteMask:uint32", "SystemDevice",
                "SystemDirectory", "SystemDrive", "TotalSwapSpaceSize:uint64", "TotalVirtualMemorySize:uint64", "TotalVisibleMemorySize:uint64",
                "Version", "WindowsDirectory") { Provider = OperatingSystem }
                .Method("Win32Shutdown", false, "Flags:sint32,Reserved:sint32", "", (o, i, r) => Record(o, "Win32Shutdown", i, r))
                .Method("Win32ShutdownTracker", false, "Timeout:uint32,Comment,ReasonCode:uint32,Flags:sint32", "", (o, i, r) => Record(o, "Win32ShutdownTracker", i, r))
                .Method("Shutdown", false, "", "", (o, i, r) => Record(o, "Shutdown", i, r))
                .Method("Reboot", false, "", "", (o, i, r) => Record(o, "Reboot", i, r)));

            // Rename and SetPowerState only write the call to the journal and answer 0, so the
            // machine keeps its name and power state. In WMI, Rename gives the computer a new
            // name.
            lClasses.Add(new WmiClass(cCimv2, "Win32_ComputerSystem", "Name",
                "Caption", "CurrentTimeZone:sint16", "Description", "DNSHostName", "Domain", "DomainRole:uint16", "Manufacturer", "Model", "Name",
                "NumberOfLogicalProcessors:uint32", "NumberOfProcessors:uint32", "PartOfDomain:boolean", "PowerState:uint16", "Status",
                "SystemType", "TotalPhysicalMemory:uint64", "UserName", "Workgroup") { Provider = ComputerSystem }
                .Method("SetPowerState", false, "PowerState:uint16,Time:datetime", "", (o, i, r) => Record(o, "SetPowerState", i, r))
                .Method("Rename", false, "Name,Password,UserName", "", (o, i, r) => Record(o, "Rename", i, r)));

            lClasses.Add(new WmiClass(cCimv2, "Win32_PerfRawData_PerfOS_Processor", "Name",
                "Caption", "Description", "Frequency_Object:uint64", "Frequency_PerfTime:uint64", "Frequency_Sys100NS:uint64",
                "InterruptsPersec:uint32", "Name", "PercentIdleTime:uint64", "PercentInterruptTime:uint64", "PercentPrivilegedTime:uint64",
                "PercentProcessorTime:uint64", "PercentUserTime:uint64", "Timestamp_Object:uint64", "Timestamp_PerfTime:uint64",
                "Timestamp_Sys100NS:uint64") { Provider = Processors });

            lClasses.Add(new WmiClass(cCimv2, "Win32_PerfRawData_PerfOS_Memory", "",
                "AvailableBytes:uint64", "AvailableKBytes:uint64", "AvailableMBytes:uint64", "CacheBytes:uint64", "Caption", "CommitLimit:uint64",
                "CommittedBytes:uint64", "Description", "FreeAndZeroPageListBytes:uint64", "Frequency_Object:uint64", "Frequency_PerfTime:uint64",
                "Frequency_Sys100NS:uint64", "Name", "PageFaultsPersec:uint32", "PercentCommittedBytesInUse:uint32",
                "PercentCommittedBytesInUse_Base:uint32", "Timestamp_Object:uint64", "Timestamp_PerfTime:uint64", "Timestamp_Sys100NS:uint64")
                { Provider = Memory });

            lClasses.Add(new WmiClass(cCimv2, "Win32_PerfRawData_PerfProc_Process", "Name",
                "Caption", "CreatingProcessID:uint32", "Description", "ElapsedTime:uint64", "Frequency_Object:uint64", "Frequency_PerfTime:uint64",
                "Frequency_Sys100NS:uint64", "HandleCount:uint32", "IDProcess:uint32", "IOReadBytesPersec:uint64", "IOWriteBytesPersec:uint64",
                "Name", "PageFaultsPersec:uint32", "PercentPrivilegedTime:uint64", "PercentProcessorTime:uint64", "PercentUserTime:uint64",
                "PriorityBase:uint32", "PrivateBytes:uint64", "ThreadCount:uint32", "Timestamp_Object:uint64", "Timestamp_PerfTime:uint64",
                "Timestamp_Sys100NS:uint64", "VirtualBytes:uint64", "VirtualBytesPeak:uint64", "WorkingSet:uint64", "WorkingSetPeak:uint64",
                "WorkingSetPrivate:uint64") { Provider = ProcessPerformance });

            lClasses.Add(new WmiClass(cCimv2, "Win32_PerfRawData_PerfDisk_PhysicalDisk", "Name",
                "Caption", "CurrentDiskQueueLength:uint32", "Description", "DiskBytesPersec:uint64", "DiskReadBytesPersec:uint64",
                "DiskReadsPersec:uint32", "DiskTransfersPersec:uint32", "DiskWriteBytesPersec:uint64", "DiskWritesPersec:uint32",
                "Frequency_Object:uint64", "Frequency_PerfTime:uint64", "Frequency_Sys100NS:uint64", "Name", "PercentDiskReadTime:uint64",
                "PercentDiskTime:uint64", "PercentDiskTime_Base:uint64", "PercentDiskWriteTime:uint64", "PercentIdleTime:uint64",
                "Timestamp_Object:uint64", "Timestamp_PerfTime:uint64", "Timestamp_Sys100NS:uint64") { Provider = DiskPerformance });

            lClasses.Add(new WmiClass(cCimv2, "Win32_NTLogEvent", "Logfile,RecordNumber",
                "Category:uint16", "CategoryString", "ComputerName", "Data:uint8[]", "EventCode:uint16", "EventIdentifier:uint32", "EventType:uint8",
                "InsertionStrings:string[]", "Logfile", "Message", "RecordNumber:uint32", "SourceName", "TimeGenerated:datetime",
                "TimeWritten:datetime", "Type", "User") { Provider = EventLogEntries });

            lClasses.Add(new WmiClass(cCimv2, "Win32_NTEventlogFile", "Name",
                "FileName", "LogfileName", "Name", "NumberOfRecords:uint32", "Sources:string[]") { Provider = EventLogFiles });

            lClasses.Add(new WmiClass(cCimv2, "Win32_USBControllerDevice", "Antecedent,Dependent", "Antecedent:ref", "Dependent:ref")
                { Provider = UsbDevices });

            lClasses.Add(new WmiClass(cDefault, "SystemRestore", "SequenceNumber",
                "CreationTime", "Description", "EventType:uint32", "RestorePointType:uint32", "SequenceNumber:uint32") { Provider = RestorePoints }
                .Method("CreateRestorePoint", true, "Description,RestorePointType:uint32,EventType:uint32", "", (o, i, r) => Record(o, "CreateRestorePoint", i, r))
                .Method("Enable", true, "Drive,WaitTillEnabled:boolean", "", (o, i, r) => Record(o, "Enable", i, r))
                .Method("Disable", true, "Drive", "", (o, i, r) => Record(o, "Disable", i, r))
                .Method("Restore", true, "SequenceNumber:uint32", "", (o, i, r) => Record(o, "Restore", i, r))
                .Method("GetLastRestoreStatus", true, "", "", (o, i, r) => r["ReturnValue"] = Journal.Entries("SystemRestore", "Restore").Any() ? 1u : 2u));

            foreach (var lName in new[] { "MSStorageDriver_FailurePredictData", "MSStorageDriver_ATAPISmartData" })
                lClasses.Add(new WmiClass(cWmi, lName, "InstanceName", "Active:boolean", "InstanceName", "Length:uint32", "VendorSpecific:uint8[]")
                    { Provider = () => Smart(false) });
            lClasses.Add(new WmiClass(cWmi, "MSStorageDriver_FailurePredictThresholds", "InstanceName", "Active:boolean", "InstanceName", "VendorSpecific:uint8[]")
                { Provider = () => Smart(true) });
            lClasses.Add(new WmiClass(cWmi, "MSStorageDriver_FailurePredictStatus", "InstanceName", "Active:boolean", "InstanceName",
                "PredictFailure:boolean", "Reason:uint32") { Provider = SmartStatus });

            return lClasses;
        }

        #region Helpers

        private static string Read(string pPath)
        {
            try
            {
                return File.ReadAllText(pPath);
            }
            catch (Exception lException) when (lException is IOException || lException is UnauthorizedAccessException)
            {
                return null;
            }
        }

        private static ulong ULong(string pText)
        {
            ulong lValue;
            return ulong.TryParse((pText ?? string.Empty).Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out lValue) ? lValue : 0ul;
        }

        private static Dictionary<string, ulong> KeyValues(string pPath)
        {
            var lValues = new Dictionary<string, ulong>();
            foreach (var lLine in (Read(pPath) ?? string.Empty).Split('\n'))
            {
                var lColon = lLine.IndexOf(':');
                if (lColon < 0) continue;
                lValues[lLine.Substring(0, lColon).Trim()] = ULong(lLine.Substring(lColon + 1).Trim().Split(' ')[0]);
            }
            return lValues;
        }

        private static string Dmtf(DateTime pTime)
        {
            return ManagementDateTimeConverter.ToDmtfDateTime(pTime);
        }

        private static DateTime BootTime
        {
            get
            {
                var lLine = (Read("/proc/stat") ?? string.Empty).Split('\n').FirstOrDefault(x => x.StartsWith("btime ", StringComparison.Ordinal));
                return lLine == null ? DateTime.Now : new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(ULong(lLine.Substring(6))).ToLocalTime();
            }
        }

        private static ulong Timestamp
        {
            get { return (ulong)DateTime.Now.ToFileTime(); }
        }

        private static IDictionary<string, object> PerfTimes(IDictionary<string, object> pValues)
        {
            var lNow = Timestamp;
            pValues["Timestamp_Sys100NS"] = lNow;
            pValues["Timestamp_PerfTime"] = (ulong)Stopwatch.GetTimestamp();
            pValues["Timestamp_Object"] = lNow;
            pValues["Frequency_Sys100NS"] = 10000000ul;
            pValues["Frequency_PerfTime"] = (ulong)Stopwatch.Frequency;
            pValues["Frequency_Object"] = 10000000ul;
            return pValues;
        }

        private static void Record(ManagementObject pTarget, string pMethod, IDictionary<string, object> pIn, IDictionary<string, object> pOut)
        {
            var lParameters = new Dictionary<string, object>(pIn);
            var lPath = pTarget.SystemProperties.Find("__RELPATH");
            if (lPath != null && lPath.Value != null && pTarget.Properties.Count > 0) lParameters["Target"] = lPath.Value;
            Journal.Record(pTarget.WmiClass.Name, pMethod, lParameters);
            pOut["ReturnValue"] = 0u;
        }

        #endregion

        #region Processes

        private class ProcessInfo
        {
            public int Id;
            public int ParentId;
            public string Name;
            public string CommandLine;
            public string ExecutablePath;
            public ulong UserTicks, SystemTicks, StartTicks, VirtualSize, Rss, Faults, PeakVirtual, PeakRss, Private;
            public uint Priority, Threads, Handles;
            public ulong ReadBytes, WriteBytes, ReadOps, WriteOps;
        }

        private static IEnumerable<ProcessInfo> ReadProcesses()
        {
            var lPage = (ulong)Environment.SystemPageSize;
            foreach (var lDirectory in Directory.GetDirectories("/proc"))
            {
                int lId;
                if (!int.TryParse(Path.GetFileName(lDirectory), out lId)) continue;
                var lStat = Read(lDirectory + "/stat");
                if (lStat == null) continue;
                var lClose = lStat.LastIndexOf(')');
                var lFields = lStat.Substring(lClose + 2).Split(' ');
                // Priority is 20 minus the nice field, so nice 0 gives 20 and nice 19 gives 1. A
                // negative nice such as -5 does not parse as unsigned, becomes 0, and also gives
                // 20. Windows reports the base priority instead, which is 8 for a normal process.
                var lInfo = new ProcessInfo
                {
                    Id = lId,
                    Name = lStat.Substring(lStat.IndexOf('(') + 1, lClose - lStat.IndexOf('(') - 1),
                    ParentId = (int)ULong(lFields[1]),
                    Faults = ULong(lFields[7]) + ULong(lFields[9]),
                    UserTicks = ULong(lFields[11]),
                    SystemTicks = ULong(lFields[12]),
                    Priority = (uint)Math.Max(0, 20 - (int)ULong(lFields[16])),
                    Threads = (uint)ULong(lFields[17]),
                    StartTicks = ULong(lFields[19]),
                    VirtualSize = ULong(lFields[20]),
                    Rss = ULong(lFields[21]) * lPage
                };
                var lCommandLine = Read(lDirectory + "/cmdline");
                if (!string.IsNullOrEmpty(lCommandLine))
                {
                    var lArguments = lCommandLine.TrimEnd('\0').Split('\0');
                    lInfo.CommandLine = string.Join(" ", lArguments.Select(x => x.Contains(" ") ? "\"" + x + "\"" : x));
                    var lFirst = Path.GetFileName(lArguments[0]);
                    if (lFirst.StartsWith(lInfo.Name, StringComparison.Ordinal)) lInfo.Name = lFirst;
                }
                lInfo.ExecutablePath = ReadLink(lDirectory + "/exe");
                var lStatus = KeyValues(lDirectory + "/status");
                ulong lValue;
                if (lStatus.TryGetValue("VmPeak", out lValue)) lInfo.PeakVirtual = lValue * 1024;
                if (lStatus.TryGetValue("VmHWM", out lValue)) lInfo.PeakRss = lValue * 1024;
                if (lStatus.TryGetValue("RssAnon", out lValue)) lInfo.Private = lValue * 1024;
                var lIo = KeyValues(lDirectory + "/io");
                if (lIo.TryGetValue("read_bytes", out lValue)) lInfo.ReadBytes = lValue;
                if (lIo.TryGetValue("write_bytes", out lValue)) lInfo.WriteBytes = lValue;
                if (lIo.TryGetValue("syscr", out lValue)) lInfo.ReadOps = lValue;
                if (lIo.TryGetValue("syscw", out lValue)) lInfo.WriteOps = lValue;
                try
                {
                    // HandleCount is the number of entries in /proc/<id>/fd. It stays 0 where that
                    // directory cannot be listed. Windows counts all of the process's object
                    // handles.
                    lInfo.Handles = (uint)Directory.GetFileSystemEntries(lDirectory + "/fd").Length;
                }
                catch (Exception)
                {
                }
                yield return lInfo;
            }
        }

        /// <summary>
        /// SessionId, the working-set limits and the pool quotas are always 0. PageFileUsage and
        /// PeakPageFileUsage both repeat the anonymous resident memory in kilobytes. Windows
        /// reports a value of its own for each of these.
        /// </summary>
        private static IEnumerable<IDictionary<string, object>> Processes()
        {
            var lBoot = BootTime;
            var lSystem = OsCaption();
            foreach (var lInfo in ReadProcesses())
                yield return new Dictionary<string, object>
                {
                    { "Caption", lInfo.Name }, { "Name", lInfo.Name }, { "Description", lInfo.Name }, { "CommandLine", lInfo.CommandLine },
                    { "CreationClassName", "Win32_Process" }, { "CSCreationClassName", "Win32_ComputerSystem" }, { "CSName", Environment.MachineName },
                    { "OSCreationClassName", "Win32_OperatingSystem" }, { "OSName", lSystem },
                    { "CreationDate", Dmtf(lBoot.AddTicks((long)lInfo.StartTicks * cTicksPerClock)) }, { "ExecutablePath", lInfo.ExecutablePath },
                    { "Handle", lInfo.Id.ToString(CultureInfo.InvariantCulture) }, { "ProcessId", (uint)lInfo.Id }, { "ParentProcessId", (uint)lInfo.ParentId },
                    { "HandleCount", lInfo.Handles }, { "ThreadCount", lInfo.Threads }, { "Priority", lInfo.Priority },
                    { "KernelModeTime", lInfo.SystemTicks * cTicksPerClock }, { "UserModeTime", lInfo.UserTicks * cTicksPerClock },
                    { "VirtualSize", lInfo.VirtualSize }, { "PeakVirtualSize", lInfo.PeakVirtual }, { "WorkingSetSize", lInfo.Rss },
                    { "PeakWorkingSetSize", (uint)(lInfo.PeakRss / 1024) }, { "PageFaults", (uint)lInfo.Faults }, { "PrivatePageCount", lInfo.Private },
                    { "PageFileUsage", (uint)(lInfo.Private / 1024) }, { "PeakPageFileUsage", (uint)(lInfo.Private / 1024) },
                    { "ReadTransferCount", lInfo.ReadBytes }, { "WriteTransferCount", lInfo.WriteBytes },
                    { "ReadOperationCount", lInfo.ReadOps }, { "WriteOperationCount", lInfo.WriteOps },
                    { "OtherOperationCount", 0ul }, { "OtherTransferCount", 0ul }, { "SessionId", 0u },
                    { "MaximumWorkingSetSize", 0u }, { "MinimumWorkingSetSize", 0u },
                    { "QuotaNonPagedPoolUsage", 0u }, { "QuotaPagedPoolUsage", 0u }, { "QuotaPeakNonPagedPoolUsage", 0u }, { "QuotaPeakPagedPoolUsage", 0u },
                    { "WindowsVersion", Read("/proc/sys/kernel/osrelease")?.Trim() }
                };
        }

        private static IEnumerable<IDictionary<string, object>> ProcessPerformance()
        {
            var lBoot = BootTime;
            var lNames = new Dictionary<string, int>();
            foreach (var lInfo in ReadProcesses().OrderBy(x => x.Id))
            {
                var lName = Path.GetFileNameWithoutExtension(lInfo.Name);
                int lCount;
                lNames.TryGetValue(lName, out lCount);
                lNames[lName] = lCount + 1;
                yield return PerfTimes(new Dictionary<string, object>
                {
                    { "Name", lCount == 0 ? lName : lName + "#" + lCount }, { "IDProcess", (uint)lInfo.Id }, { "CreatingProcessID", (uint)lInfo.ParentId },
                    { "ElapsedTime", (ulong)lBoot.AddTicks((long)lInfo.StartTicks * cTicksPerClock).ToFileTime() },
                    { "PercentProcessorTime", (lInfo.UserTicks + lInfo.SystemTicks) * cTicksPerClock },
                    { "PercentUserTime", lInfo.UserTicks * cTicksPerClock }, { "PercentPrivilegedTime", lInfo.SystemTicks * cTicksPerClock },
                    { "PrivateBytes", lInfo.Private }, { "WorkingSet", lInfo.Rss }, { "WorkingSetPeak", lInfo.PeakRss }, { "WorkingSetPrivate", lInfo.Private },
                    { "VirtualBytes", lInfo.VirtualSize }, { "VirtualBytesPeak", lInfo.PeakVirtual }, { "ThreadCount", lInfo.Threads },
                    { "HandleCount", lInfo.Handles }, { "PriorityBase", lInfo.Priority }, { "PageFaultsPersec", (uint)lInfo.Faults },
                    { "IOReadBytesPersec", lInfo.ReadBytes }, { "IOWriteBytesPersec", lInfo.WriteBytes }
                });
            }
        }

        [System.Runtime.InteropServices.DllImport("libc", SetLastError = true)]
        private static extern int readlink(string pPath, byte[] pBuffer, int pSize);

        private static string ReadLink(string pPath)
        {
            var lBuffer = new byte[4096];
            var lLength = readlink(pPath, lBuffer, lBuffer.Length);
            return lLength <= 0 ? null : Encoding.UTF8.GetString(lBuffer, 0, lLength);
        }

        private static string Owner(int pProcessId)
        {
            var lLine = (Read("/proc/" + pProcessId + "/status") ?? string.Empty).Split('\n').FirstOrDefault(x => x.StartsWith("Uid:", StringComparison.Ordinal));
            if (lLine == null) return null;
            var lId = lLine.Substring(4).Trim().Split('\t', ' ')[0];
            var lEntry = (Read("/etc/passwd") ?? string.Empty).Split('\n').Select(x => x.Split(':')).FirstOrDefault(x => x.Length > 2 && x[2] == lId);
            return lEntry == null ? lId : lEntry[0];
        }

        /// <summary>
        /// Win32_Process.Create: starts the command line here (first word the program, the rest its arguments).
        /// </summary>
        private static void CreateProcess(ManagementObject pTarget, IDictionary<string, object> pIn, IDictionary<string, object> pOut)
        {
            object lCommandLine, lDirectory;
            pIn.TryGetValue("CommandLine", out lCommandLine);
            pIn.TryGetValue("CurrentDirectory", out lDirectory);
            var lText = Convert.ToString(lCommandLine, CultureInfo.InvariantCulture);
            if (string.IsNullOrWhiteSpace(lText))
            {
                pOut["ReturnValue"] = 21u; // invalid parameter
                return;
            }
            lText = lText.Trim();
            string lFile, lArguments;
            if (lText.StartsWith("\"", StringComparison.Ordinal) && lText.IndexOf('"', 1) > 0)
            {
                lFile = lText.Substring(1, lText.IndexOf('"', 1) - 1);
                lArguments = lText.Substring(lFile.Length + 2).Trim();
            }
            else
            {
                var lSpace = lText.IndexOf(' ');
                lFile = lSpace < 0 ? lText : lText.Substring(0, lSpace);
                lArguments = lSpace < 0 ? string.Empty : lText.Substring(lSpace + 1);
            }
            var lDirectoryText = Convert.ToString(lDirectory, CultureInfo.InvariantCulture);
            if (!string.IsNullOrEmpty(lDirectoryText) && !Directory.Exists(lDirectoryText))
            {
                pOut["ReturnValue"] = 9u; // path not found
                return;
            }
            try
            {
                var lProcess = Process.Start(new ProcessStartInfo(lFile, lArguments)
                {
                    UseShellExecute = false,
                    WorkingDirectory = string.IsNullOrEmpty(lDirectoryText) ? Environment.CurrentDirectory : lDirectoryText
                });
                pOut["ReturnValue"] = 0u;
                pOut["ProcessId"] = (uint)lProcess.Id;
            }
            catch (System.ComponentModel.Win32Exception)
            {
                pOut["ReturnValue"] = 9u; // path not found
            }
        }

        #endregion

        #region Services

        /// <summary>
        /// The state the service control calls gave the services (the calls are recorded, the init system is left alone).
        /// </summary>
        private static readonly Dictionary<string, string> cServiceStates = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        private static void Control(ManagementObject pTarget, string pMethod, string pFrom, string pTo, uint pWrongState,
            IDictionary<string, object> pIn, IDictionary<string, object> pOut)
        {
            var lName = Convert.ToString(pTarget["Name"], CultureInfo.InvariantCulture);
            var lState = Convert.ToString(Services().First(x => string.Equals((string)x["Name"], lName, StringComparison.OrdinalIgnoreCase))["State"], CultureInfo.InvariantCulture);
            if (lState != pFrom)
            {
                pOut["ReturnValue"] = pWrongState;
                return;
            }
            Record(pTarget, pMethod, pIn, pOut);
            // The new state lives only in this process's memory, so another process, or this one
            // after a restart, sees the state derived from the running processes again. WMI
            // changes the service itself.
            lock (cServiceStates) cServiceStates[lName] = pTo;
        }

        /// <summary>
        /// The LSB header of an init script names the services it needs (Required-Start).
        /// </summary>
        private static IEnumerable<IDictionary<string, object>> ServiceDependencies()
        {
            if (!Directory.Exists("/etc/init.d")) yield break;
            var lNames = Directory.GetFiles("/etc/init.d").Select(Path.GetFileName).ToList();
            foreach (var lName in lNames)
            {
                var lLine = (Read("/etc/init.d/" + lName) ?? string.Empty).Split('\n').Select(x => x.Trim())
                    .FirstOrDefault(x => x.StartsWith("# Required-Start:", StringComparison.Ordinal));
                if (lLine == null) continue;
                foreach (var lNeeded in lLine.Substring(17).Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries).Where(lNames.Contains))
                    yield return new Dictionary<string, object>
                    {
                        { "Antecedent", "Win32_Service.Name=\"" + lNeeded + "\"" }, { "Dependent", "Win32_Service.Name=\"" + lName + "\"" },
                        { "TypeOfDependency", (ushort)2 }
                    };
            }
        }

        /// <summary>
        /// The init scripts of this machine as services; one runs when a process of its name runs.
        /// </summary>
        private static IEnumerable<IDictionary<string, object>> Services()
        {
            if (!Directory.Exists("/etc/init.d")) yield break;
            var lProcesses = ReadProcesses().ToList();
            var lAutoStart = Directory.Exists("/etc/rc2.d") ? Directory.GetFiles("/etc/rc2.d", "S*").Select(x => Path.GetFileName(x).Substring(3)).ToList() : new List<string>();
            foreach (var lScript in Directory.GetFiles("/etc/init.d").OrderBy(x => x))
            {
                var lName = Path.GetFileName(lScript);
                if (lName.StartsWith(".", StringComparison.Ordinal) || lName == "README") continue;
                var lText = Read(lScript) ?? string.Empty;
                var lDescription = lText.Split('\n').Select(x => x.Trim()).FirstOrDefault(x => x.StartsWith("# Short-Description:", StringComparison.Ordinal));
                lDescription = lDescription == null ? lName : lDescription.Substring(20).Trim();
                // A service counts as running when a process whose name has at least four
                // characters starts with the script name, or is the start of it. For example,
                // script ssh and process sshd match, but a three-letter process name such as atd
                // never matches anything. Windows takes the state and process id from the service
                // control manager.
                var lProcess = lProcesses.FirstOrDefault(x => x.Name.Length >= 4 && (x.Name.StartsWith(lName, StringComparison.Ordinal) || lName.StartsWith(x.Name, StringComparison.Ordinal)));
                var lRunning = lProcess != null;
                string lControlled;
                lock (cServiceStates) cServiceStates.TryGetValue(lName, out lControlled);
                var lState = lControlled ?? (lRunning ? "Running" : "Stopped");
                yield return new Dictionary<string, object>
                {
                    { "Name", lName }, { "DisplayName", lDescription }, { "Caption", lDescription }, { "Description", lDescription },
                    { "PathName", lScript }, { "ProcessId", lRunning ? (uint)lProcess.Id : 0u }, { "Started", lState != "Stopped" },
                    { "State", lState }, { "Status", "OK" },
                    { "StartMode", lAutoStart.Contains(lName) ? "Auto" : "Manual" }, { "StartName", "LocalSystem" },
                    { "ServiceType", "Own Process" }, { "ErrorControl", "Normal" }, { "AcceptStop", lRunning }, { "AcceptPause", false },
                    { "DesktopInteract", false }, { "ExitCode", 0u }, { "ServiceSpecificExitCode", 0u }, { "CheckPoint", 0u }, { "WaitHint", 0u },
                    { "TagId", 0u }, { "CreationClassName", "Win32_Service" }, { "SystemCreationClassName", "Win32_ComputerSystem" },
                    { "SystemName", Environment.MachineName }
                };
            }
        }

        #endregion

        #region Disks

        private static IEnumerable<DriveInfo> Drives()
        {
            foreach (var lDrive in DriveInfo.GetDrives())
            {
                long lSize;
                try
                {
                    if (!lDrive.IsReady) continue;
                    lSize = lDrive.TotalSize;
                }
                catch (Exception)
                {
                    continue;
                }
                if (lSize <= 0 || lDrive.DriveType == System.IO.DriveType.Unknown) continue;
                if (lDrive.DriveType == System.IO.DriveType.Ram && lDrive.Name != "/tmp") continue;
                yield return lDrive;
            }
        }

        private static uint DriveTypeNumber(System.IO.DriveType pType)
        {
            switch (pType)
            {
                case System.IO.DriveType.Removable: return 2;
                case System.IO.DriveType.Fixed: return 3;
                case System.IO.DriveType.Network: return 4;
                case System.IO.DriveType.CDRom: return 5;
                case System.IO.DriveType.Ram: return 6;
                default: return 1;
            }
        }

        private static IEnumerable<IDictionary<string, object>> LogicalDisks()
        {
            foreach (var lDrive in Drives())
            {
                var lName = lDrive.Name;
                // DeviceID, Name and Caption are mount points such as / or /home, not drive
                // letters such as C: as on Windows. BlockSize is fixed at 4096 and NumberOfBlocks
                // is derived from it: a 1 GiB disk gives 262144 blocks.
                yield return new Dictionary<string, object>
                {
                    { "DeviceID", lName }, { "Name", lName }, { "Caption", lName }, { "Description", lDrive.DriveType + " disk" },
                    { "DriveType", DriveTypeNumber(lDrive.DriveType) }, { "FileSystem", lDrive.DriveFormat }, { "VolumeName", lDrive.VolumeLabel },
                    { "FreeSpace", (ulong)lDrive.AvailableFreeSpace }, { "Size", (ulong)lDrive.TotalSize }, { "BlockSize", 4096ul },
                    { "NumberOfBlocks", (ulong)lDrive.TotalSize / 4096 }, { "MediaType", 12u }, { "Access", (ushort)3 },
                    { "Compressed", false }, { "ConfigManagerErrorCode", 0u }, { "ConfigManagerUserConfig", false }, { "ErrorCleared", true },
                    { "LastErrorCode", 0u }, { "MaximumComponentLength", 255u }, { "Availability", (ushort)3 }, { "StatusInfo", (ushort)3 },
                    { "PowerManagementSupported", false }, { "QuotasDisabled", true }, { "QuotasIncomplete", false }, { "QuotasRebuilding", false },
                    { "SupportsDiskQuotas", false }, { "SupportsFileBasedCompression", false }, { "VolumeDirty", false }, { "Status", "OK" },
                    { "CreationClassName", "Win32_LogicalDisk" }, { "SystemCreationClassName", "Win32_ComputerSystem" }, { "SystemName", Environment.MachineName }
                };
            }
        }

        private class BlockDevice
        {
            public string Name;
            public uint Index;
            public string Model, Vendor, Serial, Firmware;
            public ulong Sectors;
            public List<string> Partitions = new List<string>();
        }

        /// <summary>
        /// The whole disks of this machine (/sys/block without loop, ram and zram devices).
        /// </summary>
        private static List<BlockDevice> BlockDevices()
        {
            var lDevices = new List<BlockDevice>();
            if (!Directory.Exists("/sys/block")) return lDevices;
            uint lIndex = 0;
            foreach (var lPath in Directory.GetDirectories("/sys/block").OrderBy(x => x))
            {
                var lName = Path.GetFileName(lPath);
                if (lName.StartsWith("loop", StringComparison.Ordinal) || lName.StartsWith("ram", StringComparison.Ordinal) ||
                    lName.StartsWith("zram", StringComparison.Ordinal) || lName.StartsWith("dm-", StringComparison.Ordinal)) continue;
                // Disks are numbered in sorted /sys/block name order after skipping loop, ram,
                // zram and dm- devices, so sda is 0 and sdb is 1. That number becomes Index, the n
                // of \\.\PHYSICALDRIVEn and the SCSI target id. Windows assigns physical drive
                // numbers itself.
                var lDevice = new BlockDevice
                {
                    Name = lName,
                    Index = lIndex++,
                    Model = (Read(lPath + "/device/model") ?? Read(lPath + "/device/name") ?? lName).Trim(),
                    Vendor = (Read(lPath + "/device/vendor") ?? string.Empty).Trim(),
                    Serial = (Read(lPath + "/device/serial") ?? Read(lPath + "/serial") ?? string.Empty).Trim(),
                    Firmware = (Read(lPath + "/device/rev") ?? Read(lPath + "/device/firmware_rev") ?? string.Empty).Trim(),
                    Sectors = ULong(Read(lPath + "/size"))
                };
                // Partitions are the disk's subdirectories named after it, ordered by name length
                // and then by name, so sda2 comes before sda10. Each partition's position from 0
                // is its index, whereas Windows numbers partitions from the partition table.
                lDevice.Partitions = Directory.GetDirectories(lPath, lName + "*").Select(Path.GetFileName).OrderBy(x => x.Length).ThenBy(x => x).ToList();
                lDevices.Add(lDevice);
            }
            return lDevices;
        }

        private static string DriveId(BlockDevice pDevice)
        {
            return @"\\.\PHYSICALDRIVE" + pDevice.Index;
        }

        private static string PnpId(BlockDevice pDevice)
        {
            return (@"SCSI\DISK&VEN_" + (pDevice.Vendor.Length > 0 ? pDevice.Vendor : "LINUX") + "&PROD_" + pDevice.Model + @"\" + pDevice.Name).Replace(' ', '_').ToUpperInvariant();
        }

        private static IEnumerable<IDictionary<string, object>> DiskDrives()
        {
            // InterfaceType is IDE for hd devices and SCSI for every other disk, including USB
            // disks, which Windows reports as USB. Size is the sector count times 512 with no
            // rounding down to whole cylinders, whereas Windows applies that rounding.
            foreach (var lDevice in BlockDevices())
                yield return new Dictionary<string, object>
                {
                    { "DeviceID", DriveId(lDevice) }, { "Name", DriveId(lDevice) }, { "Index", lDevice.Index }, { "Caption", lDevice.Model },
                    { "Model", lDevice.Model }, { "Manufacturer", lDevice.Vendor }, { "SerialNumber", lDevice.Serial }, { "FirmwareRevision", lDevice.Firmware },
                    { "Description", "Disk drive" }, { "InterfaceType", lDevice.Name.StartsWith("hd", StringComparison.Ordinal) ? "IDE" : "SCSI" },
                    { "MediaType", "Fixed hard disk media" }, { "MediaLoaded", true }, { "PNPDeviceID", PnpId(lDevice) },
                    { "Partitions", (uint)lDevice.Partitions.Count }, { "BytesPerSector", 512u }, { "TotalSectors", lDevice.Sectors },
                    { "Size", lDevice.Sectors * 512 }, { "Status", "OK" }, { "Availability", (ushort)3 }, { "ConfigManagerErrorCode", 0u },
                    { "SCSIBus", 0u }, { "SCSILogicalUnit", (ushort)0 }, { "SCSIPort", (ushort)0 }, { "SCSITargetId", (ushort)lDevice.Index },
                    { "CreationClassName", "Win32_DiskDrive" }, { "SystemCreationClassName", "Win32_ComputerSystem" }, { "SystemName", Environment.MachineName }
                };
        }

        private static string PartitionId(BlockDevice pDevice, int pIndex)
        {
            return string.Format(CultureInfo.InvariantCulture, "Disk #{0}, Partition #{1}", pDevice.Index, pIndex);
        }

        private static IEnumerable<IDictionary<string, object>> Partitions()
        {
            foreach (var lDevice in BlockDevices())
                for (var i = 0; i < lDevice.Partitions.Count; i++)
                {
                    var lPath = "/sys/block/" + lDevice.Name + "/" + lDevice.Partitions[i];
                    var lSectors = ULong(Read(lPath + "/size"));
                    // Bootable and BootPartition are set for the first partition of each disk,
                    // PrimaryPartition for every partition, and Type is always Linux. Windows
                    // reads all of these from the partition table.
                    yield return new Dictionary<string, object>
                    {
                        { "DeviceID", PartitionId(lDevice, i) }, { "Name", PartitionId(lDevice, i) }, { "Caption", PartitionId(lDevice, i) },
                        { "Description", lDevice.Partitions[i] }, { "DiskIndex", lDevice.Index }, { "Index", (uint)i }, { "BlockSize", 512ul },
                        { "NumberOfBlocks", lSectors }, { "Size", lSectors * 512 }, { "StartingOffset", ULong(Read(lPath + "/start")) * 512 },
                        { "Bootable", i == 0 }, { "BootPartition", i == 0 }, { "PrimaryPartition", true }, { "Type", "Linux" }, { "Status", "OK" },
                        { "CreationClassName", "Win32_DiskPartition" }, { "SystemCreationClassName", "Win32_ComputerSystem" }, { "SystemName", Environment.MachineName }
                    };
                }
        }

        private static IEnumerable<IDictionary<string, object>> DriveToPartition()
        {
            foreach (var lDevice in BlockDevices())
                for (var i = 0; i < lDevice.Partitions.Count; i++)
                    yield return new Dictionary<string, object>
                    {
                        { "Antecedent", "Win32_DiskDrive.DeviceID=\"" + DriveId(lDevice).Replace(@"\", @"\\") + "\"" },
                        { "Dependent", "Win32_DiskPartition.DeviceID=\"" + PartitionId(lDevice, i) + "\"" }
                    };
        }

        /// <summary>
        /// A partition holds the logical disk mounted from it (/proc/mounts); a disk without partitions holds what is mounted from the disk itself.
        /// </summary>
        private static IEnumerable<IDictionary<string, object>> PartitionToLogicalDisk()
        {
            var lMounts = (Read("/proc/mounts") ?? string.Empty).Split('\n').Select(x => x.Split(' ')).Where(x => x.Length > 2 && x[0].StartsWith("/dev/", StringComparison.Ordinal)).ToList();
            var lDisks = Drives().Select(x => x.Name).ToList();
            foreach (var lDevice in BlockDevices())
            {
                var lParts = lDevice.Partitions.Count > 0 ? lDevice.Partitions : new List<string> { lDevice.Name };
                for (var i = 0; i < lParts.Count; i++)
                    foreach (var lMount in lMounts.Where(x => x[0] == "/dev/" + lParts[i] && lDisks.Contains(x[1])).Select(x => x[1]).Distinct())
                        yield return new Dictionary<string, object>
                        {
                            { "Antecedent", "Win32_DiskPartition.DeviceID=\"" + PartitionId(lDevice, i) + "\"" },
                            { "Dependent", "Win32_LogicalDisk.DeviceID=\"" + lMount + "\"" }
                        };
            }
        }

        /// <summary>
        /// Instances are named by disk index and device name, for example 0 sda. Windows uses the
        /// disk index followed by its drive letters, for example 0 C:.
        /// </summary>
        private static IEnumerable<IDictionary<string, object>> DiskPerformance()
        {
            var lDevices = BlockDevices();
            var lTotal = new Dictionary<string, object> { { "Name", "_Total" } };
            ulong lReads = 0, lWrites = 0, lReadBytes = 0, lWriteBytes = 0, lBusy = 0, lReadTime = 0, lWriteTime = 0, lQueue = 0;
            var lList = new List<IDictionary<string, object>>();
            foreach (var lLine in (Read("/proc/diskstats") ?? string.Empty).Split('\n'))
            {
                var lFields = lLine.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (lFields.Length < 14) continue;
                var lDevice = lDevices.FirstOrDefault(x => x.Name == lFields[2]);
                if (lDevice == null) continue;
                // reads, sectors read, ms reading, writes, sectors written, ms writing, in flight, ms busy
                var lValues = PerfTimes(new Dictionary<string, object>
                {
                    { "Name", lDevice.Index + " " + lDevice.Name }, { "Caption", lDevice.Model },
                    { "DiskReadsPersec", (uint)ULong(lFields[3]) }, { "DiskWritesPersec", (uint)ULong(lFields[7]) },
                    { "DiskTransfersPersec", (uint)(ULong(lFields[3]) + ULong(lFields[7])) },
                    { "DiskReadBytesPersec", ULong(lFields[5]) * 512 }, { "DiskWriteBytesPersec", ULong(lFields[9]) * 512 },
                    { "DiskBytesPersec", (ULong(lFields[5]) + ULong(lFields[9])) * 512 },
                    { "PercentDiskReadTime", ULong(lFields[6]) * 10000 }, { "PercentDiskWriteTime", ULong(lFields[10]) * 10000 },
                    { "PercentDiskTime", ULong(lFields[12]) * 10000 }, { "CurrentDiskQueueLength", (uint)ULong(lFields[11]) }
                });
                lValues["PercentDiskTime_Base"] = lValues["Timestamp_Sys100NS"];
                lValues["PercentIdleTime"] = (ulong)lValues["Timestamp_Sys100NS"] - Math.Min((ulong)lValues["Timestamp_Sys100NS"], ULong(lFields[12]) * 10000);
                lReads += ULong(lFields[3]); lWrites += ULong(lFields[7]); lReadBytes += ULong(lFields[5]) * 512; lWriteBytes += ULong(lFields[9]) * 512;
                lReadTime += ULong(lFields[6]) * 10000; lWriteTime += ULong(lFields[10]) * 10000; lBusy += ULong(lFields[12]) * 10000; lQueue += ULong(lFields[11]);
                lList.Add(lValues);
            }
            var lCount = (ulong)Math.Max(1, lList.Count);
            PerfTimes(lTotal);
            lTotal["DiskReadsPersec"] = (uint)lReads; lTotal["DiskWritesPersec"] = (uint)lWrites; lTotal["DiskTransfersPersec"] = (uint)(lReads + lWrites);
            lTotal["DiskReadBytesPersec"] = lReadBytes; lTotal["DiskWriteBytesPersec"] = lWriteBytes; lTotal["DiskBytesPersec"] = lReadBytes + lWriteBytes;
            lTotal["PercentDiskReadTime"] = lReadTime / lCount; lTotal["PercentDiskWriteTime"] = lWriteTime / lCount;
            lTotal["PercentDiskTime"] = lBusy / lCount; lTotal["CurrentDiskQueueLength"] = (uint)lQueue;
            lTotal["PercentDiskTime_Base"] = lTotal["Timestamp_Sys100NS"];
            lTotal["PercentIdleTime"] = (ulong)lTotal["Timestamp_Sys100NS"] - Math.Min((ulong)lTotal["Timestamp_Sys100NS"], lBusy / lCount);
            lList.Add(lTotal);
            return lList;
        }

        #endregion

        #region Operating system, computer, processors, memory

        private static string OsCaption()
        {
            var lLine = (Read("/etc/os-release") ?? string.Empty).Split('\n').FirstOrDefault(x => x.StartsWith("PRETTY_NAME=", StringComparison.Ordinal));
            return lLine == null ? "Linux" : lLine.Substring(12).Trim('"');
        }

        private static IEnumerable<IDictionary<string, object>> OperatingSystem()
        {
            var lMemory = KeyValues("/proc/meminfo");
            Func<string, ulong> lKb = x => lMemory.ContainsKey(x) ? lMemory[x] : 0ul;
            var lVersion = (Read("/proc/sys/kernel/osrelease") ?? Environment.OSVersion.Version.ToString()).Trim();
            var lCaption = OsCaption();
            var lOffset = (short)TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).TotalMinutes;
            var lRoot = new DirectoryInfo("/");
            // NumberOfUsers counts the directories under /home, whereas Windows counts user
            // sessions. WindowsDirectory, SystemDirectory, BootDevice and SystemDevice are fixed
            // paths of this machine rather than Windows folders and devices.
            yield return new Dictionary<string, object>
            {
                { "Name", lCaption + "|/|/dev/root" }, { "Caption", lCaption }, { "Description", lCaption }, { "Version", lVersion },
                { "BuildNumber", lVersion.Split('-')[0] }, { "BuildType", (Read("/proc/sys/kernel/version") ?? string.Empty).Trim() },
                { "CSName", Environment.MachineName }, { "CSCreationClassName", "Win32_ComputerSystem" }, { "CreationClassName", "Win32_OperatingSystem" },
                { "Manufacturer", lCaption.Split(' ')[0] }, { "OSArchitecture", Environment.Is64BitOperatingSystem ? "64-bit" : "32-bit" },
                { "OSType", (ushort)36 }, { "CurrentTimeZone", lOffset }, { "Locale", CultureInfo.CurrentCulture.LCID.ToString("X4", CultureInfo.InvariantCulture) },
                { "OSLanguage", (uint)CultureInfo.CurrentCulture.LCID }, { "CodeSet", Encoding.Default.CodePage.ToString(CultureInfo.InvariantCulture) },
                { "CountryCode", "1" }, { "Debug", false }, { "Distributed", false }, { "Primary", true }, { "PortableOperatingSystem", false },
                { "PAEEnabled", Environment.Is64BitOperatingSystem }, { "ProductType", 3u }, { "Status", "OK" }, { "SuiteMask", 0u },
                { "ServicePackMajorVersion", (ushort)0 }, { "ServicePackMinorVersion", (ushort)0 }, { "OperatingSystemSKU", 0u }, { "OSProductSuite", 0u },
                { "NumberOfLicensedUsers", 0u }, { "EncryptionLevel", 256u }, { "LargeSystemCache", 0u },
                { "FreePhysicalMemory", lKb("MemAvailable") }, { "TotalVisibleMemorySize", lKb("MemTotal") },
                { "TotalSwapSpaceSize", lKb("SwapTotal") }, { "FreeSpaceInPagingFiles", lKb("SwapFree") }, { "SizeStoredInPagingFiles", lKb("SwapTotal") },
                { "TotalVirtualMemorySize", lKb("MemTotal") + lKb("SwapTotal") }, { "FreeVirtualMemory", lKb("MemAvailable") + lKb("SwapFree") },
                { "MaxProcessMemorySize", lKb("CommitLimit") }, { "MaxNumberOfProcesses", (uint)ULong(Read("/proc/sys/kernel/pid_max")) },
                { "NumberOfProcesses", (uint)Directory.GetDirectories("/proc").Count(x => Path.GetFileName(x).All(char.IsDigit)) },
                { "NumberOfUsers", (uint)Directory.GetDirectories("/home").Length },
                { "LastBootUpTime", Dmtf(BootTime) }, { "LocalDateTime", Dmtf(DateTime.Now) }, { "InstallDate", Dmtf(lRoot.CreationTime) },
                { "BootDevice", "/dev/root" }, { "SystemDevice", "/dev/root" }, { "SystemDirectory", "/usr/lib" }, { "SystemDrive", "/" },
                { "WindowsDirectory", "/etc" }, { "RegisteredUser", Environment.UserName }, { "Organization", string.Empty },
                { "SerialNumber", (Read("/etc/machine-id") ?? string.Empty).Trim() }, { "MUILanguages", new[] { CultureInfo.CurrentCulture.Name } }
            };
        }

        private static IEnumerable<IDictionary<string, object>> ComputerSystem()
        {
            var lMemory = KeyValues("/proc/meminfo");
            var lDomain = System.Net.NetworkInformation.IPGlobalProperties.GetIPGlobalProperties().DomainName;
            // PartOfDomain is always false and Workgroup is always WORKGROUP, while Domain carries
            // the machine's DNS domain when it has one. On Windows, a machine outside a domain
            // reports its workgroup name as Domain, so here the two values can disagree.
            yield return new Dictionary<string, object>
            {
                { "Name", Environment.MachineName }, { "Caption", Environment.MachineName }, { "DNSHostName", System.Net.Dns.GetHostName() },
                { "Description", "AT/AT COMPATIBLE" }, { "Domain", string.IsNullOrEmpty(lDomain) ? "WORKGROUP" : lDomain }, { "Workgroup", "WORKGROUP" },
                { "PartOfDomain", false }, { "DomainRole", (ushort)0 }, { "UserName", Environment.UserName },
                { "Manufacturer", (Read("/sys/class/dmi/id/sys_vendor") ?? string.Empty).Trim() }, { "Model", (Read("/sys/class/dmi/id/product_name") ?? string.Empty).Trim() },
                { "NumberOfLogicalProcessors", (uint)Environment.ProcessorCount },
                { "NumberOfProcessors", (uint)Math.Max(1, (Read("/proc/cpuinfo") ?? string.Empty).Split('\n').Where(x => x.StartsWith("physical id", StringComparison.Ordinal)).Distinct().Count()) },
                { "TotalPhysicalMemory", (lMemory.ContainsKey("MemTotal") ? lMemory["MemTotal"] : 0ul) * 1024 },
                { "CurrentTimeZone", (short)TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).TotalMinutes }, { "PowerState", (ushort)0 }, { "Status", "OK" },
                { "SystemType", Environment.Is64BitOperatingSystem ? "x64-based PC" : "X86-based PC" }
            };
        }

        /// <summary>
        /// /proc/stat per processor; PercentProcessorTime counts idle 100 ns units (an inverse timer), as Windows does, so that
        /// 1 - Δcounter / ΔTimestamp_Sys100NS is the load.
        /// </summary>
        private static IEnumerable<IDictionary<string, object>> Processors()
        {
            var lCount = (ulong)Math.Max(1, Environment.ProcessorCount);
            // InterruptsPersec is always 0, whereas Windows counts interrupts.
            foreach (var lLine in (Read("/proc/stat") ?? string.Empty).Split('\n').Where(x => x.StartsWith("cpu", StringComparison.Ordinal)))
            {
                var lFields = lLine.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                var lTotal = lFields[0] == "cpu";
                var lDivisor = lTotal ? lCount : 1ul;
                var lUser = (ULong(lFields[1]) + ULong(lFields[2])) * cTicksPerClock / lDivisor;
                var lSystem = ULong(lFields[3]) * cTicksPerClock / lDivisor;
                var lIdle = (ULong(lFields[4]) + ULong(lFields[5])) * cTicksPerClock / lDivisor;
                var lInterrupt = (ULong(lFields[6]) + ULong(lFields[7])) * cTicksPerClock / lDivisor;
                yield return PerfTimes(new Dictionary<string, object>
                {
                    { "Name", lTotal ? "_Total" : lFields[0].Substring(3) }, { "PercentProcessorTime", lIdle }, { "PercentIdleTime", lIdle },
                    { "PercentUserTime", lUser }, { "PercentPrivilegedTime", lSystem }, { "PercentInterruptTime", lInterrupt }, { "InterruptsPersec", 0u }
                });
            }
        }

        private static IEnumerable<IDictionary<string, object>> Memory()
        {
            var lMemory = KeyValues("/proc/meminfo");
            Func<string, ulong> lBytes = x => (lMemory.ContainsKey(x) ? lMemory[x] : 0ul) * 1024;
            var lCommitted = lBytes("Committed_AS");
            var lLimit = Math.Max(1ul, lBytes("CommitLimit"));
            var lVmstat = (Read("/proc/vmstat") ?? string.Empty).Split('\n').Select(x => x.Split(' ')).Where(x => x.Length == 2).ToDictionary(x => x[0], x => ULong(x[1]));
            yield return PerfTimes(new Dictionary<string, object>
            {
                { "AvailableBytes", lBytes("MemAvailable") }, { "AvailableKBytes", lBytes("MemAvailable") / 1024 }, { "AvailableMBytes", lBytes("MemAvailable") / 1048576 },
                { "CacheBytes", lBytes("Cached") }, { "CommittedBytes", lCommitted }, { "CommitLimit", lLimit }, { "FreeAndZeroPageListBytes", lBytes("MemFree") },
                { "PercentCommittedBytesInUse", (uint)Math.Min(uint.MaxValue, lCommitted * 100 / lLimit) }, { "PercentCommittedBytesInUse_Base", 100u },
                { "PageFaultsPersec", (uint)(lVmstat.ContainsKey("pgfault") ? lVmstat["pgfault"] : 0ul) }
            });
        }

        #endregion

        #region Event log

        /// <summary>
        /// Mono keeps a local event log (MONO_EVENTLOG_TYPE=local): its entries are the Win32_NTLogEvent instances.
        /// </summary>
        private static IEnumerable<IDictionary<string, object>> EventLogEntries()
        {
            foreach (var lLog in EventLogs())
            {
                EventLogEntry[] lEntries;
                try
                {
                    lEntries = lLog.Entries.Cast<EventLogEntry>().ToArray();
                }
                catch (Exception)
                {
                    continue;
                }
                foreach (var lEntry in lEntries)
                    yield return new Dictionary<string, object>
                    {
                        { "Logfile", lLog.Log }, { "RecordNumber", (uint)lEntry.Index }, { "SourceName", lEntry.Source },
                        { "EventCode", (ushort)(lEntry.InstanceId & 0xFFFF) }, { "EventIdentifier", (uint)lEntry.InstanceId },
                        { "EventType", (byte)EventTypeNumber(lEntry.EntryType) }, { "Type", EventTypeName(lEntry.EntryType) },
                        { "Category", (ushort)lEntry.CategoryNumber }, { "CategoryString", lEntry.Category }, { "Message", lEntry.Message },
                        { "ComputerName", lEntry.MachineName }, { "User", lEntry.UserName }, { "Data", lEntry.Data },
                        { "InsertionStrings", lEntry.ReplacementStrings }, { "TimeGenerated", Dmtf(lEntry.TimeGenerated) }, { "TimeWritten", Dmtf(lEntry.TimeWritten) }
                    };
            }
        }

        private static IEnumerable<EventLog> EventLogs()
        {
            try
            {
                return EventLog.GetEventLogs();
            }
            catch (Exception)
            {
                return new EventLog[0];
            }
        }

        private static IEnumerable<IDictionary<string, object>> EventLogFiles()
        {
            foreach (var lLog in EventLogs())
            {
                int lCount;
                try
                {
                    lCount = lLog.Entries.Count;
                }
                catch (Exception)
                {
                    lCount = 0;
                }
                // Name, LogfileName and FileName all hold the log's name. Windows gives the log
                // file's path as Name and the file name without extension as FileName.
                yield return new Dictionary<string, object>
                {
                    { "Name", lLog.Log }, { "LogfileName", lLog.Log }, { "FileName", lLog.Log }, { "NumberOfRecords", (uint)lCount }
                };
            }
        }

        private static int EventTypeNumber(EventLogEntryType pType)
        {
            switch (pType)
            {
                case EventLogEntryType.Error: return 1;
                case EventLogEntryType.Warning: return 2;
                case EventLogEntryType.Information: return 3;
                case EventLogEntryType.SuccessAudit: return 4;
                case EventLogEntryType.FailureAudit: return 5;
                default: return 0;
            }
        }

        private static string EventTypeName(EventLogEntryType pType)
        {
            switch (pType)
            {
                case EventLogEntryType.SuccessAudit: return "Audit Success";
                case EventLogEntryType.FailureAudit: return "Audit Failure";
                default: return pType.ToString();
            }
        }

        #endregion

        #region USB, restore points

        private static IEnumerable<IDictionary<string, object>> UsbDevices()
        {
            const string cUsb = "/sys/bus/usb/devices";
            if (!Directory.Exists(cUsb)) yield break;
            foreach (var lPath in Directory.GetDirectories(cUsb).OrderBy(x => x))
            {
                var lVendor = Read(lPath + "/idVendor");
                var lProduct = Read(lPath + "/idProduct");
                if (lVendor == null || lProduct == null) continue;
                var lDevice = string.Format(CultureInfo.InvariantCulture, @"USB\VID_{0}&PID_{1}\{2}", lVendor.Trim().ToUpperInvariant(), lProduct.Trim().ToUpperInvariant(),
                    (Read(lPath + "/serial") ?? Path.GetFileName(lPath)).Trim());
                // Every device is attached to one root hub, USB\ROOT_HUB, whereas Windows names
                // the actual controller each device hangs from.
                yield return new Dictionary<string, object>
                {
                    { "Antecedent", @"Win32_USBController.DeviceID=""USB\\ROOT_HUB""" },
                    { "Dependent", "Win32_PnPEntity.DeviceID=\"" + lDevice.Replace(@"\", @"\\") + "\"" }
                };
            }
        }

        private static IEnumerable<IDictionary<string, object>> RestorePoints()
        {
            uint lSequence = 0;
            foreach (var lEntry in Journal.Entries("SystemRestore", "CreateRestorePoint"))
            {
                var lValues = lEntry[2].Split(new[] { "; " }, StringSplitOptions.None).Select(x => x.Split(new[] { '=' }, 2)).Where(x => x.Length == 2)
                    .ToDictionary(x => x[0], x => x[1]);
                string lDescription, lType, lEventType;
                lValues.TryGetValue("Description", out lDescription);
                lValues.TryGetValue("RestorePointType", out lType);
                lValues.TryGetValue("EventType", out lEventType);
                yield return new Dictionary<string, object>
                {
                    { "SequenceNumber", ++lSequence }, { "Description", lDescription },
                    { "CreationTime", Dmtf(DateTime.ParseExact(lEntry[0], "yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture)) },
                    { "RestorePointType", (uint)ULong(lType) }, { "EventType", (uint)ULong(lEventType) }
                };
            }
        }

        #endregion

        #region SMART (stand-in for the device)

        /// <summary>
        /// Attribute, current and worst value, threshold; raw values of power-on hours (9) and power cycles (12) come from this machine.
        /// </summary>
        private static readonly int[,] cAttributes =
        {
            { 1, 100, 100, 6 }, { 3, 97, 97, 0 }, { 4, 100, 100, 20 }, { 5, 100, 100, 36 }, { 7, 100, 100, 30 }, { 9, 99, 99, 0 },
            { 10, 100, 100, 97 }, { 12, 100, 100, 20 }, { 194, 64, 55, 0 }, { 197, 100, 100, 0 }, { 198, 100, 100, 0 }, { 199, 200, 200, 0 }
        };

        private static string SmartInstance(BlockDevice pDevice)
        {
            return PnpId(pDevice) + "_0";
        }

        /// <summary>
        /// The attributes of the device: the defaults above, changed by the lines "id current worst threshold [raw]" of the
        /// file WMI_SMART_STATE names (a worn or failing drive for a test).
        /// </summary>
        private static List<ulong[]> SmartAttributes()
        {
            var lUptime = TimeSpan.FromSeconds(double.Parse((Read("/proc/uptime") ?? "0").Split(' ')[0], CultureInfo.InvariantCulture));
            var lAttributes = new List<ulong[]>();
            for (var i = 0; i < cAttributes.GetLength(0); i++)
            {
                var lId = cAttributes[i, 0];
                var lRaw = lId == 9 ? (ulong)lUptime.TotalHours : lId == 12 ? 1ul : lId == 194 ? 36ul : 0ul;
                lAttributes.Add(new[] { (ulong)lId, (ulong)cAttributes[i, 1], (ulong)cAttributes[i, 2], (ulong)cAttributes[i, 3], lRaw });
            }
            var lState = Environment.GetEnvironmentVariable("WMI_SMART_STATE");
            foreach (var lLine in string.IsNullOrEmpty(lState) ? new string[0] : (Read(lState) ?? string.Empty).Split('\n'))
            {
                var lFields = lLine.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries).Select(ULong).ToArray();
                if (lFields.Length < 4 || lFields[0] == 0 || lFields[0] > 255) continue;
                var lValues = new[] { lFields[0], lFields[1], lFields[2], lFields[3], lFields.Length > 4 ? lFields[4] : 0ul };
                var lIndex = lAttributes.FindIndex(x => x[0] == lFields[0]);
                if (lIndex >= 0) lAttributes[lIndex] = lValues;
                else if (lAttributes.Count < 30) lAttributes.Add(lValues);
            }
            return lAttributes;
        }

        private static IEnumerable<IDictionary<string, object>> Smart(bool pThresholds)
        {
            var lAttributes = SmartAttributes();
            foreach (var lDevice in BlockDevices())
            {
                var lData = new byte[512];
                lData[0] = 0x10; // revision
                for (var i = 0; i < lAttributes.Count; i++)
                {
                    var lOffset = 2 + i * 12;
                    lData[lOffset] = (byte)lAttributes[i][0];
                    if (pThresholds)
                    {
                        lData[lOffset + 1] = (byte)lAttributes[i][3];
                        continue;
                    }
                    lData[lOffset + 1] = 0x0F; // flags: pre-failure, online
                    lData[lOffset + 3] = (byte)lAttributes[i][1];
                    lData[lOffset + 4] = (byte)lAttributes[i][2];
                    for (var b = 0; b < 6; b++) lData[lOffset + 5 + b] = (byte)(lAttributes[i][4] >> (8 * b));
                }
                var lValues = new Dictionary<string, object> { { "Active", true }, { "InstanceName", SmartInstance(lDevice) }, { "VendorSpecific", lData } };
                if (!pThresholds) lValues["Length"] = 512u;
                yield return lValues;
            }
        }

        private static IEnumerable<IDictionary<string, object>> SmartStatus()
        {
            // One attribute list serves every disk, so all disks report the same PredictFailure
            // and Reason, whereas each real drive reports its own. The first attribute with a
            // non-zero threshold whose current value is at or below that threshold decides. For
            // example, a state line "5 36 36 36" gives PredictFailure true and Reason 5.
            var lFailing = SmartAttributes().FirstOrDefault(x => x[3] > 0 && x[1] <= x[3]);
            foreach (var lDevice in BlockDevices())
                yield return new Dictionary<string, object>
                {
                    { "Active", true }, { "InstanceName", SmartInstance(lDevice) }, { "PredictFailure", lFailing != null },
                    { "Reason", lFailing == null ? 0u : (uint)lFailing[0] }
                };
        }

        #endregion
    }
}
