/*
 * Edits an ActionNotificationSms in a wizard step. Setting EditObject fills the recipients box,
 * COM port spinner and baud rate list from the action, and ApplySettings copies them back. Credit
 * and price are not stored on the action: they are read from and written to ApplicationSettings.
 * The credit button queries a GSM device using the values currently shown, not the saved ones.
 */
using System;
using System.Windows.Forms;
using Cysaren.DataModel.GSM;
using Cysaren.DataModel;
using Cysaren.FeatureToggling;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.OSLibrary.Actions;
using Cysaren.Utils.Forms;
using Properties = Cysaren.ServerSentinel.OSLibrary.Properties;

namespace Cysaren.SensorLibrary.ActionControls
{
    public partial class AssistanceStepActionSmsNotification : AssistanceStep
    {
        public override Object EditObject
        {
            get
            {
                return base.EditObject;
            }
            set
            {
                // The base value is stored even when the object is not an ActionNotificationSms;
                // in that case the controls keep their previous contents.
                base.EditObject = value;
                
                ActionNotificationSms action = value as ActionNotificationSms;
                if (action == null)
                    return;

                baudRateComboBox1.BaudRateInt = action.BaudRate;
                // A stored rate that is not in the list leaves nothing selected, so the combo is
                // disabled and ApplySettings keeps the action's own rate.
                if (baudRateComboBox1.SelectedItem == null)
                    baudRateComboBox1.Enabled = false;
                numberTextBoxRecipients.Text = action.Recipients;
                // NumericUpDown throws if the value is outside Minimum..Maximum, which here is
                // 1..128.
                numericUpDown1.Value = action.ComPort;

                // Values above 100 are shown as 100; for example, a stored credit of 250 appears
                // as 100.
                numericUpDownCredit.Value = (ApplicationSettings.Credit > 100 ? (decimal) 100 : ApplicationSettings.Credit);
                numericUpDownPrice.Value = (ApplicationSettings.Price > 100 ? (decimal) 100 : ApplicationSettings.Price);

                // Raises Validated after loading so that listeners can re-check ValidToGoOn.
                OnValidated(null);
            }
        }
        public override String Title
        {
            get { return Properties.Resources.AssistanceStepActionSmsPhoneSettingsTitle; }
        }
        public override String SubTitle
        {
            get { return Properties.Resources.AssistanceStepActionSmsPhoneSettingsSubTitle; }
        }
        public AssistanceStepActionSmsNotification()
        {
            InitializeComponent();

           queryCreditButton.Visible = FeatureToggle.IsEnabled(SentinelFeature.SmsOperators); 
        }
        public override void ApplySettings(Object pEditObject)
        {
            base.ApplySettings(pEditObject);

            ActionNotificationSms action = pEditObject as ActionNotificationSms;
            if (action == null)
                return;

            // Only written when enabled; this pairs with the unknown-rate case in the EditObject
            // setter.
            if(baudRateComboBox1.Enabled)
                action.BaudRate = baudRateComboBox1.BaudRateInt;
            action.Recipients = numberTextBoxRecipients.Text;
            action.ComPort = (int)numericUpDown1.Value;
            
            // Settings are written only when the shown value differs from the stored one.
            if(ApplicationSettings.Credit != numericUpDownCredit.Value)
                ApplicationSettings.Credit = numericUpDownCredit.Value;

            if (ApplicationSettings.Price != numericUpDownPrice.Value)
                ApplicationSettings.Price = numericUpDownPrice.Value;
        }
        public override bool ValidToGoOn
        {
            get 
            {
                // Only emptiness is checked, so text made only of spaces still counts as valid.
                if (String.IsNullOrEmpty(numberTextBoxRecipients.Text))
                    return false;
                else
                    return true;
            }
        }
        private void textBoxRecipients_Leave(object sender, EventArgs e)
        {
            OnValidated(null);
        }
        private void numberTextBoxRecipients_KeyUp(object sender, KeyEventArgs e)
        {
            // Re-validates after every key release, so the result follows the text as it is typed.
            OnValidated(null);
        }
        private void OnQueryCreditButtonClick(object sender, EventArgs e)
        {
            GsmDevice gsmDevice = new GsmDevice((int)numericUpDown1.Value, baudRateComboBox1.BaudRate);
            gsmDevice.Timeout = 300;
            IGsmCommunication gsmCommunication = new GsmCommImpl();

            // Returns before the try block, so Disconnect is only called after a successful
            // connect.
            if (!gsmCommunication.Connect(gsmDevice))
            {
                MessageBox.Show("Could not connect to the GSM device on the selected COM port.", string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
          
            try
            {
                string responseText = gsmCommunication.GetCreditResponse();
            
                decimal credit = gsmCommunication.GetCredit();
                // Clamped to the spinner's range; for example, with a Maximum of 100 a reply of
                // 150 is shown as 100.
                this.numericUpDownCredit.Value = Math.Max(numericUpDownCredit.Minimum, Math.Min(credit, numericUpDownCredit.Maximum));

                MessageBox.Show(responseText, "Strawberry", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (GsmException ex)
            {
                MessageBox.Show("Error: " + ex.Message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs even when a GsmException or any other exception is thrown inside the try
                // block.
                gsmCommunication.Disconnect();
            }
        }
    }
}
