/*
 * Lets the user pick a read limit with a drop-down of three choices and a number box: choice 0
 * reads as -1 (nothing), choice 1 as 0 (everything), and choice 2 as the number in the box. When
 * code changes the parts itself (the KiloBytes setter, FillChoices), it sets m_Updating so that
 * OnPartChanged raises no ValueChanged. User edits reach OnPartChanged, which enables the box only
 * for choice 2 and raises the event. Setting RemoteResource refills the choice texts and keeps the
 * selected choice.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Cysaren.Utils;

namespace Cysaren.Forms.UserControls
{
    /// <summary>
    /// Choice of how much of a download to read: nothing (<see cref="KiloBytes"/> -1), everything (0),
    /// or the given number of kilobytes. The texts of the choices come from
    /// <see cref="RemoteResource"/> (keys <c>KilobyteSelector_None</c>, <c>_All</c>, <c>_Limited</c>)
    /// when it holds them.
    /// </summary>
    public class UserControlKilobyteSelector : UserControl
    {
        /// <summary>
        /// These are parallel arrays: index i gives the resource key and the fallback text of
        /// choice i, in the order the KiloBytes cases read SelectedIndex.
        /// </summary>
        private static readonly string[] cChoiceKeys = { "KilobyteSelector_None", "KilobyteSelector_All", "KilobyteSelector_Limited" };
        private static readonly string[] cChoiceTexts = { "Nothing", "Everything", "Kilobytes:" };

        private readonly ComboBox m_ComboBoxMode;
        private readonly NumericUpDown m_NumericKiloBytes;
        private RemoteResource m_RemoteResource;
        private bool m_Updating;

        /// <summary>
        /// Raised when the choice or the number changes.
        /// </summary>
        public event EventHandler ValueChanged;

        public UserControlKilobyteSelector()
        {
            m_ComboBoxMode = new ComboBox();
            m_ComboBoxMode.DropDownStyle = ComboBoxStyle.DropDownList;
            m_ComboBoxMode.Dock = DockStyle.Left;
            m_ComboBoxMode.Width = 120;
            m_ComboBoxMode.SelectedIndexChanged += OnPartChanged;

            m_NumericKiloBytes = new NumericUpDown();
            m_NumericKiloBytes.Minimum = 1;
            // int.MaxValue >> 10 is 2097151, and that many kilobytes times 1024 is 2147482624,
            // which still fits in an int.
            m_NumericKiloBytes.Maximum = int.MaxValue >> 10;
            m_NumericKiloBytes.Dock = DockStyle.Fill;
            m_NumericKiloBytes.ValueChanged += OnPartChanged;

            // The control added last docks first, so the drop-down takes the left edge and the
            // number box fills the rest.
            Controls.Add(m_NumericKiloBytes);
            Controls.Add(m_ComboBoxMode);
            Height = m_NumericKiloBytes.PreferredHeight;
            FillChoices();
            // SelectedIndex is still -1 after FillChoices; this selects Everything and disables
            // the box.
            KiloBytes = 0;
        }

        /// <summary>
        /// -1 to read nothing, 0 to read everything, otherwise the number of kilobytes to read.
        /// </summary>
        [DefaultValue(0)]
        public int KiloBytes
        {
            get
            {
                switch (m_ComboBoxMode.SelectedIndex)
                {
                    case 0:
                        return -1;
                    case 2:
                        return (int)m_NumericKiloBytes.Value;
                    default:
                        return 0;
                }
            }
            set
            {
                m_Updating = true;
                try
                {
                    // For example, -5 selects Nothing, 0 selects Everything, and 300 selects
                    // Kilobytes with 300 in the box.
                    m_ComboBoxMode.SelectedIndex = value < 0 ? 0 : value == 0 ? 1 : 2;
                    // At zero or below, the box keeps its last number; larger values are capped,
                    // so 5000000 becomes 2097151.
                    if (value > 0)
                        m_NumericKiloBytes.Value = Math.Min(m_NumericKiloBytes.Maximum, value);
                    // This is set here because OnPartChanged returns early while m_Updating is
                    // set.
                    m_NumericKiloBytes.Enabled = value > 0;
                }
                finally
                {
                    m_Updating = false;
                }
            }
        }

        /// <summary>
        /// Source of the texts of the choices.
        /// </summary>
        [DefaultValue(null)]
        public RemoteResource RemoteResource
        {
            get { return m_RemoteResource; }
            set
            {
                m_RemoteResource = value;
                FillChoices();
            }
        }

        private void FillChoices()
        {
            // Clearing the items drops the selection, so the index is restored after the refill.
            int lSelected = m_ComboBoxMode.SelectedIndex;
            m_Updating = true;
            try
            {
                m_ComboBoxMode.Items.Clear();
                for (int i = 0; i < cChoiceKeys.Length; i++)
                {
                    string lText = m_RemoteResource != null ? m_RemoteResource.GetString(cChoiceKeys[i]) : null;
                    // A null or empty resource text falls back to the built-in text of the same
                    // index.
                    m_ComboBoxMode.Items.Add(string.IsNullOrEmpty(lText) ? cChoiceTexts[i] : lText);
                }
                m_ComboBoxMode.SelectedIndex = lSelected;
            }
            finally
            {
                m_Updating = false;
            }
        }

        private void OnPartChanged(object pSender, EventArgs pArgs)
        {
            if (m_Updating)
                return;
            m_NumericKiloBytes.Enabled = m_ComboBoxMode.SelectedIndex == 2;
            EventHandler lHandler = ValueChanged;
            if (lHandler != null)
                lHandler(this, pArgs);
        }
    }
}
