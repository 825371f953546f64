/*
 * Edits a duration through four numeric fields for days, hours, minutes and seconds. m_TimeSpan
 * holds the value itself. An edit in any field rebuilds a TimeSpan and passes it through the
 * TimeSpan setter, which clamps it to the bounds and writes it back to all fields. m_Updating
 * keeps those write-backs from being read again as user edits. ValueChanged is raised only when
 * the stored value actually moves.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Cysaren.Forms.UserControls
{
    /// <summary>
    /// Input of a time span as days, hours, minutes and seconds, kept between
    /// <see cref="MinimumTimeSpan"/> and <see cref="MaximumTimeSpan"/>.
    /// </summary>
    public class TimespanPicker : UserControl
    {
        private readonly NumericUpDown m_Days;
        private readonly NumericUpDown m_Hours;
        private readonly NumericUpDown m_Minutes;
        private readonly NumericUpDown m_Seconds;
        private TimeSpan m_TimeSpan = TimeSpan.Zero;
        private TimeSpan m_MinimumTimeSpan = TimeSpan.Zero;
        private TimeSpan m_MaximumTimeSpan = TimeSpan.MaxValue;
        private bool m_Updating;

        /// <summary>
        /// Raised when the time span changes.
        /// </summary>
        public event EventHandler ValueChanged;

        public TimespanPicker()
        {
            TableLayoutPanel lLayout = new TableLayoutPanel();
            lLayout.Dock = DockStyle.Fill;
            // Eight columns hold the four field-and-unit-label pairs side by side in one row.
            lLayout.ColumnCount = 8;
            lLayout.RowCount = 1;
            m_Days = AddField(lLayout, 99999, "d");
            m_Hours = AddField(lLayout, 23, "h");
            m_Minutes = AddField(lLayout, 59, "min");
            m_Seconds = AddField(lLayout, 59, "s");
            Controls.Add(lLayout);
            Height = m_Days.PreferredHeight + 6;
            Width = 360;
        }

        private NumericUpDown AddField(TableLayoutPanel pLayout, int pMaximum, string pUnit)
        {
            NumericUpDown lField = new NumericUpDown();
            lField.Maximum = pMaximum;
            lField.Width = 56;
            lField.ValueChanged += OnFieldValueChanged;
            Label lLabel = new Label();
            lLabel.Text = pUnit;
            lLabel.AutoSize = true;
            lLabel.Anchor = AnchorStyles.Left;
            pLayout.Controls.Add(lField);
            pLayout.Controls.Add(lLabel);
            return lField;
        }

        /// <summary>
        /// The time span shown, kept within the minimum and maximum.
        /// </summary>
        public TimeSpan TimeSpan
        {
            get { return m_TimeSpan; }
            set
            {
                TimeSpan lValue = Clamp(value);
                // ShowTimeSpan runs even when nothing changed, so a field pushed past a bound
                // snaps back. Example: with the maximum at 1 h and 1 h stored, typing 2 in hours
                // clamps back to 1 h, and the hour field is reset to 1.
                bool lChanged = lValue != m_TimeSpan;
                m_TimeSpan = lValue;
                ShowTimeSpan();
                if (lChanged)
                    OnValueChanged(EventArgs.Empty);
            }
        }

        public TimeSpan MinimumTimeSpan
        {
            get { return m_MinimumTimeSpan; }
            set
            {
                m_MinimumTimeSpan = value;
                // Raising the minimum drags the maximum up with it, so the minimum never exceeds
                // the maximum. Reassigning the current value then re-clamps it and raises
                // ValueChanged if it moved.
                if (m_MaximumTimeSpan < value)
                    m_MaximumTimeSpan = value;
                TimeSpan = m_TimeSpan;
            }
        }

        public TimeSpan MaximumTimeSpan
        {
            get { return m_MaximumTimeSpan; }
            set
            {
                m_MaximumTimeSpan = value;
                // Likewise, a maximum below the minimum drags the minimum down before the value is
                // re-clamped.
                if (m_MinimumTimeSpan > value)
                    m_MinimumTimeSpan = value;
                TimeSpan = m_TimeSpan;
            }
        }

        private TimeSpan Clamp(TimeSpan pValue)
        {
            // Example: with bounds of 1 min and 1 h, 30 s becomes 1 min and 2 h becomes 1 h.
            if (pValue < m_MinimumTimeSpan)
                return m_MinimumTimeSpan;
            if (pValue > m_MaximumTimeSpan)
                return m_MaximumTimeSpan;
            return pValue;
        }

        private void ShowTimeSpan()
        {
            m_Updating = true;
            try
            {
                // NumericUpDown rejects values above its Maximum, so the days field is capped at
                // its 99999. Milliseconds are not shown.
                m_Days.Value = Math.Min(m_Days.Maximum, m_TimeSpan.Days);
                m_Hours.Value = m_TimeSpan.Hours;
                m_Minutes.Value = m_TimeSpan.Minutes;
                m_Seconds.Value = m_TimeSpan.Seconds;
            }
            finally
            {
                m_Updating = false;
            }
        }

        private void OnFieldValueChanged(object pSender, EventArgs pArgs)
        {
            if (m_Updating)
                return;
            // Rebuilds the span from whole field values, for example 1 d 2 h 3 min 4 s. Any
            // milliseconds in the stored value are lost once a field is edited.
            TimeSpan = new TimeSpan((int)m_Days.Value, (int)m_Hours.Value, (int)m_Minutes.Value, (int)m_Seconds.Value);
        }

        protected virtual void OnValueChanged(EventArgs pArgs)
        {
            EventHandler lHandler = ValueChanged;
            if (lHandler != null)
                lHandler(this, pArgs);
        }
    }
}
