/*
 * Base editor step for ActionWmi objects: a host combo box plus username, password and domain
 * boxes. The EditObject setter copies an action into the controls, and ApplySettings copies them
 * back. Whenever the host text or selection changes, AdaptTextBoxes enables the credential boxes
 * for a remote host, or disables and empties them for the local host. Derived steps such as the
 * shutdown step call these base members first and then handle their own fields.
 */
using System;
using System.Windows.Forms;
using Cysaren.SensorLibrary;
using Cysaren.ServerSentinel.OSLibrary.Actions;
using Cysaren.ServerSentinel.OSLibrary.Resources;
using Cysaren.Utils.Forms;
using Cysaren.DataModel.UserControls;
using Cysaren.Utils;
using Cysaren.Net;
using System.Management;

namespace Cysaren.ServerSentinel.OSLibrary.actioncontrols
{
    /// <summary>
    /// Allows to set a Wmi action.
    /// </summary>
    public partial class AssistanceStepActionWmi : AssistanceStep
    {
        /// <summary>
        /// Suppresses events in the form.
        /// </summary>
        private bool SuppressEvents;

        /// <summary>
        /// The credential properties return the raw box text, so an empty box yields an empty
        /// string.
        /// </summary>
        protected string AccountUsername
        {
            get
            {
                return this.textBoxAccountUsername.Text;
            }
        }

        protected string AccountPassword
        {
            get
            {
                return this.textBoxPassword.Text;
            }
        }

        protected string Domain
        {
            get
            {
                return this.domainTextBox.Text;
            }
        }

        /// <summary>
        /// The combo box holds a bare host name; this adds the UNC prefix when missing, e.g.
        /// "srv01" becomes "\\srv01", while "\\srv01" stays unchanged.
        /// </summary>
        protected string AccountHost
        {
            get
            {
                string lAccountHost = this.comboBoxUncHost.Text;
                if (!lAccountHost.StartsWith(@"\\", StringComparison.CurrentCultureIgnoreCase))
                {
                    lAccountHost = @"\\" + lAccountHost;
                }
                return lAccountHost;
            }
        }

        /// <summary>
        /// Represents Object to edit.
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

                ActionWmi lWmiAction = value as ActionWmi;
                if (lWmiAction == null)
                {
                    return;
                }

                this.SuppressEvents = true;
                if (lWmiAction.UncHost != null)
                {
                    // A stored "\\srv01" is shown as "srv01", so the combo box never displays the
                    // UNC prefix.
                    if (lWmiAction.UncHost.StartsWith(@"\\", StringComparison.CurrentCultureIgnoreCase))
                    {
                        this.comboBoxUncHost.Text = lWmiAction.UncHost.Substring(2, lWmiAction.UncHost.Length - 2);
                    }
                    else
                    {
                        this.comboBoxUncHost.Text = lWmiAction.UncHost;
                    }
                }

                // These run after the host is set because setting the host text fires the host
                // handler. For a local host, that handler empties the credential boxes, and
                // assigning them here afterwards keeps the loaded values.
                this.textBoxAccountUsername.Text = lWmiAction.Username;
                this.textBoxPassword.Text = lWmiAction.PasswordPlain;
                this.domainTextBox.Text = lWmiAction.Domain;
                this.SuppressEvents = false;
            }
        }

        /// <summary>
        /// Exposes the host combo box so code outside this class can reach it.
        /// </summary>
        public ServerComputerComboBox ComboBox
        {
            get
            {
                return this.comboBoxUncHost;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AssistanceStepActionWmi"/> class.
        /// </summary>
        public AssistanceStepActionWmi()
        {
            this.InitializeComponent();

            // Sets the initial enabled state of the credential boxes from the combo box's starting
            // text.
            this.AdaptTextBoxes(this.comboBoxUncHost.Text);
        }

        /// <summary>
        /// For a local host, the credential boxes are cleared as well as disabled. Switching back
        /// to a remote host only re-enables them and leaves them empty.
        /// </summary>
        private void AdaptTextBoxes(string pHost)
        {
            if (Network.IsLocalHost(pHost))
            {
                this.textBoxPassword.Enabled = false;
                this.textBoxAccountUsername.Enabled = false;
                this.domainTextBox.Enabled = false;

                this.textBoxPassword.Text = string.Empty;
                this.textBoxAccountUsername.Text = string.Empty;
                this.domainTextBox.Text = string.Empty;
            }
            else
            {
                this.textBoxPassword.Enabled = true;
                this.textBoxAccountUsername.Enabled = true;
                this.domainTextBox.Enabled = true;
            }
        }

        /// <summary>
        /// Applies setting to given object.
        /// </summary>
        /// <param name="pEditObject">Object to which apply settings.</param>
        public override void ApplySettings(object pEditObject)
        {
            base.ApplySettings(pEditObject);

            ActionWmi lWmiAction = pEditObject as ActionWmi;
            if (lWmiAction == null)
            {
                return;
            }

            // The host is stored exactly as typed, without the prefix that AccountHost adds.
            lWmiAction.UncHost = this.comboBoxUncHost.Text;
            lWmiAction.Username = this.textBoxAccountUsername.Text;
            lWmiAction.PasswordPlain = this.textBoxPassword.Text;
            lWmiAction.Domain = this.domainTextBox.Text;
        }

        /// <summary>
        ///  Called when the selected host has been changed.
        /// </summary>
        /// <param name="pSender">Event sender.</param>
        /// <param name="pArgs">Event arguments.</param>
        private void OnServerComputerComboBoxSelectedIndexChanged(object pSender, EventArgs pArgs)
        {
            // Handles both TextChanged and SelectedIndexChanged. It does nothing until an
            // ActionWmi is being edited, so changes made before any object is loaded leave the
            // boxes as they are.
            ActionWmi lWmiAction = this.EditObject as ActionWmi;

            if (lWmiAction == null)
            {
                return;
            }

            this.AdaptTextBoxes(this.comboBoxUncHost.Text);
        }

        /// <summary>
        /// Text has been changed.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void ServerComputerComboBoxTextChanged(object sender, EventArgs e)
        {
            ActionWmi lWmiAction = this.EditObject as ActionWmi;

            if (lWmiAction == null)
            {
                return;
            }

            if (this.SuppressEvents)
            {
                return;
            }

            lWmiAction.UncHost = this.comboBoxUncHost.Text;

            lWmiAction.Username = this.textBoxAccountUsername.Text;
            lWmiAction.PasswordPlain = this.textBoxPassword.Text;

            this.AdaptTextBoxes(lWmiAction.UncHost);
        }

        /// <summary>
        /// Disposes the designer container holding the tooltip, then lets the base class dispose
        /// the rest.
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
    }
}
