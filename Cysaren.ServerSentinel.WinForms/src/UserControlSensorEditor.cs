using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Text;
using System.Windows.Forms;
using Cysaren.DataModel;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Editors;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.Utils;
using Cysaren.Forms;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.GUI.HelperForms;
using Cysaren.Utils;

namespace Cysaren.ServerSentinel.GUI
{
  public partial class UserControlSensorEditor : UserControl, INotifyPropertyChanged, IRequireReturnKey
  {
    #region Types

    /// <summary>
    /// Der Delegat für das asynchrone Zuweisen der Sensordaten nach einer Sensorprüfung.
    /// </summary>
    private delegate void AsssignSensorDataDelegate(SensorData data);

    /// <summary>
    /// Renderer of the tool strip, that draws no border.
    /// </summary>
    private sealed class ToolStripOverride : ToolStripProfessionalRenderer
    {
      protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs pEventArgs)
      {
      }
    }

    #endregion

    #region Constants

    public const string cPropertySensor = "Sensor";

    #endregion

    #region Fields

    private readonly Panel m_SettingsInvalidSpacerPanel;
    private string m_HelpUrl;
    private IEditSentinelObject<Sensor> m_EditSensor;
    // The fallback property grid, when no special editor was provided.
    private PropertyGrid m_PropertyGridFallback;
    private Sensor m_Sensor;
    private SettingsChangedEventHandler m_SettingsInvalidHandler;
    private SettingsChangedEventHandler m_SettingsValidHandler;
    // The thread to execute the sensor check;
    private ThreadedSensorCheck m_ThreadedExecuteSensorCheck;
    private PropertyChangedEventHandler m_SensorPropertyChanged;

    #endregion

    #region Properties

    /// <summary>
    /// Liefert den Fallback-PropertyGrid.
    /// </summary>
    /// <value>Der Fallback-PropertyGrid.</value>
    protected PropertyGrid PropertyGridFallback
    {
      get
      {
        if (m_PropertyGridFallback == null)
        {
          m_PropertyGridFallback = new PropertyGrid();
          m_PropertyGridFallback.BackColor = Color.White;
          m_PropertyGridFallback.Dock = DockStyle.Fill;
          m_PropertyGridFallback.PropertySort = PropertySort.Alphabetical;
          m_PropertyGridFallback.ToolbarVisible = false;
        }
        return m_PropertyGridFallback;
      }
    }

    protected IEditSentinelObject<Sensor> EditSensor
    {
      get { return m_EditSensor; }
      private set
      {
        if (m_EditSensor != null)
        {
          m_EditSensor.SettingsChangedInvalid -= m_SettingsInvalidHandler;
          m_EditSensor.SettingsChangedValid -= m_SettingsValidHandler;
          if (m_EditSensor is IRequireReturnKey)
          {
            (m_EditSensor as IRequireReturnKey).KeyEnterRequiredForInput -= OnKeyEnterRequiredForInput;
            (m_EditSensor as IRequireReturnKey).KeyEnterNoMoreRequired -= OnKeyEnterNoMoreRequired;
          }
        }
        m_EditSensor = value;
        if (m_EditSensor != null)
        {
          m_EditSensor.SettingsChangedInvalid += m_SettingsInvalidHandler;
          m_EditSensor.SettingsChangedValid += m_SettingsValidHandler;
          if (m_EditSensor is IRequireReturnKey)
          {
            (m_EditSensor as IRequireReturnKey).KeyEnterRequiredForInput += OnKeyEnterRequiredForInput;
            (m_EditSensor as IRequireReturnKey).KeyEnterNoMoreRequired += OnKeyEnterNoMoreRequired;
          }
        }
      }
    }

    /// <summary>
    /// Liefert/Setzt den Sensor, der konfiguriert werden soll.
    /// </summary>
    /// <value>Der Sensor.</value>
    public Sensor Sensor
    {
      get { return m_Sensor; }
      set
      {
        if (value != m_Sensor)
        {
          if (m_Sensor != null)
            m_Sensor.PropertyChanged -= m_SensorPropertyChanged;

          m_Sensor = value;
          if (m_Sensor != null)
          {
            m_Sensor.PropertyChanged += m_SensorPropertyChanged;
          }

          UpdateTestSensorLinkLabel();
          HelpUrl = m_Sensor != null ? SentinelObjectAttribute.GetHelpUrl(m_Sensor.GetType()) : null;
        }
        OnPropertyChanged(cPropertySensor);
      }
    }

    /// <summary>
    /// Liefert oder setzt die Web-Adresse der Hilfe für den Sensor.
    /// </summary>
    /// <value>Die Web-Adresse der Hilfe für den Sensor oder <c>null</c>, wenn die Hilfe zum Sensor gegenwärtig nicht verfügbar ist.</value>
    public string HelpUrl
    {
      get { return m_HelpUrl; }
      private set
      {
        m_HelpUrl = value;
        getHelpToolStripButton.Enabled = (HelpUrl != null);
      }
    }

    #endregion

    #region Events

    /// <summary>
    /// Das Ereignis, wenn die Condition-/Action-Grammatik erkennt, dass die Eingabe der Return-Taste erforderlich ist.
    /// </summary>
    public event EventHandler KeyEnterRequiredForInput;

    /// <summary>
    /// Das Ereignis, wenn die Condition-/Action-Grammatik erkennt, dass die Eingabe der Return-Taste nicht mehr erforderlich ist.
    /// </summary>
    public event EventHandler KeyEnterNoMoreRequired;

    /// <summary>
    /// Handles the event when the editor of an IRequireReturnKey-editor requires the return key input.
    /// </summary>
    /// <param name="pSender">The source of the event.</param>
    /// <param name="pArgs">Not used.</param>
    private void OnKeyEnterRequiredForInput(object pSender, EventArgs pArgs)
    {
      if (KeyEnterRequiredForInput != null)
        KeyEnterRequiredForInput(pSender, pArgs);
    }

    /// <summary>
    /// Handles the event when the editor of an IRequireReturnKey-editor requires no return key input anymore.
    /// </summary>
    /// <param name="pSender">The source of the event.</param>
    /// <param name="pArgs">Not used.</param>
    private void OnKeyEnterNoMoreRequired(object pSender, EventArgs pArgs)
    {
      if (KeyEnterNoMoreRequired != null)
        KeyEnterNoMoreRequired(pSender, pArgs);
    }
    /// <summary>
    /// Handles the event when the property of a sensor has changed.
    /// </summary>
    /// <param name="pSender">The source of the event.</param>
    /// <param name="pArgs">The arguments of the call.</param>
    void OnSensorPropertyChanged(object pSender, PropertyChangedEventArgs pArgs)
    {
      if (EditSensor == null)
        PropertyGridFallback.SelectedObject = Sensor;
    }
    #endregion

    #region Methods

    /// <summary>
    /// Handles the event when the settings have become invalid.
    /// </summary>
    /// <param name="pSender">The source of the event.</param>
    /// <param name="pArgs">The arguments of the call</param>
    public void OnSettingsInvalid(object pSender, SettingsChangedEventArgs pArgs)
    {
      if (pArgs.IsError)
      {
        testSensorToolStripButton.Enabled = false;
        if (Sensor == null)
          return;
        textBoxSettingsHints.Text = string.Empty;
        foreach (string lHint in Sensor.SettingsHints)
          textBoxSettingsHints.Text += "- " + lHint + Environment.NewLine;

        SuspendLayout();
        Controls.Add(m_SettingsInvalidSpacerPanel);
        Controls.Add(extendedPanelSettingsInvalid);
        Controls.SetChildIndex(m_SettingsInvalidSpacerPanel, 0);
        Controls.SetChildIndex(extendedPanelSettingsInvalid, 0);
        ResumeLayout(true);
      }
      else
      {
        if (Sensor == null)
          return;
        textBoxSettingsWarningHints.Text = string.Empty;
        foreach (string lHint in Sensor.SettingsHints)
          textBoxSettingsWarningHints.Text += "- " + lHint + Environment.NewLine;

        SuspendLayout();
        Controls.Add(m_SettingsInvalidSpacerPanel);
        Controls.Add(extendedPanelWarning);
        Controls.SetChildIndex(m_SettingsInvalidSpacerPanel, 0);
        Controls.SetChildIndex(extendedPanelWarning, 0);
        ResumeLayout(true);
      }
    }

    /// <summary>
    /// Handles the event when the settings have become valid again.
    /// </summary>
    /// <param name="pSender">The source of the event.</param>
    /// <param name="pArgs">The arguments of the call</param>
    public void OnSettingsValid(object pSender, SettingsChangedEventArgs pArgs)
    {
      SuspendLayout();
      UpdateTestSensorLinkLabel();
      Controls.Remove(extendedPanelSettingsInvalid);
      Controls.Remove(extendedPanelWarning);
      Controls.Remove(m_SettingsInvalidSpacerPanel);
      ResumeLayout(true);
    }

    /// <summary>
    /// Aktualisiert den Zustand des Test-Sensor Linkknopfs.
    /// </summary>
    private void UpdateTestSensorLinkLabel()
    {
      if (m_Sensor == null)
      {
        testSensorToolStripButton.Enabled = false;
      }
      else if (m_Sensor.SettingsInvalid != SettingsStatus.Error)
      {
        bool lEnabled = SentinelObjectAttribute.IsTestButtonEnabled(m_Sensor.GetType());
        toolTipSensorEditor.SetToolTip(extendedPanelSensorTasks, lEnabled ? Properties.Resources.UserControlSensorEditorLinkLabelTestSensorToolTipEnabled : Properties.Resources.UserControlSensorEditorLinkLabelTestSensorToolTipDisabled);
        testSensorToolStripButton.Enabled = lEnabled;
        if (lEnabled && Sensor.SettingsValidDeactivateTest)
          testSensorToolStripButton.Enabled = false;
      }
      else
      {
        testSensorToolStripButton.Enabled = false;
      }
    }

    public UserControlSensorEditor()
    {
      InitializeComponent();

      // Change the renderer of the toolpsstrip.
      toolStrip1.Renderer = new ToolStripOverride();

      m_SettingsInvalidSpacerPanel = new Panel();
      m_SettingsInvalidSpacerPanel.Dock = DockStyle.Top;
      m_SettingsInvalidSpacerPanel.Height = 5;
      m_SensorPropertyChanged = OnSensorPropertyChanged;
      m_SettingsInvalidHandler = OnSettingsInvalid;
      m_SettingsValidHandler = OnSettingsValid;
      PropertyChanged += UserControlSensorEditorPropertyChanged;
    }

    private void UserControlSensorEditorPropertyChanged(object pSender, PropertyChangedEventArgs pArgs)
    {
      if (cPropertySensor.Equals(pArgs.PropertyName))
      {
        object[] pAttributes = Sensor != null ? Sensor.GetType().GetCustomAttributes(typeof(SensorEditorAttribute), true) : new object[0];
        if (pAttributes.Length > 0)
        {
          SensorEditorAttribute lSensorEditorAttribute = pAttributes[0] as SensorEditorAttribute;
          EditSensor = lSensorEditorAttribute.Editor;
        }
        else
          EditSensor = null;

        SuspendLayout();
        Controls.Clear();
        if (EditSensor != null)
        {
          EditSensor.SentinelObject = Sensor;
          for (int i = EditSensor.SentinelControls.Length - 1; i >= 0; i--)
          {
            Control lControl = EditSensor.SentinelControls[i];
            ExtendedPanel lControlParent = lControl as ExtendedPanel;
            if (lControlParent == null)
            {
              lControlParent = new ExtendedPanel();
              lControlParent.CaptionText = lControl.GetType().Name;
              lControlParent.Controls.Add(lControl);
            }
            lControlParent.Dock = DockStyle.Top;
            lControlParent.TabIndex = i+1;
            Controls.Add(lControlParent);
            Panel lSpacer = new Panel();
            lSpacer.Dock = DockStyle.Top;
            lSpacer.Height = 5;
            Controls.Add(lSpacer);
          }
        }
        else
        {
          PropertyGridFallback.SelectedObject = Sensor;
          ExtendedPanel lControlParent = new ExtendedPanel();
          lControlParent.CaptionText = "Properties";
          lControlParent.Controls.Add(PropertyGridFallback);
          lControlParent.Height = (340);
          lControlParent.Dock = DockStyle.Top;
          lControlParent.TabIndex = 1;
          Controls.Add(lControlParent);
        }
        Controls.Add(extendedPanelSensorTasks);
        ResumeLayout(true);
        ScrollControlIntoView(extendedPanelSensorTasks);
        UpdateTestSensorLinkLabel();
      }
    }

    internal void ExceptionInfo(StringBuilder pBuilder, Exception pException)
    {
      pBuilder.Append(pException.Message);
      pBuilder.Append(Environment.NewLine);
      pBuilder.Append(pException.StackTrace);
      if (pException.InnerException != null)
      {
        pBuilder.Append('\n' + Environment.NewLine);
        ExceptionInfo(pBuilder, pException.InnerException);
      }
    }

    private void OnButtonCheckSensorClick(object pSender, EventArgs pArgs)
    {
      if (Sensor == null)
        return;

      toolStrip1.Focus();

      // Abort the check, when it is already being performed.
      if (m_ThreadedExecuteSensorCheck != null)
      {
        AbortTest();
        return;
      }
      // Start the check in a seperate thread.
      m_ThreadedExecuteSensorCheck = new ThreadedSensorCheck(this, Sensor, ThreadCheckResultBehaviour.ShowCheckResult);
      m_ThreadedExecuteSensorCheck.CheckPerformed += OnThreadedSensorCheckCheckPerformed;
      GuiToWaitStatus(true);
      ApplicationStatus.Instance.CursorSet(Cursors.AppStarting);
      m_ThreadedExecuteSensorCheck.Start();
    }
    /// <summary>
    /// Schaltet die Oberfläche temporär in einen Warte-/Sperrmodus.
    /// </summary>
    /// <param name="pWait"><c>true</c>, wenn die Benutzeroberfläche gesperrt werden soll, ansonsten <c>false</c>.</param>
    private void GuiToWaitStatus(bool pWait)
    {
      if (pWait)
      {
        checkInProgressToolStripLabel.Visible = true;
        testSensorToolStripButton.Text = Properties.Resources.UserControlSensorEditor_GuiToWaitStatus_StopTest;
        testSensorToolStripButton.Image = Properties.Resources.stop_24_red;
      }
      else
      {
        checkInProgressToolStripLabel.Visible = false;
        testSensorToolStripButton.Text = Properties.Resources.UserControlSensorEditor_GuiToWaitStatus_TestSensor;
        testSensorToolStripButton.Image = Properties.Resources.start24;
      }

      Cursor = pWait ? Cursors.WaitCursor : Cursors.Default;
    }

    /// <summary>
    /// Handles the event, when the sensor check has been performed.
    /// </summary>
    /// <param name="pSender">The source of the call.</param>
    /// <param name="pArgs">The thread result.</param>
    private void OnThreadedSensorCheckCheckPerformed(object pSender, ThreadedEventArgs pArgs)
    {
      m_ThreadedExecuteSensorCheck = null;

      switch (pArgs.ThreadCheckResultBehaviour)
      {
        case ThreadCheckResultBehaviour.None:
          return;

        case ThreadCheckResultBehaviour.ShowCheckResult:
          ApplicationStatus.Instance.CursorReset();
          if (pArgs.ConditionEvaluationException != null)
            MessageBox.Show(
                string.Format(CultureInfo.CurrentCulture, Properties.Resources.UserControlSensorEditorErrorInConditionEvaluation,
                              pArgs.ConditionEvaluationException.ToLocalizedString()), Properties.Resources.UserControlSensorEditorErrorInCondition, MessageBoxButtons.OK, MessageBoxIcon.Warning);

          AsssignSensorDataDelegate execute = new AsssignSensorDataDelegate(AsssignSensorData);
          execute.BeginInvoke(pArgs.SensorData, AsssignSensorDataCallback, execute);
          return;

        case ThreadCheckResultBehaviour.PersistCheckResult:
          Sensor.PersistCheckResult(pArgs.SensorData, true);
          return;

        case ThreadCheckResultBehaviour.PersistCheckResultAndShowCheckResult:
          Sensor.PersistCheckResult(pArgs.SensorData, true);

          ApplicationStatus.Instance.CursorReset();
          if (pArgs.ConditionEvaluationException != null)
            MessageBox.Show(
                string.Format(CultureInfo.CurrentCulture, Properties.Resources.UserControlSensorEditorErrorInConditionEvaluation,
                              pArgs.ConditionEvaluationException.ToLocalizedString()), Properties.Resources.UserControlSensorEditorErrorInCondition, MessageBoxButtons.OK, MessageBoxIcon.Warning);

          AsssignSensorDataDelegate lExecute = new AsssignSensorDataDelegate(AsssignSensorData);
          lExecute.BeginInvoke(pArgs.SensorData, AsssignSensorDataCallback, lExecute);
          return;
      }
    }

    /// <summary>
    /// Bricht den Testlauf ab.
    /// </summary>
    public void AbortTest()
    {
      if (m_ThreadedExecuteSensorCheck == null)
        return;

      // Canceld the thread.
      m_ThreadedExecuteSensorCheck.IsCancelled = true;
      m_ThreadedExecuteSensorCheck.CheckPerformed -= OnThreadedSensorCheckCheckPerformed;
      m_ThreadedExecuteSensorCheck = null;

      GuiToWaitStatus(false);
      ApplicationStatus.Instance.CursorReset();
    }

    /// <summary>
    /// Übergibt der Sensordaten-Visualisierung die Daten.
    /// </summary>
    /// <param name="pData">Die Sensordaten.</param>
    private void AsssignSensorData(SensorData pData)
    {
      SensorDataViewer.Instance.SensorData = pData;
    }

    private void ShowSensorDataViewer()
    {
      if (SensorDataViewer.Instance.Visible)
        return;
      SensorDataViewer.Instance.ShowDialog(ParentForm);
      SensorDataViewer.Instance.SensorData = null;
    }

    private void AsssignSensorDataCallback(IAsyncResult pResult)
    {
      try
      {
        AsyncResult lResult = (AsyncResult)pResult;
        if (!(lResult.AsyncDelegate is AsssignSensorDataDelegate))
          return;
        AsssignSensorDataDelegate lExecute = lResult.AsyncDelegate as AsssignSensorDataDelegate;
          
        if (InvokeRequired && IsHandleCreated)
        {
          MethodInvoker dRemove = null;
          dRemove = delegate
          {
            GuiToWaitStatus(false);
            ShowSensorDataViewer();
          };
          Invoke(dRemove);
          lExecute.EndInvoke(pResult);
          return;
        }

        GuiToWaitStatus(false);
        ShowSensorDataViewer();
        lExecute.EndInvoke(pResult);
      }
      finally
      {
        // Ensure the cursor to released.
        if (InvokeRequired && IsHandleCreated)
        {
          MethodInvoker lExecute = delegate { checkInProgressToolStripLabel.Visible = false; Cursor.Current = Cursors.Default; };
          Invoke(lExecute);
        }
        else
        {
          checkInProgressToolStripLabel.Visible = false;
          Cursor.Current = Cursors.Default;
        }
      }
    }
    /// <summary>
    /// Handles the event when the user wants to get help for the sensor.
    /// </summary>
    /// <param name="pSender">The source of the event.</param>
    /// <param name="pArgs">The arguments of the call.</param>
    private void OnGetHelpButtonClick(object pSender, EventArgs pArgs)
    {
      string lHelpUrl = "http://help.vendor.example/index.php?title=" +  SentinelObjectAttribute.GetHelpUrl(Sensor.GetType());
      StaticUtils.ShowHelp(this,lHelpUrl);
    }

    /// <summary>
    /// Expand all panels.
    /// </summary>
    public void ExpandAllPanels()
    {
      foreach (Control lControl in Controls)
      {
        ExtendedPanel lExtendedPanel = lControl as ExtendedPanel;
        if (lExtendedPanel != null)
          lExtendedPanel.Expand();
      }
    }

    /// <summary>
    /// Handles the event when a property of the instance is changed.
    /// </summary>
    /// <remarks>Is triggered by a call to OnPropertyChanged when a property is changed.  Consumed by binding.</remarks>
    /// <param name="pPropertyName">The name of the changed property.</param>
    public virtual void OnPropertyChanged(string pPropertyName)
    {
      if (PropertyChanged != null)
        PropertyChanged(this, new PropertyChangedEventArgs(pPropertyName));
    }

    #endregion

    #region INotifyPropertyChanged Members

    /// <summary>
    /// Occurs when a property of the instance is changed.
    /// </summary>
    /// <remarks>Occurs when a property of the instance has changed (maybe custom triggers too).</remarks>
    public event PropertyChangedEventHandler PropertyChanged;

    #endregion

    #region IDisposable Members

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (m_Sensor != null)
          m_Sensor.PropertyChanged -= m_SensorPropertyChanged;
        EditSensor = null;
        if (components != null)
          components.Dispose();
      }

      base.Dispose(disposing);
    }
    #endregion
  }
}
