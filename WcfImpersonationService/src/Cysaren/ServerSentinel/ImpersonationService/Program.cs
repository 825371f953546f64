using Sys = System;
using IO = System.IO;
using Threading = System.Threading;
using WinForms = System.Windows.Forms;
using Jsm = Cysaren.ServiceModel;
using Jdm = Cysaren.DataModel;
using Settings = Cysaren.ServerSentinel.Core.Configuration.ApplicationSettings;


namespace Cysaren.ServerSentinel.ImpersonationService {


/// <summary>
/// Hosts the impersonation services for one instance and exits after a timeout.
/// </summary>
internal static class Program {

  private static Threading.Timer m_Timer;

  /// <summary>
  /// Main.
  /// </summary>
  /// <param name="pArgs">The instance identifier as the only argument.</param>
  [Sys.STAThread]
  private static void Main(string[] pArgs) {
    m_Timer = new Threading.Timer(OnTimerCallback, null, Settings.ImpersonationServiceTimeout, Sys.TimeSpan.FromMilliseconds(-1d));
    try {
      if (pArgs.Length != 1) return;
      var host = new Jsm.WCFServiceHost(Jsm.WCFServiceHost.WcfBindingType.NetNamedPipe);
      host.ProductName = StringLookup.ResolveString(null, 4, 83462139).Replace(StringLookup.ResolveString(null, 3, 83462125), string.Empty);
      host.Server = StringLookup.ResolveString(null, 8, 83462114);
      host.InstanceIdentifier = pArgs[0];
      host.RemoteEndPointExe = Sys.IO.Path.Combine(Sys.IO.Path.GetDirectoryName(Sys.Reflection.Assembly.GetExecutingAssembly().Location) ?? string.Empty, StringLookup.ResolveString(null, 6, 83462104));
      host.AddService<Jsm.IApplicationControl>(typeof(Jsm.ApplicationControl));
      host.AddService<Jdm.IImpersonationExecuteHelper>(typeof(Jdm.ImpersonationExecuteHelper));
      host.StartServices();
      WinForms.Application.Run();
    } catch (Sys.Exception ex) {
      Sys.Diagnostics.Trace.TraceError(ex.ToString());
      Sys.Environment.ExitCode = 1;
    }
  }

  /// <summary>
  /// Ends the application once the timeout has elapsed.
  /// </summary>
  /// <param name="pState"></param>
  private static void OnTimerCallback(object pState) {
    m_Timer.Dispose();
    WinForms.Application.Exit();
  }


}
}
