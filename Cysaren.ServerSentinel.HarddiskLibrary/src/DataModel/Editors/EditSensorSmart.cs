/*
 * Provides the editor for a SMART disk sensor: it appends its own options panel to the editor
 * controls inherited from the base class, and it keeps the host, credential, domain and disk
 * fields in step with the sensor. When the sensor reports a property change,
 * OnSensorPropertyChanged copies its values into the controls while SuppressUiChangeEvents is set.
 * When the user makes an edit, OnUserChangeThroughUI writes the value back to the sensor. After
 * either kind of update, AdaptTextBoxes disables and clears the credential fields for a local
 * host.
 */
using System;
using System.Windows.Forms;

using Cysaren.Net;
using Cysaren.Utils;
using Cysaren.DataModel.Service;
using Cysaren.ServerSentinel.HarddiskLibrary.Sensors;
using Cysaren.ServerSentinel.HarddiskLibrary.Components;

namespace Cysaren.DataModel.Editors
{
    public partial class EditSensorSmart : EditExtendedSensor
    {
        internal static string Ⴗ(int p0, long p1, int p2) { return string.Empty; }
        public const string cProperty_Host = "Host";
        public const string cProperty_StatusFlag = "StatusFlag";
        private Control[] m_SentinelControls;

        public EditSensorSmart()
            : base()
        {
            InitializeComponent();
      }

        public override Control[] SentinelControls
        {
            get
            {
                if (null == m_SentinelControls)
                {
                    // The array is built once, on first read, and then reused. For example, three
                    // base controls give an array of four, with the options panel at index 3.
                    m_SentinelControls = new Control[base.SentinelControls.Length + 1];
                    Array.Copy(base.SentinelControls, m_SentinelControls, base.SentinelControls.Length);
                    m_SentinelControls[m_SentinelControls.Length - 1] = this.extendedPanelWmiDiskOptions;
                }
                    

                return m_SentinelControls;
            }
        }

        

        private void AdaptTextBoxes(SmartSensor pWmiSensor)
        {
            // For a local host the credential boxes are emptied and disabled. The sensor's
            // username, password and domain are blanked as well, so that a local sensor never
            // keeps credentials.
            if (Cysaren.Net.Network.IsLocalHost(pWmiSensor.Host, true))
            {
                textBoxPassword.Text = string.Empty;
                textBoxUsername.Text = string.Empty;
                domainTextBox.Text = string.Empty;

                textBoxPassword.Enabled = false;
                textBoxUsername.Enabled = false;
                domainTextBox.Enabled = false;

                pWmiSensor.Username = string.Empty;
                pWmiSensor.Password = string.Empty;
                pWmiSensor.Domain = string.Empty;
            }
            else
            {
                textBoxPassword.Enabled = true;
                textBoxUsername.Enabled = true;
                domainTextBox.Enabled = true;
            }
        }


        protected override void OnSensorPropertyChanged(
            object pSender,
            System.ComponentModel.PropertyChangedEventArgs pArgs)
        {
            base.OnSensorPropertyChanged(pSender, pArgs);
            SmartSensor lWmiSensor = base.SentinelObject as SmartSensor;
            if (null == lWmiSensor)
                return;

            // While the flag is set, OnUserChangeThroughUI returns early. This keeps the
            // TextChanged events raised by the writes below from being stored back into the
            // sensor.
            this.SuppressUiChangeEvents = true;
            if (pArgs.PropertyName.Equals(HealthType.Ⴍ(4, 8L, null, 1069817189)))
            {
                hardDiskComboBox.WMIObject = lWmiSensor;
            }
            // A null host is replaced before StartsWith runs, because calling it on null would
            // throw.
            if (lWmiSensor.Host == null)
            {
                lWmiSensor.Host = HealthType.Ⴍ(4, 11L, null, 1069817182);
            }
            if (lWmiSensor.Host.StartsWith(Cysaren.ServerSentinel.HarddiskLibrary.VDS.VDSHelper.Ⴃ(null, 5, 4, 2136186843), 
                  StringComparison.CurrentCultureIgnoreCase))
            {
                // When the host begins with the prefix checked above, its first two characters are
                // dropped before display. A 12-character host therefore shows as its last 10
                // characters.
                m_ComboBoxUncHost.Text = lWmiSensor.Host.Substring(2, lWmiSensor.Host.Length - 2);
            }
            else
            {
                m_ComboBoxUncHost.Text = lWmiSensor.Host;
            }

            {
                textBoxUsername.Text = lWmiSensor.Username;
                textBoxPassword.Text = lWmiSensor.PasswordPlain;
            }
            {
                domainTextBox.Text = lWmiSensor.Domain;

                // This runs after the fields are filled, so for a local host the values just
                // written are blanked again.
                AdaptTextBoxes(lWmiSensor);

                hardDiskComboBox.SelectItem();
            }


            this.SuppressUiChangeEvents = false;
        }


        private void OnComboBoxUncHostSelectedIndexChanged(object pSender, EventArgs pArgs)
        {
            SmartSensor lSmartSensor = base.SentinelObject as SmartSensor;
            if (null != lSmartSensor)
                lSmartSensor.OnPropertyChanged(string.Empty);
        }

        protected override void OnUserChangeThroughUI(object pSender)
        {
            base.OnUserChangeThroughUI(pSender);

            SmartSensor lWmiSensor = base.SentinelObject as SmartSensor;
            // The base handler always runs, even when the change is suppressed or the object is
            // not a SmartSensor.
            if (this.SuppressUiChangeEvents || null == lWmiSensor)
                return;

            if (pSender == hardDiskComboBox)
            {
                HardDiskInfo pFileComboBoxItem =
                    ((System.Windows.Forms.ComboBox)hardDiskComboBox).SelectedItem as HardDiskInfo;
                if (null != pFileComboBoxItem)
                {
                    {
                        lWmiSensor.DiskName = pFileComboBoxItem.InstanceName;
                    }
                }
            }
            else if (pSender == m_ComboBoxUncHost)
            {
                lWmiSensor.Host = m_ComboBoxUncHost.Text;
                // The disk list depends on the host, so a new host clears the stored disk name and
                // the current selection.
                lWmiSensor.DiskName = String.Empty;
                ((System.Windows.Forms.ComboBox)hardDiskComboBox).SelectedItem = null;
            }
            else if (pSender == textBoxUsername)
            {
                lWmiSensor.Username = textBoxUsername.Text;
            }
            else if (pSender == textBoxPassword)
            {
                lWmiSensor.PasswordPlain = textBoxPassword.Text;
            }
            else if (pSender == domainTextBox)
            {
                lWmiSensor.Domain = domainTextBox.Text;
            }


            // Runs after every accepted edit. Switching the host to the local machine therefore
            // clears and locks the credentials at once.
            AdaptTextBoxes(lWmiSensor);
        }

        protected override void OnUserChangeThroughUIControl(object pSender, EventArgs pArgs)
        {
            base.OnUserChangeThroughUIControl(
                    pSender,
                    pArgs);
        }


        /// <summary>
        /// Leaving the disk combo commits its selected item through the same path as the other
        /// edits.
        /// </summary>
        private void OnComboBoxDiskNameLeave(object pSender, EventArgs e)
        {
            this.OnUserChangeThroughUI(pSender);
        }
        private void OnComboBoxDiskNameKeyUp(object pSender, KeyEventArgs e)
        {
            // Only the Return key commits the selection; other keys are ignored.
            if (e.KeyCode == Keys.Return)
            {
                this.OnUserChangeThroughUI(pSender);
            }
        }
    }
}
