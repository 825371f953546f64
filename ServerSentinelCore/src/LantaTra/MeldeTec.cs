// Written for the project (its mail helper is missing from the repo): LantaTra.MeldeTec builds a Mail_Message and
// delivers it through the LumiSoft.Net replacement's SMTP_Client; members as MailUtils calls them.
using System.Collections.Generic;
using System.IO;
using Cysaren.Net.LumiSoft;
using Cysaren.Utils;
using LumiSoft.Net.Mail;
using LumiSoft.Net.SMTP.Client;

namespace LantaTra
{
    /// <summary>
    /// Builds outgoing mail messages and sends them over SMTP. Callers create a message with
    /// CreateMail_Message, fill it with AddMailContent and AddAttachments, and then pass it inside
    /// a SendMailInfo to SendMail. SendMail retries Send on network failures. Send opens a new
    /// SMTP_Client for each try and disposes it afterwards, so a failed try leaves no open
    /// connection for the next one. The class keeps no state between calls apart from the
    /// attempt-count constant.
    /// </summary>
    public static class MeldeTec
    {
        /// <summary>
        /// Number of tries when the caller asks for retries; with UseAttempts false, only one try
        /// is made.
        /// </summary>
        private const int cAttempts = 3;

        public static Mail_Message CreateMail_Message(string pSubject, Mail_t_Mailbox pFrom, List<Mail_t_Mailbox> pTo, List<Mail_t_Mailbox> pCc, List<Mail_t_Mailbox> pBcc, bool pDispositionNotification)
        {
            Mail_Message lMail = new Mail_Message();
            lMail.Subject = pSubject;
            Mail_t_MailboxList lFrom = new Mail_t_MailboxList();
            lFrom.Add(pFrom);
            lMail.From = lFrom;
            lMail.To = ToAddressList(pTo);
            lMail.Cc = ToAddressList(pCc);
            lMail.Bcc = ToAddressList(pBcc);
            // The Disposition-Notification-To header asks the receiving client for a read receipt
            // sent to the sender; its value is the string form of pFrom.
            if (pDispositionNotification)
                lMail.Header.Add("Disposition-Notification-To: " + pFrom);
            return lMail;
        }

        public static void AddMailContent(Mail_Message pMail, string pBody, string pBodyHtml)
        {
            pMail.SetText(pBody, pBodyHtml);
        }

        public static void AddAttachments(Mail_Message pMail, StringCollectionEx pAttachments)
        {
            // A null collection means no attachments; otherwise each listed path is attached in
            // the order given.
            if (pAttachments == null)
                return;
            foreach (string lFile in pAttachments)
                pMail.AddAttachment(lFile);
        }

        public static void SendMail(SendMailInfo pInfo)
        {
            int lAttempts = pInfo.UseAttempts ? cAttempts : 1;
            // Tries are counted from 1, with no pause between them. Only IOException and
            // SocketException lead to another try; any other exception leaves at once. Example:
            // with UseAttempts true, two socket failures followed by a success make three calls to
            // Send, while a third failure is rethrown by the bare throw with its original stack.
            for (int i = 1; ; i++)
            {
                try
                {
                    Send(pInfo);
                    return;
                }
                catch (IOException)
                {
                    if (i >= lAttempts)
                        throw;
                }
                catch (System.Net.Sockets.SocketException)
                {
                    if (i >= lAttempts)
                        throw;
                }
            }
        }

        private static void Send(SendMailInfo pInfo)
        {
            using (SMTP_Client lClient = new SMTP_Client())
            {
                lClient.ValidateCertificateCallback = pInfo.CertificateValidationCallback;
                lClient.Connect(pInfo.Server, pInfo.Port, pInfo.UseSSL);
                // If no greeting name is configured, the local machine's DNS host name is used.
                string lHostName = string.IsNullOrEmpty(pInfo.HostName) ? System.Net.Dns.GetHostName() : pInfo.HostName;
                lClient.EhloHelo(lHostName);
                if (pInfo.UseTLS)
                {
                    // After STARTTLS the SMTP session starts over, so the greeting is sent again
                    // to get the extensions offered on the encrypted channel.
                    lClient.StartTLS();
                    lClient.EhloHelo(lHostName);
                }
                // Authentication is skipped when no user name is given; otherwise the client picks
                // the strongest method the server supports.
                if (!string.IsNullOrEmpty(pInfo.Username))
                    lClient.Auth(lClient.AuthGetStrongestMethod(pInfo.Username, pInfo.Password));

                // The message is serialized once so that its byte length can be announced in MAIL
                // FROM; an empty From list gives an empty reverse path.
                byte[] lMessage = pInfo.Mail.ToByte();
                lClient.MailFrom(pInfo.Mail.From.Count > 0 ? pInfo.Mail.From[0].Address : string.Empty, lMessage.Length);
                // A set Recipient replaces all header recipients. Otherwise every To, Cc and Bcc
                // address gets its own RCPT TO, and a null list is skipped.
                if (!string.IsNullOrEmpty(pInfo.Recipient))
                    lClient.RcptTo(pInfo.Recipient);
                else
                {
                    foreach (Mail_t_AddressList lList in new[] { pInfo.Mail.To, pInfo.Mail.Cc, pInfo.Mail.Bcc })
                        if (lList != null)
                            foreach (Mail_t_Mailbox lMailbox in lList.Mailboxes)
                                lClient.RcptTo(lMailbox.Address);
                }
                using (MemoryStream lStream = new MemoryStream(lMessage))
                    lClient.SendMessage(lStream);
                lClient.Disconnect();
            }
        }

        /// <summary>
        /// A null input gives an empty address list rather than null, so To, Cc and Bcc are always
        /// set on a created message.
        /// </summary>
        private static Mail_t_AddressList ToAddressList(List<Mail_t_Mailbox> pMailboxes)
        {
            Mail_t_AddressList lList = new Mail_t_AddressList();
            if (pMailboxes != null)
                foreach (Mail_t_Mailbox lMailbox in pMailboxes)
                    lList.Add(lMailbox);
            return lList;
        }
    }
}
