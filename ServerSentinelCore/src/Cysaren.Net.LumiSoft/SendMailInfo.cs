// Written for the project (its mail helper library is missing from the repo): what LantaTra.MeldeTec.SendMail needs to
// deliver a message, and the failure MailUtils reports; members as the callers use them.
using System;
using System.Net.Security;
using LumiSoft.Net.Mail;

namespace Cysaren.Net.LumiSoft
{
    public class SendMailInfo
    {
        public Mail_Message Mail { get; set; }
        public string Server { get; set; }
        public int Port { get; set; }
        public string Recipient { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public bool UseSSL { get; set; }
        public bool UseTLS { get; set; }
        public bool UseAttempts { get; set; }
        public RemoteCertificateValidationCallback CertificateValidationCallback { get; set; }
        public string HostName { get; set; }
    }

    [Serializable]
    public class SendMailFailedException : Exception
    {
        public SendMailFailedException(string pMessage) : base(pMessage)
        {
        }

        public SendMailFailedException(string pMessage, Exception pInnerException) : base(pMessage, pInnerException)
        {
        }
    }
}
