/*
 * Reads one performance counter value from this or another machine, checks whether a machine's
 * counters can be reached, and lists counter categories sorted by name. For a remote machine,
 * QueryData and IsMachineValid both call StartPerfMonServices first. It starts the remote registry
 * and counter host services there if they are stopped, and waits until they run. The handled kinds
 * of service-control failure become false, or a null reading, instead of exceptions.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using Cysaren.Net;

namespace Cysaren.ServerSentinel.Core.Sensors
{
  public static class PerformanceCounterWrapper
  {
    private const string cRemoteServicename = "RemoteRegistry";
    private const string cPerformanceCounterServiceName = "PerfHost";

    public static float? QueryData(string pCategory, string pCounter, string pInstance, string pMachineName)
    {
      float? result;

      // This machine's counters are read directly ("."), without the remote registry and counter host services.
      var lLocal = Network.IsLocalHost(pMachineName);
      if (lLocal || StartPerfMonServices(pMachineName))
      {
        using (var performanceCounter = new PerformanceCounter(pCategory, pCounter, pInstance, lLocal ? "." : pMachineName))
        {
          // Rate counters need two samples, so the first NextValue on a new counter returns 0. A
          // zero reading therefore costs a one-second wait and a second sample, even when the true
          // value is zero.
          float? res = performanceCounter.NextValue();
          if (res == 0)
          {
            System.Threading.Thread.Sleep(1000);
            res = performanceCounter.NextValue();
          }
          result = res;
        }     
      }
      else
      {
        // Null means the remote machine was unreachable or its services could not be started.
        result = null;
      }

      return result;

    }

    public static bool IsMachineValid(string pMachine)
    {
      try
      {
        var cMachineName = pMachine;
        if (Network.IsLocalHost(cMachineName))
        {
          cMachineName = "localhost";

          return true;
        }
        else
        {
          return StartPerfMonServices(cMachineName);
        }
      }
      catch (IOException)
      {
        return false;
      }
    }

    private static bool StartPerfMonServices(string pMachineName)
    {
      try
      {
        // An unreachable machine skips the services and ends at the final false.
        if (Network.IsReachable(pMachineName))
        {
          using (var sc = new ServiceController(cRemoteServicename, pMachineName))
          {
            // Only a Stopped service is started; a pending one is left as it is. WaitForStatus has
            // no timeout, so this call blocks until the service reports Running.
            if (sc.Status == ServiceControllerStatus.Stopped)
            {
              sc.Start();
              sc.WaitForStatus(ServiceControllerStatus.Running);
            }
          }

          using (var sc = new ServiceController(cPerformanceCounterServiceName, pMachineName))
          {
            if (sc.Status == ServiceControllerStatus.Stopped)
            {
              sc.Start();
              sc.WaitForStatus(ServiceControllerStatus.Running);
            }
          }

          return true;
        }
      }
      catch (Exception ex)
      {
        // These three exception types become false, so callers see a machine they can't use. Any
        // other exception goes on to the caller.
        if ((ex is ArgumentException) ||
          (ex is System.ComponentModel.Win32Exception) ||
          (ex is InvalidOperationException))
        {
          return false;
        }
        else
        {
          throw;
        }
      }

      return false;
    }

    public static PerformanceCounterCategory[] GetCategories(string pHost)
    {
      // Empty host names are rejected as well as null ones.
      if (string.IsNullOrEmpty(pHost)) throw new ArgumentNullException("pHost");

      PerformanceCounterCategory[] myCategories;

      if (!Network.IsLocalHost(pHost))
      {
        myCategories = PerformanceCounterCategory.GetCategories(pHost);
      }
      else
      {
        myCategories = PerformanceCounterCategory.GetCategories();
      }

      // OrderBy uses the default culture-sensitive string order, not the case-insensitive ordinal
      // comparer defined with these sensors.
      return
        myCategories
          .OrderBy(x => x.CategoryName)
          .ToArray();
    }
  }
}
