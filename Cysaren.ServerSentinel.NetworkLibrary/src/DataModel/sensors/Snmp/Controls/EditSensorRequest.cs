/*
 * Windows Forms editor for an SNMP request sensor. It shows the sensor's host, port, community,
 * version, OID list and SNMPv3 credentials in three panels and writes user edits back to the
 * sensor. Syncing runs both ways through two dispatchers. OnSensorPropertyChanged copies a changed
 * sensor property into its control while SuppressUiChangeEvents is raised. OnUserChangeThroughUI,
 * wired to the controls' change events, picks a ControlChange method by sender and writes that
 * control's value into the sensor, while the SNMPv3 method choices also feed AdaptSecurityLevel,
 * which derives the sensor's combined SecurityLevel flags. Most handlers reach the sensor through
 * SnmpSensor, which is null until a suitable SentinelObject is assigned.
 */
namespace Cysaren.DataModel.Sensors.Snmp.Controls
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Net;
    using System.Windows.Forms;

    using Cysaren.DataModel.Editors;
    using Cysaren.DataModel.Snmp;
    using Cysaren.DataModel.UserControls;
    using Cysaren.Forms;
    using Cysaren.Net;
    using Cysaren.ServerSentinel.Core.Sensors;
    using Cysaren.ServerSentinel.NetworkLibrary.Properties;
    using Cysaren.ServerSentinel.NetworkLibrary.Sensors;
    using Cysaren.Utils;
    using log4net;
    using SnmpSource;

    /// <summary>
    /// Extends EditExtendedSensor by appending three SNMP panels to the editor's control set and
    /// overriding the sensor-change and UI-change hooks for the SNMP fields.
    /// </summary>
    public class EditSensorRequest : EditExtendedSensor
    {
        #region Static Fields

        /// <summary>
        /// Shared log4net logger for errors caught while copying values between the sensor and the
        /// controls.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(typeof(EditSensorRequest));

        #endregion

        /// <summary>
        /// Backing field for the lazily created OID picker; stays null until OidView is first read,
        /// and is disposed and cleared again in Dispose.
        /// </summary>
        private OidView m_OidView = null;

        /// <summary>
        /// Created on first read and given this editor; hidden from designer serialization so the
        /// designer never writes the dialog into InitializeComponent.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public OidView OidView
        {
            get
            {
                if (this.m_OidView == null)
                {
                    this.m_OidView = new OidView(this);
                }

                return this.m_OidView;
            }
        }

        /// <summary>
        /// Typed view of SentinelObject; null when no sensor is set or the sensor is not an
        /// SnmpRequestSensor, which is why handlers below either guard against null or catch
        /// NullReferenceException.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SnmpRequestSensor SnmpSensor
        {
            get { return this.SentinelObject as SnmpRequestSensor; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Sensor SentinelObject
        {
            get { return base.SentinelObject; }

            set
            {
                // Detach from the current sensor first, because once the base setter runs
                // SentinelObject already returns the new one and the old subscription could no
                // longer be reached. Reassigning the same sensor unsubscribes and then
                // resubscribes, so it ends with one handler.
                SnmpRequestSensor snmpSensor = this.SentinelObject as SnmpRequestSensor;

                if (snmpSensor != null)
                {
                    snmpSensor.PropertySensorDataChanged -= this.OnSnmpPropertySensorDataChanged;
                }

                // Runs while the previous sensor is still the assigned one, before the base setter
                // switches it.
                this.UpdateControlsState();
                base.SentinelObject = value;

                snmpSensor = this.SentinelObject as SnmpRequestSensor;
                if (snmpSensor != null)
                {
                    snmpSensor.PropertySensorDataChanged += this.OnSnmpPropertySensorDataChanged;
                }

                // Runs on every assignment, including a null or non-SNMP sensor, after the new
                // sensor's event is hooked up.
                MIBUtils.StartParsing();   
            }
        }

        /// <summary>
        /// Hiding saves the options panel's current height and shrinks it to a fixed 142; showing
        /// again restores the saved height. The default is true and only an actual change acts, so
        /// a restore always follows a save and the initial -1 of m_OldPanelHeight is never applied
        /// here.
        /// </summary>
        [DefaultValue(true)]
        public bool ShowManagementPath
        {
            get
            {
                return this.m_ShowManagementPath;
            }

            set
            {
                if (this.m_ShowManagementPath != value)
                {
                    this.m_ShowManagementPath = value;
                    if (!this.m_ShowManagementPath)
                    {
                        this.m_OldPanelHeight = this.extendedPanelSnmpOptions.Height;
                        this.extendedPanelSnmpOptions.Size = new Size(this.extendedPanelSnmpOptions.Width, 142);
                    }
                    else
                    {
                        this.extendedPanelSnmpOptions.Size = new Size(this.extendedPanelSnmpOptions.Width, this.m_OldPanelHeight);
                    }
                }
            }
        }

        /// <summary>
        /// Built once and cached: the base controls followed by the options, data and V3 panels in
        /// that order. With four base controls the array has seven entries and the panels sit at
        /// indices 4, 5 and 6. Later changes to base.SentinelControls are not picked up once the
        /// cache exists.
        /// </summary>
        public override Control[] SentinelControls
        {
            get
            {
                if (this.m_SentinelControls == null)
                {
                    this.m_SentinelControls = new Control[base.SentinelControls.Length + 3];
                    Array.Copy(base.SentinelControls, this.m_SentinelControls, base.SentinelControls.Length);
                    this.m_SentinelControls[this.m_SentinelControls.Length - 3] = this.extendedPanelSnmpOptions;
                    this.m_SentinelControls[this.m_SentinelControls.Length - 2] = this.extendedPanelSnmpData;
                    this.m_SentinelControls[this.m_SentinelControls.Length - 1] = this.extendedPanelSnmpV3;
                }

                return this.m_SentinelControls;
            }
        }

        /// <summary>
        /// Options panel height saved when ShowManagementPath turns false; -1 until the first hide.
        /// </summary>
        private int m_OldPanelHeight = -1;
        private bool m_ShowManagementPath = true;

        /// <summary>
        /// The OID list is empty right after InitializeComponent, so the remove button starts
        /// disabled until a row is selected.
        /// </summary>
        public EditSensorRequest()
        {
            this.InitializeComponent();

            // Show Remove Button?
            if (this.listBoxOid.Items.Count == 0 || this.listBoxOid.SelectedItems.Count == 0)
            {
                this.buttonRemoveOid.Enabled = false;
            }
        }

        /// <summary>
        /// Clears InitialStartup first and then copies every sensor property into its control, so
        /// later notifications take only the single-property branch of OnSensorPropertyChanged.
        /// </summary>
        private void IntialUpdate()
        {
            this.SnmpSensor.InitialStartup = false;

            this.IPPropertyChange();
            this.CommunityPropertyChange();
            this.VersionPropertyChange();
            this.PortPropertyChange();
            this.OidListPropertyChange();
            this.UsernamePropertyChange();
            this.EncryptionPasswordPropertyChange();
            this.AuthenticationPasswordPropertyChange();
            this.ContextPropertyChange();
            // Encryption is refreshed before authentication so that the authentication branch of
            // AdaptSecurityLevel reads the encryption combo's current text.
            this.EncryptionMethodPropertyChange();
            this.AuthenticationMethodPropertyChange();           
        }

        /// <summary>
        /// Replaces the sensor's OID list; the list view is not touched here and is rebuilt only by
        /// OidListPropertyChange.
        /// </summary>
        public void SetOidList(IList<SnmpSensor_SnmpData> pOid)
        {
            this.SnmpSensor.OidList = pOid;
        }

        /// <summary>
        /// Returns false at the first item whose ObjectIdentifier equals pOid and true when none
        /// matches, so an empty list gives true. A null pOid throws on the Equals call.
        /// </summary>
        private static bool SearchOidInList(string pOid, IList<SnmpSensor_SnmpData> pList)
        {
            foreach (SnmpSensor_SnmpData item in pList)
            {
                if (pOid.Equals(item.ObjectIdentifier))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// This method is overriden from the base editor class
        /// Details: gets triggered when sensor.PropertyChanged occurs
        /// </summary>
        /// <param name="pSender"></param>
        /// <param name="pArgs"></param>
        protected override void OnSensorPropertyChanged(object pSender, PropertyChangedEventArgs pArgs)
        {
            // Base handling runs first, whatever type of sensor is set.
            base.OnSensorPropertyChanged(pSender, pArgs);

            SnmpRequestSensor snmpSensor = this.SentinelObject as SnmpRequestSensor;

            if (snmpSensor == null)
            {
                return;
            }

            // Raised while controls are written so that their TextChanged, ValueChanged and
            // SelectedIndexChanged events, which call OnUserChangeThroughUI, return early instead
            // of writing the same values back to the sensor.
            this.SuppressUiChangeEvents = true;

            // While InitialStartup is set, every notification first triggers a full refresh; the
            // matching single-property branch below then refreshes that one control a second time.
            if (this.SnmpSensor.InitialStartup || pArgs.PropertyName == "InitialStartup")
            {
                this.IntialUpdate();
            }

            // Property names are compared as exact strings; a name not listed here updates no
            // control.
            if (pArgs.PropertyName == "IP")
            {
                this.IPPropertyChange();
            }
            else if (pArgs.PropertyName == "Community")
            {
                this.CommunityPropertyChange();
            }
            else if (pArgs.PropertyName == "SnmpVersion")
            {
                this.VersionPropertyChange();
            }
            else if (pArgs.PropertyName == "Port")
            {
                this.PortPropertyChange();
            }
            else if (pArgs.PropertyName == "OidList")
            {
                this.OidListPropertyChange(); // adapt our user interface to changes
            }
            else if (pArgs.PropertyName == "Username")
            {
                this.UsernamePropertyChange();
            }
            else if (pArgs.PropertyName == "EncryptionPassword")
            {
                this.EncryptionPasswordPropertyChange();
            }
            else if (pArgs.PropertyName == "AuthenticationPassword")
            {
                this.AuthenticationPasswordPropertyChange();
            }
            else if (pArgs.PropertyName == "ContextName")
            {
                this.ContextPropertyChange();
            }
            else if (pArgs.PropertyName == "EncryptionMethod")
            {
                this.EncryptionMethodPropertyChange();
            }
            else if (pArgs.PropertyName == "AuthenticationMethod")
            {
                this.AuthenticationMethodPropertyChange();
            }

            // Re-enables UI change handling once all control writes for this notification are
            // done.
            this.SuppressUiChangeEvents = false;
        }

        /// <summary>
        /// Pressing Enter in the host box commits it through the same path as a text change; other
        /// keys do nothing here.
        /// </summary>
        private void OnTextBoxUncHostKeyUp(object pSender, KeyEventArgs pArgs)
        {
            if (pArgs.KeyCode == Keys.Return)
            {
                this.OnUserChangeThroughUI(pSender);
            }
        }

        /// <summary>
        /// Empty hook that SentinelObject attaches to the sensor's PropertySensorDataChanged event;
        /// it is virtual, so derived editors can override it to react to new data.
        /// </summary>
        protected virtual void OnSnmpPropertySensorDataChanged(object pSender, EventArgs pArgs)
        {
        }

        /// <summary>
        /// Event handler, opens up the OIDView dialog
        /// </summary>
        /// <param name="pSender"></param>
        /// <param name="pArgs"></param>
        private void OnButtonAddOidClick(object pSender, EventArgs pArgs)
        {
            // ShowDialog blocks until the picker closes, and only then is the sensor checked. Any
            // exception from Check is swallowed, so a failed check shows nothing.
            this.OidView.ShowDialog();
            try
            {
                this.SnmpSensor.Check();
            }
            catch (Exception)
            { 
            }
        }

        /// <summary>
        /// Button event handler, removes an item form listBoxOid
        /// </summary>
        /// <param name="pSender"></param>
        /// <param name="pArgs"></param>
        private void OnButtonRemoveOidClick(object pSender, EventArgs pArgs)
        {
            try
            {
                // MultiSelect is off, so at most one row is selected; its Text is the OID and
                // SubItems[1] the MIB name that OidListPropertyChange filled in.
                if (this.listBoxOid.SelectedItems.Count > 0)
                {
                    this.SnmpSensor.RemoveItemFromOidList(this.listBoxOid.SelectedItems[0].Text, this.listBoxOid.SelectedItems[0].SubItems[1].Text);
                }

                // The selection count is read again after the removal call, and the button is
                // disabled when nothing remains selected.
                if (this.listBoxOid.SelectedItems.Count == 0)
                {
                    this.buttonRemoveOid.Enabled = false;
                }
            }
            catch (NullReferenceException e)
            {
                logger.ErrorFormat("Error while removing the OID: {0}", e.Message);
            }
        }

        /// <summary>
        /// It is called when changes were made in the UI
        /// </summary>
        /// <param name="pSender"></param>
        protected override void OnUserChangeThroughUI(object pSender)
        {
            // Returns without effect while a sensor-to-control refresh is running or when no SNMP
            // sensor is set; the base hook is not called in either case.
            SnmpRequestSensor snmpSensor = this.SentinelObject as SnmpRequestSensor;

            if (this.SuppressUiChangeEvents || (snmpSensor == null))
            {
                return;
            }

            base.OnUserChangeThroughUI(pSender);

            // Senders are matched by reference against the designer-created fields; the OID list
            // and the buttons are not routed through here.
            if (pSender == this.textBoxCommunity)
            {
                this.CommunityControlChange();
            }
            else if (pSender == this.numericUpDownPort)
            {
                this.PortControlChange();
            }
            else if (pSender == this.comboBoxVersion)
            {
                this.VersionControlChange();
            }
            else if (pSender == this.textBoxHost)
            {
                this.IPControlChange();
            }
            else if (pSender == this.textBoxUsername)
            {
                this.UsernameControlChanged();
            }
            else if (pSender == this.textBoxEncryptionPassword)
            {
                this.EncryptionPasswordControlChange();
            }
            else if (pSender == this.textBoxAuthenticationPassword)
            {
                this.AuthenticationPasswordControlChange();
            }
            else if (pSender == this.textBoxContextName)
            {
                this.ContexControlChange();
            }
            else if (pSender == this.comboBoxEncryptionMethod)
            {
                this.EncryptionMethodControlChange();
            }
            else if (pSender == this.comboBoxAuthenticationMethod)
            {
                this.AuthenticationMethodControlChange();
            }
        }

        /// <summary>
        /// Overloaded method, called when changes were made in the UI
        /// </summary>
        /// <param name="pSender"></param>
        /// <param name="pArgs"></param> 
        public void OnUserChangeThroughUI(object pSender, EventArgs pArgs)
        {
            // Has the EventHandler signature so InitializeComponent can attach it directly to
            // TextChanged, ValueChanged and SelectedIndexChanged.
            this.OnUserChangeThroughUI(pSender);
        }

        /// <summary>
        /// Pre-check for OnButtonCheckIPClick that tests anything only when IP parses as a literal
        /// IP address. In that case a port of 0 fails at once; otherwise an ICMPSensor with one
        /// sample is checked and any status other than OK throws DestinationFailedException. A host
        /// name that does not parse skips both tests and returns normally.
        /// </summary>
        private void Ping()
        { 
            IPAddress iPTemp;
            
            if (IPAddress.TryParse(this.SnmpSensor.IP, out iPTemp))
            {
                if (this.SnmpSensor.Port == 0)
                {
                    throw new DestinationFailedException(Resources.DestinationFail);
                }

                ICMPSensor ping = new ICMPSensor();
                ping.RemoteHost = this.SnmpSensor.IP;
                ping.NumSamples = 1;

                ping.Check();
                
                // The status flag is compared through its string form, so only a flag whose
                // ToString is exactly OK passes.
                var sensorData = (ping.SensorData.StatusFlag).ToString();
                if (!sensorData.Equals("OK"))
                {
                    throw new DestinationFailedException(Resources.PingError);
                }
            }     
        }

        /// <summary>
        /// Works in two stages. A failed Ping shows its own message and stops. Otherwise SNMP
        /// reachability is tested: version 3 calls CheckDestination with IP, port and user name,
        /// while versions 1 and 2 request a fixed OID and treat an empty returned Oid as failure.
        /// Only DestinationFailedException is caught; any other exception leaves the handler.
        /// </summary>
        private void OnButtonCheckIPClick(object pSender, EventArgs pArgs)
        {
            try
            {
                this.Ping();
            } 
            catch (DestinationFailedException e)
            {
                MessageBox.Show(this, e.Message, Resources.SensorStatusERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            try
            {
                if (this.SnmpSensor.SnmpVersion == SnmpVersion.v3)
                {
                    this.SnmpSensor.CheckDestination(this.SnmpSensor.IP, this.SnmpSensor.Port, this.SnmpSensor.Username);
                }
                else if (string.IsNullOrEmpty(SnmpMethods.GetValueByOid(this.SnmpSensor, "1.3.6.1.2.1.1.3.0").Oid))
                {
                    throw new DestinationFailedException(Resources.DestinationFail);
                }

                MessageBox.Show(this, Resources.DeviceFound, Resources.SensorStatusOK, MessageBoxButtons.OK, MessageBoxIcon.Information);  
            }
            catch (DestinationFailedException)
            {
                MessageBox.Show(this, Resources.NoDeviceFound, Resources.SensorStatusERROR, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Keeps the remove button enabled exactly while a row is selected.
        /// </summary>
        private void OnListBoxOidSelectedIndexChanged(object pSender, EventArgs pArgs)
        {
            if (this.listBoxOid.SelectedItems.Count == 0)
            {
                this.buttonRemoveOid.Enabled = false;
            }
            else
            {
                this.buttonRemoveOid.Enabled = true;
            }
        }

        /// <summary>
        /// Rebuilds listBoxOid from scratch. Each OID in the sensor's list becomes a row whose Name
        /// and Text are the OID, with the name from MIBAccess.GetNameByOid as the second column. A
        /// null sensor or list throws inside the try and is logged, leaving the view empty; rows
        /// added before a failure stay.
        /// </summary>
        public void OidListPropertyChange()
        {
            ListViewItem item; 

            this.listBoxOid.Items.Clear();

            // Creating item and adding to listview
            try
            {
                foreach (var e in this.SnmpSensor.OidList)
                {
                    item = new ListViewItem();
                    item.Name = e.ObjectIdentifier;
                    item.Text = e.ObjectIdentifier;

                    var iDName = MIBAccess.GetNameByOid(e.ObjectIdentifier);
                    item.SubItems.Add(iDName); 

                    this.listBoxOid.Items.Add(item);
                }
            }
            catch (NullReferenceException e)
            {
                logger.ErrorFormat("Error while filling the OID list: {0}", e.Message);
            }
        }

        /// <summary>
        /// Shows the sensor IP in the host box; when called from OnSensorPropertyChanged, the
        /// resulting TextChanged is ignored because UI events are suppressed.
        /// </summary>
        private void IPPropertyChange()
        {
            try
            {
                this.textBoxHost.Text = this.SnmpSensor.IP;
            }
            catch (NullReferenceException e)
            {
                logger.ErrorFormat("Error while showing the host: {0}", e.Message);
            }
        }

        /// <summary>
        /// Writes the host text into the sensor only when it differs from the stored IP; the
        /// separate null branch avoids calling Equals on a null IP. A null IP takes any text, even
        /// an empty one, and text equal to the IP assigns nothing.
        /// </summary>
        private void IPControlChange()
        {
            try
            {
                if (this.SnmpSensor.IP == null)
                {
                    this.SnmpSensor.IP = this.textBoxHost.Text;
                }
                else if (!this.SnmpSensor.IP.Equals(this.textBoxHost.Text))
                {
                    this.SnmpSensor.IP = this.textBoxHost.Text;
                }
            }
            catch (NullReferenceException e)
            {
                logger.ErrorFormat("Error while setting the host: {0}", e.Message);
                logger.DebugFormat("Error while setting the host: {0}", e.InnerException.ToString());
            }
        }

        /// <summary>
        /// Requires a sensor and a Port inside the control's Minimum to Maximum range, with the
        /// maximum set to 65535 in InitializeComponent; otherwise the assignment throws.
        /// </summary>
        private void PortPropertyChange()
        {
            this.numericUpDownPort.Value = this.SnmpSensor.Port;
        }

        /// <summary>
        /// Converts the decimal value to int for the sensor; on NullReferenceException the control
        /// falls back to its Minimum.
        /// </summary>
        private void PortControlChange()
        {
            try
            {
                this.SnmpSensor.Port = Convert.ToInt32(this.numericUpDownPort.Value);
            }
            catch (NullReferenceException)
            {
                this.numericUpDownPort.Value = this.numericUpDownPort.Minimum;
            }
        }

        /// <summary>
        /// Maps a combo index to a version: 0 to v1, 1 to v2, 2 to v3. Any other index, including
        /// -1 when nothing is selected, falls back to v2.
        /// </summary>
        private void SetVersion(int pIndex)
        {
            int index = pIndex;

            switch (index)
            {
                case 0:
                    this.SnmpSensor.SnmpVersion = SnmpVersion.v1;
                    break;
                case 1:
                    this.SnmpSensor.SnmpVersion = SnmpVersion.v2;
                    break;
                case 2:
                    this.SnmpSensor.SnmpVersion = SnmpVersion.v3;
                    break;
                default:
                    this.SnmpSensor.SnmpVersion = SnmpVersion.v2;
                    break;
            }
        }

        /// <summary>
        /// Inverse of SetVersion: v1 gives 0, v2 gives 1, v3 gives 2 and any other value 1. The V3
        /// panel is shown only at index 2, and setting SelectedIndex raises SelectedIndexChanged,
        /// which is ignored while events are suppressed.
        /// </summary>
        private void VersionPropertyChange()
        {
            int index = 1;

            // Version per Enum on Index
            if (this.SnmpSensor.SnmpVersion == SnmpVersion.v1)
            {
                index = 0;
            }
            else if (this.SnmpSensor.SnmpVersion == SnmpVersion.v2)
            {
                index = 1;
            }
            else if (this.SnmpSensor.SnmpVersion == SnmpVersion.v3)
            {
                index = 2;
            }
            else
            {
                index = 1;
            }
       
            // If this index equals 2 (which is V3) show panel
            if (index == 2)
            {
                this.extendedPanelSnmpV3.Visible = true;
            }
            else
            {
                this.extendedPanelSnmpV3.Visible = false;
            }

            this.comboBoxVersion.SelectedIndex = index;
        }

        /// <summary>
        /// Applies the selected combo index through SetVersion and shows the V3 panel only for
        /// index 2, the same rule VersionPropertyChange uses.
        /// </summary>
        private void VersionControlChange()
        {
            try
            {
                if (!this.SnmpSensor.SnmpVersion.Equals(this.comboBoxVersion.Text))
                {
                    this.SetVersion(this.comboBoxVersion.SelectedIndex);
                    
                    // In SNMP V3 show corresponding needed panels
                    if (this.comboBoxVersion.SelectedIndex == 2)
                    {
                        // Show Panel
                        this.extendedPanelSnmpV3.Visible = true;
                    }
                    else
                    {
                        this.extendedPanelSnmpV3.Visible = false;
                    }
                }
            }
            catch (NullReferenceException e)
            {
                logger.ErrorFormat("Error while setting the SNMP version: {0}", e.Message);
                logger.DebugFormat("Error while setting the SNMP version: {0}", e.InnerException.ToString());
            }
        }

        /// <summary>
        /// Copies the community string into its box, both on a full refresh and on a Community
        /// notification.
        /// </summary>
        private void CommunityPropertyChange()
        {
            try
            {
                this.textBoxCommunity.Text = this.SnmpSensor.Community;
            }
            catch (NullReferenceException e)
            {
                logger.ErrorFormat("Error while showing the community: {0}", e.Message);
                logger.DebugFormat("Error while showing the community: {0}", e.InnerException.ToString());
            }
        }

        /// <summary>
        /// Same write-if-different rule as IPControlChange, applied to the community string.
        /// </summary>
        private void CommunityControlChange()
        {
            try
            {
                if (this.SnmpSensor.Community == null)
                {
                    this.SnmpSensor.Community = this.textBoxCommunity.Text;
                }
                else if (!this.SnmpSensor.Community.Equals(this.textBoxCommunity.Text))
                {
                    this.SnmpSensor.Community = this.textBoxCommunity.Text;
                }
            }
            catch (NullReferenceException e)
            {
                logger.ErrorFormat("Error while setting the community: {0}", e.Message);
                logger.DebugFormat("Error while setting the community: {0}", e.InnerException.ToString());
            }
        }

        /// <summary>
        /// A null sensor is ignored silently here and in the other SNMPv3 field copies below,
        /// whereas the host and community copies log it.
        /// </summary>
        private void UsernamePropertyChange()
        {
            try
            {
                this.textBoxUsername.Text = this.SnmpSensor.Username;
            }
            catch (NullReferenceException)
            {
            }
        }

        /// <summary>
        /// Write-if-different for the user name; a null stored value is replaced by the box text,
        /// even an empty one.
        /// </summary>
        private void UsernameControlChanged()
        {
            try
            {
                if (this.SnmpSensor.Username == null)
                {
                    this.SnmpSensor.Username = this.textBoxUsername.Text;
                }
                else if (!this.SnmpSensor.Username.Equals(this.textBoxUsername.Text))
                {
                    this.SnmpSensor.Username = this.textBoxUsername.Text;
                }
            }
            catch (NullReferenceException)
            {
            }
        }

        /// <summary>
        /// Shows the stored encryption password in the masked box, whose PasswordChar hides it on
        /// screen.
        /// </summary>
        private void EncryptionPasswordPropertyChange()
        {
            try
            {
                this.textBoxEncryptionPassword.Text = this.SnmpSensor.EncryptionPassword;
            }
            catch (NullReferenceException)
            {
            }
        }

        /// <summary>
        /// Write-if-different for the encryption password, with the same null handling as the user
        /// name.
        /// </summary>
        private void EncryptionPasswordControlChange()
        {
            try
            {
                if (this.SnmpSensor.EncryptionPassword == null)
                {
                    this.SnmpSensor.EncryptionPassword = this.textBoxEncryptionPassword.Text;
                }
                else if (!this.SnmpSensor.EncryptionPassword.Equals(this.textBoxEncryptionPassword.Text))
                {
                    this.SnmpSensor.EncryptionPassword = this.textBoxEncryptionPassword.Text;
                }
            }
            catch (NullReferenceException)
            {
            }
        }

        /// <summary>
        /// Shows the stored authentication password in its masked box.
        /// </summary>
        private void AuthenticationPasswordPropertyChange()
        {
            try
            {
                this.textBoxAuthenticationPassword.Text = this.SnmpSensor.AuthenticationPassword;
            }
            catch (NullReferenceException)
            {
            }
        }

        /// <summary>
        /// Write-if-different for the authentication password.
        /// </summary>
        private void AuthenticationPasswordControlChange()
        {
            try
            {
                if (this.SnmpSensor.AuthenticationPassword == null)
                {
                    this.SnmpSensor.AuthenticationPassword = this.textBoxAuthenticationPassword.Text;
                }
                else if (!this.SnmpSensor.AuthenticationPassword.Equals(this.textBoxAuthenticationPassword.Text))
                {
                    this.SnmpSensor.AuthenticationPassword = this.textBoxAuthenticationPassword.Text;
                }
            }
            catch (NullReferenceException)
            {
            }
        }

        /// <summary>
        /// Shows the SNMPv3 context name.
        /// </summary>
        private void ContextPropertyChange()
        {
            try
            {
                this.textBoxContextName.Text = this.SnmpSensor.ContextName;
            }
            catch (NullReferenceException)
            {
            }
        }

        /// <summary>
        /// Write-if-different for the context name.
        /// </summary>
        private void ContexControlChange()
        {
            try
            {
                if (this.SnmpSensor.ContextName == null)
                {
                    this.SnmpSensor.ContextName = this.textBoxContextName.Text;
                }
                else if (!this.SnmpSensor.ContextName.Equals(this.textBoxContextName.Text))
                {
                    this.SnmpSensor.ContextName = this.textBoxContextName.Text;
                }
            }
            catch (NullReferenceException)
            {
            }
        }

        /// <summary>
        /// Maps AES to index 1, DES to 2 and anything else to 0, and enables the password box
        /// except in that last case. The index is applied to the combo and passed to
        /// AdaptSecurityLevel as an encryption choice, so loading a sensor can also adjust its
        /// SecurityLevel.
        /// </summary>
        private void EncryptionMethodPropertyChange()
        {
            int index = 0; // default, none

            try
            {
                this.textBoxEncryptionPassword.Enabled = true;

                if (this.SnmpSensor.EncryptionMethod == EncryptionsMethod.AES)
                {
                    index = 1;
                }
                else if (this.SnmpSensor.EncryptionMethod == EncryptionsMethod.DES)
                {
                    index = 2;
                }
                else 
                {
                    // Encryption method not supported, default to none
                    index = 0;

                    this.textBoxEncryptionPassword.Enabled = false;
                }

                this.comboBoxEncryptionMethod.SelectedIndex = index;
                this.AdaptSecurityLevel(true, index);
            }
            catch (NullReferenceException)
            {
            }
        }

        /// <summary>
        /// Index -1 (nothing selected) and index 0 both mean no encryption, 1 means AES and 2 means
        /// DES. Each case sets the method, updates SecurityLevel and toggles the password box; an
        /// index above 2 changes nothing.
        /// </summary>
        private void SetEncryptionMethod(int pIndex)
        {
            int index = pIndex;

            switch (index)
            {
                case -1:
                    this.SnmpSensor.EncryptionMethod = EncryptionsMethod.None;      // no encryption method choose
                    this.AdaptSecurityLevel(true, 0);
                    this.textBoxEncryptionPassword.Enabled = false;
                    break;
                case 0:
                    this.SnmpSensor.EncryptionMethod = EncryptionsMethod.None;      // no encryption method choose
                    this.AdaptSecurityLevel(true, 0);
                    this.textBoxEncryptionPassword.Enabled = false;
                    break;
                case 1:
                    this.SnmpSensor.EncryptionMethod = EncryptionsMethod.AES;       // AES chosen
                    this.AdaptSecurityLevel(true, 1);
                    this.textBoxEncryptionPassword.Enabled = true;
                    break;
                case 2:
                    this.SnmpSensor.EncryptionMethod = EncryptionsMethod.DES;       // DES chosen
                    this.AdaptSecurityLevel(true, 2);
                    this.textBoxEncryptionPassword.Enabled = true;
                    break;
            }
        }

        /// <summary>
        /// Forwards the selected combo index to SetEncryptionMethod; a null sensor is ignored.
        /// </summary>
        private void EncryptionMethodControlChange()
        {
            try
            {
                if (!this.SnmpSensor.EncryptionMethod.Equals(this.comboBoxEncryptionMethod.Text))
                {
                    this.SetEncryptionMethod(this.comboBoxEncryptionMethod.SelectedIndex);
                }
            }
            catch (NullReferenceException)
            {
            }
        }

        /// <summary>
        /// Mirrors EncryptionMethodPropertyChange: MD5 gives 1, SHA gives 2, anything else gives 0
        /// with the password box disabled, and the index then goes to AdaptSecurityLevel as an
        /// authentication choice.
        /// </summary>
        private void AuthenticationMethodPropertyChange()
        {
            int index = 0; // default, none

            try
            {
                this.textBoxAuthenticationPassword.Enabled = true;

                if (this.SnmpSensor.AuthenticationMethod == AuthenticationMethod.MD5)
                {
                    index = 1;
                }
                else if (this.SnmpSensor.AuthenticationMethod == AuthenticationMethod.SHA)
                {
                    index = 2;
                }
                else 
                {
                    // Authentication method not supported, default to none
                    index = 0;
                    this.textBoxAuthenticationPassword.Enabled = false;
                }

                this.comboBoxAuthenticationMethod.SelectedIndex = index;

                this.AdaptSecurityLevel(false, index);               
            }
            catch (NullReferenceException)
            {
            }
        }

        /// <summary>
        /// Forwards the selected combo index to SetAuthenticationMethod; a null sensor is ignored.
        /// </summary>
        private void AuthenticationMethodControlChange()
        {
            try
            {
                if (!this.SnmpSensor.AuthenticationMethod.Equals(this.comboBoxAuthenticationMethod.Text))
                {
                    this.SetAuthenticationMethod(this.comboBoxAuthenticationMethod.SelectedIndex);
                }
            }
            catch (NullReferenceException)
            {
            }
        }

        /// <summary>
        /// Index -1 and index 0 mean no authentication, 1 means MD5 and 2 means SHA; an index above
        /// 2 changes nothing.
        /// </summary>
        private void SetAuthenticationMethod(int pIndex)
        {
            int index = pIndex;

            switch (index)
            {
                case -1:
                    this.SnmpSensor.AuthenticationMethod = AuthenticationMethod.None;
                    this.textBoxAuthenticationPassword.Enabled = false;
                    this.AdaptSecurityLevel(false, 0);
                    break;
                case 0:
                    this.SnmpSensor.AuthenticationMethod = AuthenticationMethod.None;
                    this.textBoxAuthenticationPassword.Enabled = false;
                    this.AdaptSecurityLevel(false, 0);
                    break;
                case 1:
                    this.SnmpSensor.AuthenticationMethod = AuthenticationMethod.MD5;
                    this.textBoxAuthenticationPassword.Enabled = true;
                    this.AdaptSecurityLevel(false, 1);
                    break;
                case 2:
                    this.SnmpSensor.AuthenticationMethod = AuthenticationMethod.SHA;
                    this.textBoxAuthenticationPassword.Enabled = true;
                    this.AdaptSecurityLevel(false, 2);
                    break;
            }
        }

        /// <summary>
        /// Derives SecurityLevel from one changed choice plus the current level. Authentication 0
        /// clears the level to None, dropping encryption too; authentication 1 or 2 acts only from
        /// None, giving Authentication, or both flags when the encryption combo is not None.
        /// Encryption 0 lowers both flags to Authentication, and encryption 1 or 2 raises
        /// Authentication to both; from None, an encryption choice alone changes nothing. Example:
        /// at Authentication, picking AES gives both flags, and then picking no authentication
        /// gives None.
        /// </summary>
        private void AdaptSecurityLevel(bool pEncryption, int pIndex)
        {
            if (pEncryption == false)
            {
                // Authentication !
                switch (pIndex)
                {
                    case 0:
                        this.SnmpSensor.SecurityLevel = SnmpV3AuthenticationEncryptionFlags.None;
                        break;
                    case 1:
                        if (this.SnmpSensor.SecurityLevel == SnmpV3AuthenticationEncryptionFlags.None)
                        {
                            // Compares the displayed combo text rather than its index, so the
                            // result depends on the item text loaded from resources.
                            if (this.comboBoxEncryptionMethod.Text == "None")
                            {
                                this.SnmpSensor.SecurityLevel = SnmpV3AuthenticationEncryptionFlags.Authentication;
                            }
                            else
                            {
                                this.SnmpSensor.SecurityLevel = SnmpV3AuthenticationEncryptionFlags.Authentication | SnmpV3AuthenticationEncryptionFlags.Encryption;
                            }
                        }
                        break;
                    case 2:
                        if (this.SnmpSensor.SecurityLevel == SnmpV3AuthenticationEncryptionFlags.None)
                        {
                            if (this.comboBoxEncryptionMethod.Text == "None")
                            {
                                this.SnmpSensor.SecurityLevel = SnmpV3AuthenticationEncryptionFlags.Authentication;
                            }
                            else
                            {
                                this.SnmpSensor.SecurityLevel = SnmpV3AuthenticationEncryptionFlags.Authentication | SnmpV3AuthenticationEncryptionFlags.Encryption;
                            }
                        }
                        break;
                }
            }
            else
            {
                // Encryption !
                switch (pIndex)
                {
                    case 0:
                        // Only the full combination is lowered; a level of None stays None.
                        if (this.SnmpSensor.SecurityLevel == (SnmpV3AuthenticationEncryptionFlags.Authentication | SnmpV3AuthenticationEncryptionFlags.Encryption))
                        {
                            this.SnmpSensor.SecurityLevel = SnmpV3AuthenticationEncryptionFlags.Authentication;
                        }
                        break;
                    case 1:
                        if (this.SnmpSensor.SecurityLevel == SnmpV3AuthenticationEncryptionFlags.Authentication)
                        {
                            this.SnmpSensor.SecurityLevel = SnmpV3AuthenticationEncryptionFlags.Authentication | SnmpV3AuthenticationEncryptionFlags.Encryption;
                        }
                        break;
                    case 2:
                        if (this.SnmpSensor.SecurityLevel == SnmpV3AuthenticationEncryptionFlags.Authentication)
                        {
                            this.SnmpSensor.SecurityLevel = SnmpV3AuthenticationEncryptionFlags.Authentication | SnmpV3AuthenticationEncryptionFlags.Encryption;
                        }
                        break;
                }
            }
        }

        #region Windows Forms Designer Controls

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            // Also disposes the lazily created OID dialog, if there is one, and clears the field
            // so that a later OidView read would create a new one.
            if (disposing && (this.m_OidView != null))
            {
                this.m_OidView.Dispose();
                this.m_OidView = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. It builds the three panels with their controls, wires text and
        /// selection changes to OnUserChangeThroughUI, the list selection and both buttons to their
        /// own handlers, sets the port maximum to 65535 with a default of 161, and orders the
        /// panels with SetChildIndex. Labels, sizes and combo items come from the resource file.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditSensorRequest));
            GraphicsPath graphicsPath1 = new GraphicsPath();
            GraphicsPath graphicsPath2 = new GraphicsPath();
            GraphicsPath graphicsPath3 = new GraphicsPath();
            GraphicsPath graphicsPath4 = new GraphicsPath();
            GraphicsPath graphicsPath5 = new GraphicsPath();
            GraphicsPath graphicsPath6 = new GraphicsPath();
            this.components = new System.ComponentModel.Container();
            this.extendedPanelSnmpOptions = new ExtendedPanel();
            this.textBoxHost = new ServerComputerComboBox();
            this.labelPort = new System.Windows.Forms.Label();
            this.labelUncHost = new System.Windows.Forms.Label();
            this.numericUpDownPort = new System.Windows.Forms.NumericUpDown();
            this.label_Community = new System.Windows.Forms.Label();
            this.comboBoxVersion = new System.Windows.Forms.ComboBox();
            this.textBoxCommunity = new System.Windows.Forms.TextBox();
            this.extendedPanelSnmpData = new ExtendedPanel();
            this.listBoxOid = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStripOIDConfig = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.buttonRemoveOid = new System.Windows.Forms.Button();
            this.buttonAddOid = new System.Windows.Forms.Button();
            this.extendedPanelSnmpV3 = new ExtendedPanel();
            this.label_User = new System.Windows.Forms.Label();
            this.textBoxAuthenticationPassword = new System.Windows.Forms.MaskedTextBox();
            this.textBoxEncryptionPassword = new System.Windows.Forms.MaskedTextBox();
            this.label_Passwort = new System.Windows.Forms.Label();
            this.textBoxContextName = new System.Windows.Forms.TextBox();
            this.textBoxUsername = new System.Windows.Forms.TextBox();
            this.comboBoxEncryptionMethod = new System.Windows.Forms.ComboBox();
            this.label_APass = new System.Windows.Forms.Label();
            this.label_Context = new System.Windows.Forms.Label();
            this.comboBoxAuthenticationMethod = new System.Windows.Forms.ComboBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.extendedPanelSnmpOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxHost)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPort)).BeginInit();
            this.extendedPanelSnmpData.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.extendedPanelSnmpV3.SuspendLayout();
            this.SuspendLayout();
            // 
            // extendedPanelSnmpOptions
            // 
            this.extendedPanelSnmpOptions.BorderColor = System.Drawing.Color.Gray;
            this.extendedPanelSnmpOptions.BufferPaintCornerStyle = Cysaren.Forms.CornerStyle.SouthEast;
            this.extendedPanelSnmpOptions.CaptionColorOne = System.Drawing.Color.White;
            this.extendedPanelSnmpOptions.CaptionColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(213)))), ((int)(((byte)(247)))));
            this.extendedPanelSnmpOptions.CaptionFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.extendedPanelSnmpOptions.CaptionSize = 20;
            resources.ApplyResources(this.extendedPanelSnmpOptions, "extendedPanelSnmpOptions");
            this.extendedPanelSnmpOptions.CaptionTextColor = System.Drawing.Color.Black;
            this.extendedPanelSnmpOptions.Controls.Add(this.textBoxHost);
            this.extendedPanelSnmpOptions.Controls.Add(this.labelPort);
            this.extendedPanelSnmpOptions.Controls.Add(this.labelUncHost);
            this.extendedPanelSnmpOptions.Controls.Add(this.numericUpDownPort);
            this.extendedPanelSnmpOptions.Controls.Add(this.label_Community);
            this.extendedPanelSnmpOptions.Controls.Add(this.comboBoxVersion);
            this.extendedPanelSnmpOptions.Controls.Add(this.textBoxCommunity);
            this.extendedPanelSnmpOptions.cornerSquare = 13;
            this.extendedPanelSnmpOptions.DirectionCtrlColor = System.Drawing.Color.DarkGray;
            this.extendedPanelSnmpOptions.DirectionCtrlHoverColor = System.Drawing.Color.Orange;
            graphicsPath1.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
            this.extendedPanelSnmpOptions.graphicPath = graphicsPath1;
            this.extendedPanelSnmpOptions.Name = "extendedPanelSnmpOptions";
            this.extendedPanelSnmpOptions.PufferPaintBorderColor = System.Drawing.Color.Gray;
            graphicsPath2.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
            this.extendedPanelSnmpOptions.regionPath = graphicsPath2;
            // 
            // textBoxHost
            // 
            resources.ApplyResources(this.textBoxHost, "textBoxHost");
            this.textBoxHost.DropDownWidthAutoAdjust = false;
            this.textBoxHost.FormattingEnabled = true;
            this.textBoxHost.LowerCase = true;
            this.textBoxHost.Name = "textBoxHost";
            this.toolTip1.SetToolTip(this.textBoxHost, resources.GetString("textBoxHost.ToolTip"));
            this.textBoxHost.TextChanged += new System.EventHandler(this.OnUserChangeThroughUI);
            // 
            // labelPort
            // 
            resources.ApplyResources(this.labelPort, "labelPort");
            this.labelPort.Name = "labelPort";
            // 
            // labelUncHost
            // 
            resources.ApplyResources(this.labelUncHost, "labelUncHost");
            this.labelUncHost.Name = "labelUncHost";
            // 
            // numericUpDownPort
            // 
            resources.ApplyResources(this.numericUpDownPort, "numericUpDownPort");
            this.numericUpDownPort.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDownPort.Name = "numericUpDownPort";
            this.toolTip1.SetToolTip(this.numericUpDownPort, resources.GetString("numericUpDownPort.ToolTip"));
            this.numericUpDownPort.Value = new decimal(new int[] {
            161,
            0,
            0,
            0});
            this.numericUpDownPort.ValueChanged += new System.EventHandler(this.OnUserChangeThroughUI);
            // 
            // label_Community
            // 
            resources.ApplyResources(this.label_Community, "label_Community");
            this.label_Community.Name = "label_Community";
            // 
            // comboBoxVersion
            // 
            resources.ApplyResources(this.comboBoxVersion, "comboBoxVersion");
            this.comboBoxVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxVersion.FormattingEnabled = true;
            this.comboBoxVersion.Items.AddRange(new object[] {
            resources.GetString("comboBoxVersion.Items"),
            resources.GetString("comboBoxVersion.Items1"),
            resources.GetString("comboBoxVersion.Items2")});
            this.comboBoxVersion.Name = "comboBoxVersion";
            this.toolTip1.SetToolTip(this.comboBoxVersion, resources.GetString("comboBoxVersion.ToolTip"));
            this.comboBoxVersion.SelectedIndexChanged += new System.EventHandler(this.OnUserChangeThroughUI);
            // 
            // textBoxCommunity
            // 
            resources.ApplyResources(this.textBoxCommunity, "textBoxCommunity");
            this.textBoxCommunity.Name = "textBoxCommunity";
            this.toolTip1.SetToolTip(this.textBoxCommunity, resources.GetString("textBoxCommunity.ToolTip"));
            this.textBoxCommunity.TextChanged += new System.EventHandler(this.OnUserChangeThroughUI);
            // 
            // extendedPanelSnmpData
            // 
            this.extendedPanelSnmpData.BorderColor = System.Drawing.Color.Gray;
            this.extendedPanelSnmpData.BufferPaintCornerStyle = Cysaren.Forms.CornerStyle.SouthEast;
            this.extendedPanelSnmpData.CaptionColorOne = System.Drawing.Color.White;
            this.extendedPanelSnmpData.CaptionColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(213)))), ((int)(((byte)(247)))));
            this.extendedPanelSnmpData.CaptionFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.extendedPanelSnmpData.CaptionSize = 20;
            resources.ApplyResources(this.extendedPanelSnmpData, "extendedPanelSnmpData");
            this.extendedPanelSnmpData.CaptionTextColor = System.Drawing.Color.Black;
            this.extendedPanelSnmpData.Controls.Add(this.listBoxOid);
            this.extendedPanelSnmpData.Controls.Add(this.tableLayoutPanel1);
            this.extendedPanelSnmpData.cornerSquare = 13;
            this.extendedPanelSnmpData.DirectionCtrlColor = System.Drawing.Color.DarkGray;
            this.extendedPanelSnmpData.DirectionCtrlHoverColor = System.Drawing.Color.Orange;
            graphicsPath3.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
            this.extendedPanelSnmpData.graphicPath = graphicsPath3;
            this.extendedPanelSnmpData.MaximumSize = new System.Drawing.Size(1000, 1000);
            this.extendedPanelSnmpData.Name = "extendedPanelSnmpData";
            this.extendedPanelSnmpData.PufferPaintBorderColor = System.Drawing.Color.Gray;
            graphicsPath4.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
            this.extendedPanelSnmpData.regionPath = graphicsPath4;
            // 
            // listBoxOid
            // 
            resources.ApplyResources(this.listBoxOid, "listBoxOid");
            this.listBoxOid.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.listBoxOid.ContextMenuStrip = this.contextMenuStripOIDConfig;
            this.listBoxOid.FullRowSelect = true;
            this.listBoxOid.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listBoxOid.MultiSelect = false;
            this.listBoxOid.Name = "listBoxOid";
            this.listBoxOid.UseCompatibleStateImageBehavior = false;
            this.listBoxOid.View = System.Windows.Forms.View.Details;
            this.listBoxOid.SelectedIndexChanged += new System.EventHandler(this.OnListBoxOidSelectedIndexChanged);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // contextMenuStripOIDConfig
            // 
            this.contextMenuStripOIDConfig.Name = "contextMenuStripOIDConfig";
            resources.ApplyResources(this.contextMenuStripOIDConfig, "contextMenuStripOIDConfig");
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.buttonRemoveOid, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.buttonAddOid, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // buttonRemoveOid
            // 
            resources.ApplyResources(this.buttonRemoveOid, "buttonRemoveOid");
            this.buttonRemoveOid.MinimumSize = new System.Drawing.Size(0, 24);
            this.buttonRemoveOid.Name = "buttonRemoveOid";
            this.buttonRemoveOid.UseVisualStyleBackColor = true;
            this.buttonRemoveOid.Click += new System.EventHandler(this.OnButtonRemoveOidClick);
            // 
            // buttonAddOid
            // 
            resources.ApplyResources(this.buttonAddOid, "buttonAddOid");
            this.buttonAddOid.MinimumSize = new System.Drawing.Size(0, 24);
            this.buttonAddOid.Name = "buttonAddOid";
            this.buttonAddOid.UseVisualStyleBackColor = true;
            this.buttonAddOid.Click += new System.EventHandler(this.OnButtonAddOidClick);
            // 
            // extendedPanelSnmpV3
            // 
            this.extendedPanelSnmpV3.BorderColor = System.Drawing.Color.Gray;
            this.extendedPanelSnmpV3.BufferPaintCornerStyle = Cysaren.Forms.CornerStyle.SouthEast;
            this.extendedPanelSnmpV3.CaptionColorOne = System.Drawing.Color.White;
            this.extendedPanelSnmpV3.CaptionColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(213)))), ((int)(((byte)(247)))));
            this.extendedPanelSnmpV3.CaptionFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.extendedPanelSnmpV3.CaptionSize = 20;
            resources.ApplyResources(this.extendedPanelSnmpV3, "extendedPanelSnmpV3");
            this.extendedPanelSnmpV3.CaptionTextColor = System.Drawing.Color.Black;
            this.extendedPanelSnmpV3.Controls.Add(this.label_User);
            this.extendedPanelSnmpV3.Controls.Add(this.textBoxAuthenticationPassword);
            this.extendedPanelSnmpV3.Controls.Add(this.textBoxEncryptionPassword);
            this.extendedPanelSnmpV3.Controls.Add(this.label_Passwort);
            this.extendedPanelSnmpV3.Controls.Add(this.textBoxContextName);
            this.extendedPanelSnmpV3.Controls.Add(this.textBoxUsername);
            this.extendedPanelSnmpV3.Controls.Add(this.comboBoxEncryptionMethod);
            this.extendedPanelSnmpV3.Controls.Add(this.label_APass);
            this.extendedPanelSnmpV3.Controls.Add(this.label_Context);
            this.extendedPanelSnmpV3.Controls.Add(this.comboBoxAuthenticationMethod);
            this.extendedPanelSnmpV3.cornerSquare = 13;
            this.extendedPanelSnmpV3.DirectionCtrlColor = System.Drawing.Color.DarkGray;
            this.extendedPanelSnmpV3.DirectionCtrlHoverColor = System.Drawing.Color.Orange;
            graphicsPath5.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
            this.extendedPanelSnmpV3.graphicPath = graphicsPath5;
            this.extendedPanelSnmpV3.Name = "extendedPanelSnmpV3";
            this.extendedPanelSnmpV3.PufferPaintBorderColor = System.Drawing.Color.Gray;
            graphicsPath6.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
            this.extendedPanelSnmpV3.regionPath = graphicsPath6;
            // 
            // label_User
            // 
            resources.ApplyResources(this.label_User, "label_User");
            this.label_User.Name = "label_User";
            // 
            // textBoxAuthenticationPassword
            // 
            resources.ApplyResources(this.textBoxAuthenticationPassword, "textBoxAuthenticationPassword");
            this.textBoxAuthenticationPassword.Name = "textBoxAuthenticationPassword";
            this.textBoxAuthenticationPassword.PasswordChar = '*';
            this.toolTip1.SetToolTip(this.textBoxAuthenticationPassword, resources.GetString("textBoxAuthenticationPassword.ToolTip"));
            this.textBoxAuthenticationPassword.TextChanged += new System.EventHandler(this.OnUserChangeThroughUI);
            // 
            // textBoxEncryptionPassword
            // 
            resources.ApplyResources(this.textBoxEncryptionPassword, "textBoxEncryptionPassword");
            this.textBoxEncryptionPassword.Name = "textBoxEncryptionPassword";
            this.textBoxEncryptionPassword.PasswordChar = '*';
            this.toolTip1.SetToolTip(this.textBoxEncryptionPassword, resources.GetString("textBoxEncryptionPassword.ToolTip"));
            this.textBoxEncryptionPassword.TextChanged += new System.EventHandler(this.OnUserChangeThroughUI);
            // 
            // label_Passwort
            // 
            resources.ApplyResources(this.label_Passwort, "label_Passwort");
            this.label_Passwort.Name = "label_Passwort";
            // 
            // textBoxContextName
            // 
            resources.ApplyResources(this.textBoxContextName, "textBoxContextName");
            this.textBoxContextName.Name = "textBoxContextName";
            this.textBoxContextName.TextChanged += new System.EventHandler(this.OnUserChangeThroughUI);
            // 
            // textBoxUsername
            // 
            resources.ApplyResources(this.textBoxUsername, "textBoxUsername");
            this.textBoxUsername.Name = "textBoxUsername";
            this.toolTip1.SetToolTip(this.textBoxUsername, resources.GetString("textBoxUsername.ToolTip"));
            this.textBoxUsername.TextChanged += new System.EventHandler(this.OnUserChangeThroughUI);
            // 
            // comboBoxEncryptionMethod
            // 
            resources.ApplyResources(this.comboBoxEncryptionMethod, "comboBoxEncryptionMethod");
            this.comboBoxEncryptionMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxEncryptionMethod.FormattingEnabled = true;
            this.comboBoxEncryptionMethod.Items.AddRange(new object[] {
            resources.GetString("comboBoxEncryptionMethod.Items"),
            resources.GetString("comboBoxEncryptionMethod.Items1"),
            resources.GetString("comboBoxEncryptionMethod.Items2")});
            this.comboBoxEncryptionMethod.Name = "comboBoxEncryptionMethod";
            this.toolTip1.SetToolTip(this.comboBoxEncryptionMethod, resources.GetString("comboBoxEncryptionMethod.ToolTip"));
            this.comboBoxEncryptionMethod.SelectedIndexChanged += new System.EventHandler(this.OnUserChangeThroughUI);
            // 
            // label_APass
            // 
            resources.ApplyResources(this.label_APass, "label_APass");
            this.label_APass.Name = "label_APass";
            // 
            // label_Context
            // 
            resources.ApplyResources(this.label_Context, "label_Context");
            this.label_Context.Name = "label_Context";
            // 
            // comboBoxAuthenticationMethod
            // 
            resources.ApplyResources(this.comboBoxAuthenticationMethod, "comboBoxAuthenticationMethod");
            this.comboBoxAuthenticationMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAuthenticationMethod.FormattingEnabled = true;
            this.comboBoxAuthenticationMethod.Items.AddRange(new object[] {
            resources.GetString("comboBoxAuthenticationMethod.Items"),
            resources.GetString("comboBoxAuthenticationMethod.Items1"),
            resources.GetString("comboBoxAuthenticationMethod.Items2")});
            this.comboBoxAuthenticationMethod.Name = "comboBoxAuthenticationMethod";
            this.toolTip1.SetToolTip(this.comboBoxAuthenticationMethod, resources.GetString("comboBoxAuthenticationMethod.ToolTip"));
            this.comboBoxAuthenticationMethod.SelectedIndexChanged += new System.EventHandler(this.OnUserChangeThroughUI);
            // 
            // EditSensorRequest
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.extendedPanelSnmpV3);
            this.Controls.Add(this.extendedPanelSnmpData);
            this.Controls.Add(this.extendedPanelSnmpOptions);
            this.Name = "EditSensorRequest";
            this.Controls.SetChildIndex(this.extendedPanelSnmpOptions, 0);
            this.Controls.SetChildIndex(this.extendedPanelSnmpData, 0);
            this.Controls.SetChildIndex(this.extendedPanelSnmpV3, 0);
            this.extendedPanelSnmpOptions.ResumeLayout(false);
            this.extendedPanelSnmpOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxHost)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPort)).EndInit();
            this.extendedPanelSnmpData.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.extendedPanelSnmpV3.ResumeLayout(false);
            this.extendedPanelSnmpV3.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Cache for SentinelControls; null until its first read.
        /// </summary>
        private Control[] m_SentinelControls = null;

        /// <summary>
        /// Container for designer components such as the tooltip and the context menu, disposed in
        /// Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Holds host, port, version and community; this is the panel whose height
        /// ShowManagementPath saves and restores.
        /// </summary>
        private ExtendedPanel extendedPanelSnmpOptions;
        /// <summary>
        /// Holds the OID list and the add and remove buttons.
        /// </summary>
        private ExtendedPanel extendedPanelSnmpData;
        /// <summary>
        /// Holds the SNMPv3 credentials; visible only while the version combo is at index 2.
        /// </summary>
        private ExtendedPanel extendedPanelSnmpV3;
        private System.Windows.Forms.Button buttonAddOid;
        private System.Windows.Forms.Button buttonRemoveOid;
        private System.Windows.Forms.TextBox textBoxContextName;
        /// <summary>
        /// Item order must match SetEncryptionMethod: index 0 none, 1 AES, 2 DES.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxEncryptionMethod;
        private System.Windows.Forms.TextBox textBoxUsername;
        /// <summary>
        /// Enabled only while an authentication method other than none is chosen.
        /// </summary>
        private System.Windows.Forms.MaskedTextBox textBoxAuthenticationPassword;
        private System.Windows.Forms.Label label_Passwort;
        /// <summary>
        /// Enabled only while an encryption method other than none is chosen.
        /// </summary>
        private System.Windows.Forms.MaskedTextBox textBoxEncryptionPassword;
        private System.Windows.Forms.Label label_APass;
        /// <summary>
        /// Item order must match SetAuthenticationMethod: index 0 none, 1 MD5, 2 SHA.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxAuthenticationMethod;
        private System.Windows.Forms.Label labelUncHost;
        private System.Windows.Forms.Label labelPort;
        private System.Windows.Forms.NumericUpDown numericUpDownPort;
        /// <summary>
        /// Item order must match SetVersion and VersionPropertyChange: index 0, 1 and 2 stand for
        /// v1, v2 and v3.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxVersion;
        private System.Windows.Forms.Label label_Community;
        private System.Windows.Forms.TextBox textBoxCommunity;
        /// <summary>
        /// A ListView in details view with the OID in the first column and its MIB name in the
        /// second; at most one row can be selected.
        /// </summary>
        private System.Windows.Forms.ListView listBoxOid;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripOIDConfig;
        /// <summary>
        /// Host entry, a ServerComputerComboBox set to lower case, whose text is written to the
        /// sensor's IP.
        /// </summary>
        private ServerComputerComboBox textBoxHost;
        private System.Windows.Forms.Label label_Context;
        private System.Windows.Forms.Label label_User;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    }
}
