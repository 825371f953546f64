using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

using Cysaren.DataModel;
using Cysaren.DataModel.Actions;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.Editors;
using Cysaren.DataModel.Editors.Grid;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.Service;
using Cysaren.DataModel.Utils;
using Cysaren.DataModel.Attributes;
using Cysaren.ExtensionMethods;
using Cysaren.Forms;
using Cysaren.ServerSentinel.Core.Actions;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.GUI.Properties;
using Cysaren.ServerSentinel.GUI.UserControls;
using Cysaren.ServerSentinel.Model;
using Cysaren.Shell;
using Cysaren.Utils;
using System.Globalization;
using Action = Cysaren.ServerSentinel.Core.Actions.Action;

namespace Cysaren.ServerSentinel.GUI.HelperForms
{
    // ****************************************************************************************
    public partial class ActionEditor : Form
    {
        /// <summary>
        /// Snapshot taken when an action is assigned; OnActionEditorFormClosed copies it back into
        /// m_Action on Cancel and then clears it, and it is null while no action is set.
        /// </summary>
        Action                          m_PreservedAction = null;
        /// <summary>
        /// The object given to the edit control; a rollback copies fields into this same instance
        /// rather than replacing it, so callers holding the reference see the restored values.
        /// </summary>
        Action                          m_Action          = null;

        private IContainer              components = null;
        private Button                  buttonOk;
        private UserControlActionEdit   userControlActionEdit1;
        private Button                  buttonTestAction;
        private GroupBox                groupBoxSettingsHints;
        private Button                  buttonCancel;
        private Panel                   panel1;
        private Label                   labelHints;
        private Button                  buttonDeleteAction;
        private FlowLayoutPanel         flowLayoutPanel1;
        private Button                  buttonAssistant;
        private ToolTip                 toolTipActionDialog;
        private SentinelHelpProvider    sentinelHelpProvider;

        /// <summary>
        /// Used with BeginInvoke to post test outcomes to the UI thread; being generic, one
        /// delegate type serves the StringCollectionEx, ActionResult and Exception handlers.
        /// </summary>
        private delegate void OnActionTest<T>(T pParameter);

        #region Public properties
        // ********************************************************
        public Action Action
        {
            get
            {
                return (m_Action);
            }

            set
            {
                // Detaches from the previous action before switching, so it stops validating and
                // raising events into this form; its Tag is cleared only when it holds the
                // ActionTestContext this setter put there.
                if (m_Action != null)
                {
                    m_Action.ValidateSettings = false;
                    m_Action.SettingsChangedValid -= OnActionSettingsChangedValid;
                    m_Action.SettingsChangedInvalid -= OnActionSettingsChangedInvalid;
                    if (m_Action.Tag is ActionTestContext)
                    {
                        m_Action.Tag = null;
                    }
                }

                m_Action = value;
                if (m_Action != null)
                {
                    m_Action.ValidateSettings = true;
                    m_Action.SettingsChangedValid += OnActionSettingsChangedValid;
                    m_Action.SettingsChangedInvalid += OnActionSettingsChangedInvalid;
                    // The test contexts are read at the moment of assignment, so SensorTestContext
                    // and ConditionTestContext must be set before Action to be carried in the tag.
                    m_Action.Tag = new ActionTestContext(SensorTestContext, ConditionTestContext);
                    // Both Invalid and IncompleteWithoutInvalid count as not ready; calling the
                    // handler directly makes the label and Test button match the current state at
                    // once instead of waiting for the next change event.
                    if ((m_Action.SettingsInvalid == SettingsStatus.Invalid) || (m_Action.SettingsInvalid == SettingsStatus.IncompleteWithoutInvalid))
                    {
                        OnActionSettingsChangedInvalid(this, new SettingsChangedEventArgs());
                    }
                    else
                    {
                        OnActionSettingsChangedValid(this, new SettingsChangedEventArgs());
                    }
                    // This duplicate is what Cancel restores from, so it must be taken when the
                    // action is assigned, before the user edits anything.
                    m_PreservedAction = DataOperation.DuplicateObject(m_Action);
                }
                else
                {
                    m_PreservedAction = null;
                }
                userControlActionEdit1.SelectedAction = value;
            }
        }
        // ********************************************************
        public Sensor SensorTestContext
        {
            get;
            set;
        }
        // ********************************************************
        public Condition ConditionTestContext
        {
            get;
            set;
        }
        // ********************************************************
        public bool DeleteButtonHide
        {
            get
            {
                // Inverted on purpose: true means the Delete button is hidden.
                return (!buttonDeleteAction.Visible);
            }

            set
            {
                buttonDeleteAction.Visible = (!value);
            }
        }
        // ********************************************************
        public bool DeletedAction
        {
            // Set only by the delete handler, so callers can tell a deletion apart after the
            // dialog closes with Abort.
            get;
            protected set;
        }
        // ********************************************************
        protected bool ControlEnabled
        {
            // Maps only to the Test button; turning it off blocks a second test while one is still
            // running.
            get
            {
                return (buttonTestAction.Enabled);
            }
            set
            {
                buttonTestAction.Enabled = value;
            }
        }
        #endregion

        #region Event handling
        // ********************************************************
        private void ActionEditor_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes with Cancel, which makes OnActionEditorFormClosed roll the action
            // back.
            if (e.KeyData == Keys.Escape)
            {
                DialogResult = DialogResult.Cancel;
                Close();
            }
        }
        // ********************************************************
        private void OnButtonOkClick(object pSender, EventArgs pArgs)
        {
            if (Action != null)
            {
                // With incomplete settings, OK lists every hint and asks Yes/No with No as the
                // default; No keeps the dialog open. With no action set, the form closes with OK
                // straight away.
                if ((Action.SettingsInvalid == SettingsStatus.Invalid) || (Action.SettingsInvalid == SettingsStatus.IncompleteWithoutInvalid))
                {
                    string message = Resources.ActionEditor_MandatoryFieldsIncorrect;
                    foreach (string hint in Action.SettingsHints)
                    {
                        // Each hint becomes its own line, indented with a tab and led by a
                        // middle-dot bullet.
                        message+= Environment.NewLine + String.Format(CultureInfo.CurrentCulture, "\t\u00B7 {0}", hint);
                    }
                    message += Environment.NewLine + Resources.ActionEditor_MandatoryFieldsReallyContinue;
                    DialogResult result = MessageBox.Show(message, Resources.ActionEditor_MandatoryFieldsMissing, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                    if (DialogResult.No == result)
                    {
                        return;
                    }
                }
            }
            DialogResult = DialogResult.OK;
            Close();
        }
        // ********************************************************
        private void OnButtonTestActionClick(object pSender, EventArgs pArgs)
        {
            if (Action == null) return;
            Sensor sensor = SensorTestContext;
            // Without a sensor context, a throwaway HttpSensor pointing at the publisher URL
            // stands in so the test has a sensor to report on.
            if (sensor == null)
            {
                sensor = new HttpSensor
                {
                    URL    = ApplicationSettings.PublisherUrl,
                    Name   = Resources.ActionEditor_TestSensorName
                };
            }
            Condition condition = ConditionTestContext;
            // Likewise, a new ConditionRelation stands in when no condition context was given.
            if (condition == null)
            {
                condition      = new ConditionRelation();
                condition.Name = Resources.ActionEditor_TestConditionName;
            }
            // Marks the condition as requiring action for this sensor on the UI thread, before the
            // test is queued.
            condition.ActionRequired(sensor, new ConditionEventArgs(sensor));

            // Disabled until ActionTestSuccessful or one of the ActionTestFailed overloads turns
            // it back on.
            ControlEnabled = false;
            WorkerThreadPool.Instance.QueueUserWorkItem((pObject) =>
                                                        {
                                                            try
                                                            {
                                                                bool handleNotificationItem = false;
                                                                ActionResult actionResult = null;
                                                                // The test call itself is marshalled through
                                                                // InvokeEX under a wait cursor; the code below reads
                                                                // actionResult and handleNotificationItem, so it
                                                                // relies on that call having finished.
                                                                this.InvokeEX(() =>
                                                                              {
                                                                                  using (new CursorSwitch())
                                                                                  {
                                                                                      actionResult = Action.Test(sensor, condition, out handleNotificationItem);
                                                                                  }
                                                                              });

                                                                StringCollectionEx respond = null;
                                                                // Only actions implementing IRespond return a
                                                                // response collection; for others respond stays null
                                                                // and success shows the plain message.
                                                                IRespond iRespond = Action as IRespond;
                                                                if (iRespond != null)
                                                                {
                                                                    respond = iRespond.Result;
                                                                }

                                                                // The test reports through this out flag whether a
                                                                // notification item has to be handled for the sensor
                                                                // and condition used.
                                                                if (handleNotificationItem)
                                                                {
                                                                    SensorHelper.HandleActionNotificationItem(Action, sensor, condition);
                                                                }

                                                                // If the form's handle is gone, BeginInvoke cannot
                                                                // be used, so the outcome is dropped.
                                                                if (IsHandleCreated)
                                                                {
                                                                    if (actionResult.Type == ActionResultTypes.Success)
                                                                    {
                                                                        BeginInvoke(new OnActionTest<StringCollectionEx>(ActionTestSuccessful), respond);
                                                                    }
                                                                    else
                                                                    {
                                                                        BeginInvoke(new OnActionTest<ActionResult>(ActionTestFailed), actionResult);
                                                                    }
                                                                }
                                                            }
                                                            catch (Exception e)
                                                            {
                                                                // Any exception from the test or the notification
                                                                // handling is reported through the Exception
                                                                // overload, which lists the whole inner-exception
                                                                // chain.
                                                                if (IsHandleCreated)
                                                                {
                                                                    BeginInvoke(new OnActionTest<Exception>(ActionTestFailed), e);
                                                                }
                                                            }
                                                        }
                                                       );
        }
        // ********************************************************
        private void OnActionSettingsChangedInvalid(object pSender, EventArgs pArgs)
        {
            // Reads hints from the Action property, not the sender: a heading line followed by one
            // hint per line.
            buttonTestAction.Enabled = false;

            StringBuilder message = new StringBuilder();
            message.Append(Resources.ActionEditor_ActionSettingsInvalid);
            foreach (string hint in Action.SettingsHints)
            {
                message.Append(Environment.NewLine);
                message.Append(hint);
            }
            labelHints.Text = message.ToString();
        }
        // ********************************************************
        private void OnActionSettingsChangedValid(object pSender, EventArgs pArgs)
        {
            buttonTestAction.Enabled = true;
            labelHints.Text = Resources.ActionEditor_ActionSettingsValid;
        }
        // ********************************************************
        private void OnActionEditorFormClosed(object pSender, FormClosedEventArgs pArgs)
        {
            // Only Cancel rolls back; OK, including an OK confirmed despite invalid settings, and
            // Abort from Delete keep the edits on the object.
            if (DialogResult == DialogResult.Cancel)
            {
                if (m_PreservedAction != null)
                {
                    // Copies the snapshot into the existing instance, so references held elsewhere
                    // stay valid.
                    DataOperation.ShallowCopyObject(m_PreservedAction, m_Action);
                    // Cleared so the rollback runs once.
                    m_PreservedAction = null;
                }
            }
        }
        // ********************************************************
        private void OnButtonDeleteActionClick(object pSender, EventArgs pArgs)
        {
            // A description of the sensors affected; when it is empty, a generic confirmation
            // without a sensor list is shown.
            string sensorAffectedIfActionDeleted = WatchConfig.Instance.HibernateConfigurator.GetInfoAffectedSensorsFor(Action);
            string messageText = null;
            if (!String.IsNullOrEmpty(sensorAffectedIfActionDeleted))
            {
                messageText = String.Format(CultureInfo.CurrentCulture, Resources.ActionEditor_ReallyDeleteAction, sensorAffectedIfActionDeleted);
            }
            else
            {
                messageText = Resources.ActionEditor_ReallyDeleteActionNoSensorsAffected;
            }
            DialogResult result = MessageBox.Show(messageText, Resources.ActionEditor_ReallyDeleteActionHeader, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result != DialogResult.Yes)
            {
                return;
            }

            // An action that is still new is also taken out of NewActions; every deleted action is
            // then marked Deleted and listeners are told the available actions changed.
            if (Action.ModificationState == ModificationState.New)
            {
                ConfiguredObjects.Instance.NewActions.Remove(Action);
            }
            Action.ModificationState = ModificationState.Deleted;
            ConfiguredObjects.Instance.OnAvailableActionChanged();
            DeletedAction = true;

            // Abort sets deletion apart from OK and Cancel, and since it is not Cancel, no
            // rollback happens on close.
            DialogResult = DialogResult.Abort;
            Close();
        }
        // ********************************************************
        protected override void OnVisibleChanged(EventArgs pArgs)
        {
            base.OnVisibleChanged(pArgs);

            if (Visible)
            {
                IProvideAssistance iProvideAssistance = Action as IProvideAssistance;
                // An Id of -1 is taken as a not-yet-saved action; for such actions that support
                // assistance, the assistant opens automatically when the dialog first shows.
                if ((iProvideAssistance != null) && (Action.Id == -1L))
                {
                    iProvideAssistance.ShowAssistant(this);
                }

                // Runs after the assistant, so the button state reflects any settings it changed.
                UpdateButtonState();
            }
        }
        // ********************************************************
        private void OnButtonShowAssistantClick(object pSender, EventArgs pArgs)
        {
            IProvideAssistance iProvideAssistance = Action as IProvideAssistance;
            if (iProvideAssistance == null)
            {
                return;
            }

            // When the assistant returns OK, the same object is assigned to the control again so
            // it shows what the assistant may have changed.
            DialogResult dialogResult = iProvideAssistance.ShowAssistant(this);
            if (dialogResult == DialogResult.OK)
            {
                userControlActionEdit1.SelectedAction = m_Action;
            }
        }
        #endregion

        // ********************************************************
        public ActionEditor()
        {
            InitializeComponent();
        }

        // ********************************************************
        private void ActionTestSuccessful(StringCollectionEx pRespond)
        {
            // Re-enabled first so the button works again even while a message box is open.
            ControlEnabled = true;

            if (pRespond == null)
            {
                MessageBox.Show(Resources.ActionEditor_TestSuccessful, String.Empty, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // The first entry is read as a caption and the rest as the body. For example, a
            // collection of "Result", "a", "b" gives caption "Result" and a body built from "a"
            // and "b"; zero or one entries give the plain success message.
            if (pRespond.Count <= 1)
            {
                MessageBox.Show(Resources.ActionEditor_TestSuccessful, String.Empty, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                string heading = pRespond[0];
                // RemoveAt changes the collection that was passed in, which came from the action's
                // Result.
                pRespond.RemoveAt(0);
                MessageBox.Show(pRespond.ToString(), heading);
            }
        }

        // ********************************************************
        private void ActionTestFailed(ActionResult pActionResult)
        {
            MessageBox.Show(Resources.ActionEditor_TestFailedReason.FormatString(pActionResult.Message), Resources.ActionEditor_TestFailedCaption, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            ControlEnabled = true;
        }

        // ********************************************************
        private void ActionTestFailed(Exception pException)
        {
            MessageBox.Show(Resources.ActionEditor_TestFailedError.FormatString(ExtractExceptionMessages(pException)), Resources.ActionEditor_TestFailedCaption, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            ControlEnabled = true;
        }

        // ********************************************************
        private static string ExtractExceptionMessages(Exception pException)
        {
            // Walks the InnerException chain, one message per line; an outer "A" wrapping an inner
            // "B" gives "A", a newline, then "B".
            if (pException == null)
            {
                throw new ArgumentNullException("pException");
            }

            StringBuilder message = new StringBuilder();
            message.Append(pException.Message);
            while (pException.InnerException != null)
            {
                message.Append(Environment.NewLine);
                pException = pException.InnerException;
                message.Append(pException.Message);
            }

            return (message.ToString());
        }

        // ********************************************************
        private void UpdateButtonState()
        {
            if (Action == null) return;
            // The Assistant button is shown only for actions implementing IProvideAssistance.
            buttonAssistant.Visible = (Action is IProvideAssistance);
            // The Test button needs both the type's attribute to allow testing and settings that
            // are neither Invalid nor IncompleteWithoutInvalid; this overrides what the validation
            // handlers set earlier.
            buttonTestAction.Enabled = SentinelObjectAttribute.IsTestButtonEnabled(Action.GetType())
                                       && (Action.SettingsInvalid != SettingsStatus.Invalid)
                                       && (Action.SettingsInvalid != SettingsStatus.IncompleteWithoutInvalid);
        }

        // ********************************************************
        protected override void Dispose(bool disposing)
        {
            // Undoes the setter's subscriptions and tag, so the action no longer holds this form
            // through its event handlers after disposal.
            if (disposing && (m_Action != null))
            {
                m_Action.ValidateSettings = false;
                m_Action.SettingsChangedValid -= OnActionSettingsChangedValid;
                m_Action.SettingsChangedInvalid -= OnActionSettingsChangedInvalid;
                if (m_Action.Tag is ActionTestContext)
                {
                    m_Action.Tag = null;
                }
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
