using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace Cysaren.Forms
{
    /// <summary>
    /// Input of a size in bytes as a number and a unit (bytes to terabytes). <see cref="Value"/> and
    /// <see cref="Text"/> are the size in bytes as text.
    /// </summary>
    public class SizeFormattingInput : UserControl
    {
        private static readonly string[] cUnits = { "Byte", "KB", "MB", "GB", "TB" };

        private readonly NumericUpDown m_Number;
        private readonly ComboBox m_Unit;
        private bool m_Updating;

        /// <summary>
        /// Raised when another unit is selected.
        /// </summary>
        public event EventHandler SelectedIndexChanged;

        /// <summary>
        /// Raised when the size changes.
        /// </summary>
        public event EventHandler ValueChanged;

        public SizeFormattingInput()
        {
            m_Number = new NumericUpDown();
            m_Number.Maximum = decimal.MaxValue;
            m_Number.DecimalPlaces = 2;
            m_Number.Dock = DockStyle.Fill;
            m_Number.ValueChanged += OnPartChanged;

            m_Unit = new ComboBox();
            m_Unit.DropDownStyle = ComboBoxStyle.DropDownList;
            m_Unit.Items.AddRange(cUnits);
            m_Unit.SelectedIndex = 0;
            m_Unit.Dock = DockStyle.Right;
            m_Unit.Width = 60;
            m_Unit.SelectedIndexChanged += OnUnitSelectedIndexChanged;

            Controls.Add(m_Number);
            Controls.Add(m_Unit);
            Height = m_Number.PreferredHeight;
        }

        /// <summary>
        /// The size in bytes, as text in the invariant culture.
        /// </summary>
        [Browsable(false)]
        public string Value
        {
            get
            {
                decimal lBytes = m_Number.Value;
                for (int i = 0; i < m_Unit.SelectedIndex; i++)
                    lBytes *= 1024;
                return decimal.Round(lBytes).ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// The size in bytes; setting it shows it in the largest unit that fits.
        /// </summary>
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string Text
        {
            get { return Value; }
            set
            {
                decimal lBytes;
                if (!decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out lBytes) || lBytes < 0)
                    lBytes = 0;
                int lUnit = 0;
                while (lUnit < cUnits.Length - 1 && lBytes >= 1024)
                {
                    lBytes /= 1024;
                    lUnit++;
                }
                m_Updating = true;
                try
                {
                    m_Unit.SelectedIndex = lUnit;
                    m_Number.Value = Math.Min(m_Number.Maximum, decimal.Round(lBytes, m_Number.DecimalPlaces));
                }
                finally
                {
                    m_Updating = false;
                }
                OnValueChanged(EventArgs.Empty);
            }
        }

        private void OnUnitSelectedIndexChanged(object pSender, EventArgs pArgs)
        {
            if (m_Updating)
                return;
            EventHandler lHandler = SelectedIndexChanged;
            if (lHandler != null)
                lHandler(this, pArgs);
            OnValueChanged(pArgs);
        }

        private void OnPartChanged(object pSender, EventArgs pArgs)
        {
            if (!m_Updating)
                OnValueChanged(pArgs);
        }

        protected virtual void OnValueChanged(EventArgs pArgs)
        {
            EventHandler lHandler = ValueChanged;
            if (lHandler != null)
                lHandler(this, pArgs);
        }
    }
}
