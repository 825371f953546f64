/*
 * Edits the machine, performance counter category, counter and instance of a PerformanceSensor
 * through four linked combo boxes and writes each choice back to the sensor. Categories, counters
 * and instances are fetched on thread-pool tasks, and every continuation runs on
 * m_UiSynchronizationContext so that only the UI thread touches the lists. A host choice reloads
 * categories, and a category choice reloads counters and then instances. SuppressUiChangeEvents is
 * raised while code copies sensor values into the controls, so those assignments are not handled
 * as user edits. Typing in the host box is debounced by a timer before the host is applied.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Cysaren.DataModel.Editors;
using Cysaren.ExtensionMethods;
using Cysaren.Forms;
using Cysaren.ServerSentinel.Core.Properties;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.GUI.HelperForms;
using Cysaren.Net;

namespace Cysaren.ServerSentinel.Core.Sensorcontrols
{
    public partial class EditSensorPerformanceCounter : EditExtendedSensor
    {
        /// <summary>A type the hidden-string calls name (typeof); it holds nothing.</summary>
        internal sealed class r { }
        /// <summary>A type the hidden-string calls name (typeof); it holds nothing.</summary>
        internal sealed class av { }

        /// <summary>
        /// Built lazily on first read and then reused, so later changes to the base list are not
        /// picked up.
        /// </summary>
        private Control[] m_SentinelControls;
        /// <summary>
        /// Passed to every ContinueWith here so continuations that fill or select combo box items
        /// run on the UI thread.
        /// </summary>
        private readonly TaskScheduler m_UiSynchronizationContext;

        public EditSensorPerformanceCounter()
        {
            InitializeComponent();
            // Takes the synchronization context of the constructing thread, so the control must be
            // created on the UI thread for the continuations to land there.
            m_UiSynchronizationContext = TaskScheduler.FromCurrentSynchronizationContext();
        }

        /// <summary>
        /// True while the sensor has no machine name yet, meaning it has not been pointed at a
        /// host.
        /// </summary>
        private bool IsInit
        {
            get { return String.IsNullOrEmpty(PerformanceCounterSensor.MachineName); }
        }
        /// <summary>
        /// Null when SentinelObject is not a PerformanceSensor, because of the "as" cast.
        /// </summary>
        private PerformanceSensor PerformanceCounterSensor
        {
            get { return SentinelObject as PerformanceSensor; }
        }
        public override Control[] SentinelControls
        {
            get
            {
                // The base controls are copied and the options panel goes last: with 3 base
                // controls the array has 4 entries, with indices 0 to 2 copied and the panel at
                // index 3.
                if (m_SentinelControls == null)
                {
                    m_SentinelControls = new Control[base.SentinelControls.Length + 1];
                    Array.Copy(base.SentinelControls, m_SentinelControls, base.SentinelControls.Length);
                    m_SentinelControls[m_SentinelControls.Length - 1] = extendedPanelOptions;
                }
                return m_SentinelControls;
            }
        }

        protected override void UpdateControlsState()
        {
            base.UpdateControlsState();
            // With no machine name stored, the local host name is shown and the normal host-change
            // path is run, which stores it and loads categories.
            if (String.IsNullOrEmpty(PerformanceCounterSensor.MachineName))
            {
                hostComboBox.Text = hostComboBox.LocalHostItem.PC;
                OnUserChangeThroughUI(hostComboBox);
            }
            else if (PerformanceCounterWrapper.IsMachineValid(PerformanceCounterSensor.MachineName))
            {
                // Raised before the programmatic selections below and cleared only at the end of
                // the continuation chain, so the selection events these assignments raise are
                // ignored until the whole category, counter and instance restore is done.
                SuppressUiChangeEvents = true;
                hostComboBox.Text = PerformanceCounterSensor.MachineName;
                // Each step waits for its list to be filled before it selects the sensor's stored
                // name. FirstOrDefault gives null when the name is not in the list, which leaves
                // that box with no selection.
                UpdateCategories().ContinueWith(task =>
                                                    {
                                                        categoryComboBox.SelectedItem =
                                                            categoryComboBox.Items.OfType
                                                                <PerformanceCounterCategory>
                                                                ().FirstOrDefault(
                                                                    x =>
                                                                    x.CategoryName.Equals(
                                                                        PerformanceCounterSensor.CategoryName));
                                                        UpdateCounters().ContinueWith(task2 =>
                                                        {
                                                            counterComboBox.SelectedItem =
                                                                counterComboBox.Items.OfType
                                                                    <PerformanceCounter>
                                                                    ().FirstOrDefault(
                                                                        x =>
                                                                        x.CounterName.Equals(
                                                                            PerformanceCounterSensor.CounterName));
                                                            // Instances are loaded only if the sensor has an
                                                            // instance name; otherwise the chain ends here and
                                                            // suppression is lifted.
                                                            if (!String.IsNullOrEmpty(
                                                                PerformanceCounterSensor.InstanceName))
                                                            {
                                                                UpdateInstances().ContinueWith(task3 =>
                                                            {
                                                                instanceComboBox.SelectedItem =
                                                                    instanceComboBox.Items.OfType
                                                                        <String>
                                                                        ().FirstOrDefault(
                                                                            x =>
                                                                            x.Equals(
                                                                                PerformanceCounterSensor.InstanceName));
                                                                SuppressUiChangeEvents = false;
                                                            } , m_UiSynchronizationContext);
                                                            }
                                                            else
                                                                SuppressUiChangeEvents = false;
                                                        } , m_UiSynchronizationContext);
                                                    },
                                                
                                                    m_UiSynchronizationContext);
            }
        }

        private Task UpdateCategories()
        {
            Task taskResult;
            using (new CursorSwitch())
            {
                // Counters and instances depend on the category, so all three lists are emptied
                // before categories are reloaded.
                categoryComboBox.Items.Clear();
                counterComboBox.Items.Clear();
                instanceComboBox.Items.Clear();
                // The local host is passed to GetCategories as an empty string, and any other host
                // is passed by its stored name.
                var machineName = Network.IsLocalHost(PerformanceCounterSensor.MachineName)
                                      ? String.Empty
                                      : PerformanceCounterSensor.MachineName;
                 // The using scope ends as soon as the task is started, not when the categories
                 // arrive. On failure the error text and the inner exception message are shown,
                 // and the category box keeps its empty list and its enabled state.
                 taskResult = Task.Factory.StartNew(() => PerformanceCounterCategory.GetCategories(machineName)).ContinueWith(task =>
                                {
                                    if (task.IsFaulted)
                                    {
                                        var message =
                                            Properties.Resources.ErrorMessage_AnErrorOccurredWhileTryingToConnectToHost.
                                                FormatString(machineName) + Environment.NewLine +
                                            task.Exception.InnerException.Message;
                                        MessageBox.Show(this, message, String.Empty, MessageBoxButtons.OK,
                                                        MessageBoxIcon.Error);
                                        return;
                                    }

                                    categoryComboBox.Enabled = true;
                                    categoryComboBox.Items.AddRange(
                                        task.Result.OrderBy(x => x.CategoryName).ToArray());
                                    // Selecting the first sorted category raises
                                    // SelectedValueChanged, which reaches
                                    // OnUserChangeThroughUIControl unless suppression is on.
                                    categoryComboBox.SelectedIndex = 0;

                                }, m_UiSynchronizationContext);
            }
            // This is the UI continuation, not the fetch, so callers that chain on it run after
            // the list is filled or after the error message.
            return taskResult;
        }
        private Task UpdateCounters()
        {
            PerformanceCounterCategory category;
            Action<Task<PerformanceCounter[]>> action = null;
            Task task;
            using (new CursorSwitch())
            {
                counterComboBox.Items.Clear();
                instanceComboBox.Items.Clear();
                // The category is read on the UI thread before the task starts and then captured,
                // so the background call does not read the combo box.
                category = categoryComboBox.SelectedItem as PerformanceCounterCategory;
                Task<PerformanceCounter[]> task1 =
                    Task.Factory.StartNew(() => category.GetCounters(String.Empty));
                if (action == null)
                {
                    action =
                        (task0 =>
                                 {
                                     // Counters are sorted by name, the first is selected, and the
                                     // box is enabled only once it holds items.
                                     counterComboBox.Items.AddRange(task0.Result.OrderBy(x => x.CounterName).ToArray());
                                     counterComboBox.SelectedIndex = 0;
                                     counterComboBox.Enabled = true;
                                 });
                }
                task = task1.ContinueWith(action, m_UiSynchronizationContext);
            }
            return task;
        }
        private Task UpdateInstances()
        {
            PerformanceCounterCategory category;
            Action<Task<string[]>> action = null;
            Task task;
            using (new CursorSwitch())
            {
                // Only the instance list is cleared, because the category and counter selections
                // stay valid.
                instanceComboBox.Items.Clear();
                category = categoryComboBox.SelectedItem as PerformanceCounterCategory;
                Task<string[]> taskResult =
                    Task.Factory.StartNew(() => category.GetInstanceNames());
                Action<Task<string[]>> followAction = action;
                if (followAction == null)
                {
                    action =
                        (task0 =>
                        {
                            // A category that reports no instance names clears the sensor's
                            // instance name and disables the box.
                            if (task0.Result.Length <= 0)
                            {
                                PerformanceCounterSensor.InstanceName = String.Empty;
                                instanceComboBox.Enabled = false;
                                return;
                            }

                            // The names are sorted with the default string comparer, and the first
                            // is selected.
                            instanceComboBox.Items.AddRange(task0.Result.OrderBy(x => x).ToArray());
                            instanceComboBox.SelectedIndex = 0;
                            instanceComboBox.Enabled = true;
                        });
                }
                task = taskResult.ContinueWith(action, m_UiSynchronizationContext);
            }
            return task;
        }

        protected override void OnSensorPropertyChanged(object pSender, PropertyChangedEventArgs pEventArgs)
        {
            // The base handler runs only for a sensor that already has a machine name; otherwise
            // only the description is refreshed.
            if (!IsInit)
            {
                base.OnSensorPropertyChanged(pSender, pEventArgs);
            }
            else
            {
                SetTextBoxDescription();
            }
            var perfCounterSensor = PerformanceCounterSensor;
            if (perfCounterSensor == null)
            {
                return;
            }
            // Sensor values are mirrored into the controls under suppression. FindStringExact
            // returns -1 for a name that is not in the list, and that index clears the selection.
            SuppressUiChangeEvents = true;
            if (!String.IsNullOrEmpty(PerformanceCounterSensor.MachineName))
            {
                hostComboBox.Text = PerformanceCounterSensor.MachineName;
            }
            if (!String.IsNullOrEmpty(PerformanceCounterSensor.CategoryName))
            {
                categoryComboBox.SelectedIndex = categoryComboBox.FindStringExact(PerformanceCounterSensor.CategoryName);
            }
            if (!String.IsNullOrEmpty(PerformanceCounterSensor.CounterName))
            {
                counterComboBox.SelectedIndex = counterComboBox.FindStringExact(PerformanceCounterSensor.CounterName);
            }
            if (!String.IsNullOrEmpty(PerformanceCounterSensor.InstanceName))
            {
                instanceComboBox.SelectedIndex = instanceComboBox.FindStringExact(PerformanceCounterSensor.InstanceName);
            }
            else
            {
                // With no instance name the visible instance text is blanked.
                instanceComboBox.Text = String.Empty;
            }
            SuppressUiChangeEvents = false;
        }

        protected override void OnUserChangeThroughUI(object pSender)
        {
            // The base handler runs even while suppressed; only this class's handling is skipped.
            base.OnUserChangeThroughUI(pSender);
            if (SuppressUiChangeEvents)
            {
                return;
            }
            if (PerformanceCounterSensor == null)
            {
                return;
            }
            if (pSender.Equals(hostComboBox))
            {
                // The dependent boxes stay disabled until UpdateCategories and its successors
                // refill and re-enable them. On a failed connection the category box stays
                // disabled.
                categoryComboBox.Enabled = false;
                counterComboBox.Enabled = false;
                instanceComboBox.Enabled = false;
                PerformanceCounterSensor.MachineName = hostComboBox.Text;
                UpdateCategories();
            }
            else if (pSender.Equals(categoryComboBox))
            {
                PerformanceCounterSensor.CategoryName = categoryComboBox.Text;
                // Instances are loaded only after the counter list is filled.
                UpdateCounters().ContinueWith(task => UpdateInstances(),
                                              m_UiSynchronizationContext);
            }
            else if (pSender.Equals(counterComboBox))
            {
                PerformanceCounterSensor.CounterName = counterComboBox.Text;
            }
            else if (pSender.Equals(instanceComboBox))
            {
                PerformanceCounterSensor.InstanceName = instanceComboBox.Text;
            }
        }

        protected override void OnUserChangeThroughUIControl(object pSender, EventArgs pEventArgs)
        {
            // Selection events are dropped while values are being set in code, when there is no
            // sensor, or while the sensor has no machine name yet.
            if (SuppressUiChangeEvents)
            {
                return;
            }
            if (SentinelObject == null)
            {
                return;
            }
            if (IsInit)
            {
                return;
            }
            base.OnUserChangeThroughUIControl(pSender, pEventArgs);
        }

        /// <summary>
        /// Left empty, so the unchecked change path does nothing for this editor.
        /// </summary>
        protected override void OnUserChangeThroughUIControlWithoutCheck(object pSender, EventArgs pEventArgs)
        {
        }

        private void OnHostComboBoxTextChanged(object pSender, EventArgs pEventArgs)
        {
            // Each keystroke restarts the wait, so the host is applied only after typing pauses.
            // Programmatic text changes stop the timer without restarting it.
            timer.Stop();
            if (SuppressUiChangeEvents)
                return;
            // Longer text waits less. One character waits 3000 ms, two wait 2000, three wait 1000,
            // and four or more, or empty text, wait 500; after typing "srv01" the host is applied
            // 500 ms after the last key.
            switch (hostComboBox.Text.Length)
            {
                case 1:
                    timer.Interval = 3000;
                    break;
                case 2:
                    timer.Interval = 2000;
                    break;
                case 3:
                    timer.Interval = 1000;
                    break;
                default:
                    timer.Interval = 500;
                    break;
            }
            timer.Start();
        }
        private void OnTimerTick(object pSender, EventArgs pEventArgs)
        {
            // The timer is stopped so each pause applies the host only once. The host box's
            // SelectedIndexChanged is also wired here, so picking a host from the list applies it
            // at once.
            timer.Stop();
            OnUserChangeThroughUI(hostComboBox);
        }
    }
}
