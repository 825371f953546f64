// Written for the project (its mail helper library is missing from the repo): the mail-flow sensor's way to build and
// send its test mail, handing the work to the core's LantaTra.MeldeTec; members as MailFlowSensor calls them.
using System.Collections.Generic;
using LantaTra;
using LumiSoft.Net.Mail;

namespace Cysaren.Net.LumiSoft
{
    internal static class JamSMTPClient
    {
        public static Mail_Message CreateMail_Message(string pSubject, string pFrom, string pTo, bool pDispositionNotification)
        {
            return MeldeTec.CreateMail_Message(pSubject, Mail_t_Mailbox.Parse(pFrom),
                new List<Mail_t_Mailbox> { Mail_t_Mailbox.Parse(pTo) }, null, null, pDispositionNotification);
        }

        public static void AddMailContent(this Mail_Message pMail, string pBody, string pBodyHtml)
        {
            MeldeTec.AddMailContent(pMail, pBody, pBodyHtml);
        }

        public static void SendMail(SendMailInfo pInfo)
        {
            MeldeTec.SendMail(pInfo);
        }
    }
}
