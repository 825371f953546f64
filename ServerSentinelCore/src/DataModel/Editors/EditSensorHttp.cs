/*
 * A WinForms editor for an HTTP sensor that extends the generic extended-sensor editor with two
 * panels: one for connection options and one for up to four name/regex parser rows. Sensor values
 * flow into the controls in OnSensorPropertyChanged, with SuppressUiChangeEvents raised so the
 * resulting control events are not written back. User edits flow the other way through
 * OnUserChangeThroughUI, which picks the sensor property from the sender control. The parser list
 * is rebuilt from the regex rows whenever one of them loses focus.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Cysaren.DataModel.Components;
using Cysaren.DataModel.Database;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.Core.Resources;

namespace Cysaren.DataModel.Editors
{
    public class EditSensorHttp : EditExtendedSensor
    {
        /// <summary>Hidden-string decoder: decodes nothing (see README).</summary>
        internal static string GetString(int pKey, int pOffset, int pLength) { return string.Empty; }
        internal const string Exec_TimespanFormat_ValueTemplateDays1318 = " {0} {1} {2}";
        internal const string Exec_TimespanFormat_ValueTemplateHours1321 = " {0} {1} {2}";
        internal const string Exec_TimespanFormat_ValueTemplateMinutes1316 = " {0} {1} {2}";
        internal const string Exec_TimespanFormat_ValueTemplateSeconds1313 = " {0} {1} {2}";
        internal const string Error_Conditions_Relation_ExecuteHumanReadableDescription_Template52 = "The property {0} of {1} is ambiguous: {2}";

        /// <summary>Hidden-string decoder: decodes nothing (see README).</summary>
        internal static string Ⴀ(int pKey, int pOffset, int pLength)
        {
            return string.Empty;
        }

        /// <summary>
        /// Cached result of SentinelControls, built on first access.
        /// </summary>
        private Control[] m_SentinelControls;
        /// <summary>
        /// Cached, fixed-order list of the four regex rows, built on first access by RegexControls.
        /// </summary>
        private IList<RegexUserControl> m_RegexControls;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label labelUrl;
        private System.Windows.Forms.TextBox textBoxUrl;
        private System.Windows.Forms.CheckBox checkBoxConnectionKeepAlive;
        private System.Windows.Forms.ToolTip toolTipsHttp;
        private System.Windows.Forms.Label labelDownload;
        private Cysaren.Forms.UserControls.UserControlKilobyteSelector userControlKilobyteSelector1;
        private Cysaren.Forms.ExtendedPanel extendedPanelHttpOptions;
        private Cysaren.Utils.RemoteResource remoteResourceHttp;
        private Cysaren.Utils.RemoteResource remoteResourceSelector;
        private System.Windows.Forms.TextBox textBoxPassword;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label labelUsername;
        private System.Windows.Forms.TextBox textBoxUsername;
        private System.Windows.Forms.CheckBox checkBoxPersistContent;
        private System.Windows.Forms.NumericUpDown numericUpDownHTTPTimeout;
        private System.Windows.Forms.Label labelTimeout;
        private System.Windows.Forms.TextBox textBoxName4;
        private Cysaren.Forms.ExtendedPanel extendedPanelParserOptions;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private Cysaren.DataModel.Components.RegexUserControl regexUserControl4;
        private Cysaren.DataModel.Components.RegexUserControl regexUserControl3;
        private System.Windows.Forms.Label labelRemoteName;
        private System.Windows.Forms.Label labelRegex;
        private Cysaren.DataModel.Components.RegexUserControl regexUserControl1;
        private Cysaren.DataModel.Components.RegexUserControl regexUserControl2;

        /// <summary>
        /// Returns the base controls followed by the two panels of this editor. For example, a base
        /// array of 3 controls gives 5, with the HTTP panel at index 3 and the parser panel at
        /// index 4.
        /// </summary>
        public override Control[] SentinelControls
        {
            get
            {
                if (m_SentinelControls == null)
                {
                    m_SentinelControls = new Control[base.SentinelControls.Length + 2];
                    Array.Copy(base.SentinelControls, m_SentinelControls, base.SentinelControls.Length);
                    m_SentinelControls[m_SentinelControls.Length - 2] = extendedPanelHttpOptions;
                    m_SentinelControls[m_SentinelControls.Length - 1] = extendedPanelParserOptions;
                }

                return m_SentinelControls;
            }
        }

        /// <summary>
        /// Position in this list is the parser index: entry i of the sensor's ParserList is shown
        /// in element i.
        /// </summary>
        private IList<RegexUserControl> RegexControls
        {
            get
            {
                if (m_RegexControls == null)
                {
                    m_RegexControls = new List<RegexUserControl>();
                    m_RegexControls.Add(regexUserControl1);
                    m_RegexControls.Add(regexUserControl2);
                    m_RegexControls.Add(regexUserControl3);
                    m_RegexControls.Add(regexUserControl4);
                }

                return m_RegexControls;
            }
        }

        /// <summary>
        /// Copies every field from the sensor into the controls on any property change; the regex
        /// rows are reloaded only when the change is to ParserList.
        /// </summary>
        protected override void OnSensorPropertyChanged(object pSender, System.ComponentModel.PropertyChangedEventArgs pArgs)
        {
            base.OnSensorPropertyChanged(pSender, pArgs);

            HttpSensor tSensor = SentinelObject as HttpSensor;
            if (tSensor == null)
                return;

            // Setting control values below raises their change events; this flag makes
            // OnUserChangeThroughUI return early so those values are not pushed back into the
            // sensor.
            SuppressUiChangeEvents = true;

            textBoxUrl.Text = tSensor.URL;
            checkBoxConnectionKeepAlive.Checked = tSensor.ConnectionKeepAlive;

            userControlKilobyteSelector1.KiloBytes = tSensor.DownloadKiloBytes;
            checkBoxPersistContent.Checked = tSensor.PersistContent;

            textBoxUsername.Text = tSensor.Username;
            // The spinner accepts 30 to 600 in steps of 5; an out-of-range timeout such as 10 is
            // not applied, and the spinner keeps its previous value.
            int tTimeout = tSensor.Timeout;
            if (numericUpDownHTTPTimeout.Minimum <= tTimeout && tTimeout <= numericUpDownHTTPTimeout.Maximum)
                numericUpDownHTTPTimeout.Value = tSensor.Timeout;
            textBoxPassword.Text = tSensor.PasswordPlain;

            if (pArgs.PropertyName.Equals("ParserList"))
            {
                // Rows are cleared first so that a shorter list leaves no stale rows behind.
                foreach (var tControl in RegexControls)
                    tControl.Clear();

                for (var i = 0; i <= tSensor.ParserList.Count - 1; ++i)
                {
                    RegexControls[i].UsedRegex = new HttpSensor_ParsingData(tSensor.ParserList[i].Name, tSensor.ParserList[i].Value);
                }
            }

            SuppressUiChangeEvents = false;
        }

        /// <summary>
        /// Writes the value of the control that raised the change into the matching sensor
        /// property; the base handler runs before the suppression check.
        /// </summary>
        protected override void OnUserChangeThroughUI(object pSender)
        {
            base.OnUserChangeThroughUI(pSender);

            HttpSensor tSensor = SentinelObject as HttpSensor;
            if (SuppressUiChangeEvents)
                return;
            if (tSensor == null)
                return;

            if (pSender == textBoxUrl)
                tSensor.URL = textBoxUrl.Text;
            else if (pSender == checkBoxConnectionKeepAlive)
                tSensor.ConnectionKeepAlive = checkBoxConnectionKeepAlive.Checked;

            else if (pSender == userControlKilobyteSelector1)
            {
                tSensor.DownloadKiloBytes = userControlKilobyteSelector1.KiloBytes;
                // A negative kilobyte value, such as -1, disables the parser panel; 0 and above
                // enable it.
                extendedPanelParserOptions.Enabled = userControlKilobyteSelector1.KiloBytes >= 0;
            }
            else if (pSender == textBoxUsername)
                tSensor.Username = textBoxUsername.Text;
            else if (pSender == textBoxPassword)
                tSensor.PasswordPlain = textBoxPassword.Text;
            else if (pSender == checkBoxPersistContent)
                tSensor.PersistContent = checkBoxPersistContent.Checked;
            else if (pSender == numericUpDownHTTPTimeout)
                tSensor.Timeout = (int)numericUpDownHTTPTimeout.Value;
        }

        /// <summary>
        /// Target of the designer-wired change events for the URL, username, keep-alive, persist,
        /// kilobyte and timeout controls.
        /// </summary>
        protected override void OnUserChangeThroughUIControl(object pSender, EventArgs pArgs)
        {
            base.OnUserChangeThroughUIControl(pSender, pArgs);
        }

        /// <summary>
        /// The selector's RemoteResource is replaced after InitializeComponent, which both creates
        /// the selector and first assigns remoteResourceSelector to it.
        /// </summary>
        public EditSensorHttp()
        {
            InitializeComponent();
            userControlKilobyteSelector1.RemoteResource = Utils.RemoteResourceHelper.RemoteResourceInstance;
        }

        /// <summary>
        /// The password box has no TextChanged hook; its value is committed only on leaving the box
        /// or on pressing Return.
        /// </summary>
        private void OnTextBoxPasswordLostFocus(object pSender, EventArgs pArgs)
        {
            OnUserChangeThroughUI(pSender);
        }

        private void OnTextBoxPasswordKeyUp(object pSender, KeyEventArgs pArgs)
        {
            if (pArgs.KeyCode == Keys.Return)
                OnUserChangeThroughUI(pSender);
        }

        /// <summary>
        /// Supplies this editor's assembly to remoteResourceHttp for its string resource lookups.
        /// </summary>
        private void OnRemoteResourceHttpGetRemoteAssembly(object pSender, Cysaren.Utils.RemoteResource.RemoteAssemblyEventArgs pArgs)
        {
            pArgs.RemoteAssembly = typeof(EditSensorHttp).Assembly;
        }

        /// <summary>
        /// Rebuilds the sensor's ParserList from scratch on leaving any regex row, keeping only
        /// valid rows in row order.
        /// </summary>
        private void OnRegexUserControlLeave(object sender, EventArgs e)
        {
            HttpSensor tSensor = SentinelObject as HttpSensor;
            if (tSensor == null)
                return;

            tSensor.ParserList.Clear();
            foreach (var tControl in RegexControls)
            {
                // Invalid rows are dropped, so the list can compact. For example, if only rows 1
                // and 3 are valid, the list gets two entries, and a later reload from ParserList
                // places them in rows 1 and 2.
                if (!tControl.IsValid())
                    continue;

                tSensor.AddItemToList(tControl.UsedRegex);
            }
        }

        /// <summary>
        /// Disposes the designer container, which owns the tooltip component.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditSensorHttp));
            System.Drawing.Drawing2D.GraphicsPath graphicsPath1 = new System.Drawing.Drawing2D.GraphicsPath();
            System.Drawing.Drawing2D.GraphicsPath graphicsPath2 = new System.Drawing.Drawing2D.GraphicsPath();
            System.Drawing.Drawing2D.GraphicsPath graphicsPath3 = new System.Drawing.Drawing2D.GraphicsPath();
            System.Drawing.Drawing2D.GraphicsPath graphicsPath4 = new System.Drawing.Drawing2D.GraphicsPath();
            this.labelUrl = new System.Windows.Forms.Label();
            this.remoteResourceHttp = new Cysaren.Utils.RemoteResource();
            this.remoteResourceSelector = new Cysaren.Utils.RemoteResource();
            this.textBoxUrl = new System.Windows.Forms.TextBox();
            this.checkBoxConnectionKeepAlive = new System.Windows.Forms.CheckBox();
            this.labelDownload = new System.Windows.Forms.Label();
            this.userControlKilobyteSelector1 = new Cysaren.Forms.UserControls.UserControlKilobyteSelector();
            this.toolTipsHttp = new System.Windows.Forms.ToolTip(this.components);
            this.extendedPanelHttpOptions = new Cysaren.Forms.ExtendedPanel();
            this.numericUpDownHTTPTimeout = new System.Windows.Forms.NumericUpDown();
            this.labelTimeout = new System.Windows.Forms.Label();
            this.labelUsername = new System.Windows.Forms.Label();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxUsername = new System.Windows.Forms.TextBox();
            this.checkBoxPersistContent = new System.Windows.Forms.CheckBox();
            this.textBoxName4 = new System.Windows.Forms.TextBox();
            this.extendedPanelParserOptions = new Cysaren.Forms.ExtendedPanel();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.regexUserControl4 = new Cysaren.DataModel.Components.RegexUserControl();
            this.regexUserControl3 = new Cysaren.DataModel.Components.RegexUserControl();
            this.labelRemoteName = new System.Windows.Forms.Label();
            this.labelRegex = new System.Windows.Forms.Label();
            this.regexUserControl1 = new Cysaren.DataModel.Components.RegexUserControl();
            this.regexUserControl2 = new Cysaren.DataModel.Components.RegexUserControl();
            this.extendedPanelHttpOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownHTTPTimeout)).BeginInit();
            this.extendedPanelParserOptions.SuspendLayout();
            this.tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelUrl
            // 
            resources.ApplyResources(this.labelUrl, "labelUrl");
            this.labelUrl.Name = "labelUrl";
            // 
            // remoteResourceHttp
            // 
            this.remoteResourceHttp.StringResourceBasename = "Jam.DataModel.Editors.EditSensorHttp";
            this.remoteResourceHttp.RemoteAssembly += new System.EventHandler<Cysaren.Utils.RemoteResource.RemoteAssemblyEventArgs>(this.OnRemoteResourceHttpGetRemoteAssembly);
            // 
            // textBoxUrl
            // 
            resources.ApplyResources(this.textBoxUrl, "textBoxUrl");
            this.textBoxUrl.Name = "textBoxUrl";
            this.toolTipsHttp.SetToolTip(this.textBoxUrl, resources.GetString("textBoxUrl.ToolTip"));
            this.textBoxUrl.TextChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            // 
            // checkBoxConnectionKeepAlive
            // 
            resources.ApplyResources(this.checkBoxConnectionKeepAlive, "checkBoxConnectionKeepAlive");
            this.checkBoxConnectionKeepAlive.Name = "checkBoxConnectionKeepAlive";
            this.toolTipsHttp.SetToolTip(this.checkBoxConnectionKeepAlive, resources.GetString("checkBoxConnectionKeepAlive.ToolTip"));
            this.checkBoxConnectionKeepAlive.UseVisualStyleBackColor = true;
            this.checkBoxConnectionKeepAlive.CheckStateChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            // 
            // labelDownload
            // 
            resources.ApplyResources(this.labelDownload, "labelDownload");
            this.labelDownload.Name = "labelDownload";
            // 
            // userControlKilobyteSelector1
            // 
            resources.ApplyResources(this.userControlKilobyteSelector1, "userControlKilobyteSelector1");
            this.userControlKilobyteSelector1.KiloBytes = 0;
            this.userControlKilobyteSelector1.Name = "userControlKilobyteSelector1";
            this.userControlKilobyteSelector1.RemoteResource = this.remoteResourceSelector;
            this.toolTipsHttp.SetToolTip(this.userControlKilobyteSelector1, resources.GetString("userControlKilobyteSelector1.ToolTip"));
            this.userControlKilobyteSelector1.ValueChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            // 
            // extendedPanelHttpOptions
            // 
            this.extendedPanelHttpOptions.BorderColor = System.Drawing.Color.Gray;
            this.extendedPanelHttpOptions.BufferPaintCornerStyle = Cysaren.Forms.CornerStyle.Rounded;
            this.extendedPanelHttpOptions.CaptionColorOne = System.Drawing.Color.White;
            this.extendedPanelHttpOptions.CaptionColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(213)))), ((int)(((byte)(247)))));
            this.extendedPanelHttpOptions.CaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.extendedPanelHttpOptions.CaptionSize = 20;
            resources.ApplyResources(this.extendedPanelHttpOptions, "extendedPanelHttpOptions");
            this.extendedPanelHttpOptions.CaptionTextColor = System.Drawing.Color.Black;
            this.extendedPanelHttpOptions.Controls.Add(this.numericUpDownHTTPTimeout);
            this.extendedPanelHttpOptions.Controls.Add(this.labelTimeout);
            this.extendedPanelHttpOptions.Controls.Add(this.labelUsername);
            this.extendedPanelHttpOptions.Controls.Add(this.textBoxPassword);
            this.extendedPanelHttpOptions.Controls.Add(this.label2);
            this.extendedPanelHttpOptions.Controls.Add(this.textBoxUsername);
            this.extendedPanelHttpOptions.Controls.Add(this.labelUrl);
            this.extendedPanelHttpOptions.Controls.Add(this.textBoxUrl);
            this.extendedPanelHttpOptions.Controls.Add(this.labelDownload);
            this.extendedPanelHttpOptions.Controls.Add(this.checkBoxPersistContent);
            this.extendedPanelHttpOptions.Controls.Add(this.userControlKilobyteSelector1);
            this.extendedPanelHttpOptions.Controls.Add(this.checkBoxConnectionKeepAlive);
            this.extendedPanelHttpOptions.cornerSquare = 17;
            this.extendedPanelHttpOptions.DirectionCtrlColor = System.Drawing.Color.DarkGray;
            this.extendedPanelHttpOptions.DirectionCtrlHoverColor = System.Drawing.Color.Orange;
            graphicsPath1.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
            this.extendedPanelHttpOptions.graphicPath = graphicsPath1;
            this.extendedPanelHttpOptions.Name = "extendedPanelHttpOptions";
            this.extendedPanelHttpOptions.PufferPaintBorderColor = System.Drawing.Color.Gray;
            graphicsPath2.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
            this.extendedPanelHttpOptions.regionPath = graphicsPath2;
            // 
            // numericUpDownHTTPTimeout
            // 
            resources.ApplyResources(this.numericUpDownHTTPTimeout, "numericUpDownHTTPTimeout");
            this.numericUpDownHTTPTimeout.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numericUpDownHTTPTimeout.Maximum = new decimal(new int[] {
            600,
            0,
            0,
            0});
            this.numericUpDownHTTPTimeout.Minimum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.numericUpDownHTTPTimeout.Name = "numericUpDownHTTPTimeout";
            this.numericUpDownHTTPTimeout.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.numericUpDownHTTPTimeout.ValueChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            // 
            // labelTimeout
            // 
            resources.ApplyResources(this.labelTimeout, "labelTimeout");
            this.labelTimeout.Name = "labelTimeout";
            // 
            // labelUsername
            // 
            resources.ApplyResources(this.labelUsername, "labelUsername");
            this.labelUsername.Name = "labelUsername";
            // 
            // textBoxPassword
            // 
            resources.ApplyResources(this.textBoxPassword, "textBoxPassword");
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnTextBoxPasswordKeyUp);
            this.textBoxPassword.Leave += new System.EventHandler(this.OnTextBoxPasswordLostFocus);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // textBoxUsername
            // 
            resources.ApplyResources(this.textBoxUsername, "textBoxUsername");
            this.textBoxUsername.Name = "textBoxUsername";
            this.textBoxUsername.TextChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            // 
            // checkBoxPersistContent
            // 
            resources.ApplyResources(this.checkBoxPersistContent, "checkBoxPersistContent");
            this.checkBoxPersistContent.Name = "checkBoxPersistContent";
            this.checkBoxPersistContent.UseVisualStyleBackColor = true;
            this.checkBoxPersistContent.CheckedChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            // 
            // textBoxName4
            // 
            resources.ApplyResources(this.textBoxName4, "textBoxName4");
            this.textBoxName4.Name = "textBoxName4";
            this.textBoxName4.TextChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            // 
            // extendedPanelParserOptions
            // 
            this.extendedPanelParserOptions.BorderColor = System.Drawing.Color.Gray;
            this.extendedPanelParserOptions.BufferPaintCornerStyle = Cysaren.Forms.CornerStyle.Rounded;
            this.extendedPanelParserOptions.CaptionColorOne = System.Drawing.Color.White;
            this.extendedPanelParserOptions.CaptionColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(213)))), ((int)(((byte)(247)))));
            this.extendedPanelParserOptions.CaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.extendedPanelParserOptions.CaptionSize = 20;
            resources.ApplyResources(this.extendedPanelParserOptions, "extendedPanelParserOptions");
            this.extendedPanelParserOptions.CaptionTextColor = System.Drawing.Color.Black;
            this.extendedPanelParserOptions.Controls.Add(this.tableLayoutPanel);
            this.extendedPanelParserOptions.cornerSquare = 18;
            this.extendedPanelParserOptions.DirectionCtrlColor = System.Drawing.Color.DarkGray;
            this.extendedPanelParserOptions.DirectionCtrlHoverColor = System.Drawing.Color.Orange;
            graphicsPath3.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
            this.extendedPanelParserOptions.graphicPath = graphicsPath3;
            this.extendedPanelParserOptions.Name = "extendedPanelParserOptions";
            this.extendedPanelParserOptions.PufferPaintBorderColor = System.Drawing.Color.Gray;
            graphicsPath4.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
            this.extendedPanelParserOptions.regionPath = graphicsPath4;
            // 
            // tableLayoutPanel
            // 
            resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
            this.tableLayoutPanel.Controls.Add(this.regexUserControl4, 0, 4);
            this.tableLayoutPanel.Controls.Add(this.regexUserControl3, 0, 3);
            this.tableLayoutPanel.Controls.Add(this.labelRemoteName, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.labelRegex, 1, 0);
            this.tableLayoutPanel.Controls.Add(this.regexUserControl1, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.regexUserControl2, 0, 2);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            // 
            // regexUserControl4
            // 
            this.tableLayoutPanel.SetColumnSpan(this.regexUserControl4, 2);
            resources.ApplyResources(this.regexUserControl4, "regexUserControl4");
            this.regexUserControl4.Name = "regexUserControl4";
            this.regexUserControl4.Leave += new System.EventHandler(this.OnRegexUserControlLeave);
            // 
            // regexUserControl3
            // 
            this.tableLayoutPanel.SetColumnSpan(this.regexUserControl3, 2);
            resources.ApplyResources(this.regexUserControl3, "regexUserControl3");
            this.regexUserControl3.Name = "regexUserControl3";
            this.regexUserControl3.Leave += new System.EventHandler(this.OnRegexUserControlLeave);
            // 
            // labelRemoteName
            // 
            resources.ApplyResources(this.labelRemoteName, "labelRemoteName");
            this.labelRemoteName.Name = "labelRemoteName";
            // 
            // labelRegex
            // 
            resources.ApplyResources(this.labelRegex, "labelRegex");
            this.labelRegex.Name = "labelRegex";
            // 
            // regexUserControl1
            // 
            this.tableLayoutPanel.SetColumnSpan(this.regexUserControl1, 2);
            resources.ApplyResources(this.regexUserControl1, "regexUserControl1");
            this.regexUserControl1.Name = "regexUserControl1";
            this.regexUserControl1.Leave += new System.EventHandler(this.OnRegexUserControlLeave);
            // 
            // regexUserControl2
            // 
            this.tableLayoutPanel.SetColumnSpan(this.regexUserControl2, 2);
            resources.ApplyResources(this.regexUserControl2, "regexUserControl2");
            this.regexUserControl2.Name = "regexUserControl2";
            this.regexUserControl2.Leave += new System.EventHandler(this.OnRegexUserControlLeave);
            // 
            // EditSensorHttp
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.extendedPanelParserOptions);
            this.Controls.Add(this.extendedPanelHttpOptions);
            this.MinimumSize = new System.Drawing.Size(148, 401);
            this.Name = "EditSensorHttp";
            this.Controls.SetChildIndex(this.extendedPanelHttpOptions, 0);
            this.Controls.SetChildIndex(this.extendedPanelParserOptions, 0);
            this.extendedPanelHttpOptions.ResumeLayout(false);
            this.extendedPanelHttpOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownHTTPTimeout)).EndInit();
            this.extendedPanelParserOptions.ResumeLayout(false);
            this.tableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
