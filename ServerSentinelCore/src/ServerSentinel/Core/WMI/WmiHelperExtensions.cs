using System;
using System.Collections.Generic;
using System.Linq;

namespace Cysaren.ServerSentinel.Core.WMI
{
    /// <summary>
    /// Wrapper extensions methods for WmiHelper class.
    /// </summary>
    public static class WmiHelperExtensions
    {
        /// <summary>
        /// Get names of all logical disks.
        /// </summary>
        /// <param name="pWmiHelper">Wmi helper instance</param>
        /// <returns>Names of all logical disks</returns>
        public static IEnumerable<String> GetLogicalDisks(this WmiHelper pWmiHelper)
        {
            IList<ResultSet> resultSets = pWmiHelper.Select("Win32_LogicalDisk", "DriveType = 3", new[] { "Name" });
            return resultSets.Select(x => x["Name"].ToString());
        }

        /// <summary>
        /// Get names of all running processes.
        /// </summary>
        /// <param name="pWmiHelper">Wmi helper instance</param>
        /// <returns>Names of all running processes</returns>
        public static IEnumerable<String> GetProcesses(this WmiHelper pWmiHelper)
        {
            IList<ResultSet> resultSets = pWmiHelper.Select("Win32_Process", null, new[] { "Name" });
            return resultSets.Select(x => x["Name"].ToString()).Distinct();
        }

        /// <summary>
        /// Get names and descriptions of all services.
        /// </summary>
        /// <param name="pWmiHelper">Wmi helper instance</param>
        /// <returns>Names and descriptions of all services.</returns>
        public static IDictionary<String, String> GetServices(this WmiHelper pWmiHelper)
        {
            IList<ResultSet> resultSets = pWmiHelper.Select("Win32_Service", null, new[] { "Name", "Description" });
            return resultSets.ToDictionary(x => x["Name"].ToString(), x => x["Description"].ToString());
        }
    }
}
