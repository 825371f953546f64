/*
 * Shows an OID tree (hosted in a group box) with Close and Choose buttons, and forwards loading
 * and tree setup calls to the inner tree view. LoadMainView must run before either button is used,
 * because the click handlers and the SnmpForm and SnmpSensor chain read the stored OidView. Close
 * shuts that view and shows the sensor edit form again. Choose selects or deselects the tree's
 * current node, depending on the button's caption.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Cysaren.ServerSentinel.NetworkLibrary.Sensors;
using Cysaren.ServerSentinel.NetworkLibrary.Properties;

namespace Cysaren.DataModel.Sensors.Snmp.Controls
{
	public class UserControlTreeWalk : UserControl
	{
		private OidView m_Main;
		private System.ComponentModel.IContainer components;
		private UserControlTreeView userControlTreeView;
		private System.Windows.Forms.Button button_Close;
		private System.Windows.Forms.Button button_Choose;
		private System.Windows.Forms.GroupBox oidTreeGroupBox;

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		OidView Main
		{
			get { return this.m_Main; }
			set { this.m_Main = value; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		EditSensorRequest SnmpForm
		{
			// Reads through Main, so this throws if LoadMainView has not stored a view yet.
			get { return this.Main.SnmpForm; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		SnmpRequestSensor SnmpSensor
		{
			get { return this.SnmpForm.SnmpSensor; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool SelectButtonEnabled
		{
			get { return this.button_Choose.Enabled; }
			set { this.button_Choose.Enabled = value; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string SelectButtonText
		{
			// The caption is also the mode flag: OnButtonChooseClick decides between select and
			// deselect by comparing this text.
			get { return this.button_Choose.Text; }
			set { this.button_Choose.Text = value; }
		}

		public UserControlTreeWalk()
		{
			this.InitializeComponent();
		}

		public void LoadMainView(OidView pMain)
		{
			// Main is stored here because the Close handler and the SnmpForm property read it
			// later.
			this.Main = pMain;
			this.userControlTreeView.LoadMainView(pMain);
		}

		public void UpdateSelectedOid()
		{
			this.userControlTreeView.UpdateSelectedOid();
		}

		public void InitTree(bool pRecreate)
		{
			this.userControlTreeView.InitTree(pRecreate);
		}

		public void InitTree()
		{
			this.userControlTreeView.InitTree();
		}

		#region Event Handling

		private void OnButtonCloseClick(object pSender, EventArgs pArgs)
		{
			// The OID view is closed first, and then the edit form it came from is shown again.
			this.Main.Close();
			this.SnmpForm.Show();
		}

		private void OnButtonChooseClick(object pSender, EventArgs pArgs)
		{
			// Only an exact match with the localized Deselect resource deselects; any other
			// caption selects.
			if (this.button_Choose.Text.Equals(Resources.Deselect))
			{
				this.userControlTreeView.DeselectItem(this.userControlTreeView.SelectedNode);
			}
			else
			{
				this.userControlTreeView.SelectItem(this.userControlTreeView.SelectedNode);
			}
			// Focus goes back to the tree so keyboard navigation continues after the click.
			this.userControlTreeView.Focus();
		}
		#endregion

		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlTreeWalk));
			this.button_Close = new System.Windows.Forms.Button();
			this.button_Choose = new System.Windows.Forms.Button();
			this.userControlTreeView = new Cysaren.DataModel.Sensors.Snmp.Controls.UserControlTreeView();
			this.oidTreeGroupBox = new System.Windows.Forms.GroupBox();
			this.oidTreeGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// button_Close
			// 
			resources.ApplyResources(this.button_Close, "button_Close");
			this.button_Close.Name = "button_Close";
			this.button_Close.Click += new System.EventHandler(this.OnButtonCloseClick);
			// 
			// button_Choose
			// 
			resources.ApplyResources(this.button_Choose, "button_Choose");
			this.button_Choose.Name = "button_Choose";
			this.button_Choose.Click += new System.EventHandler(this.OnButtonChooseClick);
			// 
			// userControlTreeView
			// 
			resources.ApplyResources(this.userControlTreeView, "userControlTreeView");
			this.userControlTreeView.Name = "userControlTreeView";
			// 
			// oidTreeGroupBox
			// 
			resources.ApplyResources(this.oidTreeGroupBox, "oidTreeGroupBox");
			this.oidTreeGroupBox.Controls.Add(this.userControlTreeView);
			this.oidTreeGroupBox.Name = "oidTreeGroupBox";
			this.oidTreeGroupBox.TabStop = false;
			// 
			// UserControlTreeWalk
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.oidTreeGroupBox);
			this.Controls.Add(this.button_Close);
			this.Controls.Add(this.button_Choose);
			this.Name = "UserControlTreeWalk";
			this.oidTreeGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
