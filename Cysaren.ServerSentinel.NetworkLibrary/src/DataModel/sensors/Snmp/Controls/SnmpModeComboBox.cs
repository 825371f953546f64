/*
 * An owner-drawn, drop-down-list combo box that offers two fixed entries, request and trap, each
 * with an icon from an image list built on first use. The constructor creates the list, passes it
 * through the base ImageList setter, sets the drawing and anchoring style, and then fills the
 * items with the first one selected.
 */
namespace Cysaren.DataModel.Sensors.Snmp.Controls
{
    using System.ComponentModel;
    using System.Windows.Forms;

    using Cysaren.Forms;
    using Cysaren.ServerSentinel.NetworkLibrary.Properties;

    public class SnmpModeComboBox : IconedComboBox
    {
        #region Fields

        private IconedComboBoxItem m_RequestMode;
        private IconedComboBoxItem m_TrapMode;

        private ImageList m_ImageList;

        private IContainer components;

        #endregion
        #region Constructors

        public SnmpModeComboBox()
        {
            InitializeComponent();

            // The override defines only a getter, so this assignment builds the lazy list through
            // that getter and hands it to the inherited setter, which the base class uses.
            ImageList = ImageList;

            DrawMode = DrawMode.OwnerDrawFixed;
            DropDownStyle = ComboBoxStyle.DropDownList;
            Anchor = AnchorStyles.Top | AnchorStyles.Right;

            AddItems();
        }

        #endregion
        #region Properties

        /// <summary>
        /// Hide this member in the editor.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override ImageList ImageList
        {
            // The list is built on first read, and each image is stored under the key that
            // AddItems later looks up with IndexOfKey.
            get
            {
                if (m_ImageList == null)
                {
                    m_ImageList = new ImageList();
                    m_ImageList.Images.Add(Resources.SnmpRequest, Resources.Request);
                    m_ImageList.Images.Add(Resources.SnmpTrap, Resources.Notify);
                }

                return m_ImageList;
            }
        }

        #endregion
        #region Methods

        /// <summary>
        /// Clearing first means a repeated call replaces the two entries instead of adding
        /// duplicates. Selecting index 0 makes the request entry the default.
        /// </summary>
        public void AddItems()
        {
            Items.Clear();

            m_RequestMode = new IconedComboBoxItem(ImageList.Images.IndexOfKey(Resources.SnmpRequest), Resources.SnmpRequest);
            m_TrapMode = new IconedComboBoxItem(ImageList.Images.IndexOfKey(Resources.SnmpTrap), Resources.SnmpTrap);

            Items.Add(m_RequestMode);
            Items.Add(m_TrapMode);

            SelectedIndex = 0;
        }

        #endregion
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This method is required for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
