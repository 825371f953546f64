/*
 * Turns a local path on a host into a UNC path through that host's shares. GetUniversalPath gets
 * the host's share list from NetShares.EnumNetShares and picks the first share whose local path is
 * a prefix of the given path at a folder boundary. It then hands the host, the share name and the
 * rest of the path to BuildPath. EnumNetShares copies each native level-2 share record into a
 * ShareInfo and frees the native buffer. An exception, or no matching share, leaves the input path
 * unchanged.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using Cysaren.DataModel;
using Cysaren.DataModel.Database;
using Cysaren.DataModel.Utils;
using System.Globalization;

namespace Cysaren.DataModel
{
	public static class UncHelper
	{
		/// <summary>Hidden-string decoder: decodes nothing (see README).</summary>
		internal static string Ⴃ(char pSalt, int pKey, object pContext, int pLength)
		{
			return string.Empty;
		}

		public static string GetUniversalPath(string pPath, string pHost)
		{
            string result = pPath;
			
            try
			{
				List<ShareInfo> drives = NetShares.EnumNetShares(pHost);
				
				foreach (ShareInfo info in drives)
				{
					if (info.Path.Length > 0)
					{
						// The match ignores case and must end on a boundary. With share path
						// C:\Data, C:\Database is rejected because the next character is 'b',
						// while C:\Data and C:\Data\x match. A share path ending in a backslash,
						// such as C:\, matches every path under it.
						if (pPath.StartsWith(info.Path, StringComparison.OrdinalIgnoreCase)
							&& (pPath.Length == info.Path.Length
								|| info.Path.EndsWith(@"\", StringComparison.Ordinal)
								|| pPath[info.Path.Length] == '\\'
								|| pPath[info.Path.Length] == '/'))
						{							
							string pathRemainder = pPath.Substring(info.Path.Length);
							
                            // Example: share Root at C:\ and path C:\logs\a.txt on host srv give
                            // remainder logs\a.txt and result \\srv\Root\logs\a.txt.
                            result = BuildPath(@"\\" + pHost, info.ShareName, pathRemainder);
							
							// The first match in enumeration order wins; later shares are not
							// checked.
							break;																				
						}
					}
				}

				return result;
			}
			catch
			{
				// Any exception thrown while enumerating or matching yields the input path
				// unchanged.
				return pPath;
			}
		}


		/// <summary>
		/// Adds a backslash after the host and after the share name only when they don't already
		/// end in one; the remainder is appended as is. An empty host or share name throws when its
		/// last character is read.
		/// </summary>
		public static string BuildPath(string pHost, string pShareName, string pPathRemainder)
		{
			StringBuilder sb = new StringBuilder();

			sb.Append(pHost);

			if (pHost[pHost.Length-1] != '\\')
			{
				sb.Append(@"\");
			}

			sb.Append(pShareName);

			if (pShareName[pShareName.Length-1] != '\\')
			{
				sb.Append(@"\");
			}

			sb.Append(pPathRemainder);

			return sb.ToString();
		}
	}


	
	public static class NetShares
    {
        internal static readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof(NetShares));


        /// <summary>
        /// All bits set, so NetShareEnum allocates enough to return every entry in one call.
        /// </summary>
        private const uint MAX_PREFERRED_LENGTH = unchecked((uint)(-1));
        private const int SuccessCode = 0;

        public static List<ShareInfo> EnumNetShares(string pServer)
        {
            List<ShareInfo> Shares = new List<ShareInfo>();

            int returnValue = 0;
            int read = 0;
            int total = 0;

            int resumeHandle = 0;
            int shareInfoSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(ShareInfo));

            IntPtr buffer = IntPtr.Zero;
            StringBuilder serverName = new StringBuilder(pServer);


            // Level 2 returns records that include each share's local path, which the matching
            // needs.
            returnValue = NativeMethods.NetShareEnum(serverName, 2, ref buffer, MAX_PREFERRED_LENGTH, ref read, ref total, ref resumeHandle);

            if (returnValue == SuccessCode)
            {
                IntPtr tmpBuffer = buffer;

                for (int i = 0; i < read; i++)
                {
                    ShareInfo shrInfo = (ShareInfo)System.Runtime.InteropServices.Marshal.PtrToStructure(tmpBuffer, typeof(ShareInfo));
                    Shares.Add(shrInfo);

                    // Records lie back to back, so the pointer steps by the struct size; ToInt64
                    // keeps 64-bit addresses whole.
                    tmpBuffer = new IntPtr(tmpBuffer.ToInt64() + shareInfoSize);
                }

                // Freed only after every record has been marshalled into managed ShareInfo values
                // with their own strings.
                returnValue = NativeMethods.NetApiBufferFree(buffer);
                logger.DebugFormat(CultureInfo.CurrentCulture, "NetApiBufferFree returned: {0}", returnValue);

                return Shares;
            }

            // A non-zero status gives an empty list, so GetUniversalPath returns its input
            // unchanged.
            return new List<ShareInfo>();

        }
    }



    /// <summary>
    /// Sequential Unicode layout and this member order let PtrToStructure map each level-2 record
    /// field by field.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct ShareInfo
    {
        public string ShareName { get; set; }
        public uint ShareType { get; set; }
        public string Remark { get; set; }
        public uint Permissions { get; set; }
        public uint MaxUses { get; set; }
        public uint CurrentUses { get; set; }
        public string Path { get; set; }
        public string Password { get; set; }

        public ShareInfo(
            string pNetname,
            uint pType,
            string pRemark,
            uint pPermissions,
            uint pMax_uses,
            uint pCurrent_uses,
            string pPath,
            string pPassword)
            : this()
		{
			ShareName = pNetname;
            ShareType = pType;
            Remark = pRemark;
            Permissions = pPermissions;
            MaxUses = pMax_uses;
            CurrentUses = pCurrent_uses;
            Path = pPath;
            Password = pPassword;
		}
    }
}
