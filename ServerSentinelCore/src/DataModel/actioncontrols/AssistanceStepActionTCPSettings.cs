/*
 * Copies four ActionTCP values into form controls and back again. Assigning EditObject fills the
 * host box, the port and delay spinners and the wait checkbox. ApplySettings later writes the
 * current control values into the given object. Both first pass the object to the base step, then
 * ignore anything that is not an ActionTCP. The constructor runs InitializeComponent first because
 * both paths use the controls it creates.
 */
#region

using System.ComponentModel;
using System.Windows.Forms;
using Cysaren.ServerSentinel.Core.Actions;
using Cysaren.ServerSentinel.Core.Properties;
using Cysaren.Utils.Forms;

#endregion


namespace Cysaren.DataModel.actioncontrols
{
    /// <summary>
    /// A wizard step for a TCP action: the host assigns EditObject to load the controls, the user
    /// edits them, and ApplySettings copies them into whichever ActionTCP it is handed, even one
    /// other than the object loaded. Title and SubTitle come from the Resources strings.
    /// </summary>
    public class AssistanceStepActionTCPSettings : AssistanceStep
    {
        #region InstanceFields

        /// <summary>
        /// Created in InitializeComponent and released by Dispose only when disposing is true.
        /// </summary>
        private IContainer components;
        private ToolTip toolTip1;
        private GroupBox groupBoxExecAccountOptions;
        private TableLayoutPanel tableLayoutPanelAccount;
        /// <summary>
        /// Spans both columns of tableLayoutPanelAccount, above the delay label and spinner.
        /// </summary>
        private CheckBox checkBoxWaitForInput;
        private Label labelDelay;
        private GroupBox groupBoxExecOptions;
        private TableLayoutPanel tableLayoutPanelOptions;
        private Label labelHost;
        private Label labelPort;
        private TableLayoutPanel tableLayoutPanel;
        private TextBox textBoxHost;
        private NumericUpDown numericUpDownDelay;
        /// <summary>
        /// Starts at 100 until an ActionTCP is loaded; its minimum is the default of 0.
        /// </summary>
        private NumericUpDown numericUpDownPort;

        #endregion

        #region Ctor

        public AssistanceStepActionTCPSettings()
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        public override string Title
        {
            get { return Resources.AssistanceStepActionTCPTitle; }
        }

        public override string SubTitle
        {
            get { return Resources.AssistanceStepActionTCPSubTitle; }
        }

        #endregion

        #region Overrides

        public override object EditObject
        {
            get => base.EditObject;
            // The base step keeps any value, but the controls change only for an ActionTCP, so
            // other objects leave the previous entries on screen.
            set
            {
                base.EditObject = value;

                var actionTCP = value as ActionTCP;

                if (actionTCP == null) return;

                // The action's Port must lie within 0–65535 and its Delay within 100–60000, the
                // ranges set in InitializeComponent, or assigning Value throws.
                numericUpDownPort.Value = actionTCP.Port;
                // Assigning null to TextBox.Text leaves an empty string, so a null Host comes back
                // from ApplySettings as empty.
                textBoxHost.Text = actionTCP.Host;
                checkBoxWaitForInput.Checked = actionTCP.WaitForInput;
                numericUpDownDelay.Value = actionTCP.Delay;
            }
        }

        public override void ApplySettings(object pEditObject)
        {
            // The base step handles the object first, before this method returns early for any
            // other type.
            base.ApplySettings(pEditObject);

            var actionTCP = pEditObject as ActionTCP;

            if (actionTCP == null) return;

            // Both spinner ranges fit in an int, so these casts cannot overflow.
            actionTCP.Port = (int) numericUpDownPort.Value;
            actionTCP.Host = textBoxHost.Text;
            actionTCP.WaitForInput = checkBoxWaitForInput.Checked;
            // The spinners show no decimal places by default, so the cast normally sees a whole
            // number.
            actionTCP.Delay = (int) numericUpDownDelay.Value;
        }

        #endregion

        #region InstanceMethods

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    // The container owns toolTip1, so this also releases the tooltip.
                    components.Dispose();
                }
            }

            // Runs whether or not disposing is true, so the base class can release its own
            // resources.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout and the spinners' initialization are suspended until the end, so the properties
        /// below can be set in any order and layout runs only once. ApplyResources sets each
        /// control's localized text, size and position from this class's resources, using the
        /// control's name as the key.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            toolTip1 = new ToolTip(components);

            var resources = new System.ComponentModel.ComponentResourceManager(typeof(AssistanceStepActionTCPSettings));
            checkBoxWaitForInput = new CheckBox();
            groupBoxExecAccountOptions = new GroupBox();
            tableLayoutPanelAccount = new TableLayoutPanel();
            labelDelay = new Label();
            numericUpDownDelay = new NumericUpDown();
            groupBoxExecOptions = new GroupBox();
            tableLayoutPanelOptions = new TableLayoutPanel();
            numericUpDownPort = new NumericUpDown();
            textBoxHost = new TextBox();
            labelHost = new Label();
            labelPort = new Label();
            tableLayoutPanel = new TableLayoutPanel();
            groupBoxExecAccountOptions.SuspendLayout();
            tableLayoutPanelAccount.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(numericUpDownDelay)).BeginInit();
            groupBoxExecOptions.SuspendLayout();
            tableLayoutPanelOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(numericUpDownPort)).BeginInit();
            tableLayoutPanel.SuspendLayout();
            SuspendLayout();
            // 
            // checkBoxWaitForInput
            // 
            tableLayoutPanelAccount.SetColumnSpan(checkBoxWaitForInput, 2);
            resources.ApplyResources(checkBoxWaitForInput, "checkBoxWaitForInput");
            checkBoxWaitForInput.Name = "checkBoxWaitForInput";
            toolTip1.SetToolTip(checkBoxWaitForInput, resources.GetString("checkBoxWaitForInput.ToolTip"));
            checkBoxWaitForInput.UseVisualStyleBackColor = true;
            // 
            // groupBoxExecAccountOptions
            // 
            groupBoxExecAccountOptions.Controls.Add(tableLayoutPanelAccount);
            resources.ApplyResources(groupBoxExecAccountOptions, "groupBoxExecAccountOptions");
            groupBoxExecAccountOptions.Name = "groupBoxExecAccountOptions";
            groupBoxExecAccountOptions.TabStop = false;
            // 
            // tableLayoutPanelAccount
            // 
            resources.ApplyResources(tableLayoutPanelAccount, "tableLayoutPanelAccount");
            tableLayoutPanelAccount.Controls.Add(checkBoxWaitForInput, 0, 0);
            tableLayoutPanelAccount.Controls.Add(labelDelay, 0, 1);
            tableLayoutPanelAccount.Controls.Add(numericUpDownDelay, 1, 1);
            tableLayoutPanelAccount.Name = "tableLayoutPanelAccount";
            // 
            // labelDelay
            // 
            resources.ApplyResources(labelDelay, "labelDelay");
            labelDelay.Name = "labelDelay";
            // 
            // numericUpDownDelay
            // 
            resources.ApplyResources(numericUpDownDelay, "numericUpDownDelay");
            numericUpDownDelay.Maximum = new decimal(new int[] {60000,0,0,0});
            numericUpDownDelay.Minimum = new decimal(new int[] {100,0,0,0});
            numericUpDownDelay.Name = "numericUpDownDelay";
            numericUpDownDelay.Value = new decimal(new int[] {100,0,0,0});
            // 
            // groupBoxExecOptions
            // 
            groupBoxExecOptions.Controls.Add(tableLayoutPanelOptions);
            resources.ApplyResources(groupBoxExecOptions, "groupBoxExecOptions");
            groupBoxExecOptions.Name = "groupBoxExecOptions";
            groupBoxExecOptions.TabStop = false;
            // 
            // tableLayoutPanelOptions
            // 
            resources.ApplyResources(tableLayoutPanelOptions, "tableLayoutPanelOptions");
            tableLayoutPanelOptions.Controls.Add(numericUpDownPort, 1, 1);
            tableLayoutPanelOptions.Controls.Add(textBoxHost, 1, 0);
            tableLayoutPanelOptions.Controls.Add(labelHost, 0, 0);
            tableLayoutPanelOptions.Controls.Add(labelPort, 0, 1);
            tableLayoutPanelOptions.Name = "tableLayoutPanelOptions";
            // 
            // numericUpDownPort
            // 
            resources.ApplyResources(numericUpDownPort, "numericUpDownPort");
            numericUpDownPort.Maximum = new decimal(new int[] {65535,0,0,0});
            numericUpDownPort.Name = "numericUpDownPort";
            numericUpDownPort.Value = new decimal(new int[] {100,0,0,0});
            // 
            // textBoxHost
            // 
            resources.ApplyResources(textBoxHost, "textBoxHost");
            textBoxHost.Name = "textBoxHost";
            // 
            // labelHost
            // 
            resources.ApplyResources(labelHost, "labelHost");
            labelHost.Name = "labelHost";
            // 
            // labelPort
            // 
            resources.ApplyResources(labelPort, "labelPort");
            labelPort.Name = "labelPort";
            // 
            // tableLayoutPanel
            // 
            resources.ApplyResources(tableLayoutPanel, "tableLayoutPanel");
            tableLayoutPanel.Controls.Add(groupBoxExecOptions, 0, 0);
            tableLayoutPanel.Controls.Add(groupBoxExecAccountOptions, 0, 1);
            tableLayoutPanel.Name = "tableLayoutPanel";
            // 
            // AssistanceStepActionTCPSettings
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Inherit;
            Controls.Add(tableLayoutPanel);
            Name = "AssistanceStepActionTCPSettings";
            groupBoxExecAccountOptions.ResumeLayout(false);
            tableLayoutPanelAccount.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(numericUpDownDelay)).EndInit();
            groupBoxExecOptions.ResumeLayout(false);
            tableLayoutPanelOptions.ResumeLayout(false);
            tableLayoutPanelOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(numericUpDownPort)).EndInit();
            tableLayoutPanel.ResumeLayout(false);
            ResumeLayout(false);

        }

        #endregion
    }
}
