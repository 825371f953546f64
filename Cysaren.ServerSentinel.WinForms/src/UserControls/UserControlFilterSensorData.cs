/*
 * A WinForms control that edits the sensor-data query filter: an optional date range, a row limit
 * and an on/off switch for the object filter. The date checkboxes and pickers write DateAfter and
 * DateBefore, which keep each picker's bounds tied to the other and raise PropertyChanged. The
 * limit can be chosen from LimitConstants or typed as digits, and is committed on Enter or when
 * the timer ticks. FilterDefinitionChanged and LimitChanged only fire after EndInit has set
 * Initialized, so a host must call EndInit.
 */
using System;
using System.Windows.Forms;
using Cysaren.DataModel.Utils;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Model;

namespace Cysaren.ServerSentinel.GUI.UserControls
{
    public partial class UserControlFilterSensorData : UserControl, System.ComponentModel.INotifyPropertyChanged,
                                                       System.ComponentModel.ISupportInitialize
    {
        /// <summary>
        /// Property names passed in PropertyChanged when the matching property setter runs.
        /// </summary>
        public const string cPropertyDateAfter = "DateAfter";
        public const string cPropertyDateBefore = "DateBefore";
        public const string cPropertyLimit = "Limit";


        /// <summary>
        /// Set while the Limit setter updates the combo box, and in the constructor, so
        /// OnEnumComboBoxLimitSelectedIndexChanged ignores selections made by code and doesn't
        /// re-enter the setter.
        /// </summary>
        private bool m_SuppressLimitChange;
        private int m_Limit = 50;
        private int m_LastLimit = 50;
        private EventHandler eventHandlerFilterChanged;
        private EventHandler eventHandlerLimitChanged;
        private DateTime? m_DateAfter;
        private DateTime? m_DateBefore;
        private System.ComponentModel.PropertyChangedEventHandler eventHandlerPropertyChanged;


        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibility(
            System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public int Limit
        {
            get { return m_Limit; }
            set
            {
                // Only the outermost call records the previous limit; the flag also makes the
                // combo box's SelectedIndexChanged handler return early.
                if (!m_SuppressLimitChange)
                {
                    m_SuppressLimitChange = true;
                    m_LastLimit = Limit;
                }
                m_Limit = value;

                // The text is set even for typed values with no matching LimitConstants entry, so
                // the combo box always shows the current number.
                enumComboBoxLimit.Text = m_Limit.ToString(System.Globalization.CultureInfo.CurrentCulture);
                foreach (LimitConstants currentLimit in Enum.GetValues(typeof (LimitConstants)))
                {
                    // A value such as 50 selects the matching enum entry if one exists; otherwise
                    // only the text set above is shown.
                    if (value == (int) currentLimit)
                    {
                        enumComboBoxLimit.SelectedEnum = currentLimit;
                        break;
                    }
                }

                // trigger property change

                OnPropertyChanged(cPropertyLimit);
                // Cleared unconditionally, so a Limit assignment that runs while the flag is
                // already set (as in the constructor sequence) also leaves it false.
                m_SuppressLimitChange = false;
            }
        }


        /// <summary>
        /// Lock-free subscription: read the handler, build the combined delegate, and swap it in
        /// only if no other thread changed the field meanwhile; otherwise retry with the newer
        /// value.
        /// </summary>
        public event EventHandler FilterDefinitionChanged
        {
            add
            {
                EventHandler originalEvent;
                EventHandler interlockedEvent = eventHandlerFilterChanged;
                do
                {
                    originalEvent = interlockedEvent;
                    EventHandler newEvent = (EventHandler) Delegate.Combine(originalEvent, value);
                    interlockedEvent = System.Threading.Interlocked.CompareExchange(ref eventHandlerFilterChanged,
                                                                                    newEvent, originalEvent);
                } while (interlockedEvent != originalEvent);
            }

            remove
            {
                EventHandler originalEvent;
                EventHandler interlockedEvent = eventHandlerFilterChanged;
                do
                {
                    originalEvent = interlockedEvent;
                    EventHandler newEvent = (EventHandler) Delegate.Remove(originalEvent, value);
                    interlockedEvent = System.Threading.Interlocked.CompareExchange(ref eventHandlerFilterChanged,
                                                                                    newEvent, originalEvent);
                } while (interlockedEvent != originalEvent);
            }
        }

        public event EventHandler LimitChanged
        {
            add
            {
                EventHandler originalEvent;
                EventHandler interlockedEvent = eventHandlerLimitChanged;
                do
                {
                    originalEvent = interlockedEvent;
                    EventHandler newEvent = (EventHandler) Delegate.Combine(originalEvent, value);
                    interlockedEvent = System.Threading.Interlocked.CompareExchange(ref eventHandlerLimitChanged,
                                                                                    newEvent, originalEvent);
                } while (interlockedEvent != originalEvent);
            }

            remove
            {
                EventHandler originalEvent;
                EventHandler interlockedEvent = eventHandlerLimitChanged;
                do
                {
                    originalEvent = interlockedEvent;
                    EventHandler newEvent = (EventHandler) Delegate.Remove(originalEvent, value);
                    interlockedEvent = System.Threading.Interlocked.CompareExchange(ref eventHandlerLimitChanged,
                                                                                    newEvent, originalEvent);
                } while (interlockedEvent != originalEvent);
            }
        }


        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibility(
            System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public DateTime? DateAfter
        {
            // Returns null whenever the checkbox is unchecked, even if a date is stored, so
            // callers only see dates that are switched on.
            get { return (false == checkBoxAfterDate.Checked) ? null : m_DateAfter; }

            set
            {
                m_DateAfter = value;
                if (m_DateAfter != null)
                {
                    // MaxDate is widened first because a DateTimePicker rejects a Value outside
                    // its MinDate and MaxDate range.
                    if (datePickerAfter.MaxDate < m_DateAfter.Value)
                    {
                        datePickerAfter.MaxDate = m_DateAfter.Value;
                    }
                    datePickerAfter.Value = m_DateAfter.Value;
                    // Keeps the before-picker from choosing a date earlier than the after date.
                    datePickerBefore.MinDate = datePickerAfter.Value;
                }
                else
                {
                    // A null date switches the bound off through its checkbox; that checkbox
                    // handler then assigns null again.
                    checkBoxAfterDate.Checked = false;
                }

                OnPropertyChanged(cPropertyDateAfter);
            }
        }

        [System.ComponentModel.DesignerSerializationVisibility(
            System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public DateTime? DateBefore
        {
            // Like DateAfter, unchecked means no upper bound regardless of the stored value.
            get { return (false == checkBoxBeforeDate.Checked) ? null : m_DateBefore; }

            set
            {
                m_DateBefore = value;
                if (m_DateBefore != null)
                {
                    // Moves the bound to the last tick of its day, so a value at 14:30 becomes
                    // 23:59:59.9999999 of that day and the whole chosen day is included.
                    m_DateBefore = m_DateBefore.Value.Date.AddDays(1).AddTicks(-1);

                    if (datePickerBefore.MinDate > m_DateBefore.Value)
                    {
                        datePickerBefore.MinDate = m_DateBefore.Value;
                    }

                    // Assigning the picker can raise ValueChanged and re-enter this setter; the
                    // value is then already end of day, so the second pass produces the same
                    // result.
                    datePickerBefore.Value = m_DateBefore.Value;
                    // Mirror of DateAfter: the after-picker can't move past the before date.
                    datePickerAfter.MaxDate = datePickerBefore.Value;
                }
                else
                {
                    checkBoxBeforeDate.Checked = false;
                }

                OnPropertyChanged(cPropertyDateBefore);
            }
        }


        // IN
        public UserControlFilterSensorData()
        {
            InitializeComponent();

            userControlFilterObjects1.ParentUserControl = this;

            // Setting EnumType and clearing the selection can raise SelectedIndexChanged; the flag
            // stops that from writing Limit before the saved setting is applied.
            m_SuppressLimitChange = true;
            enumComboBoxLimit.EnumType = typeof (LimitConstants);
            enumComboBoxLimit.SelectedItem = null;
            m_SuppressLimitChange = false;

            // Presets the after-picker to midnight ten days back; it only affects the filter once
            // its checkbox is checked.
            datePickerAfter.Value = DateTime.Now.AddTicks(-new TimeSpan(10, 0, 0, 0).Ticks).Date;

            Limit = Settings.Gui.View.DataLimit;
        }

        /// <summary>
        /// Reassigns the current limit so the combo box text and selection return to the last
        /// accepted value, discarding whatever was typed.
        /// </summary>
        public void LimitReset()
        {
            Limit = m_Limit;
        }

        public void SetFilterVisible(bool pValue)
        {
            // Removes whichever panel sits at index 2 of the layout's controls; this is the
            // column-2 panel because panelDate and panelLimit were added first and each swap
            // re-adds at the end.
            tableLayoutPanel1.Controls.RemoveAt(2);
            if (true == pValue)
            {
                tableLayoutPanel1.Controls.Add(panelFilter, 2, 0);
                panelFilter.Visible = true;
            }
            else
            {
                panelFilter.Visible = false;
                tableLayoutPanel1.Controls.Add(panelMessage, 2, 0);
            }
        }

        public void SetMessage(string pText)
        {
            // Null or empty text only hides the panel; the label keeps its previous text.
            if (string.IsNullOrEmpty(pText))
            {
                panelMessage.Visible = false;
                return;
            }
            else
            {
                panelMessage.Visible = true;
            }
            labelMessage.Text = pText;
        }

        // CORE
        void UpdateSelectedFilterLimit()
        {
            int newLimit;
            try
            {
                // Parses with the current culture; typed "0" or "-5" reset to the last limit,
                // "99999999999" overflows and empty text fails to parse, both also resetting.
                newLimit = int.Parse(enumComboBoxLimit.Text, System.Globalization.CultureInfo.CurrentCulture);
                if (newLimit < 1)
                {
                    LimitReset();
                    return;
                }
                Limit = newLimit;
                // Only a valid typed value raises LimitChanged; resets don't.
                OnLimitChanged();
            }
            catch (OverflowException ex)
            {
                LimitReset();
            }
            catch (FormatException ex)
            {
                LimitReset();
            }
        }

        void OnFilterDefinitionChanged()
        {
            // Suppresses notifications until EndInit, so events raised while the control is being
            // built and configured don't reach listeners.
            if (false == Initialized)
            {
                return;
            }
            if (eventHandlerFilterChanged != null)
            {
                eventHandlerFilterChanged(this, new EventArgs());
            }
        }

        void OnLimitChanged()
        {
            if (false == Initialized)
            {
                return;
            }
            if (eventHandlerLimitChanged != null)
            {
                eventHandlerLimitChanged(this, new EventArgs());
            }
        }

        void OnCheckBoxAfterCheckStateChanged(object pSender, EventArgs pArgs)
        {
            // The picker is enabled only while its checkbox is checked, and the after-picker's
            // date becomes the lower bound of the before-picker.
            datePickerAfter.Enabled = checkBoxAfterDate.Checked;
            if (checkBoxAfterDate.Checked)
            {
                DateAfter = datePickerAfter.Value;
                datePickerBefore.MinDate = DateAfter.Value;
            }
            else
            {
                DateAfter = null;
                // Unchecking restores a wide fixed lower bound so the before-picker is no longer
                // limited by the old after date.
                datePickerBefore.MinDate = new DateTime(1970, 1, 1);
            }
            OnFilterDefinitionChanged();
        }

        void OnCheckBoxBeforeCheckStateChanged(object pSender, EventArgs pArgs)
        {
            datePickerBefore.Enabled = checkBoxBeforeDate.Checked;
            if (checkBoxBeforeDate.Checked)
            {
                DateBefore = datePickerBefore.Value;
                datePickerAfter.MaxDate = DateBefore.Value;
            }
            else
            {
                DateBefore = null;
                // Unchecking restores a wide fixed upper bound for the after-picker.
                datePickerAfter.MaxDate = new DateTime(9998, 12, 31);
            }
            OnFilterDefinitionChanged();
        }

        void OnDatePickerAfterValueChanged(object pSender, EventArgs pArgs)
        {
            // Every picker change goes through the property so bounds stay linked, then notifies
            // listeners even if the checkbox is off.
            DateAfter = datePickerAfter.Value;
            OnFilterDefinitionChanged();
        }

        void OnDatePickerBeforeValueChanged(object pSender, EventArgs pArgs)
        {
            DateBefore = datePickerBefore.Value;
            OnFilterDefinitionChanged();
        }

        void OnEnumComboBoxLimitSelectedIndexChanged(object pSender, EventArgs pArgs)
        {
            if (true == m_SuppressLimitChange)
            {
                return;
            }

            // The cast assumes SelectedEnum holds a LimitConstants value, which EnumType set in
            // the constructor provides.
            Limit = (int) (LimitConstants) enumComboBoxLimit.SelectedEnum;

            OnLimitChanged();
        }

        void OnFilterLimitComboBoxKeyUp(object pSender, KeyEventArgs pArgs)
        {
            // Escape discards typed text, Enter commits it at once, and any other key starts the
            // timer so typing is committed when it ticks.
            if (Keys.Escape == pArgs.KeyCode)
            {
                LimitReset();
                return;
            }

            if (Keys.Enter == pArgs.KeyCode)
            {
                UpdateSelectedFilterLimit();
                return;
            }
            timerFilterLimit.Start();
        }

        void OnEnumComboBoxLimitKeyDown(object pSender, KeyEventArgs pArgs)
        {
            // Only numeric keys reach the combo box text, so parsing normally fails only on empty
            // text or overflow.
            if (true == RegexHelper.IsKeyNumeric(pArgs.KeyCode))
            {
                pArgs.SuppressKeyPress = false;
                return;
            }
            pArgs.SuppressKeyPress = true;
        }

        void OnUserControlFilterSensorDataVisibleChanged(object pSender, EventArgs pArgs)
        {
        }


        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                System.ComponentModel.PropertyChangedEventHandler originalEvent;
                System.ComponentModel.PropertyChangedEventHandler interlockedEvent = eventHandlerPropertyChanged;
                do
                {
                    originalEvent = interlockedEvent;
                    System.ComponentModel.PropertyChangedEventHandler newEvent =
                        (System.ComponentModel.PropertyChangedEventHandler) Delegate.Combine(
                            originalEvent, value);
                    interlockedEvent = System.Threading.Interlocked.CompareExchange(ref eventHandlerPropertyChanged,
                                                                                    newEvent, originalEvent);
                } while (interlockedEvent != originalEvent);
            }

            remove
            {
                System.ComponentModel.PropertyChangedEventHandler originalEvent;
                System.ComponentModel.PropertyChangedEventHandler interlockedEvent = eventHandlerPropertyChanged;
                do
                {
                    originalEvent = interlockedEvent;
                    System.ComponentModel.PropertyChangedEventHandler newEvent =
                        (System.ComponentModel.PropertyChangedEventHandler) Delegate.Remove(originalEvent, value);
                    interlockedEvent = System.Threading.Interlocked.CompareExchange(ref eventHandlerPropertyChanged,
                                                                                    newEvent, originalEvent);
                } while (interlockedEvent != originalEvent);
            }
        }

        /// <summary>
        /// Raises PropertyChanged regardless of Initialized, unlike the two filter events.
        /// </summary>
        private void OnPropertyChanged(string pPropertyName)
        {
            if (eventHandlerPropertyChanged != null)
            {
                eventHandlerPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(pPropertyName));
            }
        }

        #region ISupportInitialize Members

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            // The only place Initialized becomes true; until then FilterDefinitionChanged and
            // LimitChanged stay silent.
            Initialized = true;
        }

        #endregion

        protected bool Initialized { get; set; }

        #region Filter

        public void ActivateFilter(bool pValue)
        {
            checkBoxUseFilter.Checked = pValue;
        }

        public bool GetFilterState()
        {
            return checkBoxUseFilter.Checked;
        }

        /// <summary>
        /// The object filter itself is owned by the embedded filter-objects control and returned
        /// from it directly.
        /// </summary>
        public Model.SensorDataFilterObject FilterObject
        {
            get
            {
                return userControlFilterObjects1.FilterObject;
            }
        }

        /// <summary>
        /// The embedded control receives the checkbox change directly, as it does not subscribe to
        /// this checkbox itself.
        /// </summary>
        private void OnCheckBoxUseFilterCheckedChanged(object pSender, EventArgs pArgs)
        {
            userControlFilterObjects1.OnCheckBoxUseFilterCheckedChanged(pSender, pArgs);
        }

        private void OnTimerFilterLimitTick(object sender, EventArgs e)
        {
            // Stopped first so each burst of typing commits once, not every interval.
            timerFilterLimit.Stop();
            UpdateSelectedFilterLimit();
        }
        #endregion
    }
}
