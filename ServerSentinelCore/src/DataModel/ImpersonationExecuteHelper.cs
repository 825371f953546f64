using System;
using System.ServiceModel;

using Cysaren.ServiceModel;

namespace Cysaren.DataModel
{
    /// <summary>
    /// The execute service that the impersonation service hosts: runs a program for the caller and hands back its output.
    /// </summary>
    [ServiceContract]
    public interface IImpersonationExecuteHelper : ITestChannel
    {
        [OperationContract]
        ImpersonationExecuteResult Execute(string pFilename, string pArguments, string pWorkingDirectory, bool pWaitForExit);
    }

    /// <summary>
    /// Runs the program through <see cref="ExecHelper"/> in the impersonation service's process.
    /// </summary>
    public class ImpersonationExecuteHelper : IImpersonationExecuteHelper
    {
        public void TestChannel()
        {
        }

        public ImpersonationExecuteResult Execute(string pFilename, string pArguments, string pWorkingDirectory, bool pWaitForExit)
        {
            var lStartInfo = new ProcessStartInfoEx(pFilename, pArguments) { WorkingDirectory = pWorkingDirectory, WaitForExit = pWaitForExit };
            try
            {
                ExecHelperData lData = ExecHelper.Execute(lStartInfo);
                return new ImpersonationExecuteResult { Output = lData.OutputStream, Error = lData.ErrorStream, ExitCode = lData.ExitCode };
            }
            catch (ExecutionException e)
            {
                return new ImpersonationExecuteResult { Error = e.Message, ExitCode = -1 };
            }
        }
    }
}
