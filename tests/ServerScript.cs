using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;

namespace Cysaren.Tests
{
    /// <summary>
    /// Runs a local server script of the tests (<c>script start|stop DIR</c>) that lies beside the calling test file.
    /// </summary>
    public static class ServerScript
    {
        public static int Run(string pScript, string pCommand, string pDir, [CallerFilePath] string pCaller = null)
        {
            string lScript = Path.Combine(Path.GetDirectoryName(pCaller), pScript);
            using (Process lProcess = Process.Start(new ProcessStartInfo("sh", "\"" + lScript + "\" " + pCommand + " \"" + pDir + "\"") { UseShellExecute = false }))
            {
                lProcess.WaitForExit();
                return lProcess.ExitCode;
            }
        }
    }
}
