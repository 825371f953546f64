using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace Cysaren.IO
{
    /// <summary>
    /// Process helpers.
    /// </summary>
    public static class Processes
    {
        public static bool Is64BitProcess
        {
            get { return Environment.Is64BitProcess; }
        }

        /// <summary>
        /// Kills the processes of the given name (without extension) that belong to this user; returns how many were ended.
        /// </summary>
        public static int Kill(string pProcessName)
        {
            if (string.IsNullOrEmpty(pProcessName))
                return 0;
            int vCount = 0;
            foreach (var vProcess in Process.GetProcessesByName(pProcessName))
            {
                using (vProcess)
                {
                    if (vProcess.Id == Process.GetCurrentProcess().Id)
                        continue;
                    try
                    {
                        vProcess.Kill();
                        vCount++;
                    }
                    catch (Win32Exception) { }
                    catch (InvalidOperationException) { }
                }
            }
            return vCount;
        }
    }

    /// <summary>
    /// File helpers.
    /// </summary>
    public static class Files
    {
        /// <summary>
        /// Starts a program (a .exe under Mono through the mono runtime).
        /// </summary>
        /// <param name="pFile">Program.</param>
        /// <param name="pArguments">Arguments.</param>
        /// <param name="pTimeout">Milliseconds to wait for its end; 0 returns at once.</param>
        /// <param name="pHidden">Whether it runs without a window.</param>
        /// <returns>True when it started (and, when waited for, ended with exit code 0).</returns>
        public static bool Exec(string pFile, string pArguments, int pTimeout, bool pHidden)
        {
            if (string.IsNullOrEmpty(pFile) || !File.Exists(pFile))
                return false;
            var vInfo = new ProcessStartInfo(pFile, pArguments ?? string.Empty)
            {
                UseShellExecute = false,
                CreateNoWindow = pHidden,
                WorkingDirectory = Path.GetDirectoryName(Path.GetFullPath(pFile)),
            };
            if (Type.GetType("Mono.Runtime") != null && pFile.EndsWith(".exe", StringComparison.OrdinalIgnoreCase) && Environment.OSVersion.Platform == PlatformID.Unix)
            {
                vInfo.FileName = "mono";
                vInfo.Arguments = "\"" + Path.GetFullPath(pFile) + "\" " + (pArguments ?? string.Empty);
            }
            try
            {
                using (var vProcess = Process.Start(vInfo))
                {
                    if (vProcess == null)
                        return false;
                    if (pTimeout <= 0)
                        return true;
                    return vProcess.WaitForExit(pTimeout) && vProcess.ExitCode == 0;
                }
            }
            catch (Win32Exception)
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Path helpers.
    /// </summary>
    public static class Paths
    {
        /// <summary>
        /// The folder of the product below a special folder (created when missing).
        /// </summary>
        public static string GetProductPath(Environment.SpecialFolder pFolder, string pProductFolder)
        {
            string vBase = Environment.GetFolderPath(pFolder, Environment.SpecialFolderOption.Create);
            if (string.IsNullOrEmpty(vBase))
                vBase = Path.GetTempPath();
            string vPath = string.IsNullOrEmpty(pProductFolder) ? vBase : Path.Combine(vBase, pProductFolder.TrimStart('\\', '/'));
            if (!Directory.Exists(vPath))
            {
                try { Directory.CreateDirectory(vPath); }
                catch (UnauthorizedAccessException)
                {
                    // a shared folder this user may not write: fall back to the user's own data folder
                    vPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create), pProductFolder ?? string.Empty);
                    Directory.CreateDirectory(vPath);
                }
            }
            return vPath;
        }
    }
}
