/*
 * Wizard step page that edits the advanced options of an ActionNotificationEmail: priority,
 * sensitivity, direct SMTP delivery and host name. Setting EditObject copies the action's values
 * into the controls, and ApplySettings writes them back. The two enum combo boxes take their
 * display text from a remote resource that the constructor assigns after designer setup. Toggling
 * the direct SMTP checkbox enables or disables the host name controls, and the text and selection
 * handlers report a change of every property.
 */
namespace Cysaren.DataModel.actioncontrols
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Security.Cryptography.X509Certificates;
  using System.Windows.Forms;

  using Cysaren.ServerSentinel.Core.Actions;
  using Cysaren.Net;
  using Cysaren.Utils;
  using Cysaren.Utils.Forms;

  using Properties = Cysaren.ServerSentinel.Core.Properties;

  public class AssistanceStepEmail5AdvancedOption
    : AssistanceStep
  {

    public AssistanceStepEmail5AdvancedOption()
    {
      InitializeComponent();

      // This must come after InitializeComponent, which points both combo boxes at the local
      // remoteResource. Setting it earlier would be overwritten.
      this.enumComboBoxSensitivity.RemoteResource =
        DataModel.Utils.RemoteResourceHelper.RemoteResourceInstance;
      this.enumComboBoxPriority.RemoteResource =
        DataModel.Utils.RemoteResourceHelper.RemoteResourceInstance;
    }

    #region AssistanceStep overrides

    public override string Title
    {
      get { return Properties.Resources.AssistanceStepEmailAdvancedOptionTitle; }
    }

    public override string SubTitle
    {
      get { return Properties.Resources.AssistanceStepEmailAdvancedOptionsSubTitle; }
    }

    public override object EditObject
    {
      get { return base.EditObject; }
      // Values that are not an ActionNotificationEmail are stored but leave the controls
      // unchanged. When Checked actually changes, CheckedChanged fires and brings the host name
      // controls' enabled state into line.
      set
      {
        base.EditObject = value;

        var actionNotificationEmail = value as ActionNotificationEmail;
        if (actionNotificationEmail != null)
        {
          this.enumComboBoxPriority.SelectedEnum = actionNotificationEmail.PriorityEnum;
          this.enumComboBoxSensitivity.SelectedEnum = actionNotificationEmail.SensitivityEnum;

          this.checkBoxDirectSMTP.Checked = actionNotificationEmail.DirectSMTPDelivery;
          this.hostNameTextBox.Text = actionNotificationEmail.HostName;
        }
      }
    }

    /// <summary>
    /// The host name is written only while direct SMTP is checked. Unchecking it keeps whatever
    /// HostName the action already held.
    /// </summary>
    public override void ApplySettings(
      object pEditObject)
    {
      base.ApplySettings(pEditObject);

      var actionNotificationEmail = pEditObject as ActionNotificationEmail;
      if (actionNotificationEmail != null)
      {
        // The casts rely on each combo box's EnumType, set in InitializeComponent, matching
        // SensitivityFlag and PriorityFlag.
        actionNotificationEmail.SensitivityEnum = (SensitivityFlag)this.enumComboBoxSensitivity.SelectedEnum;
        actionNotificationEmail.PriorityEnum = (PriorityFlag)this.enumComboBoxPriority.SelectedEnum;

        actionNotificationEmail.DirectSMTPDelivery = this.checkBoxDirectSMTP.Checked;
        if (this.checkBoxDirectSMTP.Checked)
        {
          actionNotificationEmail.HostName = this.hostNameTextBox.Text;
        }
      }
    }
    #endregion // AssistanceStep overrides

    /// <summary>
    /// Has the signature of an SSL remote-certificate callback. It accepts a certificate only when
    /// no policy error is reported, and subclasses may override it.
    /// </summary>
    protected virtual bool ValidateRemoteCertificate(
      object pSender,
      X509Certificate pCertificate,
      X509Chain pChain,
      System.Net.Security.SslPolicyErrors pPolicyErrors)
    {
      return pPolicyErrors == System.Net.Security.SslPolicyErrors.None;
    }

    #region Event Handlers

    /// <summary>
    /// Makes remoteResource look up its StringResourceBasename in the assembly that contains this
    /// class.
    /// </summary>
    private void OnRemoteResolveAssembly(object pSender, RemoteResource.RemoteAssemblyEventArgs pArgs)
    {
      pArgs.RemoteAssembly = typeof(AssistanceStepEmail5AdvancedOption).Assembly;
    }

    private void OnTextBoxesTextChanged(object pSender, EventArgs pArgs)
    {
      // An empty property name tells PropertyChanged listeners that all properties may have
      // changed.
      OnPropertyChanged(new PropertyChangedEventArgs(string.Empty));
    }

    private void OnAdMailAddressesComboBoxRecipientsSelectedIndexChanged(object pSender, EventArgs pArgs)
    {
      OnPropertyChanged(new PropertyChangedEventArgs(string.Empty));
    }

    private void OnAdMailAddressesComboBoxRecipientsCCSelectedIndexChanged(object pSender, EventArgs pArgs)
    {
      OnPropertyChanged(new PropertyChangedEventArgs(string.Empty));
    }

    private void OnAdMailAddressesComboBoxRecipientsTextChanged(object pSender, EventArgs pArgs)
    {
      OnPropertyChanged(new PropertyChangedEventArgs(string.Empty));
    }

    private void OnDirectSMTPCheckBoxCheckedChanged(object sender, EventArgs e)
    {
      // The chained assignment keeps the label and the text box enabled or disabled together.
      this.hostNameLabel.Enabled = this.hostNameTextBox.Enabled = this.checkBoxDirectSMTP.Checked;
    }

    #endregion

    #region Dispose and Component Designer generated code

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing"> true if managed resources should be disposed; otherwise, false. </param>
    protected override void Dispose(bool disposing)
    {
      // InitializeComponent never assigns components, so it can still be null here.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AssistanceStepEmail5AdvancedOption));
      this.labelPriority = new System.Windows.Forms.Label();
      this.remoteResource = new Cysaren.Utils.RemoteResource();
      this.groupBoxOption = new System.Windows.Forms.GroupBox();
      this.hostNameLabel = new System.Windows.Forms.Label();
      this.hostNameTextBox = new System.Windows.Forms.TextBox();
      this.checkBoxDirectSMTP = new System.Windows.Forms.CheckBox();
      this.labelSensivity = new System.Windows.Forms.Label();
      this.enumComboBoxSensitivity = new Cysaren.Forms.EnumComboBox();
      this.enumComboBoxPriority = new Cysaren.Forms.EnumComboBox();
      this.groupBoxOption.SuspendLayout();
      this.SuspendLayout();
      // 
      // labelPriority
      // 
      resources.ApplyResources(this.labelPriority, "labelPriority");
      this.labelPriority.Name = "labelPriority";
      // 
      // remoteResource
      // 
      this.remoteResource.RemoteAssembly += new System.EventHandler<Cysaren.Utils.RemoteResource.RemoteAssemblyEventArgs>(this.OnRemoteResolveAssembly);
      this.remoteResource.StringResourceBasename = "Cysaren.ServerSentinel.Core.Properties.Resources";
      // 
      // groupBoxOption
      // 
      this.groupBoxOption.Controls.Add(this.hostNameLabel);
      this.groupBoxOption.Controls.Add(this.hostNameTextBox);
      this.groupBoxOption.Controls.Add(this.checkBoxDirectSMTP);
      this.groupBoxOption.Controls.Add(this.labelSensivity);
      this.groupBoxOption.Controls.Add(this.enumComboBoxSensitivity);
      this.groupBoxOption.Controls.Add(this.enumComboBoxPriority);
      this.groupBoxOption.Controls.Add(this.labelPriority);
      resources.ApplyResources(this.groupBoxOption, "groupBoxOption");
      this.groupBoxOption.Name = "groupBoxOption";
      this.groupBoxOption.TabStop = false;
      // 
      // hostNameLabel
      // 
      resources.ApplyResources(this.hostNameLabel, "hostNameLabel");
      this.hostNameLabel.Name = "hostNameLabel";
      // 
      // hostNameTextBox
      // 
      resources.ApplyResources(this.hostNameTextBox, "hostNameTextBox");
      this.hostNameTextBox.Name = "hostNameTextBox";
      // 
      // checkBoxDirectSMTP
      // 
      resources.ApplyResources(this.checkBoxDirectSMTP, "checkBoxDirectSMTP");
      this.checkBoxDirectSMTP.Name = "checkBoxDirectSMTP";
      this.checkBoxDirectSMTP.UseVisualStyleBackColor = true;
      this.checkBoxDirectSMTP.CheckedChanged += new System.EventHandler(this.OnDirectSMTPCheckBoxCheckedChanged);
      // 
      // labelSensivity
      // 
      resources.ApplyResources(this.labelSensivity, "labelSensivity");
      this.labelSensivity.Name = "labelSensivity";
      // 
      // enumComboBoxSensitivity
      // 
      resources.ApplyResources(this.enumComboBoxSensitivity, "enumComboBoxSensitivity");
      this.enumComboBoxSensitivity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.enumComboBoxSensitivity.DropDownWidthAutoAdjust = false;
      this.enumComboBoxSensitivity.EnumType = typeof(Cysaren.Net.SensitivityFlag);
      this.enumComboBoxSensitivity.FormattingEnabled = true;
      this.enumComboBoxSensitivity.Items.AddRange(new object[] {
            resources.GetString("enumComboBoxSensitivity.Items"),
            resources.GetString("enumComboBoxSensitivity.Items1"),
            resources.GetString("enumComboBoxSensitivity.Items2"),
            resources.GetString("enumComboBoxSensitivity.Items3"),
            resources.GetString("enumComboBoxSensitivity.Items4")});
      this.enumComboBoxSensitivity.Name = "enumComboBoxSensitivity";
      this.enumComboBoxSensitivity.RemoteResource = this.remoteResource;
      this.enumComboBoxSensitivity.SelectedEnumAsText = null;
      // 
      // enumComboBoxPriority
      // 
      resources.ApplyResources(this.enumComboBoxPriority, "enumComboBoxPriority");
      this.enumComboBoxPriority.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.enumComboBoxPriority.DropDownWidthAutoAdjust = false;
      this.enumComboBoxPriority.EnumType = typeof(Cysaren.Net.PriorityFlag);
      this.enumComboBoxPriority.FormattingEnabled = true;
      this.enumComboBoxPriority.Items.AddRange(new object[] {
            resources.GetString("enumComboBoxPriority.Items"),
            resources.GetString("enumComboBoxPriority.Items1"),
            resources.GetString("enumComboBoxPriority.Items2"),
            resources.GetString("enumComboBoxPriority.Items3"),
            resources.GetString("enumComboBoxPriority.Items4")});
      this.enumComboBoxPriority.Name = "enumComboBoxPriority";
      this.enumComboBoxPriority.RemoteResource = this.remoteResource;
      this.enumComboBoxPriority.SelectedEnumAsText = null;
      // 
      // AssistanceStepEmail5AdvancedOption
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.groupBoxOption);
      this.Name = "AssistanceStepEmail5AdvancedOption";
      this.groupBoxOption.ResumeLayout(false);
      this.groupBoxOption.PerformLayout();
      this.ResumeLayout(false);

    }

    #endregion

    #region fields

    private IContainer components;
    private Label labelPriority;
    /// <summary>
    /// In InitializeComponent, only the two combo boxes use this resource, and the constructor then
    /// replaces it on both.
    /// </summary>
    private Cysaren.Utils.RemoteResource remoteResource;
    private GroupBox groupBoxOption;
    private CheckBox checkBoxDirectSMTP;
    private Cysaren.Forms.EnumComboBox enumComboBoxPriority;
    private Cysaren.Forms.EnumComboBox enumComboBoxSensitivity;
    private Label labelSensivity;
    private Label hostNameLabel;
    private TextBox hostNameTextBox;

    #endregion
  }
}
