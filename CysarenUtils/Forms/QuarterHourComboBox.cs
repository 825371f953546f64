using System;
using System.ComponentModel;
using System.Globalization;

namespace Cysaren.Forms
{
    /// <summary>
    /// Combo box of the times of day on a quarter-hour grid: quarter <see cref="QuarterShift"/> to
    /// quarter <see cref="QuarterShift"/> + <see cref="QuarterCount"/>, quarter 0 being 00:00 and
    /// quarter 96 being 24:00.
    /// </summary>
    public class QuarterHourComboBox : CysarenComboBox
    {
        private int m_QuarterCount = 95;
        private int m_QuarterShift;

        public QuarterHourComboBox()
        {
            FillItems();
        }

        /// <summary>
        /// Number of quarters after the first one that are offered.
        /// </summary>
        [DefaultValue(95)]
        public int QuarterCount
        {
            get { return m_QuarterCount; }
            set
            {
                m_QuarterCount = Math.Max(0, value);
                FillItems();
            }
        }

        /// <summary>
        /// The first quarter offered.
        /// </summary>
        [DefaultValue(0)]
        public int QuarterShift
        {
            get { return m_QuarterShift; }
            set
            {
                m_QuarterShift = Math.Max(0, value);
                FillItems();
            }
        }

        /// <summary>
        /// The selected quarter of the day; -1 when none is selected. A quarter before the first one
        /// offered clears the selection; one after the last throws <see cref="ArgumentOutOfRangeException"/>.
        /// </summary>
        [DefaultValue(0)]
        public int SelectedQuarter
        {
            get { return SelectedIndex < 0 ? -1 : SelectedIndex + m_QuarterShift; }
            set
            {
                int lIndex = value - m_QuarterShift;
                if (lIndex >= Items.Count)
                    throw new ArgumentOutOfRangeException("value", value, "Quarter after the last offered quarter.");
                SelectedIndex = Math.Max(-1, lIndex);
            }
        }

        private void FillItems()
        {
            BeginUpdate();
            Items.Clear();
            for (int lQuarter = m_QuarterShift; lQuarter <= m_QuarterShift + m_QuarterCount; lQuarter++)
                Items.Add(string.Format(CultureInfo.CurrentCulture, "{0:00}:{1:00}", lQuarter / 4, lQuarter % 4 * 15));
            EndUpdate();
        }
    }
}
