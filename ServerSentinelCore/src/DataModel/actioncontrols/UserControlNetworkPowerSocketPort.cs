/*
 * Lets the user choose one power operation for a single outlet, shown as four radio buttons in a
 * group box captioned with the port number. Operation and the buttons stay in step both ways:
 * setting the property checks the matching button, and a user click runs the shared handler, which
 * writes the checked button back into the property.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Cysaren.DataModel.Editors;
using Cysaren.DataModel.Utils.Enums;
using Cysaren.ExtensionMethods;


namespace Cysaren.DataModel.actioncontrols
{
	#region UserControlNetworkPowerSocketPort class

	public class UserControlNetworkPowerSocketPort : UserControl
	{
		#region Constants

		private const string cGroupBoxCaption = "Port {0}";

		#endregion

		#region Constructor
		public UserControlNetworkPowerSocketPort()
		{
			InitializeComponent();
		}

		#endregion

		#region Properties

		public int PortNumber
		{
			get { return m_PortNumber; }
			// Rebuilds the caption from the port pattern on every set, so a changed number shows
			// at once.
			set
			{
				m_PortNumber = value;
				groupBox1.Text = "Port {0}".FormatString(m_PortNumber);
			}
		}
		private int m_PortNumber;

		public SwitchPowerOperations Operation
		{
			get { return m_Operation; }
			// A value outside the four handled cases is stored but leaves the buttons as they
			// were.
			set
			{
				m_Operation = value;

				switch (m_Operation)
				{
					case SwitchPowerOperations.Noop:
						radioButtonNoop.Checked = true;
						break;
					case SwitchPowerOperations.Off:
						radioButtonOff.Checked = true;
						break;
					case SwitchPowerOperations.On:
						radioButtonOn.Checked = true;
						break;
					case SwitchPowerOperations.Interrupt:
						radioButtoninterupt.Checked = true;
						break;
				}
			}
		}
		private SwitchPowerOperations m_Operation;

		#endregion

		#region Event Handlers

		/// <summary>
		/// Wired to all four buttons, so it runs for the button being cleared as well as the one
		/// being checked; it reads the checked state rather than the sender, and re-checking an
		/// already checked button raises no further event.
		/// </summary>
		private void OnRadioButtonCheckedChanged(object sender, EventArgs e)
		{
			if (radioButtonOn.Checked)
				Operation = SwitchPowerOperations.On;
			else if (radioButtonOff.Checked)
				Operation = SwitchPowerOperations.Off;
			else if (radioButtonNoop.Checked)
				Operation = SwitchPowerOperations.Noop;
			else if (radioButtoninterupt.Checked)
				Operation = SwitchPowerOperations.Interrupt;
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Rows are placed by cell, not by Add order: On, Off, Interrupt, then no-op from top to
		/// bottom.
		/// </summary>
		private void InitializeComponent()
		{
			var resources = new ComponentResourceManager(typeof(UserControlNetworkPowerSocketPort));
			groupBox1 = new GroupBox();
			tableLayoutPanel = new TableLayoutPanel();
			radioButtonOn = new RadioButton();
			radioButtonNoop = new RadioButton();
			radioButtoninterupt = new RadioButton();
			radioButtonOff = new RadioButton();
			groupBox1.SuspendLayout();
			tableLayoutPanel.SuspendLayout();
			SuspendLayout();
			// groupBox1
			groupBox1.Controls.Add(tableLayoutPanel);
			resources.ApplyResources(groupBox1, "groupBox1");
			groupBox1.Name = "groupBox1";
			groupBox1.TabStop = false;
			// tableLayoutPanel
			resources.ApplyResources(tableLayoutPanel, "tableLayoutPanel");
			tableLayoutPanel.Controls.Add(radioButtonOn, 0, 0);
			tableLayoutPanel.Controls.Add(radioButtonNoop, 0, 3);
			tableLayoutPanel.Controls.Add(radioButtoninterupt, 0, 2);
			tableLayoutPanel.Controls.Add(radioButtonOff, 0, 1);
			tableLayoutPanel.Name = "tableLayoutPanel";
			// radioButtonOn
			resources.ApplyResources(radioButtonOn, "radioButtonOn");
			radioButtonOn.ForeColor = Color.Green;
			radioButtonOn.Name = "radioButtonOn";
			radioButtonOn.TabStop = true;
			radioButtonOn.UseVisualStyleBackColor = true;
			radioButtonOn.CheckedChanged += OnRadioButtonCheckedChanged;
			// radioButtonNoop
			resources.ApplyResources(radioButtonNoop, "radioButtonNoop");
			radioButtonNoop.Name = "radioButtonNoop";
			radioButtonNoop.TabStop = true;
			radioButtonNoop.UseVisualStyleBackColor = true;
			radioButtonNoop.CheckedChanged += OnRadioButtonCheckedChanged;
			// radioButtoninterupt
			resources.ApplyResources(radioButtoninterupt, "radioButtoninterupt");
			radioButtoninterupt.Name = "radioButtoninterupt";
			radioButtoninterupt.TabStop = true;
			radioButtoninterupt.UseVisualStyleBackColor = true;
			radioButtoninterupt.CheckedChanged += OnRadioButtonCheckedChanged;
			// radioButtonOff
			resources.ApplyResources(radioButtonOff, "radioButtonOff");
			radioButtonOff.ForeColor = Color.Red;
			radioButtonOff.Name = "radioButtonOff";
			radioButtonOff.TabStop = true;
			radioButtonOff.UseVisualStyleBackColor = true;
			radioButtonOff.CheckedChanged += OnRadioButtonCheckedChanged;
			// UserControlNetworkPowerSocketPort
			AutoScaleMode = AutoScaleMode.Inherit;
			Controls.Add(groupBox1);
			MinimumSize = new Size(100, 100);
			Name = "UserControlNetworkPowerSocketPort";
			resources.ApplyResources(this, "$this");
			groupBox1.ResumeLayout(false);
			tableLayoutPanel.ResumeLayout(false);
			tableLayoutPanel.PerformLayout();
			ResumeLayout(false);
		}

		private IContainer components;
		private GroupBox groupBox1;
		private RadioButton radioButtoninterupt;
		private RadioButton radioButtonNoop;
		private RadioButton radioButtonOn;
		private RadioButton radioButtonOff;
		private TableLayoutPanel tableLayoutPanel;

		#endregion
	}

	#endregion
}
