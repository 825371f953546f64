/*
 * Starts and stops two helper host executables in the folder of the running assembly, one paired
 * with the GUI and one with the service. This happens only when the current process is 64-bit; in
 * a 32-bit process the start methods just return true and the kill methods do nothing. Each helper
 * has a lazily built WCFServiceHost that holds a product name and an executable path. Each also
 * has a static ApplicationControl that is handed that host before its WCF instance is used.
 * Starting a helper first kills any running process with the executable's base name, then launches
 * the executable again.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using Cysaren.IO;
using Cysaren.ServiceModel;

namespace Cysaren.DataModel
{

    public static class Sentinel32BitHostHelper
    {
        /// <summary>
        /// One controller per helper; whichever start or kill method runs first gives it its host,
        /// and it keeps that host from then on.
        /// </summary>
        private static readonly ApplicationControl c32BitHostGuiAppControl = new ApplicationControl();
        private static readonly ApplicationControl c32BitHostServiceAppControl = new ApplicationControl();

        private static WCFServiceHost m_HostInstanceGui;
        public static WCFServiceHost HostInstanceGui
        {
            get
            {
                if (m_HostInstanceGui == null)
                {
                    m_HostInstanceGui = new WCFServiceHost();
                    // Regex.Replace removes every occurrence of the text, not just a suffix, so a
                    // name such as "A.GuiB.Gui" becomes "A.B.".
                    var productNameRegex = new Regex("Gui"); //holds the ProductName w/o "Gui"
                    m_HostInstanceGui.ProductName = productNameRegex.Replace(typeof(Service.InstanceFactory).FullName, String.Empty);
                    // The executable is looked up in the folder of the assembly running this code,
                    // not in the current working directory.
                    string hostExeFilename = Path.Combine(
                        Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                        "WatchService32.exe"); //the name of the exe that is used to start the service
                    m_HostInstanceGui.RemoteEndPointExe = hostExeFilename;
                }                
                return m_HostInstanceGui;
            }
        }
        private static WCFServiceHost m_HostInstanceService;
        public static WCFServiceHost HostInstanceService
        {
            get
            {
                if (m_HostInstanceService == null)
                {
                    m_HostInstanceService = new WCFServiceHost();
                    var productNameRegex = new Regex("Gui"); //holds the ProductName w/o "Gui"
                    // The same removal rule as the GUI host, applied to the configured service
                    // name instead of a type name.
                    m_HostInstanceService.ProductName = productNameRegex.Replace(ServerSentinel.Core.Settings.ApplicationSettings.ServiceName, String.Empty);
                    string hostExeFilename = Path.Combine(
                        Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                        "ServerSentinelService32.exe"); //the name of the exe that is used to start the service
                    m_HostInstanceService.RemoteEndPointExe = hostExeFilename;
                }
                return m_HostInstanceService;

            }
        }

        /// <summary>
        /// Returns the result of launching the helper. Any earlier instance is killed by process
        /// name first, so an old host does not keep running next to the new one.
        /// </summary>
        public static bool Start32BitHostGui()
        {
            if (Processes.Is64BitProcess)
            {
                // Attaching the host here lets a later Kill32BitHostGui shut this helper down over
                // WCF through the same controller.
                if (c32BitHostGuiAppControl.ServiceHost == null) c32BitHostGuiAppControl.ServiceHost = HostInstanceGui;
                Processes.Kill(Path.GetFileNameWithoutExtension(HostInstanceGui.RemoteEndPointExe));
                return Files.Exec(HostInstanceGui.RemoteEndPointExe, "", 0, true); //start task controlled version of host
            }
            else return true; //you don't need to start the 32Bit Host for 32-Bit OS
        }

        /// <summary>
        /// Never throws: every error, including those from the process kill, is swallowed by the
        /// outer catch.
        /// </summary>
        public static void Kill32BitHostGui()
        {
            try
            {
                if (Processes.Is64BitProcess)
                {
                    if (c32BitHostGuiAppControl.ServiceHost == null) c32BitHostGuiAppControl.ServiceHost = HostInstanceGui;
                    // A shutdown request over WCF is tried first. Its failure, for example when no
                    // helper is running, is ignored because the forced kill below follows anyway.
                    try { c32BitHostGuiAppControl.InstanceWCF.ShutdownApplication(); } catch (Exception) { }
                    // A short pause gives the helper time to exit on its own before it is killed
                    // by name.
                    System.Threading.Thread.Sleep(100);
                    // The name is fixed here rather than taken from HostInstanceGui, but it yields
                    // the same base name "WatchService32" that the start method kills.
                    Processes.Kill(Path.GetFileNameWithoutExtension("WatchService32.exe"));
                }
            }
            catch (Exception) { }
        }
        public static void Kill32BitHostService()
        {
            try
            {
                if (Processes.Is64BitProcess)
                {
                    if (c32BitHostServiceAppControl.ServiceHost== null) c32BitHostServiceAppControl.ServiceHost = HostInstanceService;
                    // Same order as the GUI variant: WCF shutdown, a 100 ms pause, then a kill by
                    // the "ServerSentinelService32" process name.
                    try { c32BitHostServiceAppControl.InstanceWCF.ShutdownApplication(); } catch (Exception) { }
                    System.Threading.Thread.Sleep(100);
                    Processes.Kill(Path.GetFileNameWithoutExtension("ServerSentinelService32.exe"));
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Mirrors Start32BitHostGui for the service helper and returns true without doing anything
        /// in a 32-bit process.
        /// </summary>
        public static bool Start32BitHostService()
        {
            if (Processes.Is64BitProcess)
            {
                if (c32BitHostServiceAppControl.ServiceHost== null) c32BitHostServiceAppControl.ServiceHost = HostInstanceService;
                Processes.Kill(Path.GetFileNameWithoutExtension(HostInstanceService.RemoteEndPointExe));
                return Files.Exec(HostInstanceService.RemoteEndPointExe, "", 0, true); //start task controlled version of host
            }
            else return true; //you don't need to start the 32Bit Host for 32-Bit OS
        }
    }
}
