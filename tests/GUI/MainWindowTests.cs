/*
 * Runs the real main window against the fixture's database and drives it with a WinForms timer
 * that ticks on the window's own thread. Each test first saves its objects through the fixture. It
 * then hands RunMainWindow a sequence of steps that poll the sensor tree and act on it, and
 * asserts on the values those steps captured once the window has exited. The mail settings tests
 * replace the email recipients and the Templates.config file, then put both back in finally
 * blocks, because other tests read this shared state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.Sensors;
using Cysaren.ServerSentinel.Core;
using Cysaren.ServerSentinel.Core.Actions;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.GUI;
using Cysaren.ServerSentinel.GUI.components;
using Cysaren.ServerSentinel.GUI.Components;
using Cysaren.ServerSentinel.Model;
using Cysaren.Tests.Core;
using NHibernate;
using NHibernate.Linq;
using Steema.TeeChart;
using Xunit;

namespace Cysaren.Tests.GUI
{
    /// <summary>
    /// The main window on the runtime's database: its tree, check now, the data list, the chart and clone.
    /// </summary>
    [Collection("WinForms")]
    public class MainWindowTests : IClassFixture<CoreDatabaseFixture>
    {
        /// <summary>
        /// This fixture's database is shared by every test in the class: Save stores objects in it,
        /// and Instance exposes its session factory.
        /// </summary>
        private readonly CoreDatabaseFixture m_Fixture;

        public MainWindowTests(CoreDatabaseFixture pFixture)
        {
            m_Fixture = pFixture;
        }

        /// <summary>
        /// Searches depth first by type: each child is tried itself before its descendants, and the
        /// first match in control order is returned. Unlike the name-based helper, it returns null
        /// instead of throwing when nothing matches.
        /// </summary>
        internal static T Find<T>(Control pParent) where T : Control
        {
            foreach (Control lChild in pParent.Controls)
            {
                T lFound = lChild as T ?? Find<T>(lChild);
                if (lFound != null)
                    return lFound;
            }
            return null;
        }

        /// <summary>
        /// Shows the main window (no first-run dialog: recipients are set) and runs the steps one after the other on its
        /// UI thread; a step is repeated until it answers true. Exits after the last step, a failed one or a minute (an
        /// exception leaving the window's loop would leave Mono's later dialogs without one).
        /// </summary>
        private static void RunMainWindow(params Func<MainForm, SensorTreeView, bool>[] pSteps)
        {
            // The previous recipients are kept here and restored in the finally block, so later
            // tests see the setting they had before.
            string lRecipients = Settings.Template.EmailRecipients;
            Settings.Template.EmailRecipients = "admin@localhost";
            CoreDatabaseFixture.SetUpModel();
            int lStep = 0;
            Exception lFailure = null;
            // The deadline is measured from before the window is built. A tick after it ends the
            // run even if steps remain, and the final assert then fails because lStep is short of
            // pSteps.Length.
            DateTime lEnd = DateTime.Now.AddMinutes(1);
            try
            {
                using (var vForm = new MainForm())
                using (var vTimer = new Timer { Interval = 200 })
                {
                    SensorTreeView vTree = Find<SensorTreeView>(vForm);
                    vTimer.Tick += (s, e) =>
                    {
                        // a tick inside the model's dispatcher frame (the data list calls DoEvents) waits for the window's loop
                        if (Environment.StackTrace.Contains(".PushFrame"))
                            return;
                        bool lDone = true;
                        try
                        {
                            // Trace with three steps: while step 0 answers false, lDone stays
                            // false and the same step runs again on the next tick. Each true
                            // answer advances lStep by one, and only step 2's true answer makes
                            // ++lStep equal 3 and ends the run. The lStep bound keeps the index
                            // inside the array.
                            lDone = DateTime.Now > lEnd || (lStep < pSteps.Length && pSteps[lStep](vForm, vTree) && ++lStep == pSteps.Length);
                        }
                        catch (Exception lException)
                        {
                            // A throwing step counts as done, because lDone keeps its initial
                            // true. The window therefore closes, and the exception is rethrown
                            // with the step number after Run returns.
                            lFailure = lException;
                        }
                        if (lDone)
                        {
                            // The timer stops before the window closes, so no further tick runs
                            // against a closing form.
                            vTimer.Stop();
                            // File, Exit (closing by the window's frame asks whether to stay in the notification area)
                            ((ToolStripMenuItem)Find<MenuStrip>(vForm).Items[0]).DropDownItems.Cast<ToolStripItem>().Last().PerformClick();
                        }
                    };
                    // Starting the timer from Shown means the first step runs only after the
                    // window is visible.
                    vForm.Shown += (s, e) => vTimer.Start();
                    // Application.Run gives the window a message loop, and the timer's ticks run
                    // inside it. Run returns once the Exit menu item has closed the window.
                    Application.Run(vForm);
                }
            }
            finally
            {
                Settings.Template.EmailRecipients = lRecipients;
            }
            if (lFailure != null)
                throw new InvalidOperationException("step " + lStep + " failed", lFailure);
            // This catches a run ended by the deadline, where no exception was recorded but not
            // every step answered true.
            Assert.Equal(pSteps.Length, lStep);
        }

        private static Sensor InTree(SensorTreeView pTree, string pName)
        {
            // Returns the first sensor with that name among the tree's objects, or null while the
            // tree hasn't loaded it yet. The steps poll until this is not null.
            return pTree.Objects.OfType<Sensor>().FirstOrDefault(x => x.Name == pName);
        }

        [Fact]
        public void CheckNowShowsTheFailedCheckInTheDataListAndTheChart()
        {
            // Binding to port 0 lets the system choose a free loopback port. Stopping the listener
            // at once leaves a port nobody listens on, so the TCP check against it is expected to
            // fail.
            var lListener = new TcpListener(IPAddress.Loopback, 0);
            lListener.Start();
            int lClosedPort = ((IPEndPoint)lListener.LocalEndpoint).Port;
            lListener.Stop();
            m_Fixture.Save(new TCPSensor { Name = "closed port", Active = true, RemoteIp = "127.0.0.1", RemotePort = lClosedPort });

            SensorData lShown = null;
            int lSeries = 0;
            RunMainWindow(
                (f, t) => InTree(t, "closed port") != null,
                (f, t) =>
                {
                    Sensor lSensor = InTree(t, "closed port");
                    // The data collection is filtered to this sensor before the check. That is why
                    // the next step can wait for exactly one row in the data list.
                    ConfiguredObjects.Instance.SensorDataFilter = lSensor;
                    t.SensorViewContextMenu.CheckNow(lSensor);
                    return true;
                },
                (f, t) => Find<SensorDataListView>(f).GetItemCount() == 1,
                (f, t) =>
                {
                    // Single throws unless exactly one result is in the filtered collection, so
                    // this step also fails on extra data.
                    lShown = ConfiguredObjects.Instance.FilteredSensorDataCollection.Single();
                    lSeries = Find<TChart>(f).Series.Count;
                    return true;
                });

            Assert.Equal(SensorStatus.ERROR, lShown.StatusFlag);
            // Record.Exception returns null only if reading Message doesn't throw. The failed
            // check must therefore have stored a readable exception message.
            Assert.Null(Record.Exception(() => lShown.CheckExceptionMessage.Message));
            Assert.True(lSeries > 0);
        }

        [Fact]
        public void FirstRunMailSettingsGiveTheDefaultDiskSensor()
        {
            // Templates.config is copied as bytes and written back afterwards, so any change the
            // first-run configuration makes to it is undone.
            string lTemplates = Path.Combine(NHibernateUtils.ConfigurationPath, "Templates.config");
            byte[] lSaved = File.Exists(lTemplates) ? File.ReadAllBytes(lTemplates) : null;
            string lRecipients = Settings.Template.EmailRecipients;
            // Empty recipients make the default configuration ask for mail settings. The timer
            // below answers that request.
            Settings.Template.EmailRecipients = string.Empty;
            CoreDatabaseFixture.SetUpModel();
            using (var vTimer = new Timer { Interval = 200 })
            {
                // CreateDefaultConfiguration blocks while the mail dialog is open, and the timer
                // keeps ticking inside the dialog's loop. Each tick looks for the dialog among the
                // open forms. Once it finds it, the tick stops the timer so it answers only once,
                // enters a recipient and presses OK.
                vTimer.Tick += (s, e) =>
                {
                    MailSettingsForm lForm = Application.OpenForms.OfType<MailSettingsForm>().FirstOrDefault();
                    if (lForm == null)
                        return;
                    vTimer.Stop();
                    lForm.Controls.Find("RecipientsComboBox", true)[0].Text = "admin@localhost";
                    lForm.Controls.Find("okButton", true).Cast<Button>().Single().PerformClick();
                };
                vTimer.Start();
                try
                {
                    DefaultConfiguration.CreateDefaultConfiguration();
                }
                finally
                {
                    Settings.Template.EmailRecipients = lRecipients;
                    if (lSaved != null)
                        File.WriteAllBytes(lTemplates, lSaved);
                }
            }

            // The default disk sensor must appear both in the in-memory list and as exactly one
            // stored row.
            Assert.Contains(ConfiguredObjects.Instance.Sensors, x => x is DiskSensor);
            using (ISession lSession = m_Fixture.Instance.SessionFactory.OpenSession())
                Assert.Single(lSession.Query<DiskSensor>().ToList());
        }

        [Fact]
        public void CancelledMailSettingsKeepTheStoredOnes()
        {
            string lTemplates = Path.Combine(NHibernateUtils.ConfigurationPath, "Templates.config");
            byte[] lSaved = File.Exists(lTemplates) ? File.ReadAllBytes(lTemplates) : null;
            string lRecipients = Settings.Template.EmailRecipients;
            Settings.Template.EmailRecipients = "admin@localhost";
            try
            {
                using (var vForm = new MailSettingsForm())
                {
                    // The form is shown modelessly, so the code after Show runs at once, edits the
                    // recipient and presses Cancel on the visible dialog.
                    vForm.Show();
                    vForm.Controls.Find("RecipientsComboBox", true)[0].Text = "other@localhost";
                    vForm.Controls.Find("cancelButton", true).Cast<Button>().Single().PerformClick();
                }
                // After Cancel, the recipient typed into the dialog must not have replaced the
                // stored one.
                Assert.Equal("admin@localhost", Settings.Template.EmailRecipients);
            }
            finally
            {
                Settings.Template.EmailRecipients = lRecipients;
                if (lSaved != null)
                    File.WriteAllBytes(lTemplates, lSaved);
            }
        }

        [Fact]
        public void ClonedSensorTakesItsConditionAndActionAlong()
        {
            // The objects are saved in reference order: the action first, then the condition that
            // holds it, then the sensor whose rules hold the condition.
            var lAction = m_Fixture.Save(new ActionWriteToFile { Name = "write", FilePath = Path.Combine(m_Fixture.Directory, "clone.txt") });
            var lCondition = new ConditionRelation { Name = "slow", PropertyName = "ResponseTime", Operator = ConditionOperator.GREATER, Value = "1000" };
            lCondition.AssociatedActions.Add(lAction);
            m_Fixture.Save(lCondition);
            var lSensor = new TCPSensor { Name = "to clone", RemoteIp = "127.0.0.1", RemotePort = 9 };
            lSensor.Rules.Add(lCondition);
            m_Fixture.Save(lSensor);

            Sensor lCopy = null;
            RunMainWindow(
                (f, t) => InTree(t, "to clone") != null,
                (f, t) =>
                {
                    // The copy is found by the name prefix the duplicate gets. Single requires
                    // exactly one sensor with that prefix.
                    SensorViewHelper.Duplicate(InTree(t, "to clone"), t);
                    lCopy = ConfiguredObjects.Instance.Sensors.Single(x => x.Name.StartsWith("to clone - ", StringComparison.Ordinal));
                    return true;
                });

            // The copy must carry exactly one rule, named like the original, and that rule must
            // carry exactly one action, also named like the original.
            Condition lCopied = Assert.Single(lCopy.Rules);
            Assert.Equal("slow", lCopied.Name);
            Assert.Equal("write", Assert.Single(lCopied.AssociatedActions).Name);
        }
    }

    /// <summary>
    /// The GUI's first start on a fresh database whose mail settings are already made (no first-run dialog).
    /// </summary>
    [Collection("WinForms")]
    public class FirstStartTests : IClassFixture<CoreDatabaseFixture>
    {
        /// <summary>
        /// Declaring the class fixture makes xUnit create a database for this class, even though
        /// the instance isn't kept.
        /// </summary>
        public FirstStartTests(CoreDatabaseFixture pFixture)
        {
        }

        [Fact]
        public void MailSettingsMadeBeforeStillGiveTheDefaultStatusActions()
        {
            string lRecipients = Settings.Template.EmailRecipients;
            Settings.Template.EmailRecipients = "admin@localhost";
            CoreDatabaseFixture.SetUpModel();
            try
            {
                DefaultConfiguration.CreateDefaultConfiguration();
            }
            finally
            {
                Settings.Template.EmailRecipients = lRecipients;
            }

            // copied, not enumerated: the model's thread may change the collection meanwhile
            List<SensorStatus> lDefaults = ConfiguredObjects.Instance.Actions.ToArray().OfType<ActionSetStatus>().Where(x => x.NonEditable).Select(x => x.StatusToSet).ToList();
            // The non-editable set-status actions created by default must include both an ERROR
            // one and a WARNING one.
            Assert.Contains(SensorStatus.ERROR, lDefaults);
            Assert.Contains(SensorStatus.WARNING, lDefaults);
        }
    }
}
