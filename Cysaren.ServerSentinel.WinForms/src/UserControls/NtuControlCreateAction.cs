/*
 * Each instance is one row in a condition's action list. A combo box picks the action, and the
 * options button opens an editor for it, or starts creating a new action when nothing is selected.
 * The add and remove buttons ask the owning NtuControlCondition to insert or drop rows. Every
 * selection passes through SelectedAction, which forwards it to the combo box, sets whether the
 * options button is enabled and raises ActionChanged. Creating an action runs a type-choice
 * dialog, stamps default notification texts, opens the editor, registers the result as new and
 * then rebuilds the condition's AssociatedActions from all rows. ConditionForm must be set before
 * any button is used, because every button path reads it.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.UserControls;
using Cysaren.ServerSentinel.Core.Actions;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.GUI.HelperForms;
using Cysaren.ServerSentinel.GUI.Properties;
using Cysaren.ServerSentinel.Model;


namespace Cysaren.ServerSentinel.GUI.UserControls
{
  public class NtuControlCreateAction : UserControl
  {
    #region member variables

    /// <summary>
    /// Owning condition panel; it supplies the sensor and condition context for the editors and the
    /// list of sibling rows.
    /// </summary>
    NtuControlCondition m_ConditionForm;
    /// <summary>
    /// Created on first read so the same delegate instance can be subscribed to a collection and
    /// later unsubscribed from it.
    /// </summary>
    NotifyCollectionChangedEventHandler m_ActionsChangedEventhandler;

    #endregion

    #region properties


    public NtuControlCondition ConditionForm
    {
      get
      {
        return m_ConditionForm;
      }
      set
      {
        m_ConditionForm = value;
      }
    }

    public IList<Cysaren.ServerSentinel.Core.Actions.Action> ActionsAvailable
    {
      get
      {
        return actionComboBox1.ActionsAvailable;
      }
      set
      {
        actionComboBox1.ActionsAvailable = value;
      }
    }

    public Cysaren.ServerSentinel.Core.Actions.Action SelectedAction
    {
      get
      {
        return actionComboBox1.SelectedAction;
      }

      set
      {
        // A null value returns at once, so the combo box, the options button and ActionChanged are
        // all left untouched.
        if (value == null)
        {
          return;
        }
        else
        {
          actionComboBox1.SelectedAction = value;
        }

        // The options button is disabled only for a non-editable ActionSetStatus; any other
        // non-editable action can still be opened.
        if (SelectedAction != null)
        {
          if (SelectedAction.NonEditable)
          {
            if (SelectedAction.GetType().Equals(typeof(Core.Actions.ActionSetStatus)))
            {
              buttonOptions.Enabled = false;
            }
            else
            {
              buttonOptions.Enabled = true;
            }
          }
          else
          {
            buttonOptions.Enabled = true;
          }
        }

        // Tell the parent control we've changed
        EventHandler eventDelegate = ActionChanged;
        // Raised on every non-null assignment, even when the same action is selected again.
        eventDelegate(null, null);
      }
    }

    public NotifyCollectionChangedEventHandler ActionsChangedEventhandler
    {
      get
      {
        if (m_ActionsChangedEventhandler == null)
          m_ActionsChangedEventhandler = new NotifyCollectionChangedEventHandler(OnActionsCollectionChanged);
        return m_ActionsChangedEventhandler;
      }
    }


    [Localizable(true)]
    public String DefineNewString
    {
      get
      {
        return actionComboBox1.DefineNewString;
      }

      set
      {
        actionComboBox1.DefineNewString = value;
      }
    }

    #endregion

    #region constructors

    /// <summary>
    /// A change in the actions collection re-applies the current selection, which makes the combo
    /// box re-initialise its items.
    /// </summary>
    void OnActionsCollectionChanged(Object pSender, NotifyCollectionChangedEventArgs pArgs)
    {
      RefreshActions();
    }


    /// <summary>
    /// Magenta pixels in the options image become transparent. The combo box's "define new" request
    /// is routed into the same creation flow as the options button.
    /// </summary>
    public NtuControlCreateAction()
    {
      InitializeComponent();

      ((Bitmap)buttonOptions.Image).MakeTransparent(Color.Magenta);

      DefineNewAction += new EventHandler(OnActionControlDefineNewAction);

      // Initialize resources
      toolTipPropertyInfo.ToolTipTitle = Resources.BalloonTooltipPropertyInformation;
    }

    public NtuControlCreateAction(NtuControlCondition pConditionForm)
      : this()
    {
      ConditionForm = pConditionForm;
    }

    #endregion

    #region events

    /// <summary>
    /// Raised if the user wants to define a new action.
    /// </summary>
    public event EventHandler DefineNewAction
    {
      // Subscriptions are stored on the combo box itself; this control keeps no handler list of
      // its own.
      add
      {
        actionComboBox1.DefineNewAction += value;
      }
      remove
      {
        actionComboBox1.DefineNewAction -= value;
      }
    }

    /// <summary>
    /// Row removal and insertion are left to the condition form, which owns the list of rows.
    /// </summary>
    private void OnButtonRemoveClick(object pSender, EventArgs pArgs)
    {
      ConditionForm.RemoveActionControl(this);
    }

    /// <summary>
    /// Called if an action has been selected.
    /// </summary>
    public event EventHandler ActionChanged;

    private void OnButtonAddClick(object pSender, EventArgs pArgs)
    {
      ConditionForm.AddNewActionControl();      
    }

    /// <summary>
    /// After the editor closes, a deletion removes the action through SensorEditor and rebuilds the
    /// whole rules view. Otherwise the selection is re-applied, the form repainted and the combo
    /// items updated so that edited names show.
    /// </summary>
    private void OnButtonOptionsClick(object pSender, EventArgs pArgs)
    {
      if (SelectedAction != null)
      {
        ActionEditor lActionEditor = new ActionEditor();
        // Set the context for the action editor
        lActionEditor.SensorTestContext = ConditionForm.SensorContext;
        lActionEditor.ConditionTestContext = ConditionForm.ConditionToEdit;
        lActionEditor.Action = SelectedAction;
        lActionEditor.ShowDialog();

        if (lActionEditor.DeletedAction)
        {
          // Falls back to the editor's action when this row no longer has a selection.
          SensorEditor.Instance.DeleteAction(
              (SelectedAction != null) ? SelectedAction : lActionEditor.Action);
          lActionEditor.Action = null;
          SelectedAction = null;
          SensorEditor.Instance.RecreateRulesView();
        }
        else
        {
          RefreshActions();
          ConditionForm.Refresh();
          actionComboBox1.UpdateItems();
        }
        lActionEditor.Dispose();
      }
      else
        OnDefineNewAction();
    }

    /// <summary>
    /// Handles changes from both combo boxes. When this row is nested in another
    /// NtuControlCreateAction, the choice is also pushed to that parent. The selection is
    /// reassigned only if one already exists, and an empty item maps to null, which the setter
    /// ignores.
    /// </summary>
    private void OnActionComboBoxSelectedIndexChanged(object pSender, EventArgs pArgs)
    {
      if (this.Parent is NtuControlCreateAction)
        (this.Parent as NtuControlCreateAction).SelectedAction = actionComboBox1.SelectedObject;

      if (SelectedAction != null)
      {
        if (actionComboBox1.SelectedItem != null)
          SelectedAction = actionComboBox1.SelectedObject;
        else
          SelectedAction = null;
      }
    }

    #endregion

    public void OnDefineNewAction()
    {
      // Restricts the dialog to instantiable subclasses of Action.
      TypeCreationDialog.Instance.InstantiableTypeFilter = new Type[] { typeof(Core.Actions.Action) };
      TypeCreationDialog.Instance.Text = Resources.NtuControlAction_CreateNewAction;
      DialogResult lResult = TypeCreationDialog.Instance.ShowDialog();

      if (DialogResult.OK == lResult)
      {
        Core.Actions.Action lCreatedAction = TypeCreationDialog.Instance.CreatedInstance as Core.Actions.Action;
        if (null != lCreatedAction)
        {
          AssignDefaultSettingsTo(lCreatedAction);
          ActionEditor lActionEditor = new ActionEditor();
          // Set the context for the action editor
          lActionEditor.SensorTestContext = ConditionForm.SensorContext;
          lActionEditor.ConditionTestContext = ConditionForm.ConditionToEdit;

          lActionEditor.Action = lCreatedAction;
          // Do not show delete button if it's a newly created action
          lActionEditor.DeleteButtonHide = true;
          lActionEditor.SensorTestContext = ConditionForm.SensorContext;
          lActionEditor.ConditionTestContext = ConditionForm.ConditionToEdit;
          lResult = lActionEditor.ShowDialog();
          lActionEditor.Dispose();

          if (DialogResult.OK == lResult)
          {
            // Only an action confirmed in the editor is marked NEW, added to NewActions and
            // announced to listeners of the available actions.
            lCreatedAction.ModificationState = Core.Actions.ModificationState.NEW;
            ConfiguredObjects.Instance.NewActions.Add(lCreatedAction);
            ConfiguredObjects.Instance.OnAvailableActionChanged();
            SelectedAction = lCreatedAction;

            // delete all associated actions in a condition
            ConditionForm.ConditionToEdit.AssociatedActions.Clear();

            // Rebuilds AssociatedActions from all rows in list order and skips rows without a
            // selection. For example, three rows with the middle one empty yield two actions.
            using (IEnumerator<NtuControlCreateAction> lIter = ConditionForm.ActionControlList.GetEnumerator())
            {
              while (lIter.MoveNext())
              {
                NtuControlCreateAction lItem = lIter.Current;
                if (lItem.SelectedAction != null)
                  ConditionForm.ConditionToEdit.AssociatedActions.Add(lItem.SelectedAction);
              }
            }
          }
        }
      }
      else
      {
        // Cancelling the type dialog assigns null, which the setter ignores, so the previous
        // selection stays.
        SelectedAction = null;
      }
    }

    #region methods

    /// <summary>
    /// Assigns default values to newly created actions.
    /// </summary>
    /// <param name="pAction">The action that will be updated.</param>
    public static void AssignDefaultSettingsTo(Core.Actions.Action pAction)
    {
      if (pAction == null)
      {
        throw new ArgumentNullException("pAction cannot be null");
      }

      // Set default messages
      ActionNotification lNotification = pAction as ActionNotification;
      // The two type checks are independent, so an action matching both receives body, subject and
      // sender defaults; other action types are left unchanged.
      if (null != lNotification)
      {
        // Assign default values
        lNotification.MessageTemplate = Settings.Template.NotificationBodyTemplate;
      }

      ActionNotificationEmail lNotificationEmail = pAction as ActionNotificationEmail;
      if (null != lNotificationEmail)
      {
        // Assign default values
        lNotificationEmail.SubjectTemplate = Settings.Template.NotificationSubjectTemplate;
        lNotificationEmail.MailFrom = Settings.Template.EmailFrom;
      }
    }

    /// <summary>
    /// Re-initializes available actions in the combo box.
    /// </summary>
    public void RefreshActions()
    {
      // Assigning the current selection back into the combo box makes it rebuild its item list
      // around that action.
      actionComboBox1.SelectedAction = SelectedAction;
    }

    private void OnActionControlDefineNewAction(object pSender, EventArgs pArgs)
    {
      OnDefineNewAction();
    }

    /// <summary>
    /// Enables or disables the add/remove buttons
    /// </summary>
    /// <param name="pRemove">Remove State False=>Disable, True=>Enable</param>
    /// <param name="pAdd">Add State False=>Disable, True=>Enable</param>
    public void EnableButtons(Boolean pRemove, Boolean pAdd)
    {
      // The add button is hidden, while the remove button is only greyed out.
      buttonAdd.Visible = pAdd;
      buttonRemove.Enabled = pRemove;
    }

    #endregion

    #region overriden methods
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    #endregion overriden methods

    #region designer

    private IContainer components;
    private Button buttonAdd;
    private Button buttonRemove;
    private Button buttonOptions;
    private ToolTip toolTipPropertyInfo;
    private ActionComboBoxExtended actionComboBox1;
    private Label labelAction;
    private ComboBox alwaysDisabledComboBox;

    /// <summary>
    /// Layout and texts come from the control's resources, including the seven initial combo items.
    /// BeginInit and EndInit bracket the setup of the extended combo box.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new Container();
      ComponentResourceManager resources = new ComponentResourceManager(typeof(NtuControlCreateAction));
      this.buttonAdd = new Button();
      this.buttonRemove = new Button();
      this.buttonOptions = new Button();
      this.toolTipPropertyInfo = new ToolTip(this.components);
      this.actionComboBox1 = new ActionComboBoxExtended();
      this.labelAction = new Label();
      this.alwaysDisabledComboBox = new ComboBox();
      ((ISupportInitialize)(this.actionComboBox1)).BeginInit();
      this.SuspendLayout();
      // 
      // buttonAdd
      // 
      resources.ApplyResources(this.buttonAdd, "buttonAdd");
      this.buttonAdd.Image = Resources.add16;
      this.buttonAdd.Name = "buttonAdd";
      this.toolTipPropertyInfo.SetToolTip(this.buttonAdd, resources.GetString("buttonAdd.ToolTip"));
      this.buttonAdd.UseVisualStyleBackColor = true;
      this.buttonAdd.Click += new EventHandler(this.OnButtonAddClick);
      // 
      // buttonRemove
      // 
      resources.ApplyResources(this.buttonRemove, "buttonRemove");
      this.buttonRemove.Name = "buttonRemove";
      this.toolTipPropertyInfo.SetToolTip(this.buttonRemove, resources.GetString("buttonRemove.ToolTip"));
      this.buttonRemove.UseVisualStyleBackColor = true;
      this.buttonRemove.Click += new EventHandler(this.OnButtonRemoveClick);
      // 
      // buttonOptions
      // 
      resources.ApplyResources(this.buttonOptions, "buttonOptions");
      this.buttonOptions.Image = Resources.computer_16;
      this.buttonOptions.Name = "buttonOptions";
      this.toolTipPropertyInfo.SetToolTip(this.buttonOptions, resources.GetString("buttonOptions.ToolTip"));
      this.buttonOptions.UseVisualStyleBackColor = true;
      this.buttonOptions.Click += new EventHandler(this.OnButtonOptionsClick);
      // 
      // toolTipPropertyInfo
      // 
      this.toolTipPropertyInfo.IsBalloon = true;
      this.toolTipPropertyInfo.ShowAlways = true;
      this.toolTipPropertyInfo.ToolTipIcon = ToolTipIcon.Info;
      // 
      // actionComboBox1
      // 
      resources.ApplyResources(this.actionComboBox1, "actionComboBox1");
      this.actionComboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
      this.actionComboBox1.DropDownWidthAutoAdjust = true;
      this.actionComboBox1.FormattingEnabled = true;
      this.actionComboBox1.Items.AddRange(new object[] {
            resources.GetString("actionComboBox1.Items"),
            resources.GetString("actionComboBox1.Items1"),
            resources.GetString("actionComboBox1.Items2"),
            resources.GetString("actionComboBox1.Items3"),
            resources.GetString("actionComboBox1.Items4"),
            resources.GetString("actionComboBox1.Items5"),
            resources.GetString("actionComboBox1.Items6")});
      this.actionComboBox1.Name = "actionComboBox1";
      this.toolTipPropertyInfo.SetToolTip(this.actionComboBox1, resources.GetString("actionComboBox1.ToolTip"));
      this.actionComboBox1.SelectedIndexChanged += new EventHandler(this.OnActionComboBoxSelectedIndexChanged);
      // 
      // labelAction
      // 
      resources.ApplyResources(this.labelAction, "labelAction");
      this.labelAction.Name = "labelAction";
      // 
      // alwaysDisabledComboBox
      // 
      resources.ApplyResources(this.alwaysDisabledComboBox, "alwaysDisabledComboBox");
      this.alwaysDisabledComboBox.FormattingEnabled = true;
      this.alwaysDisabledComboBox.Name = "alwaysDisabledComboBox";
      this.alwaysDisabledComboBox.SelectedIndexChanged += new EventHandler(this.OnActionComboBoxSelectedIndexChanged);
      // 
      // NtuControlCreateAction
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(this.actionComboBox1);
      this.Controls.Add(this.labelAction);
      this.Controls.Add(this.buttonOptions);
      this.Controls.Add(this.buttonRemove);
      this.Controls.Add(this.buttonAdd);
      this.Controls.Add(this.alwaysDisabledComboBox);
      this.Name = "NtuControlCreateAction";
      ((ISupportInitialize)(this.actionComboBox1)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

  }
}
