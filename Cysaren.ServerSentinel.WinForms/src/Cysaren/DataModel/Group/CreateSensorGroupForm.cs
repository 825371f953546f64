/*
 * Builds a dialog that either edits a passed-in sensor group or creates a new one under a given
 * parent. The constructor fills the name, description, headline and icon, and prepares the
 * embedded edit control's add list (and, when editing, its remove list). On OK the text is copied
 * onto the group, the group is saved in its own NHibernate session, checked items are appended,
 * and checked items are removed. Each removed sensor or subgroup has its parent cleared and is
 * saved in a fresh session.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Cysaren.DataModel;
using Cysaren.DataModel.Database;
using Cysaren.DataModel.Management;
using Cysaren.DataModel.Service;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.GUI.controls.Groups;
using Cysaren.ServerSentinel.GUI.Properties;
using NHibernate;
using Sensor = Cysaren.ServerSentinel.Core.Sensors.Sensor;

namespace Cysaren.DataModel.Group
{
	#region Class CreateSensorGroupForm

	public class CreateSensorGroupForm : Form
	{
		/// <summary>
		/// In edit mode this is the very instance passed in, so every change made on OK lands on
		/// the caller's object.
		/// </summary>
		private SensorGroup m_CreatedGroup;
		private SensorGroup m_ParentGroup;

		#region Properties

		public SensorGroup CreatedGroup
		{
			get { return m_CreatedGroup; }
			set { m_CreatedGroup = value; }
		}

		public SensorGroup ParentGroup
		{
			get { return m_ParentGroup; }
			set { m_ParentGroup = value; }
		}

		#endregion

		#region Construction and Destruction

		/// <summary>
		/// Create a new sensor group form.
		/// </summary>
		/// <param name="pExistingGroup">The group which should be edited, or null to create a new group.</param>
		/// <param name="pParentGroup">The parent group of the group, or null if there is no valid parent group.</param>
		public CreateSensorGroupForm(SensorGroup pExistingGroup, SensorGroup pParentGroup)
		{
			InitializeComponent();

			ParentGroup = pParentGroup;

			if (pExistingGroup != null)
			{
				CreatedGroup = pExistingGroup;
				userControlGroupEdit1.TextBoxDescription.Text = CreatedGroup.Information;
				userControlGroupEdit1.TextBoxName.Text = CreatedGroup.Name;
				labelHeadLine.Text = Resources.EditTheSensorGroup;
				Text = Resources.EditTheGroup;
				pictureBoxIcon.Image = Resources.folder_32x32;

				//Add all sensors to the lists
				userControlGroupEdit1.SelectSensorListViewAddSensors.InitializeView(CreatedGroup, pParentGroup, true);
				userControlGroupEdit1.SelectSensorListViewRemoveSensors.InitializeView(CreatedGroup, pParentGroup, false);

				// When editing, OK starts enabled only if the edit control's children validate,
				// such as an already present name.
				buttonOK.Enabled = userControlGroupEdit1.ValidateChildren();
			}
			else
			{
				CreatedGroup = new SensorGroup();
				labelHeadLine.Text = Resources.CreateANewSensorGroup;
				Text = Resources.CreateANewGroup;
				pictureBoxIcon.Image = Resources.folder_Add_32x32;

				//Add all existing sensors to the lists
				userControlGroupEdit1.SelectSensorListViewAddSensors.InitializeView(CreatedGroup, pParentGroup, true);
				//Hide the page which allows to remove sensor
				userControlGroupEdit1.RemoveTabPage();
			}

			// Runs in both branches, so an edited group is re-parented to pParentGroup even if it
			// had another parent, and a null argument clears its parent.
			CreatedGroup.ParentGroup = ParentGroup;
		}

		#endregion

		private void OnTextBoxNameValidated(object sender, EventArgs e)
		{
			// An empty name disables OK, but a whitespace-only name still enables it.
			buttonOK.Enabled = !string.IsNullOrEmpty(userControlGroupEdit1.TextBoxName.Text);
		}

		/// <summary>
		/// OK Button has been clicked.
		/// Store the new group.
		/// </summary>
		private void OnButtonOKClick(object sender, EventArgs e)
		{
			CreatedGroup.Name = userControlGroupEdit1.TextBoxName.Text;
			CreatedGroup.Information = userControlGroupEdit1.TextBoxDescription.Text;

			//Save the new stuff in the database
			DatabaseOperationSaveSensorGroup saveop = new DatabaseOperationSaveSensorGroup(CreatedGroup);
			// Each database operation gets its own short-lived session, disposed as soon as the
			// save returns.
			using (ISession session = WatchConfig.Instance.SessionFactory.OpenSession())
			{
				saveop.PerformOperation(session);
			}

			//Add the selected sensors and groups
			foreach (object itemToAdd in userControlGroupEdit1.SelectSensorListViewAddSensors.SelectedSensorsAndGroups)
			{
				Sensor sensorToAdd = null;
				SensorGroup groupToAdd = null;

				// Items are either a Sensor or a SensorGroup, and anything else falls through both
				// casts and is skipped.
				sensorToAdd = itemToAdd as Sensor;
				if (sensorToAdd != null)
				{
					CreatedGroup.AppendSensor(sensorToAdd);
				}
				else
				{
					groupToAdd = itemToAdd as SensorGroup;
					if (groupToAdd != null)
					{
						CreatedGroup.AppendSensorGroup(groupToAdd);
					}
				}
			}

			foreach (object itemToRemove in userControlGroupEdit1.SelectSensorListViewRemoveSensors.SelectedSensorsAndGroups)
			{
				Sensor sensorToRemove = null;
				SensorGroup groupToRemove = null;

				sensorToRemove = itemToRemove as Sensor;
				if (sensorToRemove != null)
				{
					CreatedGroup.RemoveSensor(sensorToRemove);
					// The parent is cleared before saving so the sensor is stored as detached.
					sensorToRemove.ParentGroup = null;
					DatabaseOperationSaveSensor saveOP = new DatabaseOperationSaveSensor(sensorToRemove);
					using (ISession session = WatchConfig.Instance.SessionFactory.OpenSession())
					{
						saveOP.PerformOperation(session);
					}
				}
				else
				{
					groupToRemove = itemToRemove as SensorGroup;
					if (groupToRemove != null)
					{
						CreatedGroup.RemoveSensorGroup(groupToRemove);
						// The edited group heads the remove list and is no subgroup of its own.
						if (groupToRemove != CreatedGroup)
						{
							groupToRemove.ParentGroup = null;
							DatabaseOperationSaveSensorGroup saveGroupOP = new DatabaseOperationSaveSensorGroup(groupToRemove);
							using (ISession session = WatchConfig.Instance.SessionFactory.OpenSession())
							{
								saveGroupOP.PerformOperation(session);
							}
						}
					}
				}
			}

			// Setting DialogResult before Close makes ShowDialog return OK to the caller.
			DialogResult = DialogResult.OK;
			Close();
		}

		#region Control Event Handling

		/// <summary>
		/// Cancel Button has been clicked.
		/// Close the form.
		/// </summary>
		private void OnButtonCancelClick(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		#endregion Control Event Handling

		private void OnPanelHeadlinePaint(object pSender, PaintEventArgs pArgs)
		{
			// The gradient is skipped in the designer.
			if (DesignMode) { return; }

			// The rectangle starts at the panel's own origin, so the gradient runs over the whole
			// panel from LightSteelBlue at the top to White at the bottom.
			Rectangle parentRectance = new Rectangle(new Point(0, 0), ((Panel) pSender).Size);

			using (LinearGradientBrush gradientBrush = new LinearGradientBrush(parentRectance, Color.LightSteelBlue, Color.White, LinearGradientMode.Vertical))
			{
				pArgs.Graphics.FillRectangle(gradientBrush, parentRectance);
			}
		}

		private void OnShown(object sender, EventArgs e)
		{
			// Focus is set on Shown rather than in the constructor because a control must be
			// visible to take focus.
			userControlGroupEdit1.TextBoxName.Focus();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The table holds the headline in row 0, the divider in row 1 and the edit control in row
		/// 2, with OK in column 0 and Cancel in column 1 of row 3. AcceptButton and CancelButton
		/// bind Enter and Escape to these buttons.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreateSensorGroupForm));
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.panelLine = new System.Windows.Forms.Panel();
			this.panelHeadline = new System.Windows.Forms.Panel();
			this.labelHeadLine = new System.Windows.Forms.Label();
			this.pictureBoxIcon = new System.Windows.Forms.PictureBox();
			this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.userControlGroupEdit1 = new Cysaren.ServerSentinel.GUI.controls.Groups.UserControlGroupEdit();
			this.panelHeadline.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxIcon)).BeginInit();
			this.tableLayoutPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.Image = global::Cysaren.ServerSentinel.GUI.Properties.Resources.close16;
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.OnButtonCancelClick);
			// 
			// buttonOK
			// 
			resources.ApplyResources(this.buttonOK, "buttonOK");
			this.buttonOK.Image = global::Cysaren.ServerSentinel.GUI.Properties.Resources.ok16;
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.OnButtonOKClick);
			// 
			// panelLine
			// 
			resources.ApplyResources(this.panelLine, "panelLine");
			this.tableLayoutPanel.SetColumnSpan(this.panelLine, 2);
			this.panelLine.Name = "panelLine";
			// 
			// panelHeadline
			// 
			this.tableLayoutPanel.SetColumnSpan(this.panelHeadline, 2);
			this.panelHeadline.Controls.Add(this.labelHeadLine);
			this.panelHeadline.Controls.Add(this.pictureBoxIcon);
			resources.ApplyResources(this.panelHeadline, "panelHeadline");
			this.panelHeadline.Name = "panelHeadline";
			this.panelHeadline.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPanelHeadlinePaint);
			// 
			// labelHeadLine
			// 
			resources.ApplyResources(this.labelHeadLine, "labelHeadLine");
			this.labelHeadLine.BackColor = System.Drawing.Color.Transparent;
			this.labelHeadLine.Name = "labelHeadLine";
			// 
			// pictureBoxIcon
			// 
			this.pictureBoxIcon.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.pictureBoxIcon, "pictureBoxIcon");
			this.pictureBoxIcon.Image = global::Cysaren.ServerSentinel.GUI.Properties.Resources.folder_32x32;
			this.pictureBoxIcon.Name = "pictureBoxIcon";
			this.pictureBoxIcon.TabStop = false;
			// 
			// tableLayoutPanel
			// 
			resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
			this.tableLayoutPanel.Controls.Add(this.userControlGroupEdit1, 0, 2);
			this.tableLayoutPanel.Controls.Add(this.buttonCancel, 1, 3);
			this.tableLayoutPanel.Controls.Add(this.buttonOK, 0, 3);
			this.tableLayoutPanel.Controls.Add(this.panelLine, 0, 1);
			this.tableLayoutPanel.Controls.Add(this.panelHeadline, 0, 0);
			this.tableLayoutPanel.Name = "tableLayoutPanel";
			// 
			// userControlGroupEdit1
			// 
			this.tableLayoutPanel.SetColumnSpan(this.userControlGroupEdit1, 2);
			resources.ApplyResources(this.userControlGroupEdit1, "userControlGroupEdit1");
			this.userControlGroupEdit1.Name = "userControlGroupEdit1";
			this.userControlGroupEdit1.Validated += new System.EventHandler(this.OnTextBoxNameValidated);
			// 
			// CreateSensorGroupForm
			// 
			this.AcceptButton = this.buttonOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.Controls.Add(this.tableLayoutPanel);
			this.Name = "CreateSensorGroupForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Shown += new System.EventHandler(this.OnShown);
			this.panelHeadline.ResumeLayout(false);
			this.panelHeadline.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxIcon)).EndInit();
			this.tableLayoutPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Panel panelLine;
		private System.Windows.Forms.Panel panelHeadline;
		private System.Windows.Forms.Label labelHeadLine;
		private System.Windows.Forms.PictureBox pictureBoxIcon;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
		private Cysaren.ServerSentinel.GUI.controls.Groups.UserControlGroupEdit userControlGroupEdit1;
	}

	#endregion Class CreateSensorGroupForm
}
