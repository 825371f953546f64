/*
 * A step page that lets the user choose one target computer for a net-send notification action.
 * Assigning the edit object shows a single configured computer in the combo box, and several
 * computers disable it. ApplySettings later writes the combo text back only when the box is still
 * enabled and not empty, so a list of several computers is left as it was.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Cysaren.ServerSentinel.Core.Actions;
using Cysaren.ServerSentinel.Core.Properties;
using Cysaren.DataModel.UserControls;

namespace Cysaren.DataModel.actioncontrols {
    public class AssistanceStepNetSendTarget : AssistanceStepActionNameDescription {
        private IContainer components;
        private ServerComputerComboBox netComputerComboTargetMachine;
        private Label label4;
        private Panel panel1;

        public override string Title {
            get {
                return Resources.AssistanceStepNameDescriptionTitle;
            }
        }


        public override string SubTitle {
            get {
                return Resources.AssistanceStepNameDescriptionSubTitle;
            }
        }


        public override object EditObject {
            get {
                return base.EditObject;
            }
            set {
                base.EditObject = value;

                var actionNetSend = value as ActionNotificationNetSend;
                if (actionNetSend != null) {
                    // With zero computers the combo text stays unchanged and the box stays
                    // enabled.
                    if (actionNetSend.ComputerArray.Length == 1)
                        netComputerComboTargetMachine.Text = actionNetSend.ComputerArray[0];


                    // Disabling the box here stops ApplySettings from replacing a list of several
                    // computers with one name.
                    if (actionNetSend.ComputerArray.Length > 1)
                        netComputerComboTargetMachine.Enabled = false;
                }
            }
        }


        public AssistanceStepNetSendTarget() {
            InitializeComponent();
        }


        public override void ApplySettings(object pEditObject) {

            base.ApplySettings(pEditObject);

            var actionNetSend = pEditObject as ActionNotificationNetSend;
            if (actionNetSend != null) {
                if (netComputerComboTargetMachine.Enabled)
                    if (!string.IsNullOrEmpty(netComputerComboTargetMachine.Text))
                        actionNetSend.Computers = netComputerComboTargetMachine.Text;
            }
        }


        protected override void Dispose(bool disposing) {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }


        /// <summary>
        /// The panel holds the label and combo. SetChildIndex moves the panel to the front of this
        /// control's z-order.
        /// </summary>
        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AssistanceStepNetSendTarget));
            netComputerComboTargetMachine = new ServerComputerComboBox();
            label4 = new Label();
            panel1 = new Panel();
            ((ISupportInitialize)netComputerComboTargetMachine).BeginInit();
            panel1.SuspendLayout();
            SuspendLayout();
            resources.ApplyResources(netComputerComboTargetMachine, "netComputerComboTargetMachine");
            netComputerComboTargetMachine.DropDownWidthAutoAdjust = false;
            netComputerComboTargetMachine.FormattingEnabled = true;
            netComputerComboTargetMachine.Name = "netComputerComboTargetMachine";
            resources.ApplyResources(label4, "label4");
            label4.Name = "label4";
            resources.ApplyResources(panel1, "panel1");
            panel1.Controls.Add(label4);
            panel1.Controls.Add(netComputerComboTargetMachine);
            panel1.Name = "panel1";
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(panel1);
            Name = "AssistanceStepNetSendTarget";
            Controls.SetChildIndex(panel1, 0);
            ((ISupportInitialize)netComputerComboTargetMachine).EndInit();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ResumeLayout(false);
        }
    }
}
