/*
 * A wizard step for editing an action that writes an event log entry. The EditObject setter loads
 * the action's host, entry type and message template into the controls, and ApplySettings copies
 * the controls back into the action. When the action's Tag holds a test context, the setter also
 * builds a template-variable context from the sensor, sensor data, action and condition types, so
 * the message editor can offer their variables. InitializeComponent places the host on row 0, the
 * entry type on row 1, the message label on row 2 and the editor on row 3.
 */
using System;
using System.Diagnostics;
using Cysaren.TemplateEngine;
using Cysaren.DataModel.Editors.Grid;
using Cysaren.Net;
using Cysaren.ServerSentinel.Core.Actions;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.OSLibrary.Actions;

namespace Cysaren.DataModel.ActionControls
{
	/// <summary>
	/// One of the steps in the action editor assistant.
	/// </summary>
	public class AssistanceStepActionWriteEventLog : Cysaren.Utils.Forms.AssistanceStep
	{
		private System.ComponentModel.IContainer components;
		
		private Cysaren.TemplateEngine.VariableTextEditor variableTextEditor;
		private Cysaren.Forms.EnumComboBox enumComboBoxEntryType;
		private System.Windows.Forms.Label labelEntryType;
		private Cysaren.DataModel.UserControls.ServerComputerComboBox serverComputerComboBox;
		private System.Windows.Forms.Label labelUncHost;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Label messageLabel;
		
		public AssistanceStepActionWriteEventLog()
		{
			InitializeComponent();
			tableLayoutPanel1.SetColumnSpan(variableTextEditor, 2);
			enumComboBoxEntryType.RemoteResource = Cysaren.DataModel.Utils.RemoteResourceHelper.RemoteResourceInstance;
		}
		
		
		public override object EditObject
		{
			get
			{
				return base.EditObject;
			}
			set
			{
				// The base class stores the value first, so the getter returns it; objects that
				// are not ActionWriteEventLog leave the controls untouched.
				base.EditObject = value;
				Type sensorType = null;
				Type sensorDataType = null;
				Type actionType = null;
				Type conditionType = null;
				ActionWriteEventLog editActionWriteEventLog = value as ActionWriteEventLog;
				if (editActionWriteEventLog != null)
				{
					// Without a test context the four type variables stay null, so the template is
					// shown unformatted below.
					if (editActionWriteEventLog.Tag is ActionTestContext)
					{
						ActionTestContext actionTestContext = editActionWriteEventLog.Tag as ActionTestContext;
						// Gives the test context the shared template engine as a side effect of
						// loading.
						actionTestContext.TemplateEngine = TemplateEngineWrapper.TemplateEngine;
						sensorType = actionTestContext.Sensor.GetType();
						sensorDataType = actionTestContext.Sensor.SensorData.GetType();
						actionType = editActionWriteEventLog.GetType();
						conditionType = actionTestContext.Condition.GetType();
						variableTextEditor.TemplateVariableContext =
							TemplateEngineWrapper.CreateTemplateContext(
							    sensorType,
							    sensorDataType, actionType,
							    conditionType, true);
					}
					// The template is treated as a format string: for "{0} reported {1}", a sensor
					// type named CpuSensor and a data type named CpuData yield "CpuSensor reported
					// CpuData". Unmatched braces make string.Format throw.
					if (sensorType != null)
					{
						variableTextEditor.Text =
							string.Format(
							    System.Globalization.
							    CultureInfo.CurrentCulture,
							    editActionWriteEventLog.MessageTemplate,
							    sensorType.Name,
							    sensorDataType.Name);
					}
					else
					{
						variableTextEditor.Text = editActionWriteEventLog.MessageTemplate;
					}
					enumComboBoxEntryType.SelectedEnum = editActionWriteEventLog.EventLogEntryType;
					serverComputerComboBox.Text = editActionWriteEventLog.UncHost;
				}
			}
		}
		
		public override string Title
		{
			get
			{
				return Cysaren.ServerSentinel.OSLibrary.Properties.Resources.
					AssistanceStepActionEventLogTitle;
			}
		}
		
		public override string SubTitle
		{
			get
			{
				return Cysaren.ServerSentinel.OSLibrary.Properties.Resources.
					AssistanceStepActionEventLogSubTitle;
			}
		}
		
		public override void ApplySettings(object pEditObject)
		{
			base.ApplySettings(pEditObject);
			ActionWriteEventLog editActionWriteEventLog =
				pEditObject as ActionWriteEventLog;
			if (editActionWriteEventLog != null)
			{
				editActionWriteEventLog.UncHost = serverComputerComboBox.Text;
				// The unboxing cast needs SelectedEnum to hold an EventLogEntryType.
				editActionWriteEventLog.EventLogEntryType =
					(EventLogEntryType) enumComboBoxEntryType.SelectedEnum;
				editActionWriteEventLog.MessageTemplate =
					variableTextEditor.Text;
			}
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Child components are released only on explicit disposal, not on finalization.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AssistanceStepActionWriteEventLog));
			this.variableTextEditor = new Cysaren.TemplateEngine.VariableTextEditor();
			this.enumComboBoxEntryType = new Cysaren.Forms.EnumComboBox();
			this.labelEntryType = new System.Windows.Forms.Label();
			this.serverComputerComboBox = new Cysaren.DataModel.UserControls.ServerComputerComboBox();
			this.labelUncHost = new System.Windows.Forms.Label();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.messageLabel = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.serverComputerComboBox)).BeginInit();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// variableTextEditor
			// 
			resources.ApplyResources(this.variableTextEditor, "variableTextEditor");
			this.tableLayoutPanel1.SetColumnSpan(this.variableTextEditor, 2);
			this.variableTextEditor.MultiLine = true;
			this.variableTextEditor.Name = "variableTextEditor";
			// 
			// enumComboBoxEntryType
			// 
			resources.ApplyResources(this.enumComboBoxEntryType, "enumComboBoxEntryType");
			this.enumComboBoxEntryType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.enumComboBoxEntryType.DropDownWidthAutoAdjust = false;
			this.enumComboBoxEntryType.EnumType = typeof(System.Diagnostics.EventLogEntryType);
			this.enumComboBoxEntryType.FormattingEnabled = true;
			this.enumComboBoxEntryType.Items.AddRange(new object[] {
			                                          	resources.GetString("enumComboBoxEntryType.Items"),
			                                          	resources.GetString("enumComboBoxEntryType.Items1"),
			                                          	resources.GetString("enumComboBoxEntryType.Items2"),
			                                          	resources.GetString("enumComboBoxEntryType.Items3"),
			                                          	resources.GetString("enumComboBoxEntryType.Items4")});
			this.enumComboBoxEntryType.Name = "enumComboBoxEntryType";
			this.enumComboBoxEntryType.RemoteResource = null;
			this.enumComboBoxEntryType.SelectedEnumAsText = null;
			// 
			// labelEntryType
			// 
			resources.ApplyResources(this.labelEntryType, "labelEntryType");
			this.labelEntryType.Name = "labelEntryType";
			// 
			// serverComputerComboBox
			// 
			resources.ApplyResources(this.serverComputerComboBox, "serverComputerComboBox");
			this.serverComputerComboBox.DropDownWidthAutoAdjust = false;
			this.serverComputerComboBox.FormattingEnabled = true;
			this.serverComputerComboBox.LowerCase = true;
			this.serverComputerComboBox.Name = "serverComputerComboBox";
			this.serverComputerComboBox.Sorted = true;
			// 
			// labelUncHost
			// 
			resources.ApplyResources(this.labelUncHost, "labelUncHost");
			this.labelUncHost.Name = "labelUncHost";
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.variableTextEditor, 0, 3);
			this.tableLayoutPanel1.Controls.Add(this.enumComboBoxEntryType, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this.serverComputerComboBox, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.labelEntryType, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.labelUncHost, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.messageLabel, 0, 2);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// messageLabel
			// 
			resources.ApplyResources(this.messageLabel, "messageLabel");
			this.messageLabel.Name = "messageLabel";
			// 
			// AssistanceStepActionWriteEventLog
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tableLayoutPanel1);
			this.Name = "AssistanceStepActionWriteEventLog";
			((System.ComponentModel.ISupportInitialize)(this.serverComputerComboBox)).EndInit();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
