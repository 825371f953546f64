/*
 * Runs core actions end to end. Check saves the given actions under one matching condition of a
 * new file sensor, lets the runtime load and execute that sensor, and captures the data offered
 * for storing. Logged and NotLogged then query the action log by the action's Id. Each test starts
 * its local counterpart before calling Check and asserts on what that counterpart received and on
 * the logged result. GUIDs in file names and sensor descriptions keep the runs apart in the shared
 * database and directory.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Cysaren.DataModel.Actions;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.Logging;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.Service;
using Cysaren.DataModel.Utils;
using Cysaren.DataModel.Utils.Enums;
using Cysaren.ServerSentinel.Core.Actions;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.Tests.Core;
using NHibernate;
using NHibernate.Linq;
using Xunit;
using Action = Cysaren.ServerSentinel.Core.Actions.Action;

namespace Cysaren.Tests.CoreActions
{
    /// <summary>
    /// Each core action runs as the service runs it: a file sensor's check matches its condition ("Size" above 3 bytes),
    /// the condition's actions execute and each leaves its entry in the action log. The counterparts are local: a program,
    /// a loopback TCP listener, a fake power socket, an HTTP listener, the SMTP server of tests/Mail, the net send stand-in.
    /// </summary>
    public class CoreActionTests : IClassFixture<CoreDatabaseFixture>, IClassFixture<CoreSensors.CoreSensorServers>
    {
        private readonly CoreDatabaseFixture m_Fixture;

        public CoreActionTests(CoreDatabaseFixture pFixture)
        {
            m_Fixture = pFixture;
        }

        private class CheckRun
        {
            /// <summary>
            /// Offered stays null when the check offers no data for this sensor.
            /// </summary>
            public FileSensor Sensor;
            public SensorData Offered;
        }

        /// <summary>
        /// Saves the actions under one condition of a file sensor whose file matches it, checks the sensor as loaded by the
        /// runtime and returns the data it offered for storing (null: none).
        /// </summary>
        private CheckRun Check(params Action[] pActions)
        {
            // A GUID in both the file name and the description makes each run's sensor unique. The
            // description is what the templates render, so each test can recognise its own output.
            string lWatched = Path.Combine(m_Fixture.Directory, Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(lWatched, "hello world");
            var lRun = new CheckRun { Sensor = new FileSensor { Name = "watched", Description = "disk of " + Guid.NewGuid().ToString("N"), ScanPath = lWatched, Active = true } };
            using (ISession lSession = m_Fixture.Instance.SessionFactory.OpenSession())
            using (ITransaction lTransaction = lSession.BeginTransaction())
            {
                // The watched file holds 11 bytes, above the threshold of 3, so this condition
                // matches on every run and its actions execute.
                var lCondition = new ConditionRelation { Name = "bigger than 3 bytes", PropertyName = "Size", Operator = ConditionOperator.GREATER, Value = "3", Active = true };
                foreach (Action lAction in pActions)
                {
                    // Every action is made active here, so callers need not set Active. Actions
                    // are added in the order given, and that order decides which runs before
                    // which.
                    lAction.Active = true;
                    lSession.Save(lAction);
                    lCondition.AssociatedActions.Add(lAction);
                }
                lSession.Save(lCondition);
                lRun.Sensor.Rules.Add(lCondition);
                lSession.Save(lRun.Sensor);
                lTransaction.Commit();
            }

            // SaveSensorData is raised for every sensor of the shared instance; only data whose
            // origin is this run's sensor is kept.
            EventHandler<DataEventArgs<SensorData>> lHandler = (pSender, pArgs) => { if (pArgs.Data.DataOrigin.Id == lRun.Sensor.Id) lRun.Offered = pArgs.Data; };
            m_Fixture.Instance.SaveSensorData += lHandler;
            try
            {
                // The tests read their results as soon as Check returns, relying on Execute having
                // run the check, its actions and the offer by then.
                WatchConfig.GetAllSensors().Single(x => x.Id == lRun.Sensor.Id).Execute();
            }
            finally
            {
                m_Fixture.Instance.SaveSensorData -= lHandler;
            }
            return lRun;
        }

        private ActionLog Logged(Action pAction)
        {
            using (ISession lSession = m_Fixture.Instance.SessionFactory.OpenSession())
                return lSession.Query<ActionLog>().ToList().Single(x => x.ActionId == pAction.Id);
        }

        private bool NotLogged(Action pAction)
        {
            using (ISession lSession = m_Fixture.Instance.SessionFactory.OpenSession())
                return lSession.Query<ActionLog>().ToList().All(x => x.ActionId != pAction.Id);
        }

        private string TempFile(string pName)
        {
            return Path.Combine(m_Fixture.Directory, Guid.NewGuid().ToString("N") + pName);
        }

        [Fact]
        public void Templates_TakeTheValuesOfSensorAndTimeKeepUnknownVariablesAndBreakLinesInHtml()
        {
            var lSensor = new FileSensor { Name = "watched", Description = "disk of web01", ScanPath = "/tmp" };
            // ResetSensorData gives the sensor the data object passed to the template engine.
            lSensor.ResetSensorData();
            var lCondition = new ConditionRelation { Name = "bigger", PropertyName = "Size", Operator = ConditionOperator.GREATER, Value = "3" };
            var lAction = new ActionNotificationNetSend { Name = "net send" };
            // Two known variables and one unknown variable, separated by a line break.
            string lTemplate = "[$Sensor.Description$] on [$Time.Date$]" + Environment.NewLine + "[$Nope.Nothing$]";

            string lText = Cysaren.DataModel.TemplateEngineWrapper.AccessibleEvents(lTemplate, lSensor, lSensor.SensorData, lCondition, lAction);
            string lHtml = Cysaren.DataModel.TemplateEngineWrapper.AccessibleEvents(lTemplate, lSensor, lSensor.SensorData, lCondition, lAction, true);

            // The known variables are filled in and the unknown one stays as written. The plain
            // text keeps the line break, while the HTML form turns it into <BR>.
            Assert.Equal("disk of web01 on " + DateTime.Now.ToShortDateString() + Environment.NewLine + "[$Nope.Nothing$]", lText);
            Assert.Contains("disk of web01 on " + DateTime.Now.ToShortDateString() + "<BR>[$Nope.Nothing$]", lHtml);
        }

        [Fact]
        public void DontExecute_StopsTheActionsAfterIt()
        {
            var lStop = new ActionDontExecute { Name = "stop" };
            var lWrite = new ActionWriteToFile { Name = "write", FilePath = TempFile("after.txt") };

            // The stop action comes before the write action, so the write must neither run nor log
            // anything, while the check's data is still offered.
            CheckRun lRun = Check(lStop, lWrite);

            Assert.False(File.Exists(lWrite.FilePath));
            Assert.True(NotLogged(lWrite));
            Assert.NotNull(lRun.Offered);
        }

        [Fact]
        public void DontSave_TheCheckResultIsNotOfferedForStoring()
        {
            var lAction = new ActionDontSave { Name = "don't save" };

            CheckRun lRun = Check(lAction);

            // The action succeeds and is logged, yet no data reaches SaveSensorData.
            Assert.Null(lRun.Offered);
            Assert.Equal(ActionResultTypes.Successful, Logged(lAction).ResultType);
        }

        [Fact]
        public void SetStatus_TheStoredResultCarriesTheStatus()
        {
            var lAction = new ActionSetStatus { Name = "warn", StatusToSet = SensorStatus.WARNING };

            CheckRun lRun = Check(lAction);

            Assert.Equal(SensorStatus.WARNING, lRun.Offered.StatusFlag);
            Assert.Equal(ActionResultTypes.Successful, Logged(lAction).ResultType);
        }

        [Fact]
        public void Execute_RunsTheProgramWithTheTemplateArguments()
        {
            string lOut = TempFile("exec.txt");
            // A shell writes the rendered description into lOut. WaitForExit is set because the
            // file is read right after Check returns.
            var lAction = new ActionExecute { Name = "exec", Filename = "/bin/sh", Arguments = "-c \"echo '[$Sensor.Description$]' > " + lOut + "\"", WaitForExit = true };

            CheckRun lRun = Check(lAction);

            Assert.Equal(lRun.Sensor.Description, File.ReadAllText(lOut).Trim());
            Assert.Equal(ActionResultTypes.Successful, Logged(lAction).ResultType);
        }

        /// <summary>Accepts one connection on a loopback port, greets, collects the lines sent and answers each as told.</summary>
        private static Task<List<string>> ReceiveLines(TcpListener pListener, string pGreeting, Func<string, string> pAnswer)
        {
            // Reads until the client closes the connection, so the task ends only after the action
            // has disconnected. A null answer sends nothing back.
            return Task.Run(() =>
            {
                var lLines = new List<string>();
                using (TcpClient lClient = pListener.AcceptTcpClient())
                using (var lReader = new StreamReader(lClient.GetStream()))
                using (var lWriter = new StreamWriter(lClient.GetStream()) { NewLine = "\r\n", AutoFlush = true })
                {
                    if (pGreeting != null)
                        lWriter.WriteLine(pGreeting);
                    string lLine;
                    while ((lLine = lReader.ReadLine()) != null)
                    {
                        lLines.Add(lLine);
                        string lAnswer = pAnswer(lLine);
                        if (lAnswer != null)
                            lWriter.WriteLine(lAnswer);
                    }
                }
                return lLines;
            });
        }

        [Fact]
        public void TCP_SendsItsCommandsAndFailsWhenNobodyListens()
        {
            var lListener = new TcpListener(IPAddress.Loopback, 0);
            lListener.Start();
            int lPort = ((IPEndPoint)lListener.LocalEndpoint).Port;
            try
            {
                Task<List<string>> lReceived = ReceiveLines(lListener, "220 ready", pLine => "250 ok");
                // The commands are separated by CRLF and arrive as two lines, each answered with
                // 250.
                var lAction = new ActionTCP { Name = "tcp", Host = "127.0.0.1", Port = lPort, Delay = 50, Commands = "HELLO\r\nRESTART service" };

                Check(lAction);

                Assert.True(lReceived.Wait(TimeSpan.FromSeconds(20)));
                Assert.Equal(new[] { "HELLO", "RESTART service" }, lReceived.Result);
                Assert.Equal(ActionResultTypes.Successful, Logged(lAction).ResultType);
            }
            finally
            {
                lListener.Stop();
            }

            // The same port with its listener stopped refuses the connection, so the action is
            // logged as failed with an error message.
            var lClosed = new ActionTCP { Name = "tcp closed", Host = "127.0.0.1", Port = lPort, Delay = 50, Commands = "HELLO" };
            Check(lClosed);
            ActionLog lLog = Logged(lClosed);
            Assert.Equal(ActionResultTypes.Failed, lLog.ResultType);
            Assert.False(string.IsNullOrEmpty(lLog.ErrorMessage));
        }

        [Fact]
        public void NetworkPowerSocket_SwitchesThePortsOfTheDevice()
        {
            // A power socket on loopback speaking the line protocol: greeting, "login user password", "port n" (state), "port n 0|1".
            var lStates = new Dictionary<string, string> { { "1", "0" }, { "2", "1" }, { "3", "1" } };
            var lSwitched = new List<string>();
            var lListener = new TcpListener(IPAddress.Loopback, 0);
            lListener.Start();
            bool lLoggedIn = false;
            // Answers like the device. Login must match the action's user and password. "port n"
            // returns the port's state, and "port n v" records the line and sets the state.
            // Anything before login, or for an unknown port, gets 502.
            Func<string, string> lDevice = pLine =>
            {
                string[] lWords = pLine.Split(' ');
                if (lWords[0] == "login")
                {
                    lLoggedIn = lWords.Length == 3 && lWords[1] == "admin" && lWords[2] == "secret";
                    return lLoggedIn ? "250 OK" : "530 LOGIN FAILED";
                }
                if (lWords[0] != "port" || !lLoggedIn || !lStates.ContainsKey(lWords[1]))
                    return "502 UNKNOWN COMMAND";
                if (lWords.Length == 2)
                    return "250 " + lStates[lWords[1]];
                lock (lSwitched)
                    lSwitched.Add(pLine);
                lStates[lWords[1]] = lWords[2];
                return "250 OK";
            };
            try
            {
                Task<List<string>> lState = ReceiveLines(lListener, "100 HELLO", lDevice);
                // The test expects two connections from the action. ContinueWith accepts the
                // second connection only after the first one has closed, and lCommands collects
                // the lines of that second connection.
                Task<List<string>> lCommands = lState.ContinueWith(pDone => ReceiveLines(lListener, "100 HELLO", lDevice).Result);
                var lAction = new ActionNetworkPowerSocket { Name = "power", Host = "127.0.0.1", Port = ((IPEndPoint)lListener.LocalEndpoint).Port, Username = "admin", Password = "secret",
                                                             PowerSocket1 = SwitchPowerOperations.On, PowerSocket2 = SwitchPowerOperations.Off, PowerSocket3 = SwitchPowerOperations.Interrupt, InterruptDelay = 0, Delay = 50 };

                Check(lAction);

                Assert.True(lCommands.Wait(TimeSpan.FromSeconds(30)));
                // On and Off set ports 1 and 2. Interrupt turns port 3 off and then on again, with
                // an InterruptDelay of 0.
                Assert.Equal(new[] { "port 1 1", "port 2 0", "port 3 0", "port 3 1" }, lSwitched);
                Assert.DoesNotContain(lCommands.Result, pLine => pLine.StartsWith("Perform delay", StringComparison.Ordinal));
                Assert.Equal(ActionResultTypes.Successful, Logged(lAction).ResultType);
            }
            finally
            {
                lListener.Stop();
            }
        }

        [Fact]
        public void OpenWebsite_RequestsTheTemplateAddressEachTimeItRuns()
        {
            // A TcpListener on port 0 finds a free port and is stopped again, so the HttpListener
            // can take that port.
            var lPort = new TcpListener(IPAddress.Loopback, 0);
            lPort.Start();
            string lPrefix = "http://127.0.0.1:" + ((IPEndPoint)lPort.LocalEndpoint).Port + "/";
            lPort.Stop();
            using (var lListener = new HttpListener())
            {
                lListener.Prefixes.Add(lPrefix);
                lListener.Start();
                var lRequested = new List<string>();
                // Answers every request with a 100000-byte page until the listener stops,
                // recording each unescaped path and query under a lock.
                Task.Run(() =>
                {
                    while (lListener.IsListening)
                    {
                        HttpListenerContext lContext = lListener.GetContext();
                        lock (lRequested)
                            lRequested.Add(Uri.UnescapeDataString(lContext.Request.Url.PathAndQuery));
                        byte[] lPage = new byte[100000];
                        try
                        {
                            lContext.Response.OutputStream.Write(lPage, 0, lPage.Length);
                            lContext.Response.Close();
                        }
                        catch (IOException)
                        {
                            // the action closes the response unread: a page not yet written whole meets a reset connection
                        }
                    }
                });

                // a page with a body each time: every run must hand its connection back
                foreach (string lRound in new[] { "1", "2", "3" })
                {
                    // Three runs against the same server; the assertion below expects a slash
                    // after the rendered description at the end of the path.
                    var lAction = new ActionOpenWebsite { Name = "web " + lRound, Url = lPrefix + "alert/[$Sensor.Description$]" };

                    CheckRun lRun = Check(lAction);

                    Assert.Equal(ActionResultTypes.Successful, Logged(lAction).ResultType);
                    // Last is the newest request. Paths are unescaped when recorded, so the
                    // description compares as plain text.
                    lock (lRequested)
                        Assert.Equal("/alert/" + lRun.Sensor.Description + "/", lRequested.Last());
                }

                // an address ending in a file name or a query string is requested as it is, without a slash after it
                foreach (string lAddress in new[] { "alert.html", "alert?sensor=[$Sensor.Description$]" })
                {
                    // A file name or a query string is requested unchanged, apart from the
                    // template being filled in.
                    var lAction = new ActionOpenWebsite { Name = "web " + lAddress, Url = lPrefix + lAddress };

                    CheckRun lRun = Check(lAction);

                    Assert.Equal(ActionResultTypes.Successful, Logged(lAction).ResultType);
                    lock (lRequested)
                        Assert.Equal("/" + lAddress.Replace("[$Sensor.Description$]", lRun.Sensor.Description), lRequested.Last());
                }
            }
        }

        [Fact]
        public void NetSend_SendsTheTemplateMessageToTheComputersAndFailsWhenTheMessengerFails()
        {
            string lSpool = TempFile("netsend.spool");
            // NETSEND_SPOOL names the file the messenger writes to; setting it for this process
            // sends the action's messages to lSpool.
            Environment.SetEnvironmentVariable("NETSEND_SPOOL", lSpool);
            var lAction = new ActionNotificationNetSend { Name = "net send", Computers = "console01", MessageTemplate = "[$Sensor.Description$] needs a look" };

            CheckRun lRun = Check(lAction);

            Assert.Equal(ActionResultTypes.Successful, Logged(lAction).ResultType);
            // The spooled line holds the target computer, this host's name and the rendered
            // message.
            Assert.Contains("console01 <- " + Dns.GetHostName() + ": " + lRun.Sensor.Description + " needs a look", File.ReadAllText(lSpool));

            // the messenger answers with a network error (its spool cannot be written)
            Environment.SetEnvironmentVariable("NETSEND_SPOOL", Path.Combine(TempFile("missing"), "netsend.spool"));
            // The spool now lies in a directory that was never created, so writing fails and the
            // action is logged as failed.
            var lUnsent = new ActionNotificationNetSend { Name = "net send unsent", Computers = "console01", MessageTemplate = "unsent" };
            Check(lUnsent);
            Assert.Equal(ActionResultTypes.Failed, Logged(lUnsent).ResultType);
        }

        [Fact]
        public void Email_SendsTheRenderedTemplatesThroughTheSmtpServerOrDirectlyToTheMailExchanger()
        {
            string lRoot = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the base directory until a folder contains Mail/smtp_server.py; lRoot
            // becomes null if none does.
            while (lRoot != null && !File.Exists(Path.Combine(lRoot, "Mail", "smtp_server.py")))
                lRoot = Path.GetDirectoryName(lRoot.TrimEnd(Path.DirectorySeparatorChar));
            string lMaildir = TempFile("maildir");
            var lPort = new TcpListener(IPAddress.Loopback, 0);
            lPort.Start();
            int lSmtpPort = ((IPEndPoint)lPort.LocalEndpoint).Port;
            lPort.Stop();
            // The DNS client's servers are saved so that finally can restore them after the
            // direct-delivery part has changed them.
            string[] lDnsServers = LumiSoft.Net.DNS.Client.Dns_Client.DnsServers;
            // The Python server writes each received mail as a file into the new folder of
            // lMaildir, which the asserts read.
            using (Process lServer = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(lRoot, "Mail", "smtp_server.py") + "\" --port " + lSmtpPort + " --maildir \"" + lMaildir + "\"") { UseShellExecute = false }))
            {
                try
                {
                    bool lUp = false;
                    // Tries up to 100 times, 100 ms apart (about 10 seconds), until a TCP
                    // connection to the server succeeds.
                    for (int i = 0; i < 100 && !lUp; i++)
                    {
                        try
                        {
                            using (new TcpClient("127.0.0.1", lSmtpPort))
                                lUp = true;
                        }
                        catch (SocketException)
                        {
                            Thread.Sleep(100);
                        }
                    }
                    var lAction = new ActionNotificationEmail
                    {
                        Name = "mail", SMTPServer = "127.0.0.1", SMTPPort = lSmtpPort, SMTPUsername = "sentinel", Password = "secret",
                        MailFrom = "Sentinel <sentinel@localhost>", Recipients = "admin@localhost",
                        SubjectTemplate = "[$Sensor.Description$] alert", MessageTemplate = "The sensor [$Sensor.Description$] matched its condition.",
                    };

                    CheckRun lRun = Check(lAction);

                    Assert.Equal(ActionResultTypes.Successful, Logged(lAction).ResultType);
                    // Single: exactly one mail so far. The subject carries a fixed prefix before
                    // the rendered template.
                    string lMail = File.ReadAllText(Assert.Single(Directory.GetFiles(Path.Combine(lMaildir, "new"))));
                    Assert.Contains("Subject: Server Sentinel - " + lRun.Sensor.Description + " alert", lMail);
                    Assert.Contains("The sensor " + lRun.Sensor.Description + " matched its condition.", lMail);
                    Assert.Contains("To: admin@localhost", lMail);

                    // Edit in the action log opens the assistant on the stored action, the action editor with a test context; Finish
                    // (the sender given a domain with a dot, as the sender step asks) keeps the templates as stored, braces too, and a
                    // fixed message does not replace the body template.
                    var lSensor = new FileSensor { Name = "watched", ScanPath = "/tmp" };
                    lSensor.ResetSensorData();
                    // Templates containing format braces, plus a fixed message. Tag carries a test
                    // context of a sensor and a condition for the editor.
                    var lBraced = new ActionNotificationEmail
                    {
                        Name = "braced", SMTPServer = "127.0.0.1", Recipients = "admin@localhost",
                        SubjectTemplate = "{0} [$Sensor.Description$]", MessageTemplate = "<style>p {1} { color: red }</style>", FixedDefinedMessage = true, Message = "fixed",
                        Tag = new Cysaren.DataModel.Editors.Grid.ActionTestContext(lSensor, new ConditionRelation { Name = "bigger", PropertyName = "Size", Operator = ConditionOperator.GREATER, Value = "3" }),
                    };
                    // Edits two actions: the braced one and the first mail action as loaded back
                    // from the database.
                    using (ISession lSession = m_Fixture.Instance.SessionFactory.OpenSession())
                    foreach (var lEdited in new[] { lBraced, (ActionNotificationEmail)Cysaren.DataModel.Management.SessionExtension.GetAction(lSession, lAction.Id) })
                    {
                        string lSubject = lEdited.SubjectTemplate, lBody = lEdited.MessageTemplate;
                        EventHandler lIdle = null;
                        // Drives the modal assistant. At the first idle with a visible assistant,
                        // it detaches itself, clicks Next five times (filling in the sender
                        // address before the second click), clicks Finish, and closes the form if
                        // it is still shown.
                        lIdle = (pSender, pArgs) =>
                        {
                            var lForm = System.Windows.Forms.Application.OpenForms.OfType<Cysaren.Utils.Forms.AssistanceForm>().FirstOrDefault(x => x.Visible);
                            if (lForm == null)
                                return;
                            System.Windows.Forms.Application.Idle -= lIdle;
                            for (int i = 0; i < 5; i++)
                            {
                                if (i == 1)
                                    lForm.Controls.Find("textBoxSenderEmailAddress", true)[0].Text = "sentinel@example.test";
                                ((System.Windows.Forms.Button)lForm.Controls.Find("buttonNext", true)[0]).PerformClick();
                            }
                            ((System.Windows.Forms.Button)lForm.Controls.Find("buttonFinish", true)[0]).PerformClick();
                            if (lForm.Visible)
                                lForm.Close();
                        };
                        System.Windows.Forms.Application.Idle += lIdle;
                        // ShowAssistant blocks in its modal loop, and during that loop
                        // Application.Idle runs the handler. OK means Finish was accepted.
                        Assert.Equal(System.Windows.Forms.DialogResult.OK, lEdited.ShowAssistant(null));
                        // Finishing must leave both templates exactly as stored, braces included.
                        Assert.Equal(lSubject, lEdited.SubjectTemplate);
                        Assert.Equal(lBody, lEdited.MessageTemplate);
                    }

                    // The DNS client's servers are set to loopback for the direct delivery. The
                    // relay host lies under the reserved .invalid domain, yet the test expects the
                    // mail in the local server's maildir.
                    LumiSoft.Net.DNS.Client.Dns_Client.DnsServers = new[] { "127.0.0.1" };
                    var lDirect = new ActionNotificationEmail
                    {
                        Name = "direct", DirectSMTPDelivery = true, SMTPServer = "no-relay.invalid", SMTPPort = lSmtpPort,
                        MailFrom = "sentinel@localhost", Recipients = "ops@example.test", SubjectTemplate = "direct", MessageTemplate = "direct delivery",
                    };

                    Check(lDirect);

                    Assert.Equal(ActionResultTypes.Successful, Logged(lDirect).ResultType);
                    // Contains rather than Single, because the maildir already holds the first
                    // mail.
                    Assert.Contains(Directory.GetFiles(Path.Combine(lMaildir, "new")), pFile => File.ReadAllText(pFile).Contains("To: ops@example.test"));
                }
                finally
                {
                    // Restores the saved DNS servers and stops the Python server, even after a
                    // failed assert.
                    LumiSoft.Net.DNS.Client.Dns_Client.DnsServers = lDnsServers;
                    lServer.Kill();
                }
            }
        }
    }
}
