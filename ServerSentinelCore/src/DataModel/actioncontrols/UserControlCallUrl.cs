/*
 * Exposes the address, login and download options of its designer controls as properties. Each
 * property reads or writes the control state directly and keeps no separate copy.
 */
namespace Cysaren.DataModel.actioncontrols
{
    using System.Windows.Forms;

    public partial class UserControlCallUrl : UserControl
    {
        #region Constructors

        public UserControlCallUrl()
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Shows or hides the additional connection and download options
        /// </summary>
        public bool AdditionalOptions
        {
            get
            {
                // Reads only the keep-alive box, so it matches the others only while they are set
                // through this setter. Visible also reads false while a parent is hidden, even
                // after being set to true.
                return checkBoxConnectionKeepAlive.Visible;
            }
            // Shows or hides the four option controls as a group; a hidden checkbox keeps its
            // Checked value, so ConnectionKeepAlive and PersistContent still report it.
            set
            {
                checkBoxConnectionKeepAlive.Visible = value;
                labelDownload.Visible = value;
                userControlKilobyteSelector1.Visible = value;
                checkBoxPersistContent.Visible = value;
            }
        }

        public string Url
        {
            get
            {
                return textBoxUrl.Text;
            }
            set
            {
                textBoxUrl.Text = value;
            }
        }

        public bool ConnectionKeepAlive
        {
            get
            {
                return checkBoxConnectionKeepAlive.Checked;
            }
            set
            {
                checkBoxConnectionKeepAlive.Checked = value;
            }
        }

        public bool PersistContent
        {
            get
            {
                return checkBoxPersistContent.Checked;
            }
            set
            {
                checkBoxPersistContent.Checked = value;
            }
        }

        public string Username
        {
            get
            {
                return textBoxUsername.Text;
            }
            set
            {
                textBoxUsername.Text = value;
            }
        }

        /// <summary>
        /// Passes the password through as plain text, unchanged, in both directions.
        /// </summary>
        public string Password
        {
            get
            {
                return textBoxPassword.Text;
            }
            set
            {
                textBoxPassword.Text = value;
            }
        }

        #endregion
    }
}
