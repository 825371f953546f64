/*
 * A user control that edits a time span as a whole number plus a unit chosen from a combo box, and
 * exchanges it as a tick count in string form. The Value getter turns the number and combo index 0
 * to 3 into seconds, minutes, hours or days and returns the ticks. The Text setter parses ticks
 * and picks the largest of those units that divides them evenly. ValueChanged forwards each
 * subscriber to both child controls.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Cysaren.ServerSentinel.GUI.controls.Condition
{
    public partial class DateTimeInput : UserControl
    {
        private bool m_FilterMode;

        /// <summary>
        /// Hidden from the property grid and never written by the designer serializer.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool FilterMode
        {
            get
            {
                return m_FilterMode;
            }
            set
            {
                m_FilterMode = value;
            }
        }

        public event EventHandler SelectedIndexChanged
        {
            add
            { this.enumComboBoxTime.SelectedIndexChanged += value; }
            remove
            { this.enumComboBoxTime.SelectedIndexChanged -= value; }
        }

        /// <summary>
        /// Raised when either the number or the unit changes; each handler is attached to both
        /// controls, so removal detaches it from both.
        /// </summary>
        public event EventHandler ValueChanged
        {
            add
            {
                this.numericUpDownValue.ValueChanged += value;
                this.enumComboBoxTime.SelectedIndexChanged += value;
            }
            remove
            {
                this.numericUpDownValue.ValueChanged -= value;
                this.enumComboBoxTime.SelectedIndexChanged -= value;
            }
        }

        public string Value
        {
            get
            {
                TimeSpan time = new TimeSpan();
                // The cast truncates any fraction. Example: 5 with index 2 gives 5 hours, returned
                // as "180000000000". If no index 0 to 3 is selected, time stays zero and the
                // result is "0".
                int input = (int)this.numericUpDownValue.Value;

                switch (this.enumComboBoxTime.SelectedIndex)
                {
                    case 0:
                        time = new TimeSpan(0, 0, input);
                        break;

                    case 1:
                        time = new TimeSpan(0, input, 0);
                        break;

                    case 2:
                        time = new TimeSpan(input, 0, 0);
                        break;

                    case 3:
                        time = new TimeSpan(input, 0, 0, 0);
                        break;
                }
                // Formatted with the current culture, matching the culture Int64.TryParse uses in
                // the Text setter.
                return time.Ticks.ToString(System.Globalization.CultureInfo.CurrentCulture);
            }
        }

        public string Text
        {
            set
            {
                long timespanTicks;

                // Text that is not a whole number leaves both controls unchanged.
                if (Int64.TryParse(value, out timespanTicks))
                {
                    TimeSpan timespan = new TimeSpan(timespanTicks);

                    // Checks run from days down to seconds. Example: 5400 seconds is not whole
                    // hours but is whole minutes, so it shows as 90 with index 1. Zero, or less
                    // than one second, matches no branch and changes nothing.
                    if (timespan.Days != 0 && timespan.Ticks % TimeSpan.TicksPerDay == 0)
                    {
                        this.enumComboBoxTime.SelectedIndex = 3;
                        // NumericUpDown throws if the count lies outside its Minimum and Maximum.
                        this.numericUpDownValue.Value = timespan.Days;
                    }
                    else if (timespan.Ticks / TimeSpan.TicksPerHour != 0 && timespan.Ticks % TimeSpan.TicksPerHour == 0)
                    {
                        this.enumComboBoxTime.SelectedIndex = 2;
                        this.numericUpDownValue.Value = timespan.Ticks / TimeSpan.TicksPerHour;
                    }
                    else if (timespan.Ticks / TimeSpan.TicksPerMinute != 0 && timespan.Ticks % TimeSpan.TicksPerMinute == 0)
                    {
                        this.enumComboBoxTime.SelectedIndex = 1;
                        this.numericUpDownValue.Value = timespan.Ticks / TimeSpan.TicksPerMinute;
                    }
                    else if (timespan.Ticks / TimeSpan.TicksPerSecond != 0)
                    {
                        this.enumComboBoxTime.SelectedIndex = 0;
                        this.numericUpDownValue.Value = timespan.Ticks / TimeSpan.TicksPerSecond;
                    }
                }
            }
        }

        public DateTimeInput()
        {
            this.InitializeComponent();
            // Only this constructor sets RemoteResource; the container overload keeps the null set
            // in InitializeComponent.
            this.enumComboBoxTime.RemoteResource = Cysaren.DataModel.Utils.RemoteResourceHelper.RemoteResourceInstance;
        }

        public DateTimeInput(IContainer container)
        {
            // Adding to the container lets the container dispose this control along with its other
            // components.
            container.Add(this);
            this.InitializeComponent();
        }

        private void OnNumericUpDownValueLeave(object pSender, EventArgs pEventArgs)
        {
            // A cleared box is reset to 0 on leaving, so the shown text matches Value.
            if (string.IsNullOrEmpty(this.numericUpDownValue.Text))
            {
                this.numericUpDownValue.Value = 0;
                this.numericUpDownValue.Text = "0";
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }

            base.Dispose(disposing);
        }
    }
}
