/*
 * Main window that ties the sensor tree, the sensor data list with its filter, the chart and the
 * action log to the shared ConfiguredObjects and ApplicationStatus instances. Selecting in the
 * tree sets the model's sensor data filter, and editing the filter pushes the dates and limit to
 * the model. When the model reports the filter as processed, the list and the chart refresh. Menu
 * entries delegate to SensorViewHelper, the tree's SensorViewContextMenu, Exporter and
 * WatchConfig. Closing the window either hides it to the notification area or saves the column and
 * GUI settings and stops the model.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Threading;
using Cysaren.DataModel;
using Cysaren.DataModel.DbSettings;
using Cysaren.DataModel.Management;
using Cysaren.DataModel.Service;
using Cysaren.DataModel.Utils;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.GUI.Components;
using Cysaren.ServerSentinel.GUI.components;
using Cysaren.ServerSentinel.GUI.controls;
using Cysaren.ServerSentinel.GUI.Controls.ChartView;
using Cysaren.ServerSentinel.GUI.HelperForms;
using Cysaren.ServerSentinel.GUI.Properties;
using Cysaren.ServerSentinel.GUI.UserControls;
using Cysaren.ServerSentinel.Model;
using NHibernate;
using NHibernate.Linq;

namespace Cysaren.ServerSentinel.GUI
{
    /// <summary>
    /// Main window: the sensor tree on the left; the sensor data (filter and list), the chart and the action log
    /// on the right; a status bar fed by <see cref="ApplicationStatus"/>. The selected sensor is the model's sensor
    /// data filter. The sensor tree is the one sensor view: SensorViewHelper keeps the columns of a single
    /// IDisplaySensors view, which the SensorListView is not.
    /// </summary>
    public class MainForm : Form
    {
        private readonly SensorTreeView sensorTreeView;
        private readonly SensorDataListView sensorDataListView;
        private readonly UserControlFilterSensorData userControlFilterSensorData;
        private readonly UserControlTChartComponent userControlTChartComponent;
        private readonly UserControlActionLog userControlActionLog;
        private readonly ToolStripStatusLabel statusLabel;
        private readonly NotifyIcon notifyIcon;
        private readonly Timer dispatcherPump;
        private readonly SplitContainer split;
        /// <summary>
        /// Set only by ExitApplication, so that OnFormClosing skips the tray question and really
        /// closes.
        /// </summary>
        private bool m_Exit;

        public MainForm()
        {
            Text = "Server Sentinel";
            Size = new Size(1100, 720);
            StartPosition = FormStartPosition.CenterScreen;

            sensorTreeView = new SensorTreeView { Dock = DockStyle.Fill };
            sensorDataListView = new SensorDataListView { Dock = DockStyle.Fill };
            userControlFilterSensorData = new UserControlFilterSensorData { Dock = DockStyle.Top };
            userControlTChartComponent = new UserControlTChartComponent { Dock = DockStyle.Fill };
            userControlActionLog = new UserControlActionLog { Dock = DockStyle.Fill };

            TabControl tabs = new TabControl { Dock = DockStyle.Fill };
            tabs.TabPages.Add(Page("Sensor data", sensorDataListView, userControlFilterSensorData));
            tabs.TabPages.Add(Page("Chart", userControlTChartComponent));
            tabs.TabPages.Add(Page("Action log", userControlActionLog));

            split = new SplitContainer { Dock = DockStyle.Fill };
            split.Panel1.Controls.Add(sensorTreeView);
            split.Panel2.Controls.Add(tabs);

            statusLabel = new ToolStripStatusLabel { Spring = true, TextAlign = ContentAlignment.MiddleLeft };
            StatusStrip statusStrip = new StatusStrip();
            statusStrip.Items.Add(statusLabel);

            // Docked controls that are added later are laid out first, so the menu takes the top
            // edge, the status strip takes the bottom, and the split fills the space between them.
            Controls.Add(split);
            Controls.Add(CreateMenu());
            Controls.Add(statusStrip);

            // The icon stays invisible until the window goes to the tray. Double-click and Open
            // bring the window back, while Exit closes the program for real.
            notifyIcon = new NotifyIcon { Icon = SystemIcons.Application, Text = Text };
            notifyIcon.DoubleClick += (pSender, pArgs) => RestoreFromTray();
            notifyIcon.ContextMenuStrip = new ContextMenuStrip();
            notifyIcon.ContextMenuStrip.Items.Add("Open", null, (pSender, pArgs) => RestoreFromTray());
            notifyIcon.ContextMenuStrip.Items.Add("Exit", null, (pSender, pArgs) => ExitApplication());

            // When a group is selected, the cast yields null and the model's filter becomes null.
            sensorTreeView.SelectedSensorChanged += (pSender, pArgs) => ConfiguredObjects.Instance.SensorDataFilter = sensorTreeView.SelectedSensor as Sensor;

            userControlFilterSensorData.FilterDefinitionChanged += OnFilterDefinitionChanged;
            userControlFilterSensorData.LimitChanged += OnFilterDefinitionChanged;
            // Seeds the model with the filter control's initial limit before any filter event has
            // fired.
            ConfiguredObjects.Instance.SensorDataLimit = userControlFilterSensorData.Limit;
            ConfiguredObjects.Instance.SensorDataFilterProcessed += OnSensorDataFilterProcessed;
            ApplicationStatus.Instance.MessageChanged += OnApplicationStatusMessageChanged;
            ApplicationStatus.Instance.CursorChanged += (pSender, pArgs) => Cursor = pArgs.Cursor ?? Cursors.Default;
            // Balloon messages appear only while the icon is visible, which means only while the
            // window sits in the tray.
            ApplicationStatus.Instance.BalloonTipMessage += (pSender, pArgs) => { if (notifyIcon.Visible) notifyIcon.ShowBalloonTip(5000, Text, pArgs.Message, ToolTipIcon.Info); };
            // The model hands its results to the UI thread through a WPF dispatcher; the WinForms loop of Mono
            // does not run that dispatcher's queue, so the window runs it in short frames.
            Dispatcher uiDispatcher = Dispatcher.CurrentDispatcher;
            dispatcherPump = new Timer { Interval = 50 };
            dispatcherPump.Tick += (pSender, pArgs) =>
            {
                // Each tick pushes a nested frame and queues a Background-priority callback that
                // ends it. PushFrame therefore runs the dispatcher's pending work of higher
                // priority before it returns, which happens every 50 ms.
                DispatcherFrame frame = new DispatcherFrame();
                uiDispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => frame.Continue = false));
                Dispatcher.PushFrame(frame);
            };
            dispatcherPump.Start();
            // The import-finished event is marshalled with BeginInvoke, so the tree reloads on the
            // window's thread whichever thread raises the event.
            Exporter.ImportFinished += (pSender, pArgs) => BeginInvoke(new MethodInvoker(sensorTreeView.InitializeView));
        }

        /// <summary>
        /// Adds the controls in the given order. On the data page the filled list comes first, so
        /// the filter docked at the top is laid out above it.
        /// </summary>
        private static TabPage Page(string pText, params Control[] pControls)
        {
            TabPage page = new TabPage(pText);
            page.Controls.AddRange(pControls);
            return page;
        }

        private MenuStrip CreateMenu()
        {
            MenuStrip menu = new MenuStrip();

            ToolStripMenuItem file = new ToolStripMenuItem("&File");
            file.DropDownItems.Add("Export all sensors...", null, (pSender, pArgs) => ExportSensors(false));
            file.DropDownItems.Add("Export selected sensors...", null, (pSender, pArgs) => ExportSensors(true));
            file.DropDownItems.Add("Import sensors...", null, (pSender, pArgs) => Exporter.ImportSensors());
            file.DropDownItems.Add(new ToolStripSeparator());
            file.DropDownItems.Add("Add plug-in library...", null, (pSender, pArgs) => AddPluginLibrary());
            file.DropDownItems.Add(new ToolStripSeparator());
            file.DropDownItems.Add("E&xit", Resources.close16, (pSender, pArgs) => ExitApplication());

            ToolStripMenuItem sensor = new ToolStripMenuItem("&Sensor");
            sensor.DropDownItems.Add(Resources.MainForm_CreateNew, Resources.new_16, (pSender, pArgs) => CreateNewSensor());
            // These entries act on the tree's current selection. Delete and check now reuse the
            // handlers of the tree's SensorViewContextMenu, so they behave exactly like the
            // context menu's entries.
            sensor.DropDownItems.Add(Resources.BaseTypeContextMenu_Configure, Resources.configure_16, (pSender, pArgs) => EditSensor(sensorTreeView.SelectedSensor));
            sensor.DropDownItems.Add(Resources.SensorContextMenu_Clone, Resources.objectcopy_16, (pSender, pArgs) => { if (sensorTreeView.SelectedSensor != null) SensorViewHelper.Duplicate(sensorTreeView.SelectedSensor, sensorTreeView); });
            sensor.DropDownItems.Add(Resources.BaseTypeContextMenu_Delete, Resources.objectdel_16, (pSender, pArgs) => sensorTreeView.SensorViewContextMenu.OnSensorContextMenuActionDelete(this, pArgs));
            sensor.DropDownItems.Add(Resources.BaseTypeContextMenu_CheckNow, Resources.start16, (pSender, pArgs) => sensorTreeView.SensorViewContextMenu.CheckNow(sensorTreeView.SelectedSensor as Sensor));
            sensor.DropDownItems.Add(new ToolStripSeparator());
            sensor.DropDownItems.Add(Resources.CreateANewSensorGroup, Resources.folder_Add_32x32, (pSender, pArgs) => SensorViewHelper.CreateNewGroup(sensorTreeView));

            ToolStripMenuItem settings = new ToolStripMenuItem("Se&ttings");
            settings.DropDownItems.Add("Database...", null, (pSender, pArgs) => ConfigureDatabase());
            settings.DropDownItems.Add(Resources.MainForm_RecreateSchemaHeader, null, (pSender, pArgs) => RecreateSchema());
            settings.DropDownItems.Add("Mail...", null, (pSender, pArgs) => { using (MailSettingsForm form = new MailSettingsForm()) form.ShowDialog(this); });

            menu.Items.AddRange(new ToolStripItem[] { file, sensor, settings });
            return menu;
        }

        /// <summary>
        /// Runs once the window is visible. The splitter is centred, the default configuration is
        /// created, and only after that does the tree load its sensors.
        /// </summary>
        protected override void OnShown(EventArgs pArgs)
        {
            base.OnShown(pArgs);
            split.SplitterDistance = ClientSize.Width / 2;
            DefaultConfiguration.CreateDefaultConfiguration();
            sensorTreeView.InitializeView();
        }

        private void OnApplicationStatusMessageChanged(object pSender, ApplicationStatusEventArgs pArgs)
        {
            // Status messages can arrive from other threads. The handler reposts itself to the
            // window's thread with the same arguments, and that second call passes this check.
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<ApplicationStatusEventArgs>(OnApplicationStatusMessageChanged), pSender, pArgs);
                return;
            }
            statusLabel.Text = pArgs.Message;
            if (pArgs.ShowMessageInMessageBox)
                MessageBox.Show(this, pArgs.Message, pArgs.MessageBoxCaption);
        }

        private void OnFilterDefinitionChanged(object pSender, EventArgs pArgs)
        {
            // Both the definition and the limit events land here. The model receives the dates and
            // the limit, and the list receives the filter object.
            ConfiguredObjects.Instance.SensorDataDateFrom = userControlFilterSensorData.DateAfter;
            ConfiguredObjects.Instance.SensorDataDateTo = userControlFilterSensorData.DateBefore;
            ConfiguredObjects.Instance.SensorDataLimit = userControlFilterSensorData.Limit;
            sensorDataListView.FilterObject = userControlFilterSensorData.FilterObject;
        }

        private void OnSensorDataFilterProcessed(object pSender, EventArgs pArgs)
        {
            sensorDataListView.OnSensorDataFilterProcessed(pSender, pArgs);
            userControlTChartComponent.RefreshChartView(userControlFilterSensorData.DateBefore, userControlFilterSensorData.DateAfter, userControlFilterSensorData.Limit);
        }

        private void CreateNewSensor()
        {
            // The creation dialog is a shared instance, so its type filter is set again before
            // each show. Any result other than OK, or an instance that is not a Sensor, adds
            // nothing.
            TypeCreationDialog.Instance.InstantiableTypeFilter = new[] { typeof(Sensor) };
            if (TypeCreationDialog.Instance.ShowDialog(this) != DialogResult.OK)
                return;

            Sensor newSensor = TypeCreationDialog.Instance.CreatedInstance as Sensor;
            if (newSensor != null)
                SensorViewHelper.AddSensor(newSensor, sensorTreeView);
        }

        private void EditSensor(IGroupSensor pSensor)
        {
            if (pSensor == null)
                return;
            // After an OK, only the list is updated; unlike the context menu, no single sensor
            // node is refreshed.
            if (pSensor.Configure(sensorTreeView) == DialogResult.OK)
                sensorTreeView.UpdateListView();
        }

        private void ExportSensors(bool pSelectedOnly)
        {
            // The export writes the sensors with their conditions and actions, which load while this session is open.
            using (ISession lSession = WatchConfig.Instance.SessionFactory.OpenSession())
            {
                // Each selected object is reloaded in this session, and every sensor is queried
                // from it. The export receives the full sensor list, the selection and the flag
                // together.
                foreach (object lSelected in sensorTreeView.SelectedObjects)
                    lSession.Refresh(lSelected);
                Exporter.ExportSensors(pSelectedOnly, lSession.Query<Sensor>().ToList(), sensorTreeView.SelectedObjects);
            }
        }

        private void AddPluginLibrary()
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Title = Resources.MainForm_SelectSentinelLibraryAssembly;
                dialog.Filter = "*.dll|*.dll";
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;

                // The plug-in is registered by directory and file name given separately, and the
                // success message follows unconditionally.
                WatchConfig.AddPlugin(Path.GetDirectoryName(dialog.FileName), Path.GetFileName(dialog.FileName));
                MessageBox.Show(this, Resources.MainForm_SuccessfullyAddedLibrary, Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void ConfigureDatabase()
        {
            using (Form dialog = new Form { Text = "Database", Size = new Size(640, 520), StartPosition = FormStartPosition.CenterParent, ShowInTaskbar = false })
            {
                UserControlDatabaseConfig config = new UserControlDatabaseConfig { Dock = DockStyle.Fill };
                FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
                Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
                Button ok = new Button { Text = "OK" };
                // OK closes the dialog only when ApplySettings returns true, so rejected settings
                // keep the dialog open. Only an OK result reloads the tree from the configured
                // database.
                ok.Click += (pSender, pArgs) => { if (config.ApplySettings()) dialog.DialogResult = DialogResult.OK; };
                buttons.Controls.AddRange(new Control[] { cancel, ok });
                dialog.Controls.Add(config);
                dialog.Controls.Add(buttons);
                dialog.CancelButton = cancel;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    sensorTreeView.InitializeView();
            }
        }

        private void RecreateSchema()
        {
            if (MessageBox.Show(this, Resources.MainForm_RecreateSchemaQuestion, Resources.MainForm_RecreateSchemaHeader, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                return;

            // Runs only after an explicit Yes. The configuration instance is recreated with
            // SchemaOperation.Recreate, and the tree then reloads.
            WatchConfig.CreateInstance(SchemaOperation.Recreate);
            sensorTreeView.InitializeView();
        }

        private void RestoreFromTray()
        {
            Show();
            // Showing first and then setting Normal brings a minimised, hidden window back at
            // normal size. The tray icon hides once the window is visible again.
            WindowState = FormWindowState.Normal;
            notifyIcon.Visible = false;
            Activate();
        }

        private void ExitApplication()
        {
            m_Exit = true;
            Close();
        }

        protected override void OnFormClosing(FormClosingEventArgs pArgs)
        {
            base.OnFormClosing(pArgs);
            // An explicit exit, or any close the user did not start (such as Windows shutdown,
            // Application.Exit or Task Manager), closes without asking.
            if (m_Exit || pArgs.CloseReason != CloseReason.UserClosing)
                return;

            Core.Settings.CloseOperation operation = Settings.Gui.General.CloseOperation;
            // Ask becomes TrayIcon for Yes and Exit for No, while Cancel keeps the window open.
            // Exit simply lets the close go ahead.
            if (operation == Core.Settings.CloseOperation.Ask)
            {
                DialogResult answer = MessageBox.Show(this, "Keep the program running in the notification area?\r\n(No: exit)", Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (answer == DialogResult.Cancel)
                {
                    pArgs.Cancel = true;
                    return;
                }
                operation = answer == DialogResult.Yes ? Core.Settings.CloseOperation.TrayIcon : Core.Settings.CloseOperation.Exit;
            }

            if (operation == Core.Settings.CloseOperation.TrayIcon)
            {
                // Cancelling the close and hiding the window keeps the program and its dispatcher
                // timer running. The hint balloon shows only while ApplicationStatus asks for it.
                pArgs.Cancel = true;
                Hide();
                notifyIcon.Visible = true;
                if (ApplicationStatus.Instance.ShowOnCloseHint)
                    notifyIcon.ShowBalloonTip(5000, Text, "The program keeps running here.", ToolTipIcon.Info);
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs pArgs)
        {
            // Teardown runs in a fixed order: the pump stops, the icon leaves the notification
            // area, column and GUI settings are saved, the status is flagged as exited, and only
            // then is the model told to stop.
            dispatcherPump.Stop();
            notifyIcon.Visible = false;
            SensorViewHelper.SaveColumnConfig();
            Settings.Gui.Save();
            ApplicationStatus.Instance.Exited = true;
            ConfiguredObjects.Instance.Stop();
            base.OnFormClosed(pArgs);
        }
    }
}
