/*
 * Edits the four socket operations and the interrupt delay of an ActionNetworkPowerSocket as one
 * step. Setting EditObject copies the action's values into four port controls and the numeric box,
 * and ApplySettings writes them back onto the object it is given. Both skip the copying when the
 * object is another type. The designer creates every port control with PortNumber 0, so the
 * constructor numbers them only after InitializeComponent has run.
 */
using System;
using System.Windows.Forms;



namespace Cysaren.DataModel.actioncontrols
{
    public partial class AssistanceStepActionNetworkPowerSocketPort : Cysaren.Utils.Forms.AssistanceStep
    {
        public override String Title
        {
            get
            {
                return Cysaren.ServerSentinel.Core.Properties.Resources.AssistanceStepActionNetworkPowerSocketTitle;
            }
        }
        public override String SubTitle
        {
            get
            {
                return Cysaren.ServerSentinel.Core.Properties.Resources.AssistanceStepActionNetworkPowerSocketPortSubTitle;
            }
        }
        public override Object EditObject
        {
            get
            {
                return base.EditObject;
            }
            set
            {
                base.EditObject = value;
                // Other object types are still stored by the base, but the controls keep their
                // current values.
                if (value is Cysaren.ServerSentinel.Core.Actions.ActionNetworkPowerSocket aAction)
                {
                    userControlNetworkPowerSocketPort1.Operation = aAction.PowerSocket1;
                    userControlNetworkPowerSocketPort2.Operation = aAction.PowerSocket2;
                    userControlNetworkPowerSocketPort3.Operation = aAction.PowerSocket3;
                    userControlNetworkPowerSocketPort4.Operation = aAction.PowerSocket4;
                    // A delay outside the control's Minimum and Maximum makes this assignment
                    // throw.
                    interruptDurationNumericUpDown.Value = aAction.InterruptDelay;
                }
            }
        }
        public AssistanceStepActionNetworkPowerSocketPort()
        {
            InitializeComponent();
            // In the designer grid, port 1 sits top-left, 2 top-right, 3 bottom-left and 4
            // bottom-right.
            userControlNetworkPowerSocketPort1.PortNumber = 1;
            userControlNetworkPowerSocketPort2.PortNumber = 2;
            userControlNetworkPowerSocketPort3.PortNumber = 3;
            userControlNetworkPowerSocketPort4.PortNumber = 4;
        }
        public override void ApplySettings( Object pEditObject)
        {
            base.ApplySettings (pEditObject );
            if (pEditObject is Cysaren.ServerSentinel.Core.Actions.ActionNetworkPowerSocket aAction)
            {
                aAction.PowerSocket1 = userControlNetworkPowerSocketPort1.Operation;
                aAction.PowerSocket2 = userControlNetworkPowerSocketPort2.Operation;
                aAction.PowerSocket3 = userControlNetworkPowerSocketPort3.Operation;
                aAction.PowerSocket4 = userControlNetworkPowerSocketPort4.Operation;
                // The cast drops any fraction, so 2.7 becomes 2.
                aAction.InterruptDelay = (int)interruptDurationNumericUpDown.Value;
            }
        }
    }
}
