using System;
using System.ComponentModel;
using System.Windows.Forms;

using Cysaren.DataModel.Snmp;
using Cysaren.ServerSentinel.NetworkLibrary.Actions;


namespace Cysaren.DataModel.Actions.Snmp.Controls
{
    /// <summary>
    /// Configuration step for the snmp action.
    /// </summary>
    public partial class AssistanceStepActionSnmpConfig : AssistanceStepContainer
    {
        #region Src

        #region Private member

        /// <summary>
        /// Flag, if the value of the user input differs from the action's current value.
        /// </summary>
        private bool m_SettingsChanged;

        #endregion

        #region Public properties

        /// <summary>
        /// Specifies the title of this step.
        /// </summary>
        public override string Title
        {
            get
            {
                return Cysaren.ServerSentinel.NetworkLibrary.Properties.Resources.ActionHeader;
            }
        }

        /// <summary>
        /// Specifies the subtitle of this step.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string SubTitle
        {
            get
            {
                return Cysaren.ServerSentinel.NetworkLibrary.Properties.Resources.ActionFirstStep;
            }
        }

        /// <summary>
        /// Gets the assistance form.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AssistanceFormActionSnmp AssistanceForm
        {
            get
            {
                return (AssistanceFormActionSnmp)this.AssistanceParent;
            }
        }

        /// <summary>
        /// The action used within this wizard step.
        /// </summary>
        public override object EditObject
        {
            get
            {
                return base.EditObject;
            }
            set
            {
                base.EditObject = value;

                // Set initial values
                ActionSnmp lActive = value as ActionSnmp;
                if (lActive != null)
                {
                    // Community
                    this.textBoxCommunity.Text = lActive.Community;

                    // Target
                    netComputerComboBoxHost.SelectedIndex = 0;                    
                    ((Cysaren.Net.NetComputerComboBox)netComputerComboBoxHost).Text = lActive.IP;

                    // Port
                    this.numericUpDownPort.Value = lActive.Port;

                    // SNMP Version
                    int lIndex = 1;
                    if (lActive.SnmpVersion == SnmpSource.SnmpVersion.Version1)
                        lIndex = 0;
                    else if (lActive.SnmpVersion == SnmpSource.SnmpVersion.Version2c)
                        lIndex = 1;
                    else if (lActive.SnmpVersion == SnmpSource.SnmpVersion.Version3)
                        lIndex = 2;

                    if (this.IsHandleCreated == true)
                        this.Invoke(new SetComboBoxDelegate(this.SetComboBox), new object[] { lIndex });
                    else
                        this.SetComboBox(lIndex);
                }
            }
        }

        /// <summary>
        /// Checks of this step is valid. Then the wizard may go on.
        /// </summary>
        public override bool ValidToGoOn
        {
            get
            {
                if (string.IsNullOrEmpty(((Cysaren.Net.NetComputerComboBox)netComputerComboBoxHost).Text))
                    return false;

                return true;
            }
        }

        /// <summary>
        /// Flag wether an action for this step was settled or can be build.
        /// </summary>
        public bool SettingsChanged
        {
            get
            {
                return this.m_SettingsChanged;
            }
            internal set
            {
                this.m_SettingsChanged = value;
            }
        }
        #endregion

        #region Events
        protected void OnKeyEnterRequiredForInput(AssistanceStepContainer pUserControl, EventArgs pArgs)
        {
            base.OnKeyEnterRequiredForInput(pUserControl, pArgs);
        }

        /// <summary>
        /// Event to notify that the IP address input was filled in correctly
        /// </summary>
        /// <param name="pUserControl">The UserControl from where this event was raised</param>
        /// <param name="pArgs">Inherit EventArg</param>
        protected void OnKeyEnterNoMoreRequired(AssistanceStepContainer pUserControl, EventArgs pArgs)
        {
            base.OnKeyEnterNoMoreRequired(pUserControl, pArgs);
        }

        #endregion
        #endregion Src

        public AssistanceStepActionSnmpConfig()
        {
            InitializeComponent();
        }

        public AssistanceStepActionSnmpConfig(AssistanceFormActionSnmp pForm)
            : this()
        {
            AssistanceParent = pForm;
            netComputerComboBoxHost.TextChanged += OnUserChangeThroughUI;
            textBoxCommunity.TextChanged += OnUserChangeThroughUI;
        }

        /// <summary>
        /// Applies the settings from the fields to the object.
        /// </summary>
        /// <param name="pEditObject">Object where the settings should be applied to.</param>
        public override void ApplySettings(object pEditObject)
        {
            ActionSnmp lActive = pEditObject as ActionSnmp;
            if (lActive != null)
            {
                base.ApplySettings(pEditObject);

                // SNMP
                lActive.Community = this.textBoxCommunity.Text;

                // Target
                lActive.IP = ((Cysaren.Net.NetComputerComboBox)netComputerComboBoxHost).Text;
                lActive.Port = Convert.ToInt32(this.numericUpDownPort.Value);

                // Version
                lActive.SnmpVersion = SetVersion(this.comboBoxVersion.SelectedIndex);
                AssistanceForm.IsThirdVersion = (lActive.SnmpVersion == SnmpSource.SnmpVersion.Version3);
            }
        }

        /// <summary>
        /// The OidOverview must be different from it's former state to set this step as changed. 
        /// </summary>
        /// <param name="pSender">-</param>
        /// <param name="pArgs">-</param>
        private void OnUserChangeThroughUI(object pSender, EventArgs pArgs)
        {
            ActionSnmp lCurrentAction = EditObject as ActionSnmp;

            if (lCurrentAction != null && AssistanceForm.OidOverviewCopy != null && AssistanceForm.OidOverviewCopy.ActionSnmp != null)
            {
                SettingsChanged = (lCurrentAction.Community != this.textBoxCommunity.Text ||
                            lCurrentAction.IP != ((Cysaren.Net.NetComputerComboBox)netComputerComboBoxHost).Text);
            }


            this.OnPropertyChanged(new PropertyChangedEventArgs(string.Empty));
        }

        /// <summary>
        /// A chance to apply settings to the action.
        /// </summary>
        /// <returns>Always true.</returns>
        public override bool OnNextStep()
        {
            this.ApplySettings(this.EditObject);
            return true;
        }

        #region Private methods

        /// <summary>
        /// Sets the versin from the combo box to the action.
        /// </summary>
        /// <returns></returns>
        private static SnmpSource.SnmpVersion SetVersion(int pVersion)
        {
            switch (pVersion)
            {
                case 0:
                    return SnmpSource.SnmpVersion.Version1;
                case 1:
                    return SnmpSource.SnmpVersion.Version2c;
                case 2:
                    return SnmpSource.SnmpVersion.Version3;
                default:
                    return SnmpSource.SnmpVersion.Version2c;
            }
        }

        /// <summary>
        /// Sets the combo box.
        /// </summary>
        /// <param name="pIndex">Index of combo box to set.</param>
        private void SetComboBox(int pIndex)
        {
            this.comboBoxVersion.SelectedIndex = pIndex;
        }

        #endregion

        #region Designer

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
