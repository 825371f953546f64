/*
 * Stand-in: starting a process as another Windows user (logon with domain, user and password) is a
 * Windows host feature. Here the process runs as the current user; the credentials are kept but not used.
 */
using System;
using System.Diagnostics;

namespace Cysaren.ServiceModel
{
    /// <summary>
    /// Who and what to start.
    /// </summary>
    public class ImpersonationInfo
    {
        public ImpersonationInfo(string pDomain, string pUsername, string pPassword)
        {
            Domain = pDomain;
            Username = pUsername;
            Password = pPassword;
        }

        public string Domain { get; private set; }

        public string Username { get; private set; }

        public string Password { get; private set; }

        public string Application { get; set; }

        public string Commandline { get; set; }
    }

    /// <summary>
    /// Starts a process for an <see cref="ImpersonationInfo"/> (here: as the current user).
    /// </summary>
    public static class ImpersonatedProcess
    {
        public static Process CreateProcess(ImpersonationInfo pInfo)
        {
            try
            {
                return Process.Start(new ProcessStartInfo(pInfo.Application, pInfo.Commandline ?? string.Empty) { UseShellExecute = false });
            }
            catch (Exception ex)
            {
                throw new ImpersonationException(ex.Message, ex);
            }
        }
    }

    /// <summary>
    /// The process could not be created for the given user.
    /// </summary>
    [Serializable]
    public class ImpersonationException : Exception
    {
        public ImpersonationException(string pMessage, Exception pInner) : base(pMessage, pInner)
        {
        }
    }
}
