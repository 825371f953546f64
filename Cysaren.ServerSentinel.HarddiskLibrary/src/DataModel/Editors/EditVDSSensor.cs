/*
 * An editor control for a VDS sensor that adds an options panel to the inherited editor, with
 * host, domain, username and password fields and a checkbox list of observable objects. When the
 * sensor reports a host or domain change, the list is cleared and a background worker refills it
 * from QueryAllObservableItems. If a change arrives while a query is running, a pending flag
 * reruns the query. UI edits are written back to the sensor, and checking an item adds it and its
 * children to the sensor's observed objects. SuppressUiChangeEvents stops UI updates made by the
 * code from being written back to the sensor.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Cysaren.DataModel.Editors;
using Cysaren.Forms;
using Cysaren.ServerSentinel.HarddiskLibrary.Sensors;
using Cysaren.ServerSentinel.HarddiskLibrary.VDS;
using Cysaren.DataModel.VDS;

namespace Cysaren.DataModel.Editors
{
    public class EditVDSSensor : EditExtendedSensor
    {
        public override Control[] SentinelControls
        {
            get
            {
                // Copies the base controls and puts the options panel last. For example, three
                // base controls give a four-element array with the panel at index 3.
                var ctrls = new Control[base.SentinelControls.Length + 1];
                Array.Copy(base.SentinelControls, ctrls, base.SentinelControls.Length);
                ctrls[ctrls.Length - 1] = VDSSensorOptionsPanel;
                return ctrls;
            }
        }

        #region constructor

        public EditVDSSensor()
        {
            InitializeComponent();
        }

        #endregion

        #region private properties

        /// <summary>
        /// Set when a host or domain change arrives while the worker is busy.
        /// BackgroundQueryCompleted clears it and restarts the query instead of showing the
        /// outdated result.
        /// </summary>
        private bool requeryPending;

        /// <summary>
        /// Null when SentinelObject is not a VDSSensor. Only OnUserChangeThroughUI checks for this.
        /// </summary>
        private VDSSensor Sensor {
            get { return SentinelObject as VDSSensor; }
        }

        #endregion

        #region events

        protected override void OnSensorPropertyChanged(object pSender, System.ComponentModel.PropertyChangedEventArgs pEventArgs)
        {
            base.OnSensorPropertyChanged(pSender, pEventArgs);

            // Stops the control updates below from being pushed back into the sensor. The finally
            // block clears the flag even if an update throws.
            SuppressUiChangeEvents = true;

            try
            {
                if (pEventArgs.PropertyName.Equals(Constants.host,
                                                   StringComparison.CurrentCultureIgnoreCase)
                    || pEventArgs.PropertyName.Equals("domain",
                                                      StringComparison.CurrentCultureIgnoreCase))
                {
                    // An empty host selects the combo box's first entry instead of setting its
                    // text.
                    if (string.IsNullOrEmpty(Sensor.Host))
                        netComputerComboBox.SelectedIndex = 0;
                    else
                        netComputerComboBox.Text = Sensor.Host;

                    // The combo box stays disabled until the finally block of
                    // BackgroundQueryCompleted enables it again.
                    netComputerComboBox.Enabled = false;
                    
                    ListView.Items.Clear();
                    // RunWorkerAsync throws while the worker is busy, so in that case the request
                    // is only recorded for BackgroundQueryCompleted to pick up.
                    if (!backgroundWorkerQueryObservables.IsBusy)
                        backgroundWorkerQueryObservables.RunWorkerAsync();
                    else
                        requeryPending = true;
                }

                if (pEventArgs.PropertyName.Equals("username",
                                                   StringComparison.CurrentCultureIgnoreCase))
                {
                    // The password box is filled only when both username and password are
                    // non-empty. Otherwise it is cleared.
                    if (!string.IsNullOrEmpty(Sensor.Username) && !string.IsNullOrEmpty(Sensor.Password))
                    {
                        usernameTextBox.Text = Sensor.Username;
                        passwordTextBox.Text = Sensor.Password;
                    }
                    else
                    {
                        usernameTextBox.Text = Sensor.Username;
                        passwordTextBox.Text = string.Empty;
                    }
                }
                else
                    domainTextBox.Text = Sensor.Domain;
            }
            finally
            {
                SuppressUiChangeEvents = false;
            }
        }

        protected override void OnUserChangeThroughUI(object pSender)
        {
            base.OnUserChangeThroughUI(pSender);

            // This is checked after the base call, so the base class still sees changes made while
            // suppression is on.
            if (SuppressUiChangeEvents) return;

            if (Sensor == null)
                return;
            if (pSender == netComputerComboBox)
                Sensor.Host = netComputerComboBox.Text;
            if (pSender == usernameTextBox)
                Sensor.Username = usernameTextBox.Text;
            // The password box writes PasswordPlain, while the sensor-to-UI path reads Password.
            if (pSender == passwordTextBox)
                Sensor.PasswordPlain = passwordTextBox.Text;
            if (pSender == domainTextBox)
                Sensor.Domain = domainTextBox.Text;
        }

        protected override void OnUserChangeThroughUIControl(object pSender, EventArgs pEventArgs)
        {
            base.OnUserChangeThroughUIControl(pSender, pEventArgs);
        }

        /// <summary>
        /// Returns early while suppression is on, so checked states set during a list refill do not
        /// change the observed set.
        /// </summary>
        private void ListViewItemChecked(object pSender, ItemCheckedEventArgs pEventArgs)
        {
            if (SuppressUiChangeEvents)
                return;

            VDSListviewItem item = pEventArgs.Item as VDSListviewItem;

            if (item == null)
                return;

            // Only the direct ChildObservables are added or removed together with the item. Their
            // own children are not followed.
            if (item.Checked)
            {
                Sensor.ObservedObjects.Add(item.ObservableItem);
                
                foreach (var child in item.ObservableItem.ChildObservables)
                {
                    Sensor.ObservedObjects.Add(child);
                }
            }
            else
            {
                Sensor.ObservedObjects.Remove(item.ObservableItem);
                foreach (var child in item.ObservableItem.ChildObservables)
                {
                    Sensor.ObservedObjects.Remove(child);
                }
            }
        }

        private void QueryObservablesInBackground(object pSender, System.ComponentModel.DoWorkEventArgs pEventArgs)
        {
            using (new CursorSwitch())
            {
                // Runs on the worker thread; the result is passed to BackgroundQueryCompleted
                // through pEventArgs.Result.
                pEventArgs.Result = Sensor.QueryAllObservableItems();
            }
        }

        private void BackgroundQueryCompleted(object pSender, System.ComponentModel.RunWorkerCompletedEventArgs pEventArgs)
        {
            // This result is dropped and the list stays empty until the rerun completes. The
            // return skips the finally block below, so the combo box stays disabled meanwhile.
            if (requeryPending)
            {
                requeryPending = false;
                backgroundWorkerQueryObservables.RunWorkerAsync();
                return;
            }

            SuppressUiChangeEvents = true;
            try
            {
                if (pEventArgs.Error == null)
                {
                    IList<VDSSensor_Observable> observables = pEventArgs.Result as IList<VDSSensor_Observable>;

                    if (observables != null)
                    {
                        VDSListviewItem[] items = new VDSListviewItem[observables.Count];
                        for (int i = 0; i < observables.Count; i++)
                        {
                            items[i] = new VDSListviewItem(observables[i]);
                            // An item starts checked if the sensor already observes its
                            // observable.
                            items[i].Checked = Sensor.IsObjectObserved(observables[i]);
                        }

                        ListView.Items.AddRange(items);

                        // All three columns are sized to their content, but only when the list has
                        // items.
                        if (ListView.Items.Count > 0)
                        {
                            ListView.AutoResizeColumn(0, ColumnHeaderAutoResizeStyle.ColumnContent);
                            ListView.AutoResizeColumn(1, ColumnHeaderAutoResizeStyle.ColumnContent);
                            ListView.AutoResizeColumn(2, ColumnHeaderAutoResizeStyle.ColumnContent);
                        }
                    }
                }
                else
                {
                    // On failure the resource text is followed by the exception message, and the
                    // list stays empty.
                    System.Windows.Forms.MessageBox.Show(Cysaren.ServerSentinel.HarddiskLibrary.Resources.VDSSensor.CouldNotQueryObjectsGUI + pEventArgs.Error.Message);
                }
            }
            finally
            {
                // Runs after success, failure or a non-list result, so the host can be chosen
                // again.
                netComputerComboBox.Enabled = true;
                SuppressUiChangeEvents = false;
            }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditVDSSensor));

            VDSSensorOptionsPanel = new Cysaren.Forms.ExtendedPanel();
            domainTextBox = new System.Windows.Forms.TextBox();
            DomainLabel = new System.Windows.Forms.Label();
            hostLabel = new System.Windows.Forms.Label();
            ListView = new System.Windows.Forms.ListView();
            columnHeader1 = new System.Windows.Forms.ColumnHeader();
            columnHeader3 = new System.Windows.Forms.ColumnHeader();
            columnHeader2 = new System.Windows.Forms.ColumnHeader();
            UsernameLabel = new System.Windows.Forms.Label();
            netComputerComboBox = new Cysaren.DataModel.UserControls.ServerComputerComboBox();
            passwordTextBox = new System.Windows.Forms.TextBox();
            usernameTextBox = new System.Windows.Forms.TextBox();
            PasswordLabel = new System.Windows.Forms.Label();
            backgroundWorkerQueryObservables = new System.ComponentModel.BackgroundWorker();
            this.VDSSensorOptionsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.netComputerComboBox)).BeginInit();
            this.SuspendLayout();
            // 
            // VDSSensorOptionsPanel
            // 
            this.VDSSensorOptionsPanel.BorderColor = System.Drawing.Color.Gray;
            this.VDSSensorOptionsPanel.BufferPaintCornerStyle = Forms.CornerStyle.RoundRect;
            this.VDSSensorOptionsPanel.CaptionColorOne = System.Drawing.Color.White;
            this.VDSSensorOptionsPanel.CaptionColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(213)))), ((int)(((byte)(247)))));
            this.VDSSensorOptionsPanel.CaptionFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.VDSSensorOptionsPanel.CaptionSize = 20;
            resources.ApplyResources(this.VDSSensorOptionsPanel, "VDSSensorOptionsPanel");
            this.VDSSensorOptionsPanel.CaptionTextColor = System.Drawing.Color.Black;
            this.VDSSensorOptionsPanel.Controls.Add(this.domainTextBox);
            this.VDSSensorOptionsPanel.Controls.Add(this.DomainLabel);
            this.VDSSensorOptionsPanel.Controls.Add(this.hostLabel);
            this.VDSSensorOptionsPanel.Controls.Add(this.ListView);
            this.VDSSensorOptionsPanel.Controls.Add(this.UsernameLabel);
            this.VDSSensorOptionsPanel.Controls.Add(this.netComputerComboBox);
            this.VDSSensorOptionsPanel.Controls.Add(this.passwordTextBox);
            this.VDSSensorOptionsPanel.Controls.Add(this.usernameTextBox);
            this.VDSSensorOptionsPanel.Controls.Add(this.PasswordLabel);
            this.VDSSensorOptionsPanel.cornerSquare = 13;
            this.VDSSensorOptionsPanel.DirectionCtrlColor = System.Drawing.Color.DarkGray;
            this.VDSSensorOptionsPanel.DirectionCtrlHoverColor = System.Drawing.Color.Orange;
            System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath();
            gp.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
            this.VDSSensorOptionsPanel.graphicPath = gp;
            this.VDSSensorOptionsPanel.Name = "VDSSensorOptionsPanel";
            this.VDSSensorOptionsPanel.PufferPaintBorderColor = System.Drawing.Color.Gray;
            System.Drawing.Drawing2D.GraphicsPath gp2 = new System.Drawing.Drawing2D.GraphicsPath();
            gp2.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
            this.VDSSensorOptionsPanel.regionPath = gp2;
            // 
            // domainTextBox
            // 
            resources.ApplyResources(this.domainTextBox, "domainTextBox");
            this.domainTextBox.Name = "domainTextBox";
            this.domainTextBox.TextChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            // 
            // DomainLabel
            // 
            resources.ApplyResources(this.DomainLabel, "DomainLabel");
            this.DomainLabel.Name = "DomainLabel";
            // 
            // hostLabel
            // 
            resources.ApplyResources(this.hostLabel, "hostLabel");
            this.hostLabel.Name = "hostLabel";
            // 
            // ListView
            // 
            resources.ApplyResources(this.ListView, "ListView");
            this.ListView.CheckBoxes = true;
            this.ListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader3,
            this.columnHeader2});
            this.ListView.MultiSelect = false;
            this.ListView.Name = "ListView";
            this.ListView.UseCompatibleStateImageBehavior = false;
            this.ListView.View = System.Windows.Forms.View.Details;
            this.ListView.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.ListViewItemChecked);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader3
            // 
            resources.ApplyResources(this.columnHeader3, "columnHeader3");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // UsernameLabel
            // 
            resources.ApplyResources(this.UsernameLabel, "UsernameLabel");
            this.UsernameLabel.Name = "UsernameLabel";
            // 
            // netComputerComboBox
            // 
            resources.ApplyResources(this.netComputerComboBox, "netComputerComboBox");
            this.netComputerComboBox.AutoSuggestWithoutList = false;
            this.netComputerComboBox.DropDownWidthAutoAdjust = false;
            this.netComputerComboBox.FormattingEnabled = true;
            this.netComputerComboBox.LowerCase = false;
            this.netComputerComboBox.Name = "netComputerComboBox";
            this.netComputerComboBox.SelectedIndexChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            this.netComputerComboBox.Leave += new System.EventHandler(this.OnUserChangeThroughUIControl);
            // 
            // passwordTextBox
            // 
            resources.ApplyResources(this.passwordTextBox, "passwordTextBox");
            this.passwordTextBox.Name = "passwordTextBox";
            this.passwordTextBox.TextChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            // 
            // usernameTextBox
            // 
            resources.ApplyResources(this.usernameTextBox, "usernameTextBox");
            this.usernameTextBox.Name = "usernameTextBox";
            this.usernameTextBox.TextChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            // 
            // PasswordLabel
            // 
            resources.ApplyResources(this.PasswordLabel, "PasswordLabel");
            this.PasswordLabel.Name = "PasswordLabel";
            // 
            // backgroundWorkerQueryObservables
            // 
            this.backgroundWorkerQueryObservables.DoWork += new System.ComponentModel.DoWorkEventHandler(this.QueryObservablesInBackground);
            this.backgroundWorkerQueryObservables.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BackgroundQueryCompleted);
            // 
            // EditVDSSensor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.VDSSensorOptionsPanel);
            this.Name = "EditVDSSensor";
            this.Controls.SetChildIndex(this.VDSSensorOptionsPanel, 0);
            this.VDSSensorOptionsPanel.ResumeLayout(false);
            this.VDSSensorOptionsPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.netComputerComboBox)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #region Designer fields

        private System.ComponentModel.IContainer components;
        private Cysaren.Forms.ExtendedPanel VDSSensorOptionsPanel;
        private Cysaren.DataModel.UserControls.ServerComputerComboBox netComputerComboBox;
        private System.Windows.Forms.Label hostLabel;
        private System.Windows.Forms.ListView ListView;
        private System.Windows.Forms.Label PasswordLabel;
        private System.Windows.Forms.Label UsernameLabel;
        private System.Windows.Forms.TextBox passwordTextBox;
        private System.Windows.Forms.TextBox usernameTextBox;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        /// <summary>
        /// DoWork is wired to QueryObservablesInBackground and RunWorkerCompleted to
        /// BackgroundQueryCompleted.
        /// </summary>
        private System.ComponentModel.BackgroundWorker backgroundWorkerQueryObservables;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.TextBox domainTextBox;
        private System.Windows.Forms.Label DomainLabel;
        #endregion
    }
}
