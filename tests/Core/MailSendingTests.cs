/*
 * Checks that the mail helper delivers a message over SMTP. A minimal SMTP responder runs in a
 * background task on a loopback port, records the command lines and the message text it receives,
 * and the test inspects that record.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Cysaren.ServerSentinel.Core.Actions;
using Xunit;

namespace Cysaren.Tests.Core
{
    public class MailSendingTests
    {
        /// <summary>Receives one mail on a loopback port the way an SMTP server does; returns the commands and the message.</summary>
        private static Task<string> ReceiveOneMail(TcpListener pListener)
        {
            return Task.Run(() =>
            {
                var lLog = new StringBuilder();
                using (TcpClient lClient = pListener.AcceptTcpClient())
                using (var lReader = new StreamReader(lClient.GetStream(), Encoding.ASCII))
                using (var lWriter = new StreamWriter(lClient.GetStream(), Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true })
                {
                    lWriter.WriteLine("220 localhost ready");
                    string lLine;
                    while ((lLine = lReader.ReadLine()) != null)
                    {
                        lLog.AppendLine(lLine);
                        // Only the first word, upper-cased, chooses the reply, so arguments such
                        // as the address after MAIL FROM are just logged.
                        string lCommand = lLine.Split(' ')[0].ToUpperInvariant();
                        if (lCommand == "EHLO") { lWriter.WriteLine("250-localhost"); lWriter.WriteLine("250 8BITMIME"); }
                        else if (lCommand == "DATA")
                        {
                            lWriter.WriteLine("354 go ahead");
                            // The line holding only a dot ends the message and is not logged.
                            while ((lLine = lReader.ReadLine()) != null && lLine != ".")
                                lLog.AppendLine(lLine);
                            lWriter.WriteLine("250 queued");
                        }
                        else if (lCommand == "QUIT") { lWriter.WriteLine("221 bye"); break; }
                        else lWriter.WriteLine("250 ok");
                    }
                }
                return lLog.ToString();
            });
        }

        [Fact]
        public void SendMail_DeliversTheMessageToEveryRecipient()
        {
            // Port 0 lets the system choose a free port, which is then read back from
            // LocalEndpoint.
            var lListener = new TcpListener(IPAddress.Loopback, 0);
            lListener.Start();
            try
            {
                Task<string> lReceived = ReceiveOneMail(lListener);

                MailUtils.SendMail("Sentinel <sentinel@localhost>", new[] { "admin@localhost" }, new[] { "copy@localhost" }, null, "disk almost full",
                                   "plain text", "<p>html text</p>", null, "127.0.0.1", ((IPEndPoint)lListener.LocalEndpoint).Port, null, null, false, false);

                // A timeout of 20 seconds makes a stalled session fail the test instead of
                // blocking it.
                Assert.True(lReceived.Wait(TimeSpan.FromSeconds(20)));
                string lSession = lReceived.Result;
                // The envelope carries the bare address without the display name, and each of the
                // two recipients gets its own RCPT TO.
                Assert.Contains("MAIL FROM:<sentinel@localhost>", lSession);
                Assert.Contains("RCPT TO:<admin@localhost>", lSession);
                Assert.Contains("RCPT TO:<copy@localhost>", lSession);
                Assert.Contains("disk almost full", lSession);
                Assert.Contains("plain text", lSession);
                Assert.Contains("html text", lSession);
            }
            finally
            {
                lListener.Stop();
            }
        }
    }
}
