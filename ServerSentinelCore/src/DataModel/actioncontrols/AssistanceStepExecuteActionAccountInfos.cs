/*
 * Wizard step that edits the host and account of an ActionExecute. Setting EditObject loads the
 * object's values into the controls, and ApplySettings writes them back; OnNextStep calls
 * ApplySettings before it lets the wizard advance. Each edit of the host text also copies all four
 * fields to the object at once and re-evaluates the host. When Network.IsLocalHost accepts the
 * host, the user, password and domain boxes are switched off. The SuppressEvents flag is raised
 * while EditObject fills the controls, so the text-update handler does not write back values that
 * are only partly loaded.
 */
namespace Cysaren.DataModel.actioncontrols
{
    using System;
    using System.Windows.Forms;
    using Cysaren.ServerSentinel.Core.Actions;
    using Cysaren.Forms.UserControls;
    using Cysaren.Net;
    using Cysaren.DataModel.ListView;
    using Cysaren.Utils.Forms;

    /// <summary>
    /// Dialog to specify the account information of a script file
    /// </summary>
    public partial class AssistanceStepExecuteActionAccountInfos : AssistanceStep
    {
        #region Fields

        /// <summary>
        /// indicates if events should be supressed
        /// </summary>
        private bool SuppressEvents;

        #endregion

        #region Constructors

        public AssistanceStepExecuteActionAccountInfos() : base()
        {
            InitializeComponent();

            // Sets the enabled state of the credential boxes from whatever host text the designer
            // left in the combo box, before any EditObject is assigned.
            AdaptTextBoxes( comboBoxUncHost.Text );
        }

        #endregion

        #region Properties

        public override string Title
        {
            get
            {
                return Cysaren.ServerSentinel.Core.Properties.Resources.AssistanceStepActionExecTitle;
            }
        }

        public override string SubTitle
        {
            get
            {
                return Cysaren.ServerSentinel.Core.Properties.Resources.ConfigureTheAccountSettingsToExecuteTheScrip;
            }
        }

        /// <summary>
        /// Sets or gets the edited object
        /// </summary>
        public override object EditObject
        {
            get
            {
                return base.EditObject;
            } // get

            set
            {
                base.EditObject = value;

                ActionExecute lActionExecute = value as ActionExecute;

                if (lActionExecute != null)
                {
                    // Raised so that OnComboBoxUncHostTextUpdate ignores changes made while the
                    // fields are filled from the object.
                    SuppressEvents = true;

                    comboBoxUncHost.Text = lActionExecute.UncHost;

                    textBoxAccountUsername.Text = lActionExecute.AccountUsername;
                    textBoxPassword.Text = lActionExecute.Password;
                    textBoxDomain.Text = lActionExecute.AccountDomain;

                    AdaptTextBoxes( lActionExecute.UncHost );
                }
                // Cleared on every path, including when value is not an ActionExecute, so the flag
                // can never stay set.
                SuppressEvents = false;
            } // set
        }

        #endregion

        #region Methods

        /// <summary>
        /// Copies the four control values onto pEditObject when it is an ActionExecute; any other
        /// object only goes through the base class. Empty boxes are stored as empty strings and
        /// overwrite existing values.
        /// </summary>
        public override void ApplySettings( object pEditObject )
        {
            base.ApplySettings( pEditObject );

            ActionExecute lActionExecute = pEditObject as ActionExecute;
            if (lActionExecute != null)
            {
                lActionExecute.UncHost = comboBoxUncHost.Text;
                lActionExecute.AccountUsername = textBoxAccountUsername.Text;

                lActionExecute.Password = textBoxPassword.Text;
                lActionExecute.AccountDomain = textBoxDomain.Text;
            }
        }

        /// <summary>
        /// Switches all three credential boxes together, never one at a time; their text is kept
        /// when they are disabled.
        /// </summary>
        private void AdaptTextBoxes( String pHost )
        {
            if (Network.IsLocalHost(pHost))
            {
                textBoxPassword.Enabled = false;
                textBoxAccountUsername.Enabled = false;
                textBoxDomain.Enabled = false;
            }
            else
            {
                textBoxPassword.Enabled = true;
                textBoxAccountUsername.Enabled = true;
                textBoxDomain.Enabled = true;
            }
        }

        /// <summary>
        /// Refreshes the credential boxes from the current host text, but only while an
        /// ActionExecute is being edited.
        /// </summary>
        private void OnComboBoxUncHostSelectedIndexChanged( object pSender, EventArgs pArgs )
        {
            ActionExecute lActionExecute = EditObject as ActionExecute;
            if (lActionExecute != null)
            {
                AdaptTextBoxes( comboBoxUncHost.Text );
            }
        }

        private void OnComboBoxUncHostTextUpdate( object pSender, EventArgs pArgs )
        {
            ActionExecute lActionExecute = EditObject as ActionExecute;
            // Leaves early when no ActionExecute is being edited or while EditObject is still
            // loading the fields.
            if (lActionExecute == null || SuppressEvents)
            {
                return;
            }

            // Writes every field, not just the host, so the object matches the screen after each
            // keystroke even before ApplySettings runs.
            lActionExecute.UncHost = comboBoxUncHost.Text;
            lActionExecute.AccountUsername = textBoxAccountUsername.Text;
            lActionExecute.AccountDomain = textBoxDomain.Text;
            lActionExecute.Password = textBoxPassword.Text;

            AdaptTextBoxes( lActionExecute.UncHost );
        }

        /// <summary>
        /// Always returns true after saving; no field is checked here, so an empty host or user
        /// name is accepted.
        /// </summary>
        public override bool OnNextStep()
        {
            ApplySettings( EditObject );
            return true;
        }

        #endregion // Methods
    }
}
