/*
 * Editor step for a ShutdownAction, built on the WMI step so the host and account fields come from
 * AssistanceStepActionWmi. Loading runs through the EditObject setter and saving through
 * ApplySettings. In both, the base handles the ActionWmi part first, and this class then reads or
 * writes ShutdownOperation and Force.
 */
using System;
using System.Windows.Forms;
using Cysaren.ServerSentinel.OSLibrary.Actions;
using System.Resources;
using Cysaren.Forms;
using JamLoc = Cysaren.ServerSentinel.OSLibrary;
using Cysaren.DataModel.Utils;
using System.Management;
using Cysaren.DataModel.UserControls;
using Cysaren.ServerSentinel.OSLibrary.actioncontrols;

namespace Cysaren.SensorLibrary.ActionControls
{
    /// <summary>
    /// Allows to set a shutdown action.
    /// </summary>
    public partial class AssistanceStepShutdownAction : AssistanceStepActionWmi
    {
        /// <summary>
        /// Heading and subheading text come from localized resource strings, not from the designer
        /// resources.
        /// </summary>
        public override string Title
        {
            get
            {
                return JamLoc.Resources.ShutdownAction.AssistanceStepShutdownActionTitle;
            }
        }

        public override string SubTitle
        {
            get
            {
                return JamLoc.Resources.ShutdownAction.AssistanceStepActionShutdownSubTitle;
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
                // The base setter fills the host and account fields first; the return below skips
                // only the shutdown-specific controls.
                base.EditObject = value;

                JamLoc.Actions.ShutdownAction lActionShutdown = base.EditObject as JamLoc.Actions.ShutdownAction;
                if (lActionShutdown == null)
                {
                    return;
                }

                // Works only because the constructor already set EnumType to ShutdownOperation.
                this.enumComboBoxShutdownOperation.SelectedEnum = lActionShutdown.ShutdownOperation;
                this.forceCheckBox.Checked = lActionShutdown.Force;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AssistanceStepShutdownAction"/> class.
        /// </summary>
        public AssistanceStepShutdownAction()
        {
            this.InitializeComponent();

            // Fills the list from the ShutdownOperation enum, after InitializeComponent left
            // EnumType null.
            this.enumComboBoxShutdownOperation.EnumType = typeof(ShutdownOperation);
            this.enumComboBoxShutdownOperation.RemoteResource = RemoteResourceHelper.RemoteResourceInstance;
        }

        /// <summary>
        /// Applies setting to given object.
        /// </summary>
        /// <param name="pEditValue">Object to which apply settings.</param>
        public override void ApplySettings(object pEditValue)
        {
            // The base writes host, username, password and domain before the shutdown fields are
            // written here.
            base.ApplySettings(pEditValue);

            JamLoc.Actions.ShutdownAction lActionShutdown = pEditValue as JamLoc.Actions.ShutdownAction;
            // SelectedEnum is cast back to ShutdownOperation, matching the EnumType given in the
            // constructor.
            lActionShutdown.ShutdownOperation = (ShutdownOperation)this.enumComboBoxShutdownOperation.SelectedEnum;
            lActionShutdown.Force = this.forceCheckBox.Checked;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Frees this class's own container (its tooltip), then the base frees its own.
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
