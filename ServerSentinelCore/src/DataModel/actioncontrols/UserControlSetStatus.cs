/*
 * Maps a SensorStatus value to and from three radio buttons: the getter reports whichever button
 * is checked, and the setter checks the button that matches. All three buttons are added directly
 * to this control, so Windows Forms lets only one of them be checked at a time.
 */
using System.Windows.Forms;
using Cysaren.DataModel.Sensors;

namespace Cysaren.DataModel.actioncontrols
{
    /// <summary>
    /// Lets the user choose a sensor status.
    /// </summary>
    public partial class UserControlSetStatus : UserControl
    {
        #region public SensorStatus SensorStatus

        /// <summary>
        /// The selected sensor status.
        /// </summary>
        public SensorStatus SensorStatus
        {
            get
            {
                // Warning is tested before error, and if neither is checked the getter returns OK.
                if (radioButtonWarning.Checked)
                {
                    return SensorStatus.WARNING;
                }
                if (radioButtonError.Checked)
                {
                    return SensorStatus.ERROR;
                }
                return SensorStatus.OK;
            }
            set
            {
                // A value other than OK, ERROR or WARNING leaves the current selection unchanged.
                if (value == SensorStatus.OK)
                {
                    radioButtonOK.Checked = true;
                    return;
                }
                if (value == SensorStatus.ERROR)
                {
                    radioButtonError.Checked = true;
                    return;
                }
                if (value == SensorStatus.WARNING)
                {
                    radioButtonWarning.Checked = true;
                }
            }
        }

        #endregion

        #region public UserControlSetStatus()

        /// <summary>
        /// Creates the control.
        /// </summary>
        public UserControlSetStatus()
        {
            // The radio buttons that the property reads only exist after this call.
            InitializeComponent();
        }

        #endregion
    }
}
