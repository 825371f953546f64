/*
 * Keeps one running copy per session. A named mutex is created when the class is first used. A
 * later process that did not create it brings the first copy's main window forward and exits
 * during startup.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;

namespace Cysaren.UI.Presentation
{
    /// <summary>
    /// WPF base application that monitors <see cref="Mutex"/>.
    /// Resurrects and focus the instance if one already exists.
    /// Exits the new process if one exists already.
    /// </summary>
    public class WpfSingleInstanceApp : Application
    {
        private const int SW_RESTORE = 9;
        private static bool m_AppExclusive;
        /// <summary>
        /// The out flag is true only for the process that created the mutex; the static field keeps
        /// the mutex referenced for the life of the process.
        /// </summary>
        private static readonly Mutex m_SingleInstanceMutex = new Mutex(true, @"Local\" + Path.GetFileName(Assembly.GetEntryAssembly().FullName), out m_AppExclusive);

        [DllImport("user32.dll")]
        private static extern bool ShowWindow(System.IntPtr hWnd, int cmdShow);

        [DllImport("User32.dll")]
        private static extern bool SetForegroundWindow(System.IntPtr handle);

        [DllImport("User32.dll")]
        private static extern bool IsIconic(System.IntPtr handle);

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            if (!m_AppExclusive)
            {
                Process[] processes = Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName);
                System.IntPtr handle;
                // The first same-named process with a main window is restored if minimized and
                // brought to the front; if none has a window yet, this process keeps running.
                foreach (Process process in processes.Where(p => p.MainWindowHandle != System.IntPtr.Zero))
                {
                    handle = process.MainWindowHandle;
                    if (IsIconic(handle)) ShowWindow(handle, SW_RESTORE);
                    SetForegroundWindow(handle);
                    System.Environment.Exit(0);
                    return;
                }
            }
        }
    }
}
