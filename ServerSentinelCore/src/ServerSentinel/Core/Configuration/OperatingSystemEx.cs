/*
 * Asks a local or remote host, over WMI, for its Win32_OperatingSystem version string and product
 * type. It then maps that pair to an OSVersionEnum value. The constructor cleans up the host name,
 * runs the query once and stores the results in readonly fields; nothing queries again later.
 * Server and workstation types each use their own major/minor table, and any other product type
 * uses the server table. CurrentOS builds a System.OperatingSystem from the stored platform and
 * version the first time it is read, unless a caller has already assigned one.
 */
using Cysaren.ServerSentinel.Core.Management;
using System;
using System.ComponentModel;
using System.Linq;
using Cysaren.DataModel.Settings;

namespace Cysaren.ServerSentinel.Core.Configuration
{
	public class OperatingSystemEx
	{
		#region Local fields

		/// <summary>
		/// Backing cache for CurrentOS; the getter fills it lazily and the setter can replace it.
		/// </summary>
		OperatingSystem m_OperatingSystem;

        #endregion

		#region Constructors
        
        /// <summary>
        /// A null or empty host means the local machine, and a leading \\ is removed, so \\host
        /// becomes host before the WMI session opens.
        /// </summary>
        public OperatingSystemEx(string pHost, string pUsername, string pPassword)
        {
            // Always Win32NT; the platform is set here and never read from the query.
            m_PlatformId = PlatformID.Win32NT;
            
			if(string.IsNullOrEmpty(pHost))
				pHost = Environment.MachineName;

            if (pHost.StartsWith(@"\\", StringComparison.OrdinalIgnoreCase))
                pHost = pHost.Substring(2);

			WmiSession wmiSession = new WmiSession(pHost, pUsername, pPassword);

            var os = wmiSession.Query<ServerSentinel.Management.CIMV2.Win32_OperatingSystem>().Select(_ => _.Version, _ => _.ProductType).FirstOrDefault();

            m_OsType = os.ProductType;

            // When the version string does not parse, m_Version stays null and m_OsVersion keeps
            // the enum's default value instead of being mapped. For "6.1.7601", Major 6 and Minor
            // 1 map to WindowsServer2008R2 for a server or Windows7 for a workstation.
            if (Version.TryParse(os.Version, out m_Version))
                m_OsVersion = GetOsVersion(m_OsType, m_Version);
        }

		#endregion

		#region Helpers

		static OSVersionEnum GetOsVersion(ProductType pOsType, Version pVersion)
		{
			switch(pOsType)
			{
				case ProductType.Server:
					return GetServerOsVersion(pVersion);
				case ProductType.WorkStation:
					return GetWorkstationOsVersion(pVersion);
				// Any ProductType value other than Server or WorkStation is mapped with the server
				// table.
				default:
					return GetServerOsVersion(pVersion);
			}
		}        

		static OSVersionEnum GetServerOsVersion(Version pVersion)
		{
		    // The server table knows only majors 5 and 6, so version 10.0 on a server gives
		    // Unknown, while the workstation table maps it.
		    switch(pVersion.Major)
		    {
				case 5:
					switch(pVersion.Minor)
					{
						case 2:
							return OSVersionEnum.WindowsServer2003;
						default:
							return OSVersionEnum.Unknown;
					}
				case 6:
					switch(pVersion.Minor)
					{
						case 0:
							return OSVersionEnum.WindowsServer2008;
						case 1:
							return OSVersionEnum.WindowsServer2008R2;
						case 2:
							return OSVersionEnum.WindowsServer2012;
						case 3:
							return OSVersionEnum.WindowsServer2012R2;
						default:
							return OSVersionEnum.Unknown;
					}
		        default:
			        return OSVersionEnum.Unknown;
		    }
		}

		static OSVersionEnum GetWorkstationOsVersion(Version pVersion)
		{
		    // For example, 5.2 on a workstation gives WindowsXPx64 and 10.0 gives Windows10; any
		    // other minor under a known major gives Unknown.
		    switch(pVersion.Major)
		    {
				case 5:
					switch(pVersion.Minor)
					{
						case 1:
							return OSVersionEnum.WindowsXP;
						case 2:
							return OSVersionEnum.WindowsXPx64;
						default:
							return OSVersionEnum.Unknown;
					}
		        case 6:
			        switch (pVersion.Minor)
			        {
				        case 0:
							return OSVersionEnum.WindowsVista;
                        case 1:
							return OSVersionEnum.Windows7;
						case 2:
							return OSVersionEnum.Windows8;
						case 3:
							return OSVersionEnum.Windows81;
						default:
							return OSVersionEnum.Unknown;
			        }
                    case 10:
                        switch (pVersion.Minor)
                        {
                            case 0:
                                return OSVersionEnum.Windows10;
                            default:
                                return OSVersionEnum.Unknown;
                        }
                default:
			        return OSVersionEnum.Unknown;
		    }
		}

        #endregion

        #region Local properties
        
        private readonly ProductType m_OsType;
        public ProductType OsType
        {
            get { return m_OsType; }
        }

        private readonly OSVersionEnum m_OsVersion;
        public OSVersionEnum OSVersion
        {
            get { return m_OsVersion; }
        }

        public OperatingSystem CurrentOS
        {
            // The result is cached after the first read, and setting null makes the next read
            // rebuild it. If the version never parsed, Version is null and the OperatingSystem
            // constructor throws ArgumentNullException.
            get { return m_OperatingSystem ?? (m_OperatingSystem = new OperatingSystem(PlatformId, Version)); }
			set { m_OperatingSystem = value; }
        }

        private readonly PlatformID m_PlatformId;
        public PlatformID PlatformId
        {
            get { return m_PlatformId; }
        }

        private readonly Version m_Version;
        public Version Version
        {
            get { return m_Version; }
        }

        #endregion
    }
}
