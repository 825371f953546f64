/*
 * Stand-in for the Windows Virtual Disk Service (VDS, a COM host that Mono cannot start): a plain loader behind
 * the program's VDS interfaces, compiled into the hard-disk library (the interfaces are internal to it).
 * It answers for this machine only (another host is an unavailable RPC server): one hardware provider with one
 * subsystem, one controller (the block layer), the whole disks of /proc/partitions as drives and the software
 * RAID arrays of /proc/mdstat as LUNs. An array with a missing member ("[U_]") is degraded, one that recovers or
 * resyncs is rebuilding, an inactive one failed; a member marked (F) is a failed drive.
 * VDS_MDSTAT names another file in the format of /proc/mdstat (a test's arrays).
 * Identifiers are name-based GUIDs, so an observed object is found again after a re-enumeration.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Cysaren.DataModel.VDS.COM.Enumerations;
using Cysaren.DataModel.VDS.COM.Interfaces;
using Cysaren.DataModel.VDS.COM.Structures;

namespace Cysaren.DataModel.VDS
{
    internal sealed class VdsServiceLoader : IServiceLoader
    {
        public void LoadService(string pMachineName, out IService pService)
        {
            var lHost = (pMachineName ?? string.Empty).Trim('\\', ' ');
            if (lHost.Length > 0 && lHost != "." && !string.Equals(lHost, "localhost", StringComparison.OrdinalIgnoreCase) &&
                !string.Equals(lHost, Environment.MachineName, StringComparison.OrdinalIgnoreCase) &&
                !string.Equals(lHost, Dns.GetHostName(), StringComparison.OrdinalIgnoreCase))
            {
                IPAddress lAddress;
                if (!IPAddress.TryParse(lHost, out lAddress) || !IPAddress.IsLoopback(lAddress))
                    throw new COMException("The RPC server is unavailable. (Exception from HRESULT: 0x800706BA)", unchecked((int)0x800706BA));
            }
            pService = new VdsLocalService();
        }
    }

    internal static class VdsLocal
    {
        public const int cObjectNotFound = unchecked((int)0x80042405); // VDS_E_OBJECT_NOT_FOUND

        public static Guid IdOf(string pKind, string pName)
        {
            using (var lMd5 = MD5.Create())
                return new Guid(lMd5.ComputeHash(Encoding.UTF8.GetBytes(pKind + ":" + pName)));
        }

        public static string MdStatPath
        {
            get { return Environment.GetEnvironmentVariable("VDS_MDSTAT") ?? "/proc/mdstat"; }
        }

        public static string Read(string pPath)
        {
            try { return File.Exists(pPath) ? File.ReadAllText(pPath) : null; }
            catch (IOException) { return null; }
            catch (UnauthorizedAccessException) { return null; }
        }
    }

    internal sealed class VdsEnum : IEnumVdsObject
    {
        private readonly IList<object> m_Objects;
        private int m_Position;

        public VdsEnum(IEnumerable<object> pObjects)
        {
            m_Objects = pObjects.ToList();
        }

        /// <summary>
        /// Fetches at most one object per call, whatever numberOfObjects asks for, where the VDS
        /// enumerator returns up to that many. A null object with numberFetched 0 ends the
        /// sequence.
        /// </summary>
        public void Next(uint numberOfObjects, out object objectUnk, out uint numberFetched)
        {
            objectUnk = m_Position < m_Objects.Count ? m_Objects[m_Position++] : null;
            numberFetched = objectUnk == null ? 0u : 1u;
        }

        public void Skip(uint numberOfObjects) { m_Position = (int)Math.Min(m_Objects.Count, m_Position + numberOfObjects); }
        public void Reset() { m_Position = 0; }
        public void Clone(out IEnumVdsObject Enum) { Enum = new VdsEnum(m_Objects); }
    }

    /// <summary>
    /// The service of this machine: its object tree is read when the service is loaded and on Reenumerate/Refresh.
    /// </summary>
    internal sealed class VdsLocalService : IService
    {
        private VdsLocalProvider m_Provider;

        public VdsLocalService()
        {
            m_Provider = new VdsLocalProvider();
        }

        public int IsServiceReady() { return 0; }
        public int WaitForServiceReady() { return 0; }

        /// <summary>
        /// Gives default properties with nothing filled in, unlike the VDS service, which reports
        /// its version and flags.
        /// </summary>
        public void GetProperties(out ServiceProperties serviceProperties) { serviceProperties = new ServiceProperties(); }

        public void QueryProviders(QueryProviderFlags masks, out IEnumVdsObject providers)
        {
            providers = new VdsEnum((masks & QueryProviderFlags.HardwareProviders) != 0 ? new object[] { m_Provider } : new object[0]);
        }

        /// <summary>
        /// Always empty here, as is the unallocated list on the next line, whereas the VDS service
        /// lists the machine's masked and unallocated disks.
        /// </summary>
        public void QueryMaskedDisks(out IEnumVdsObject disks) { disks = new VdsEnum(new object[0]); }
        public void QueryUnallocatedDisks(out IEnumVdsObject disks) { disks = new VdsEnum(new object[0]); }

        public void GetObject(Guid objectId, COM.Enumerations.ObjectType type, out object objectUnk)
        {
            var lSubSystem = m_Provider.SubSystem;
            IEnumerable<object> lCandidates;
            switch (type)
            {
                case COM.Enumerations.ObjectType.SubSystem: lCandidates = new object[] { lSubSystem }; break;
                case COM.Enumerations.ObjectType.Controller: lCandidates = new object[] { lSubSystem.Controller }; break;
                case COM.Enumerations.ObjectType.Drive: lCandidates = lSubSystem.Drives; break;
                case COM.Enumerations.ObjectType.Lun: lCandidates = lSubSystem.Luns; break;
                default: lCandidates = new object[0]; break;
            }
            objectUnk = lCandidates.Cast<IVdsLocalObject>().FirstOrDefault(x => x.Id == objectId);
            if (objectUnk == null)
                throw new COMException("The object was not found.", VdsLocal.cObjectNotFound);
        }

        /// <summary>
        /// Leaves driveLetterPropArray untouched. The VDS service writes the properties of each
        /// requested letter into it.
        /// </summary>
        public void QueryDriveLetters(char firstLetter, uint count, DriveLetterProperties[] driveLetterPropArray) { }

        /// <summary>
        /// Reports no file system types at all, where the VDS service returns the ones it supports.
        /// </summary>
        public void QueryFileSystemTypes(out IntPtr fileSystemTypeProps, out int numberOfFileSystems)
        {
            fileSystemTypeProps = IntPtr.Zero;
            numberOfFileSystems = 0;
        }

        public void Reenumerate()
        {
            m_Provider.Refresh();
        }
    }

    internal interface IVdsLocalObject
    {
        Guid Id { get; }
    }

    internal sealed class VdsLocalProvider : IHardwareProvider, IProvider, IHardwareProviderType
    {
        public VdsLocalSubSystem SubSystem { get; private set; }

        public VdsLocalProvider()
        {
            Refresh();
        }

        public void QuerySubSystems(out IEnumVdsObject subSystems) { subSystems = new VdsEnum(new object[] { SubSystem }); }
        public void Reenumerate() { Refresh(); }
        public void Refresh() { SubSystem = new VdsLocalSubSystem(); }

        public void GetProperties(out ProviderProperties pRoviderProperties)
        {
            pRoviderProperties = new ProviderProperties { Id = VdsLocal.IdOf("provider", Environment.MachineName), Name = "Linux block devices and software RAID" };
        }

        public void GetProviderType(out HardwareProviderType type) { type = HardwareProviderType.Unknown; }
    }

    /// <summary>
    /// This machine as one subsystem: the block layer as controller, the whole disks as drives, the md arrays as LUNs.
    /// </summary>
    internal sealed class VdsLocalSubSystem : ISubSystem, IVdsLocalObject
    {
        private static readonly Regex cArrayLine = new Regex(@"^(md\w+)\s*:\s*(\w+)(.*)$");
        private static readonly Regex cMember = new Regex(@"(\w+)\[\d+\](\(\w\))?");

        public Guid Id { get; private set; }
        public VdsLocalController Controller { get; private set; }
        public List<VdsLocalDrive> Drives { get; private set; }
        public List<VdsLocalLun> Luns { get; private set; }

        public VdsLocalSubSystem()
        {
            Id = VdsLocal.IdOf("subsystem", Environment.MachineName);
            Controller = new VdsLocalController();
            var lFailed = new HashSet<string>();
            Luns = ReadArrays(lFailed);
            Drives = ReadDisks().Select(x => new VdsLocalDrive(x, lFailed.Any(y => y.StartsWith(x, StringComparison.Ordinal)))).ToList();
        }

        /// <summary>
        /// Whole disks of /proc/partitions (no partitions, loop, ram, zram or md devices).
        /// </summary>
        private static IEnumerable<string> ReadDisks()
        {
            var lNames = (VdsLocal.Read("/proc/partitions") ?? string.Empty).Split('\n').Skip(1)
                .Select(x => x.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries)).Where(x => x.Length == 4).Select(x => x[3]).ToList();
            return lNames.Where(x => !Regex.IsMatch(x, "^(loop|ram|zram|md|dm-|sr)") &&
                !lNames.Any(y => y != x && x.StartsWith(y, StringComparison.Ordinal) && Regex.IsMatch(x.Substring(y.Length), @"^p?\d+$")));
        }

        private List<VdsLocalLun> ReadArrays(HashSet<string> pFailedMembers)
        {
            var lLuns = new List<VdsLocalLun>();
            var lLines = (VdsLocal.Read(VdsLocal.MdStatPath) ?? string.Empty).Split('\n');
            for (var i = 0; i < lLines.Length; i++)
            {
                var lMatch = cArrayLine.Match(lLines[i].Trim());
                if (!lMatch.Success)
                    continue;
                var lDetails = string.Empty;
                for (var j = i + 1; j < lLines.Length && lLines[j].Length > 0 && char.IsWhiteSpace(lLines[j][0]); j++)
                    lDetails += lLines[j] + "\n";
                foreach (Match lMember in cMember.Matches(lMatch.Groups[3].Value))
                    if (lMember.Groups[2].Value == "(F)")
                        pFailedMembers.Add(lMember.Groups[1].Value);

                var lStatus = LunStatus.Online;
                var lHealth = Health.Healthy;
                var lMap = Regex.Match(lDetails, @"\[([U_]+)\]");
                if (lMatch.Groups[2].Value != "active")
                {
                    lStatus = LunStatus.Offline;
                    lHealth = Health.Failed;
                }
                else if (Regex.IsMatch(lDetails, @"\b(recovery|resync|reshape)\b"))
                    lHealth = Health.Rebuilding;
                else if (lMap.Success && lMap.Groups[1].Value.Contains('_'))
                    lHealth = lMap.Groups[1].Value.Contains('U') ? Health.Degraded : Health.Failed;
                lLuns.Add(new VdsLocalLun(lMatch.Groups[1].Value, lStatus, lHealth, this));
            }
            return lLuns;
        }

        public void GetProperties(out SubSystemProperties subSystemProperties)
        {
            subSystemProperties = new SubSystemProperties
            {
                Id = Id, FriendlyName = Environment.MachineName, Identification = Environment.MachineName,
                Status = SubSystemStatus.Online, Health = Luns.Any(x => x.Health != Health.Healthy) ? Health.Degraded : Health.Healthy,
                MaxNumberOfControllers = 1
            };
        }

        /// <summary>
        /// Gives null, unlike VDS, where a subsystem returns its provider, so code walking upward
        /// from the subsystem stops here.
        /// </summary>
        public void GetProvider(out IProvider provider) { provider = null; }
        public void QueryControllers(out IEnumVdsObject controllers) { controllers = new VdsEnum(new object[] { Controller }); }
        public void QueryLuns(out IEnumVdsObject luns) { luns = new VdsEnum(Luns); }
        public void QueryDrives(out IEnumVdsObject drives) { drives = new VdsEnum(Drives); }
    }

    internal sealed class VdsLocalController : IController, IVdsLocalObject
    {
        public Guid Id { get { return VdsLocal.IdOf("controller", Environment.MachineName); } }

        public void GetProperties(out ControllerProperties controllerProperties)
        {
            controllerProperties = new ControllerProperties
            {
                Id = Id, FriendlyName = "Block layer", Identification = Environment.MachineName + "/block",
                Status = ControllerStatus.Online, Health = Health.Healthy
            };
        }
    }

    internal sealed class VdsLocalDrive : IDrive, IVdsLocalObject
    {
        private readonly string m_Name;
        private readonly bool m_Failed;

        public VdsLocalDrive(string pName, bool pFailed)
        {
            m_Name = pName;
            m_Failed = pFailed;
        }

        public Guid Id { get { return VdsLocal.IdOf("drive", m_Name); } }

        public void GetProperties(out DriveProperties pDriveProperties)
        {
            var lModel = (VdsLocal.Read("/sys/block/" + m_Name + "/device/model") ?? m_Name).Trim();
            ulong lSectors;
            ulong.TryParse((VdsLocal.Read("/sys/block/" + m_Name + "/size") ?? "0").Trim(), out lSectors);
            pDriveProperties = new DriveProperties
            {
                Id = Id, Size = lSectors * 512, FriendlyName = lModel.Length > 0 ? lModel : m_Name, Identification = "/dev/" + m_Name,
                Status = m_Failed ? DriveStatus.Failed : DriveStatus.Online, Health = m_Failed ? Health.Failed : Health.Healthy
            };
        }

        /// <summary>
        /// Gives null rather than the drive's subsystem, although a LUN returns its subsystem.
        /// </summary>
        public void GetSubSystem(out ISubSystem subSystem) { subSystem = null; }

        public void QueryExtents(out IntPtr driveExtents, out int numberOfExtents)
        {
            driveExtents = IntPtr.Zero;
            numberOfExtents = 0;
        }

        /// <summary>
        /// These three do nothing, whereas VDS changes the drive's flags or status.
        /// </summary>
        public void SetFlags(DriveFlags flags) { }
        public void ClearFlags(DriveFlags flags) { }
        public void SetStatus(DriveStatus status) { }
    }

    internal sealed class VdsLocalLun : ILun, IVdsLocalObject
    {
        private readonly string m_Name;
        private readonly LunStatus m_Status;
        private readonly VdsLocalSubSystem m_SubSystem;

        public VdsLocalLun(string pName, LunStatus pStatus, Health pHealth, VdsLocalSubSystem pSubSystem)
        {
            m_Name = pName;
            m_Status = pStatus;
            Health = pHealth;
            m_SubSystem = pSubSystem;
        }

        public Guid Id { get { return VdsLocal.IdOf("lun", m_Name); } }
        public Health Health { get; private set; }

        public void GetProperties(out LunProperties lunProperties)
        {
            lunProperties = new LunProperties
            {
                Id = Id, FriendlyName = m_Name, Identification = "/dev/" + m_Name, Type = LunType.Default,
                Status = m_Status, Health = Health, TransitionState = TransitionState.Stable
            };
        }

        public void GetSubSystem(out ISubSystem subSystem) { subSystem = m_SubSystem; }
        public void GetIdentificationData(out LunInformation lunInfo) { lunInfo = new LunInformation(); }
        public void QueryActiveControllers(out IEnumVdsObject activeControllers) { activeControllers = new VdsEnum(new object[] { m_SubSystem.Controller }); }
        public void Extend(ulong numberOfBytesToAdd, IntPtr driveIdArray, int numberOfDrives, out IAsync async) { throw new COMException("Not supported.", unchecked((int)0x80042400)); }
        public void Shrink(ulong numberOfBytesToRemove, out IAsync async) { throw new COMException("Not supported.", unchecked((int)0x80042400)); }
        /// <summary>
        /// No plexes, whereas a VDS LUN has at least one.
        /// </summary>
        public void QueryPlexes(out IEnumVdsObject plexes) { plexes = new VdsEnum(new object[0]); }
    }
}
