/*
 * A settings step that edits a WindowsServiceManagementAction: which service operation to run,
 * which service it targets and whether dependencies are handled. Assigning EditObject copies the
 * action's values into the controls, and ApplySettings copies the control values back into a given
 * action. Opening the service list queries Win32_Service over WMI with the account host and
 * credentials from the base class, then fills the list sorted by display name. Changing the
 * operation enables the dependency checkbox only for Stop and Restart.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using Cysaren.DataModel.sensorcontrols;
using Cysaren.Forms;
using Cysaren.ServerSentinel.Core.Management;
using Cysaren.ServerSentinel.Management.CIMV2;
using Cysaren.ServerSentinel.OSLibrary.Actions;
using Cysaren.ServerSentinel.OSLibrary.actioncontrols;
using Cysaren.DataModel.Utils;
using Cysaren.ServerSentinel.OSLibrary.Properties;
using System.Globalization;

#endregion

namespace Cysaren.SensorLibrary.ActionControls
{
	public class AssistanceStepActionManageService : AssistanceStepActionWmi
	{
		private IContainer components;
		private GroupBox groupBoxServiceOptions;
		private Label label2;
		private Label label1;
		private EnumComboBox enumComboBox1;
		private CysarenComboBox cysarenComboBoxServiceSelect;
		private Panel panel;
		private CheckBox handleDependenciesCheckBox;
		private ToolTip toolTip;

		public AssistanceStepActionManageService()
		{
			// InitializeComponent sets EnumType and RemoteResource to null, so both must be
			// assigned after it for the combo to list ServiceOperation values.
			this.InitializeComponent();
			this.enumComboBox1.EnumType = typeof(ServiceOperation);
			this.enumComboBox1.RemoteResource = Cysaren.DataModel.Utils.RemoteResourceHelper.RemoteResourceInstance;
		}


		public override object EditObject
		{
			get
			{
			    return base.EditObject;
			}
            set
			{
				// If value is not a WindowsServiceManagementAction, the controls keep whatever
				// they showed before.
				base.EditObject = value;
				
#pragma warning disable 618,612
			    var editActionObject = value as WindowsServiceManagementAction;
#pragma warning restore 618,612
				if (editActionObject == null) return;
				enumComboBox1.SelectedEnum = editActionObject.TypeOfOperation;
				// The list is only filled when it drops down, so the stored name is shown as plain
				// text rather than as a selected item.
				cysarenComboBoxServiceSelect.Text = editActionObject.ServiceName;
				handleDependenciesCheckBox.Checked = editActionObject.HandleDependencies;
			}
		}


        public override string Title
        {
            get
            {
                return Cysaren.ServerSentinel.OSLibrary.Properties.Resources.AssistanceStepActionManageService_Title;
            }
        }

        public override string SubTitle
        {
            get
            {
                return Cysaren.ServerSentinel.OSLibrary.Properties.Resources.AssistanceStepActionManageService_SubTitle;
            }
        }

		public override void ApplySettings(object pEditObject)
		{
			base.ApplySettings(pEditObject);

#pragma warning disable 618,612
		    var editActionObject = pEditObject as WindowsServiceManagementAction;
#pragma warning restore 618,612
            if (editActionObject == null) return;
			editActionObject.TypeOfOperation = (ServiceOperation)enumComboBox1.SelectedEnum;

            // A picked item yields its Name rather than the combo's visible text, while typed text
            // is stored as entered.
            ServiceComboBoxItem item = cysarenComboBoxServiceSelect.SelectedItem as ServiceComboBoxItem;
            if (item != null)
            {
                editActionObject.ServiceName = item.Name;
            }
            else
            {
                editActionObject.ServiceName = cysarenComboBoxServiceSelect.Text;
            }

			editActionObject.HandleDependencies = handleDependenciesCheckBox.Checked;
		}

		private void OnComboBoxServiceSelectDropDown(object pSender, EventArgs pArgs)
		{
			Cysaren.DataModel.Utils.ApplicationStatus.Instance.CursorSet(Cursors.WaitCursor);

			try
			{
				// The list is cleared and queried again on every opening, so repeated openings do
				// not duplicate entries.
				cysarenComboBoxServiceSelect.Items.Clear();

                string host = AccountHost;
                // A host that starts with the prefix from WmiProcessSensorData.Ⴅ, compared
                // ignoring case, loses its first two characters before the session is built.
                if (host.StartsWith(Cysaren.ServerSentinel.OSLibrary.Sensors.WmiProcessSensorData.Ⴅ(1, 1286010056, '\u001D'), StringComparison.OrdinalIgnoreCase))
                {
                    host = host.Substring(2);
                }
                WmiSession session = new WmiSession(host, AccountUsername, AccountPassword, Domain);

                // The projection fetches only DisplayName and Name for each service.
                IList<Win32_Service> serviceList = session.Query<Win32_Service>().Select(s => s.DisplayName, s => s.Name).ToList();

				ServiceComboBoxItem[] items = serviceList.Select( x => new ServiceComboBoxItem(x.Name, x.DisplayName) ).OrderBy(x => x.DisplayName).ToArray();
                cysarenComboBoxServiceSelect.Items.AddRange(items);
            }
			catch (Exception exception)
			{
				// Any failure (connection, credentials or query) ends here with an empty list, and
				// the message shows the unmodified AccountHost.
				MessageBox.Show(
					string.Format(CultureInfo.CurrentCulture, Cysaren.ServerSentinel.OSLibrary.Properties.Resources.AssistanceActionWmiService_ErrorOccuredMessage, AccountHost, exception.Message),
					Cysaren.ServerSentinel.OSLibrary.Properties.Resources.AssistanceActionWmiService_ErrorOccured, 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Error);
			}
			finally
			{
				// Runs on success and failure alike, so the wait cursor never stays set.
				Cysaren.DataModel.Utils.ApplicationStatus.Instance.CursorReset();
			}
		}

		private void OnServiceOperationEnumComboBoxSelectedIndexChanged(object pSender, EventArgs pEventArgs)
		{
			ServiceOperation serviceOperation = (ServiceOperation)this.enumComboBox1.SelectedEnum;
			if (serviceOperation == ServiceOperation.Stop)
			{
				this.handleDependenciesCheckBox.Enabled = true;
			}
			else if (serviceOperation == ServiceOperation.Restart)
			{
				this.handleDependenciesCheckBox.Enabled = true;
			}
			else
			{
				// Unchecking as well as disabling makes ApplySettings write HandleDependencies as
				// false for every operation other than Stop and Restart.
				this.handleDependenciesCheckBox.Enabled = false;
				this.handleDependenciesCheckBox.Checked = false;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Creates and lays out the controls, loads their localized resources and wires the
		/// DropDown and SelectedIndexChanged handlers.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AssistanceStepActionManageService));
            this.groupBoxServiceOptions = new System.Windows.Forms.GroupBox();
            this.handleDependenciesCheckBox = new System.Windows.Forms.CheckBox();
            this.cysarenComboBoxServiceSelect = new Cysaren.Forms.CysarenComboBox();
            this.enumComboBox1 = new Cysaren.Forms.EnumComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panel = new System.Windows.Forms.Panel();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.groupBoxServiceOptions.SuspendLayout();
            this.panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxServiceOptions
            // 
            resources.ApplyResources(this.groupBoxServiceOptions, "groupBoxServiceOptions");
            this.groupBoxServiceOptions.Controls.Add(this.handleDependenciesCheckBox);
            this.groupBoxServiceOptions.Controls.Add(this.cysarenComboBoxServiceSelect);
            this.groupBoxServiceOptions.Controls.Add(this.enumComboBox1);
            this.groupBoxServiceOptions.Controls.Add(this.label2);
            this.groupBoxServiceOptions.Controls.Add(this.label1);
            this.groupBoxServiceOptions.Name = "groupBoxServiceOptions";
            this.groupBoxServiceOptions.TabStop = false;
            // 
            // handleDependenciesCheckBox
            // 
            resources.ApplyResources(this.handleDependenciesCheckBox, "handleDependenciesCheckBox");
            this.handleDependenciesCheckBox.Name = "handleDependenciesCheckBox";
            this.toolTip.SetToolTip(this.handleDependenciesCheckBox, resources.GetString("handleDependenciesCheckBox.ToolTip"));
            this.handleDependenciesCheckBox.UseVisualStyleBackColor = true;
            // 
            // cysarenComboBoxServiceSelect
            // 
            resources.ApplyResources(this.cysarenComboBoxServiceSelect, "cysarenComboBoxServiceSelect");
            this.cysarenComboBoxServiceSelect.FormattingEnabled = true;
            this.cysarenComboBoxServiceSelect.Name = "cysarenComboBoxServiceSelect";
            this.cysarenComboBoxServiceSelect.DropDown += new System.EventHandler(this.OnComboBoxServiceSelectDropDown);
            // 
            // enumComboBox1
            // 
            resources.ApplyResources(this.enumComboBox1, "enumComboBox1");
            this.enumComboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.enumComboBox1.EnumType = null;
            this.enumComboBox1.FormattingEnabled = true;
            this.enumComboBox1.Name = "enumComboBox1";
            this.enumComboBox1.RemoteResource = null;
            this.enumComboBox1.SelectedEnumAsText = null;
            this.enumComboBox1.SelectedIndexChanged += new System.EventHandler(this.OnServiceOperationEnumComboBoxSelectedIndexChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // panel
            // 
            resources.ApplyResources(this.panel, "panel");
            this.panel.Controls.Add(this.groupBoxServiceOptions);
            this.panel.Name = "panel";
            // 
            // AssistanceStepActionManageService
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.panel);
            this.Name = "AssistanceStepActionManageService";
            resources.ApplyResources(this, "$this");
            this.Controls.SetChildIndex(this.panel, 0);
            this.groupBoxServiceOptions.ResumeLayout(false);
            this.groupBoxServiceOptions.PerformLayout();
            this.panel.ResumeLayout(false);
            this.panel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
