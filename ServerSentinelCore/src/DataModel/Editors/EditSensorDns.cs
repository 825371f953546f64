using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Cysaren.Forms;
using Cysaren.Utils;

using NHibernate;

using Cysaren.DataModel.ListView;
using Cysaren.ServerSentinel.Core;
using Cysaren.ServerSentinel.Core.Sensors;


namespace Cysaren.DataModel.Editors
{
    /// <summary>
    /// Dns Sensor Editor
    /// </summary>
    public class EditSensorDns : EditExtendedSensor
    {

        /// <summary>
        /// Gets a list of controls which must be synchronized to the UI language (source language to target language)
        /// </summary>
        public override Control[] SentinelControls
        {
            get
            {
                Control[] controls = new Control[base.SentinelControls.Length + 1];
                Array.Copy(base.SentinelControls, controls, base.SentinelControls.Length);

                controls[controls.Length - 1] = extendedPanelDnsOptions;

                return controls;
            }
        }


        /// <summary>
        /// This is called by the base editor when the Underlying Sensor is changed.
        /// We can update our serverSettings UI controls here with values from our Sensor.
        /// </summary>
        /// <param name="pSender">The Object where the change has occured from</param>
        protected override void OnSensorPropertyChanged(object pSender, PropertyChangedEventArgs pArgs)
        {
            base.OnSensorPropertyChanged(pSender, pArgs);

            DNSSensor ds = (this.SentinelObject as DNSSensor);
            if (ds != null)
            {
                // stop the full UI update firing OnUserChangeThroughUI event

                SuppressUiChangeEvents = true;
                textBoxDnsIps.Text = ds.ServerIps;
                textBoxDnsQuery.Text = ds.QueryText;

                comboBoxDnsQueryType.SelectedEnum = ds.QueryType;

                // resume setting of OnUserChangeThroughUI event
                SuppressUiChangeEvents = false;
            }
        }

        /// <summary>
        /// This method is called after the user has changed a value through the UI.
        /// We update the underlying plugin value based on what has changed.
        /// </summary>
        /// <param name="pSender">The Object where the change has occured from</param>
        protected override void OnUserChangeThroughUI(Object pSender)
        {
            base.OnUserChangeThroughUI(pSender);

            DNSSensor ds = (this.SentinelObject as DNSSensor);
            if (ds == null || this.SuppressUiChangeEvents)
                return;

            if (pSender == this.textBoxDnsIps)
            {
                ds.ServerIps = textBoxDnsIps.Text;
            }
            else if (pSender == this.textBoxDnsQuery)
            {
                ds.QueryText = textBoxDnsQuery.Text;
            }
            else if (pSender == this.comboBoxDnsQueryType)
            {
                ds.QueryType = (LumiSoft.Net.DNS.DNS_QType)comboBoxDnsQueryType.SelectedEnum;
            }
        }

        /// <summary>
        /// This method is called for each UI element has a value altered through the UI.
        /// We can then instruct the OnUserChange method what we want to update directly, but
        /// currently we just call the blanket OnUserChange method
        /// </summary>
        /// <param name="pSender">The Object where the change has occured from</param>
        /// <param name="pArgs">The Arguments of the change</param>
        protected override void OnUserChangeThroughUIControl(Object pSender, EventArgs pArgs)
        {
            base.OnUserChangeThroughUIControl(pSender, pArgs);
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public EditSensorDns()
            : base()
        {
            InitializeComponent();

            comboBoxDnsQueryType.EnumType = typeof(LumiSoft.Net.DNS.DNS_QType);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditSensorDns));
            System.Drawing.Drawing2D.GraphicsPath graphicsPath_01 = new System.Drawing.Drawing2D.GraphicsPath();
            System.Drawing.Drawing2D.GraphicsPath graphicsPath_02 = new System.Drawing.Drawing2D.GraphicsPath();
            this.toolTipsDns = new System.Windows.Forms.ToolTip(this.components);
            this.textBoxDnsQuery = new System.Windows.Forms.TextBox();
            this.comboBoxDnsQueryType = new Cysaren.Forms.EnumComboBox();
            this.remoteResourceDns = new Cysaren.Utils.RemoteResource();
            this.textBoxDnsIps = new System.Windows.Forms.TextBox();
            this.labelDnsQuery = new System.Windows.Forms.Label();
            this.labelDnsQueryType = new System.Windows.Forms.Label();
            this.labelDnsIps = new System.Windows.Forms.Label();
            this.extendedPanelDnsOptions = new Cysaren.Forms.ExtendedPanel();
            this.extendedPanelDnsOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxDnsQuery
            // 
            resources.ApplyResources(this.textBoxDnsQuery, "textBoxDnsQuery");
            this.textBoxDnsQuery.Name = "textBoxDnsQuery";
            this.toolTipsDns.SetToolTip(this.textBoxDnsQuery, resources.GetString("textBoxDnsQuery.ToolTip"));
            this.textBoxDnsQuery.TextChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            // 
            // comboBoxDnsQueryType
            // 
            resources.ApplyResources(this.comboBoxDnsQueryType, "comboBoxDnsQueryType");
            this.comboBoxDnsQueryType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDnsQueryType.DropDownWidthAutoAdjust = false;
            this.comboBoxDnsQueryType.EnumType = null;
            this.comboBoxDnsQueryType.FormattingEnabled = true;
            this.comboBoxDnsQueryType.Name = "comboBoxDnsQueryType";
            this.comboBoxDnsQueryType.RemoteResource = this.remoteResourceDns;
            this.comboBoxDnsQueryType.SelectedEnumAsText = null;
            this.toolTipsDns.SetToolTip(this.comboBoxDnsQueryType, resources.GetString("comboBoxDnsQueryType.ToolTip"));
            this.comboBoxDnsQueryType.SelectedIndexChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            // 
            // remoteResourceDns
            // 
            this.remoteResourceDns.StringResourceBasename = "Cysaren.DataModel.Editors.EditSensorDns";
            // 
            // textBoxDnsIps
            // 
            resources.ApplyResources(this.textBoxDnsIps, "textBoxDnsIps");
            this.textBoxDnsIps.Name = "textBoxDnsIps";
            this.toolTipsDns.SetToolTip(this.textBoxDnsIps, resources.GetString("textBoxDnsIps.ToolTip"));
            this.textBoxDnsIps.TextChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
            // 
            // labelDnsQuery
            // 
            resources.ApplyResources(this.labelDnsQuery, "labelDnsQuery");
            this.labelDnsQuery.Name = "labelDnsQuery";
            // 
            // labelDnsQueryType
            // 
            resources.ApplyResources(this.labelDnsQueryType, "labelDnsQueryType");
            this.labelDnsQueryType.Name = "labelDnsQueryType";
            // 
            // labelDnsIps
            // 
            resources.ApplyResources(this.labelDnsIps, "labelDnsIps");
            this.labelDnsIps.Name = "labelDnsIps";
            // 
            // extendedPanelDnsOptions
            // 
            this.extendedPanelDnsOptions.BorderColor = System.Drawing.Color.Gray;
            this.extendedPanelDnsOptions.BufferPaintCornerStyle = Cysaren.Forms.CornerStyle.RoundedCorners;
            this.extendedPanelDnsOptions.CaptionColorOne = System.Drawing.Color.White;
            this.extendedPanelDnsOptions.CaptionColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(213)))), ((int)(((byte)(247)))));
            this.extendedPanelDnsOptions.CaptionFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.extendedPanelDnsOptions.CaptionSize = 20;
            resources.ApplyResources(this.extendedPanelDnsOptions, "extendedPanelDnsOptions");
            this.extendedPanelDnsOptions.CaptionTextColor = System.Drawing.Color.Black;
            this.extendedPanelDnsOptions.Controls.Add(this.textBoxDnsQuery);
            this.extendedPanelDnsOptions.Controls.Add(this.labelDnsQuery);
            this.extendedPanelDnsOptions.Controls.Add(this.labelDnsIps);
            this.extendedPanelDnsOptions.Controls.Add(this.labelDnsQueryType);
            this.extendedPanelDnsOptions.Controls.Add(this.textBoxDnsIps);
            this.extendedPanelDnsOptions.Controls.Add(this.comboBoxDnsQueryType);
            this.extendedPanelDnsOptions.cornerSquare = 13;
            this.extendedPanelDnsOptions.DirectionCtrlColor = System.Drawing.Color.DarkGray;
            this.extendedPanelDnsOptions.DirectionCtrlHoverColor = System.Drawing.Color.Orange;
            graphicsPath_01.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
            this.extendedPanelDnsOptions.graphicPath = graphicsPath_01;
            this.extendedPanelDnsOptions.Name = "extendedPanelDnsOptions";
            this.extendedPanelDnsOptions.PufferPaintBorderColor = System.Drawing.Color.Gray;
            graphicsPath_02.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
            this.extendedPanelDnsOptions.regionPath = graphicsPath_02;
            // 
            // EditSensorDns
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.extendedPanelDnsOptions);
            this.Name = "EditSensorDns";
            this.Controls.SetChildIndex(this.extendedPanelDnsOptions, 0);
            this.extendedPanelDnsOptions.ResumeLayout(false);
            this.extendedPanelDnsOptions.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private IContainer components;
        private ToolTip toolTipsDns;
        private TextBox textBoxDnsIps;
        private Label labelDnsIps;
        private TextBox textBoxDnsQuery;
        private Label labelDnsQuery;
        private Label labelDnsQueryType;
        private EnumComboBox comboBoxDnsQueryType;
        private ExtendedPanel extendedPanelDnsOptions;
        private RemoteResource remoteResourceDns;
    }
}
