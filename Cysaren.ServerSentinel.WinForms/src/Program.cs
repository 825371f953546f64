/*
 * Starts the GUI in order: splash, configuration, the model bound to the UI dispatcher, the main
 * window, then the message loop.
 */
using System;
using System.Windows.Forms;
using System.Windows.Threading;
using Cysaren.DataModel.Service;
using Cysaren.DataModel.Utils;
using Cysaren.ServerSentinel.GUI.HelperForms;
using Cysaren.ServerSentinel.GUI.Properties;
using Cysaren.ServerSentinel.Model;

namespace Cysaren.ServerSentinel.GUI
{
    /// <summary>
    /// Start of the GUI: splash, configuration and database, the model, the main window.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            // Must run before the splash creates any window, or WinForms throws.
            Application.SetCompatibleTextRenderingDefault(false);

            SplashScreenHelper.Show();
            SplashScreenHelper.ApplyInformation(Resources.MainForm_InitializingUI);

            WatchConfig.CreateInstance(null);
            // Binds the model to this STA thread's dispatcher, the same thread that later runs the
            // message loop.
            ConfiguredObjects.InstanceSetup(Dispatcher.CurrentDispatcher);

            MainForm mainForm = new MainForm();
            WatchConfig.Instance.OnGUIInitializationFinished();
            SplashScreenHelper.Close(0);

            // Shown fires only on first display, so initialization is reported once, with the
            // window already visible.
            mainForm.Shown += (pSender, pArgs) => ApplicationStatus.Instance.InitializationFinished(mainForm);
            Application.Run(mainForm);
        }
    }
}
