/*
 * Edits a condition's consecutive-match setting through radio buttons and a numeric box, using one
 * signed integer to encode the chosen mode. Assigning Condition copies that condition's
 * ConsecutiveMatches into a cached value, and every assignment to ConsecutiveMatches calls
 * UpdateControls to show it. UpdateControls raises IgnoreChanges while it sets checked states and
 * values, so the change handlers it triggers return without writing back. User changes flow the
 * other way: each handler turns the selected option into a code (-1, 1, 0, or -1 minus the numeric
 * count) and assigns ConsecutiveMatches. Replacing the condition instance is announced through
 * PropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using Cysaren.DataModel.Conditions;
using Cysaren.ServerSentinel.GUI.Properties;

namespace Cysaren.ServerSentinel.GUI
{
    /// <summary>
    /// User control for editing condition behavior (for example, after x consecutive matches).
    /// </summary>
    public partial class UserControlConditionEdit : UserControl, INotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// Name of the Condition property.
        /// </summary>
        public const string cPropertyCondition = "Condition";

        private Condition m_Condition; // Stored referenced condition.
        /// <summary>
        /// Encoded mode: -1 means always, 1 means once on failure, below -1 means once after a
        /// count, and any other value means warn once.
        /// </summary>
        private int m_ConsecutiveMatches; // Cached number of consecutive matches.

        /// <summary>
        /// Backing delegate of the PropertyChanged event.
        /// </summary>
        private PropertyChangedEventHandler m_PropertyChanged = null;

        /// <summary>
        /// Container released in Dispose; the remaining fields are the child controls that the
        /// handlers and UpdateControls read and set.
        /// </summary>
        private IContainer components;
        private RadioButton radioButtonWarnOnce;
        private RadioButton radioButtonWarnAlways;
        private RadioButton radioButtonWarnOnceAfter;
        private GroupBox groupBoxEvaluationOptions;
        private RadioButton radioButtonOnceFailure;
        private TableLayoutPanel tableLayoutPanel;
        private TableLayoutPanel tableLayoutPanelMultiple;
        private Label labelXeq1;
        private NumericUpDown numericUpDownWarnOnceAfter;
        private Panel panelLegend;
        private Label labelPerformAction;
        private PictureBox pictureBox1;
        private PictureBox pictureBox2;
        private PictureBox pictureBox3;
        private Label labelConditionFalse;
        private Label labelLegend;
        private Label labelConditionTrue;
        private Panel panelOnceFailure;
        private Panel panelOnce;
        private Panel panelAlways;
        private Panel panelWarnOnceAfter;
        private Panel panelNumericUpDown;

        #endregion

        #region Properties

        /// <summary>
        /// Condition that is being edited.
        /// </summary>
        public Condition Condition
        {
            get => m_Condition;
            set
            {
                // Reference comparison, so the event is raised only when a different instance is
                // assigned.
                if (m_Condition != value)
                {
                    m_Condition = value;
                    OnPropertyChanged(cPropertyCondition);
                }

                // This sits outside the check above, so reassigning the same instance still
                // reloads its count and refreshes the controls.
                if (value != null)
                {
                    ConsecutiveMatches = value.ConsecutiveMatches;
                }
            }
        }

        /// <summary>
        /// Number of matches, or percentage of matches, in a time period, required.
        /// </summary>
        public int ConsecutiveMatches
        {
            get => m_ConsecutiveMatches;
            set
            {
                // No range check; UpdateControls maps any int to one of the modes.
                m_ConsecutiveMatches = value;
                UpdateControls();
            }
        }

        /// <summary>
        /// Ignore "user" changes (ie. events) for certain states.
        /// </summary>
        protected bool IgnoreChanges { get; set; }

        private int ConsecutiveWarnOnceAfter
        {
            // Encodes a count n as -1 - n, so 3 becomes -4, which UpdateControls decodes back to
            // 3. A count of 0 gives -1, which reads back as the always mode.
            set => ConsecutiveMatches = -1 - value;
        }

        private int ConsecutiveWarnMultipleIf
        {
            set => ConsecutiveMatches = -1 + value;
        }

        #endregion

        #region Methods
        /// <summary>
        /// Constructor for the condition edit user control.
        /// </summary>
        public UserControlConditionEdit()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Property change event, yay!
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                // Lock-free add: read the current delegate, combine, and publish only if no other
                // thread swapped it meanwhile; otherwise retry with the fresh value.
                for (;;)
                {
                    PropertyChangedEventHandler lCurrent = m_PropertyChanged;

                    PropertyChangedEventHandler lCombined =
                        (PropertyChangedEventHandler)Delegate.Combine(lCurrent, value);

                    if (System.Threading.Interlocked.CompareExchange(
                        ref m_PropertyChanged, lCombined, lCurrent) == lCurrent)
                    {
                        break;
                    }
                }
            }

            remove
            {
                for (;;)
                {
                    // Same retry loop as add, removing instead of combining.
                    PropertyChangedEventHandler lCurrent = m_PropertyChanged;

                    PropertyChangedEventHandler lRemaining =
                        (PropertyChangedEventHandler)Delegate.Remove(lCurrent, value);

                    if (System.Threading.Interlocked.CompareExchange(
                        ref m_PropertyChanged, lRemaining, lCurrent) == lCurrent)
                    {
                        break;
                    }
                }
            }
        }

        private void OnPropertyChanged(string pPropertyName)
        {
            // The local copy keeps a concurrent remove from nulling the delegate between the check
            // and the call.
            PropertyChangedEventHandler lHandler = m_PropertyChanged;

            if (lHandler != null)
            {
                lHandler(this, new PropertyChangedEventArgs(pPropertyName));
            }
        }

        private void OnRadioButtonWarnOnceAfterCheckedChanged(object pSender, EventArgs pArgs)
        {
            // Runs before the IgnoreChanges check so the box also follows the radio button when
            // UpdateControls checks it.
            numericUpDownWarnOnceAfter.Enabled = radioButtonWarnOnceAfter.Checked;

            if (IgnoreChanges)
            {
                return;
            }

            // CheckedChanged also fires when a button is unchecked; only the newly checked one
            // writes a value.
            if (radioButtonWarnOnceAfter.Checked)
            {
                ConsecutiveWarnOnceAfter = (int)numericUpDownWarnOnceAfter.Value;
            }
        }

        private void OnNumericUpDownWarnOnceAfterValueChanged(object pSender, EventArgs pArgs)
        {
            if (IgnoreChanges)
            {
                return;
            }

            // The box is enabled only while its radio button is checked, so user edits here
            // re-encode the once-after count.
            ConsecutiveWarnOnceAfter = (int)numericUpDownWarnOnceAfter.Value;
        }

        /// <summary>
        /// Update controls to show correct state.
        /// </summary>
        protected void UpdateControls()
        {
            // Setting Checked and Value below raises the change handlers; this flag makes them
            // return instead of reassigning ConsecutiveMatches.
            IgnoreChanges = true;

            // Performing action:
            int lvalue = (int)numericUpDownWarnOnceAfter.Value;

            // The checks run in this order: -1 first, then every value below it, then 1; whatever
            // is left selects warn once.
            if (ConsecutiveMatches == -1)
            {
                radioButtonWarnAlways.Checked = true;
            }
            else if (ConsecutiveMatches < -1)
            {
                // Warn x times
                lvalue = -ConsecutiveMatches - 1;
                radioButtonWarnOnceAfter.Checked = true;
                // For -4 this sets 3; NumericUpDown throws ArgumentOutOfRangeException if the
                // decoded count is outside its Minimum and Maximum.
                numericUpDownWarnOnceAfter.Value = lvalue;
            }
            else if (ConsecutiveMatches == 1)
            {
                radioButtonOnceFailure.Checked = true;
            }
            else
            {
                // Reached for 0 and for every value above 1.
                radioButtonWarnOnce.Checked = true;
            }

            // lvalue still holds the box's current value when another mode is selected, so the
            // label always shows a count.
            radioButtonWarnOnceAfter.Text =
                string.Format(CultureInfo.CurrentCulture, Resources.UserControlConditionEditPerformActionIf, lvalue);

            IgnoreChanges = false;
        }

        private void OnRadioButtonWarnAlwaysCheckedChanged(object pSender, EventArgs pArgs)
        {
            if (IgnoreChanges)
            {
                return;
            }

            if (radioButtonWarnAlways.Checked)
            {
                // Always mode is stored as -1.
                ConsecutiveMatches = -1;
            }
        }

        private void OnRadioButtonOnceFailureCheckedChanged(object pSender, EventArgs pArgs)
        {
            if (IgnoreChanges)
            {
                return;
            }

            if (radioButtonOnceFailure.Checked)
            {
                // Once on failure is stored as 1.
                ConsecutiveMatches = 1;
            }
        }

        private void radioButtonWarnOnce_CheckedChanged(object sender, EventArgs e)
        {
            if (IgnoreChanges)
            {
                return;
            }

            if (radioButtonWarnOnce.Checked)
            {
                // Warn once is stored as 0.
                ConsecutiveMatches = 0;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The null-conditional call covers a container that was never created.
                components?.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion
    }
}
