/*
 * A wizard step that shows and edits an ActionSwitchableSocket. Setting EditObject copies the
 * socket's serial number, operation and interrupt delay into the device combo box, the radio
 * buttons and the delay box, and ApplySettings writes them back the same way. The combo box is
 * filled with ClewareApi's switch devices when the step is built and again on every click. Objects
 * of any other type are still passed to the base class but otherwise ignored.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Cysaren.Utils.Forms;
using Cysaren.ServerSentinel.UsbLibrary.Properties;
using Cysaren.ServerSentinel.UsbLibrary.Cleware;
using Cysaren.ServerSentinel.UsbLibrary.Actions;
using SwitchPowerOperations = Cysaren.DataModel.Utils.Enums.SwitchPowerOperations;

namespace Cysaren.ServerSentinel.UsbLibrary.ActionControls
{
    public class AssistanceStepConfigureSwitchableSocket : AssistanceStep
    {
        private System.ComponentModel.IContainer components;
        private RadioButton radioButtonOff;
        private RadioButton radioButtonOn;
        private TableLayoutPanel tableLayoutPanelOperations;
        private RadioButton radioButtonInterrupt;
        private TableLayoutPanel tableLayoutPanel;
        private Label labelStatus;
        private Label labelDevice;
        private ComboBoxClewareDevices comboBoxClewareDevices;
        private Label labelInterruptDelay;
        private NumericUpDown numericUpDownDelay;

        public override object EditObject
        {
            get { return base.EditObject; }

            set
            {
                // The base class always receives the value first, even when it is not a socket
                // action and the rest of the setter is skipped.
                base.EditObject = value;

                ActionSwitchableSocket _actionSwitchableSocket = value as ActionSwitchableSocket;
                if (_actionSwitchableSocket == null)
                    return;

                comboBoxClewareDevices.SelectSensorBySerial(_actionSwitchableSocket.SerialNumber);
                // A state that matches none of the three cases leaves whichever radio button was
                // checked before.
                switch (_actionSwitchableSocket.AdvancedState)
                {
                    case SwitchPowerOperations.PowerOn:
                        radioButtonOn.Checked = true;
                        break;
                    case SwitchPowerOperations.PowerOff:
                        radioButtonOff.Checked = true;
                        break;
                    case SwitchPowerOperations.Interrupt:
                        radioButtonInterrupt.Checked = true;
                        break;
                }

                // NumericUpDown throws when given a value outside its range. The stored delay must
                // therefore be at least the Minimum of 1 set in InitializeComponent and no higher
                // than the control's Maximum.
                numericUpDownDelay.Value = (decimal)_actionSwitchableSocket.InterruptDelay;
            }
        }

        public override string Title
        {
            get { return Properties.Resources.AssistanceStepSwitchableSocketTitle; }
        }

        public override string SubTitle
        {
            get
            {
                return Properties.Resources.AssistanceStepSwitchableSocketSubTitle;
            }
        }

        public override void ApplySettings(object pEditObject)
        {
            base.ApplySettings(pEditObject);

            ActionSwitchableSocket _actionSwitchableSocket = pEditObject as ActionSwitchableSocket;
            if (_actionSwitchableSocket == null)
                return;

            // When no device is selected, the action keeps its previous serial number.
            if (comboBoxClewareDevices.SelectedDevice != null)
            {
                _actionSwitchableSocket.SerialNumber = comboBoxClewareDevices.SelectedDevice.SerialNumber;
            }

            // When no radio button is checked, AdvancedState keeps its previous value.
            if (radioButtonOn.Checked)
            {
                _actionSwitchableSocket.AdvancedState = SwitchPowerOperations.PowerOn;
            }
            else if (radioButtonOff.Checked)
            {
                _actionSwitchableSocket.AdvancedState = SwitchPowerOperations.PowerOff;
            }
            else if (radioButtonInterrupt.Checked)
            {
                _actionSwitchableSocket.AdvancedState = SwitchPowerOperations.Interrupt;
            }
          
            // The delay is written for every operation, not only Interrupt. The cast to int drops
            // any fractional part.
            _actionSwitchableSocket.InterruptDelay = (int)numericUpDownDelay.Value;
        }

        public AssistanceStepConfigureSwitchableSocket()
        {
            InitializeComponent();
            // FillFunc is assigned before the first UpdateComboBox call, so that call already has
            // ClewareApi's ClewareSwitchDevice list to draw from.
            comboBoxClewareDevices.FillFunc = () => { return ClewareApi.Instance.GetDevices<ClewareSwitchDevice>(); };
            comboBoxClewareDevices.UpdateComboBox();
        }

        /// <summary>
        /// The list is reloaded on each click, so the choices are not fixed to the devices present
        /// when the step was built.
        /// </summary>
        private void OnComboBoxClewareDevicesClick(object pSender, EventArgs pArgs)
        {
            comboBoxClewareDevices.UpdateComboBox();
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AssistanceStepConfigureSwitchableSocket));
            this.radioButtonOff = new System.Windows.Forms.RadioButton();
            this.radioButtonOn = new System.Windows.Forms.RadioButton();
            this.radioButtonInterrupt = new System.Windows.Forms.RadioButton();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.labelInterruptDelay = new System.Windows.Forms.Label();
            this.labelStatus = new System.Windows.Forms.Label();
            this.labelDevice = new System.Windows.Forms.Label();
            this.tableLayoutPanelOperations = new System.Windows.Forms.TableLayoutPanel();
            this.comboBoxClewareDevices = new ComboBoxClewareDevices(this.components);
            this.numericUpDownDelay = new System.Windows.Forms.NumericUpDown();
            this.tableLayoutPanel.SuspendLayout();
            this.tableLayoutPanelOperations.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDelay)).BeginInit();
            this.SuspendLayout();
            // 
            // radioButtonOff
            // 
            resources.ApplyResources(this.radioButtonOff, "radioButtonOff");
            this.radioButtonOff.Name = "radioButtonOff";
            this.radioButtonOff.TabStop = true;
            this.radioButtonOff.UseVisualStyleBackColor = true;
            // 
            // radioButtonOn
            // 
            resources.ApplyResources(this.radioButtonOn, "radioButtonOn");
            this.radioButtonOn.Name = "radioButtonOn";
            this.radioButtonOn.TabStop = true;
            this.radioButtonOn.UseVisualStyleBackColor = true;
            // 
            // radioButtonInterrupt
            // 
            resources.ApplyResources(this.radioButtonInterrupt, "radioButtonInterrupt");
            this.radioButtonInterrupt.Name = "radioButtonInterrupt";
            this.radioButtonInterrupt.TabStop = true;
            this.radioButtonInterrupt.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel
            // 
            resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
            this.tableLayoutPanel.Controls.Add(this.labelInterruptDelay, 0, 3);
            this.tableLayoutPanel.Controls.Add(this.labelStatus, 0, 2);
            this.tableLayoutPanel.Controls.Add(this.labelDevice, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.tableLayoutPanelOperations, 1, 2);
            this.tableLayoutPanel.Controls.Add(this.comboBoxClewareDevices, 1, 0);
            this.tableLayoutPanel.Controls.Add(this.numericUpDownDelay, 1, 3);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            // 
            // labelInterruptDelay
            // 
            resources.ApplyResources(this.labelInterruptDelay, "labelInterruptDelay");
            this.labelInterruptDelay.Name = "labelInterruptDelay";
            // 
            // labelStatus
            // 
            resources.ApplyResources(this.labelStatus, "labelStatus");
            this.labelStatus.Name = "labelStatus";
            // 
            // labelDevice
            // 
            resources.ApplyResources(this.labelDevice, "labelDevice");
            this.labelDevice.Name = "labelDevice";
            // 
            // tableLayoutPanelOperations
            // 
            resources.ApplyResources(this.tableLayoutPanelOperations, "tableLayoutPanelOperations");
            this.tableLayoutPanelOperations.Controls.Add(this.radioButtonInterrupt, 0, 2);
            this.tableLayoutPanelOperations.Controls.Add(this.radioButtonOn, 0, 0);
            this.tableLayoutPanelOperations.Controls.Add(this.radioButtonOff, 0, 1);
            this.tableLayoutPanelOperations.Name = "tableLayoutPanelOperations";
            // 
            // comboBoxClewareDevices
            // 
            resources.ApplyResources(this.comboBoxClewareDevices, "comboBoxClewareDevices");
            this.comboBoxClewareDevices.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxClewareDevices.DropDownWidthAutoAdjust = false;
            this.comboBoxClewareDevices.FormattingEnabled = true;
            this.comboBoxClewareDevices.Name = "comboBoxClewareDevices";
            this.comboBoxClewareDevices.Click += new System.EventHandler(this.OnComboBoxClewareDevicesClick);
            // 
            // numericUpDownDelay
            // 
            resources.ApplyResources(this.numericUpDownDelay, "numericUpDownDelay");
            this.numericUpDownDelay.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownDelay.Name = "numericUpDownDelay";
            this.numericUpDownDelay.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // AssistanceStepConfigureSwitchableSocket
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel);
            this.Name = "AssistanceStepConfigureSwitchableSocket";
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.tableLayoutPanelOperations.ResumeLayout(false);
            this.tableLayoutPanelOperations.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDelay)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
