/*
 * Shows a track bar for 0 to 1000 ms, with the current value written as "N ms" in a label to its
 * right. Every change of the bar, whether made by the user or through Value, first rewrites the
 * label and then raises ValueChanged.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace Cysaren.Forms.UserControls
{
    /// <summary>
    /// A slider for a time in milliseconds with the chosen value written beside it.
    /// </summary>
    public class UserControlMilliSlider : UserControl
    {
        private readonly TrackBar m_TrackBar;
        private readonly Label m_Label;

        /// <summary>
        /// Raised when the value changes.
        /// </summary>
        public event EventHandler ValueChanged;

        public UserControlMilliSlider()
        {
            m_TrackBar = new TrackBar();
            m_TrackBar.Minimum = 0;
            m_TrackBar.Maximum = 1000;
            m_TrackBar.TickFrequency = 100;
            // Arrow keys move the bar by 10 ms, and Page Up and Page Down move it by 100 ms.
            m_TrackBar.SmallChange = 10;
            m_TrackBar.LargeChange = 100;
            m_TrackBar.Dock = DockStyle.Fill;
            m_TrackBar.ValueChanged += OnTrackBarValueChanged;

            m_Label = new Label();
            m_Label.Dock = DockStyle.Right;
            m_Label.Width = 64;
            m_Label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            // The label is added last, so it docks first on the right, and the track bar fills the
            // rest.
            Controls.Add(m_TrackBar);
            Controls.Add(m_Label);
            Height = 45;
            // The bar starts at 0 without a change event, so the label is written once here.
            ShowValue();
        }

        /// <summary>
        /// The time in milliseconds.
        /// </summary>
        [DefaultValue(0)]
        public int Value
        {
            get { return m_TrackBar.Value; }
            // The value is clamped because TrackBar rejects out-of-range values: 1500 becomes
            // 1000, and -20 becomes 0.
            set { m_TrackBar.Value = Math.Max(m_TrackBar.Minimum, Math.Min(m_TrackBar.Maximum, value)); }
        }

        private void ShowValue()
        {
            m_Label.Text = string.Format(CultureInfo.CurrentCulture, "{0} ms", m_TrackBar.Value);
        }

        private void OnTrackBarValueChanged(object pSender, EventArgs pArgs)
        {
            ShowValue();
            EventHandler lHandler = ValueChanged;
            if (lHandler != null)
                lHandler(this, pArgs);
        }
    }
}
