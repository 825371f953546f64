/*
 * Editor panel that keeps an ExecSensor and its controls in step in both directions.
 * OnSensorPropertyChanged copies every sensor value into the controls while SuppressUiChangeEvents
 * is set. OnUserChangeThroughUI writes back only the value of the control that raised the change.
 * Both paths then call AdaptTextBoxes, which wipes and locks the credential fields whenever the
 * host is the local machine. The browse buttons follow the same local or remote test.
 */
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Core.Sensors;
using System;
using System.Windows.Forms;

namespace Cysaren.DataModel.Editors
{
   public class EditSensorExecute : EditExtendedSensor
   {
      /// <summary>
      /// Lazily built cache for SentinelControls; once built, every later read returns the same
      /// array.
      /// </summary>
      private Control[] m_SentinelControls = null;
      /// <summary>
      /// Each get after the first returns the cached array, so later changes to the base list do
      /// not show up here; the two panels it stores are set by InitializeComponent, which the
      /// constructor runs before any caller can read this property.
      /// </summary>
      public override Control[] SentinelControls
      {
         get
         {
            if (m_SentinelControls == null)
            {
               // Copies the base list and adds two slots at the end; with three base controls the
               // array has five entries, base at indices 0 to 2, the account panel at 3 and the
               // execute panel at 4.
               m_SentinelControls = new Control[base.SentinelControls.Length + 2];
               System.Array.Copy(base.SentinelControls, m_SentinelControls, base.SentinelControls.Length);
               m_SentinelControls[m_SentinelControls.Length - 2] = extendedPanelAccountOptions;
               m_SentinelControls[m_SentinelControls.Length - 1] = extendedPanelExecuteOptions;
            }
            return m_SentinelControls;
         }
      }

      /// <summary>
      /// InitializeComponent builds every control and wires their Change, TextChanged and
      /// SelectedIndexChanged events to OnUserChangeThroughUIControl, so edits start reaching the
      /// sensor only after this call.
      /// </summary>
      public EditSensorExecute()
      {
         InitializeComponent();
      }

      /// <summary>
      /// Clears and disables the credential text boxes for a local host, and also clears the
      /// sensor's own credential properties. For a remote host it only re-enables the boxes, so
      /// credentials cleared earlier stay empty.
      /// </summary>
      private void AdaptTextBoxes(ExecSensor pSensor)
      {
         // Setting the box texts below raises TextChanged on each box whose text actually changes,
         // and those events go through the same change handler as user edits.
         if (Cysaren.Net.Network.IsLocalHost(pSensor.UncHost, true))
         {
            textBoxPassword.Text = string.Empty;
            textBoxUsername.Text = string.Empty;
            textBoxDomain.Text = string.Empty;
            textBoxPassword.Enabled = false;
            textBoxUsername.Enabled = false;
            textBoxDomain.Enabled = false;
            // The sensor is changed here as well as the boxes, so opening a local-host sensor in
            // this editor also clears its stored credentials.
            pSensor.AccountUsername = string.Empty;
            pSensor.Password = string.Empty;
            pSensor.AccountDomain = string.Empty;
         }
         else
         {
            textBoxPassword.Enabled = true;
            textBoxUsername.Enabled = true;
            textBoxDomain.Enabled = true;
         }
      }

      /// <summary>
      /// Runs the base handling first and then refreshes all controls from the sensor;
      /// non-ExecSensor objects are ignored.
      /// </summary>
      protected override void OnSensorPropertyChanged(object pSender, System.ComponentModel.PropertyChangedEventArgs pArgs)
      {
         // SentinelObject is read only after the base handler has run.
         base.OnSensorPropertyChanged(pSender, pArgs);

         // Holds null for any object that is not an ExecSensor, which skips the whole refresh.
         ExecSensor sensor = SentinelObject as ExecSensor;

         if (sensor != null)
         {
            // While set, control edits made below are ignored by OnUserChangeThroughUI, so loading
            // values does not write them back into the sensor.
            SuppressUiChangeEvents = true;

            pathEditExecutableFile.Path = sensor.Filename;
            pathEditWorkingDirectory.Path = sensor.WorkingDirectory;

            textBoxArguments.Text = sensor.Arguments;
            textBoxUsername.Text = sensor.AccountUsername;
            textBoxPassword.Text = sensor.Password;
            textBoxDomain.Text = sensor.AccountDomain;
            // Setting the combo text raises its TextChanged, which would write the host back into
            // the sensor if suppression were not set above.
            netComputerComboBoxHost.Text = sensor.UncHost;

            // Browsing the file system is only offered when the sensor targets the local machine.
            if (Cysaren.Net.Network.IsLocalHost(sensor.UncHost))
            {
               pathEditExecutableFile.Button.Enabled = true;
               pathEditWorkingDirectory.Button.Enabled = true;
            }
            else
            {
               pathEditExecutableFile.Button.Enabled = false;
               pathEditWorkingDirectory.Button.Enabled = false;
            }

            // Runs after the credential boxes are filled, so a local host clears the values just
            // loaded, both in the boxes and in the sensor.
            AdaptTextBoxes(sensor);

            // The flag is reset only in this branch; when no ExecSensor is attached it is never
            // touched here.
            SuppressUiChangeEvents = false;
         }
      }

      /// <summary>
      /// Adds nothing to the base; it exists as the single handler that the designer wires to every
      /// edit control.
      /// </summary>
      protected override void OnUserChangeThroughUIControl(object pSender, EventArgs pArgs)
      {
         base.OnUserChangeThroughUIControl(pSender, pArgs);
      }

      protected override void OnUserChangeThroughUI(object pSender)
      {
         base.OnUserChangeThroughUI(pSender);

         // Read after the base call, like in OnSensorPropertyChanged, so both paths see the same
         // sensor object.
         ExecSensor sensor = SentinelObject as ExecSensor;

         // Skips writes while controls are being loaded from the sensor, and when no ExecSensor is
         // attached.
         if (SuppressUiChangeEvents == false && sensor != null)
         {
            // A host change also switches the browse buttons and the shell autocompletion of both
            // path fields on or off to match the new host.
            if (pSender == netComputerComboBoxHost)
            {
               // The host is stored before the local test, so the check and the later
               // AdaptTextBoxes call both use the new value; the combo has both TextChanged and
               // SelectedIndexChanged wired, so one pick from the list can reach this line twice
               // with the same text.
               sensor.UncHost = netComputerComboBoxHost.Text;

               if (Cysaren.Net.Network.IsLocalHost(sensor.UncHost))
               {
                  pathEditExecutableFile.Button.Enabled = true;
                  pathEditExecutableFile.ShellAutoCompletionMode = Shell.ShellAutoComplete.AutoComplete;

                  pathEditWorkingDirectory.Button.Enabled = true;
                  pathEditWorkingDirectory.ShellAutoCompletionMode = Shell.ShellAutoComplete.AutoComplete;
               }
               else
               {
                  pathEditExecutableFile.Button.Enabled = false;
                  pathEditExecutableFile.ShellAutoCompletionMode = Shell.ShellAutoComplete.None;

                  pathEditWorkingDirectory.Button.Enabled = false;
                  pathEditWorkingDirectory.ShellAutoCompletionMode = Shell.ShellAutoComplete.None;
               }
            }

            // Only the property belonging to the sending control is written; all other sensor
            // values stay unchanged.
            if (pSender == pathEditExecutableFile)
               sensor.Filename = pathEditExecutableFile.Path;

            if (pSender == pathEditWorkingDirectory)
               sensor.WorkingDirectory = pathEditWorkingDirectory.Path;

            if (pSender == textBoxArguments)
               sensor.Arguments = textBoxArguments.Text;

            if (pSender == textBoxUsername)
               sensor.AccountUsername = textBoxUsername.Text;

            // Whatever is typed in the password box is copied into the sensor as entered; a local
            // host then clears it again in AdaptTextBoxes.
            if (pSender == textBoxPassword)
               sensor.Password = textBoxPassword.Text;

            if (pSender == textBoxDomain)
               sensor.AccountDomain = textBoxDomain.Text;

            // Runs after every edit, so choosing a local host empties the credentials at once, and
            // credential text typed while the host is local is cleared again.
            AdaptTextBoxes(sensor);
         }
      }

      /// <summary>
      /// Wired to the arguments label; a right-button double-click sets the execute options panel
      /// to a fixed height of 240.
      /// </summary>
      private void label5_MouseDoubleClick(object pSender, MouseEventArgs pArgs)
      {
         // Other mouse buttons leave the height unchanged, and the value 240 is not taken from the
         // layout resources.
         if (pArgs.Button == MouseButtons.Right)
            extendedPanelExecuteOptions.Height = 240;
      }

      /// <summary>
      /// Disposes the designer container, which owns the tooltip, before the base class disposes
      /// the controls.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         // Managed objects are released only when disposing is true, that is, on an explicit
         // Dispose call and not from a finalizer.
         if (disposing)
         {
            if (components != null)
            {
               components.Dispose();
            }
         }
         // Runs whether or not disposing is true, so the base class always gets its own cleanup.
         base.Dispose(disposing);
      }

      #region Component Designer generated code

      /// <summary>
      /// Erforderliche Methode für die Designerunterstützung.
      /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
      /// </summary>
      private void InitializeComponent()
      {
         this.components = new System.ComponentModel.Container();
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditSensorExecute));
         System.Drawing.Drawing2D.GraphicsPath GraphicsPathSizeGripTopRight = new System.Drawing.Drawing2D.GraphicsPath();
         System.Drawing.Drawing2D.GraphicsPath GraphicsPathSizeGripBottomRight = new System.Drawing.Drawing2D.GraphicsPath();
         System.Drawing.Drawing2D.GraphicsPath GraphicsPathSizeGripTopRight2 = new System.Drawing.Drawing2D.GraphicsPath();
         System.Drawing.Drawing2D.GraphicsPath GraphicsPathSizeGripBottomRight2 = new System.Drawing.Drawing2D.GraphicsPath();
         this.panel1 = new System.Windows.Forms.Panel();
         this.toolTip = new System.Windows.Forms.ToolTip(this.components);
         this.pathEditExecutableFile = new Cysaren.Shell.PathEdit();
         this.pathEditWorkingDirectory = new Cysaren.Shell.PathEdit();
         this.textBoxPassword = new System.Windows.Forms.TextBox();
         this.textBoxUsername = new System.Windows.Forms.TextBox();
         this.textBoxDomain = new System.Windows.Forms.TextBox();
         this.textBoxArguments = new System.Windows.Forms.TextBox();
         this.extendedPanelExecuteOptions = new Cysaren.Forms.ExtendedPanel();
         this.labelWorkingDirectory = new System.Windows.Forms.Label();
         this.labelArguments = new System.Windows.Forms.Label();
         this.labelFilename = new System.Windows.Forms.Label();
         this.extendedPanelAccountOptions = new Cysaren.Forms.ExtendedPanel();
         this.tableLayoutPanelACcount = new System.Windows.Forms.TableLayoutPanel();
         this.labelHost = new System.Windows.Forms.Label();
         this.netComputerComboBoxHost = new Cysaren.DataModel.UserControls.ServerComputerComboBox();
         this.labelUser = new System.Windows.Forms.Label();
         this.labelPassword = new System.Windows.Forms.Label();
         this.labelDomain = new System.Windows.Forms.Label();
         this.extendedPanelExecuteOptions.SuspendLayout();
         this.extendedPanelAccountOptions.SuspendLayout();
         this.tableLayoutPanelACcount.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.netComputerComboBoxHost)).BeginInit();
         this.SuspendLayout();
         // 
         // panel1
         // 
         resources.ApplyResources(this.panel1, "panel1");
         this.panel1.Name = "panel1";
         // 
         // pathEditExecutableFile
         // 
         resources.ApplyResources(this.pathEditExecutableFile, "pathEditExecutableFile");
         // 
         // 
         // 
         this.pathEditExecutableFile.Button.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.pathEditExecutableFile.Button.Location = ((System.Drawing.Point)(resources.GetObject("resource.Location")));
         this.pathEditExecutableFile.Button.Name = "Button";
         this.pathEditExecutableFile.Button.Size = ((System.Drawing.Size)(resources.GetObject("resource.Size1")));
         this.pathEditExecutableFile.Button.TabIndex = ((int)(resources.GetObject("resource.TabIndex")));
         this.pathEditExecutableFile.Button.Text = resources.GetString("resource.Text");
         this.pathEditExecutableFile.DefaultExt = null;
         this.pathEditExecutableFile.FileFilter = null;
         this.pathEditExecutableFile.FolderMode = false;
         this.pathEditExecutableFile.Name = "pathEditExecutableFile";
         this.pathEditExecutableFile.Path = "FILENAME";
         this.toolTip.SetToolTip(this.pathEditExecutableFile, resources.GetString("toolTip.SetToolTip"));
         this.pathEditExecutableFile.Change += new System.EventHandler(this.OnUserChangeThroughUIControl);
         // 
         // pathEditWorkingDirectory
         // 
         resources.ApplyResources(this.pathEditWorkingDirectory, "pathEditWorkingDirectory");
         // 
         // 
         // 
         this.pathEditWorkingDirectory.Button.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.pathEditWorkingDirectory.Button.Location = ((System.Drawing.Point)(resources.GetObject("resource.Location2")));
         this.pathEditWorkingDirectory.Button.Name = "Button";
         this.pathEditWorkingDirectory.Button.Size = ((System.Drawing.Size)(resources.GetObject("resource.Size3")));
         this.pathEditWorkingDirectory.Button.TabIndex = ((int)(resources.GetObject("resource.TabIndex1")));
         this.pathEditWorkingDirectory.Button.Text = resources.GetString("resource.Text1");
         this.pathEditWorkingDirectory.DefaultExt = null;
         this.pathEditWorkingDirectory.FileFilter = null;
         this.pathEditWorkingDirectory.FolderMode = true;
         this.pathEditWorkingDirectory.Name = "pathEditWorkingDirectory";
         this.pathEditWorkingDirectory.Path = "FILENAME";
         this.toolTip.SetToolTip(this.pathEditWorkingDirectory, resources.GetString("toolTip.SetToolTip1"));
         this.pathEditWorkingDirectory.Change += new System.EventHandler(this.OnUserChangeThroughUIControl);
         // 
         // textBoxPassword
         // 
         resources.ApplyResources(this.textBoxPassword, "textBoxPassword");
         this.textBoxPassword.Name = "textBoxPassword";
         this.toolTip.SetToolTip(this.textBoxPassword, resources.GetString("toolTip.SetToolTip2"));
         this.textBoxPassword.TextChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
         // 
         // textBoxUsername
         // 
         resources.ApplyResources(this.textBoxUsername, "textBoxUsername");
         this.textBoxUsername.Name = "textBoxUsername";
         this.toolTip.SetToolTip(this.textBoxUsername, resources.GetString("toolTip.SetToolTip3"));
         this.textBoxUsername.TextChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
         // 
         // textBoxDomain
         // 
         resources.ApplyResources(this.textBoxDomain, "textBoxDomain");
         this.textBoxDomain.Name = "textBoxDomain";
         this.toolTip.SetToolTip(this.textBoxDomain, resources.GetString("toolTip.SetToolTip4"));
         this.textBoxDomain.TextChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
         // 
         // textBoxArguments
         // 
         resources.ApplyResources(this.textBoxArguments, "textBoxArguments");
         this.textBoxArguments.Name = "textBoxArguments";
         this.toolTip.SetToolTip(this.textBoxArguments, resources.GetString("toolTip.SetToolTip5"));
         this.textBoxArguments.TextChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
         // 
         // extendedPanelExecuteOptions
         // 
         this.extendedPanelExecuteOptions.BorderColor = System.Drawing.Color.Gray;
         this.extendedPanelExecuteOptions.BufferPaintCornerStyle = Cysaren.Forms.CornerStyle.Round;
         this.extendedPanelExecuteOptions.CaptionColorOne = System.Drawing.Color.White;
         this.extendedPanelExecuteOptions.CaptionColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(213)))), ((int)(((byte)(247)))));
         this.extendedPanelExecuteOptions.CaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.extendedPanelExecuteOptions.CaptionSize = 20;
         resources.ApplyResources(this.extendedPanelExecuteOptions, "extendedPanelExecuteOptions");
         this.extendedPanelExecuteOptions.CaptionTextColor = System.Drawing.Color.Black;
         this.extendedPanelExecuteOptions.Controls.Add(this.labelWorkingDirectory);
         this.extendedPanelExecuteOptions.Controls.Add(this.textBoxArguments);
         this.extendedPanelExecuteOptions.Controls.Add(this.labelArguments);
         this.extendedPanelExecuteOptions.Controls.Add(this.labelFilename);
         this.extendedPanelExecuteOptions.Controls.Add(this.pathEditExecutableFile);
         this.extendedPanelExecuteOptions.Controls.Add(this.pathEditWorkingDirectory);
         this.extendedPanelExecuteOptions.cornerSquare = 13;
         this.extendedPanelExecuteOptions.DirectionCtrlColor = System.Drawing.Color.DarkGray;
         this.extendedPanelExecuteOptions.DirectionCtrlHoverColor = System.Drawing.Color.Orange;
         GraphicsPathSizeGripTopRight.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
         this.extendedPanelExecuteOptions.graphicPath = GraphicsPathSizeGripTopRight;
         this.extendedPanelExecuteOptions.Name = "extendedPanelExecuteOptions";
         this.extendedPanelExecuteOptions.PufferPaintBorderColor = System.Drawing.Color.Gray;
         GraphicsPathSizeGripBottomRight.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
         this.extendedPanelExecuteOptions.regionPath = GraphicsPathSizeGripBottomRight;
         // 
         // labelWorkingDirectory
         // 
         resources.ApplyResources(this.labelWorkingDirectory, "labelWorkingDirectory");
         this.labelWorkingDirectory.Name = "labelWorkingDirectory";
         // 
         // labelArguments
         // 
         resources.ApplyResources(this.labelArguments, "labelArguments");
         this.labelArguments.Name = "labelArguments";
         this.labelArguments.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.label5_MouseDoubleClick);
         // 
         // labelFilename
         // 
         resources.ApplyResources(this.labelFilename, "labelFilename");
         this.labelFilename.Name = "labelFilename";
         // 
         // extendedPanelAccountOptions
         // 
         this.extendedPanelAccountOptions.BorderColor = System.Drawing.Color.Gray;
         this.extendedPanelAccountOptions.BufferPaintCornerStyle = Cysaren.Forms.CornerStyle.Round;
         this.extendedPanelAccountOptions.CaptionColorOne = System.Drawing.Color.White;
         this.extendedPanelAccountOptions.CaptionColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(213)))), ((int)(((byte)(247)))));
         this.extendedPanelAccountOptions.CaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.extendedPanelAccountOptions.CaptionSize = 20;
         resources.ApplyResources(this.extendedPanelAccountOptions, "extendedPanelAccountOptions");
         this.extendedPanelAccountOptions.CaptionTextColor = System.Drawing.Color.Black;
         this.extendedPanelAccountOptions.Controls.Add(this.tableLayoutPanelACcount);
         this.extendedPanelAccountOptions.cornerSquare = 13;
         this.extendedPanelAccountOptions.DirectionCtrlColor = System.Drawing.Color.DarkGray;
         this.extendedPanelAccountOptions.DirectionCtrlHoverColor = System.Drawing.Color.Orange;
         GraphicsPathSizeGripTopRight2.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
         this.extendedPanelAccountOptions.graphicPath = GraphicsPathSizeGripTopRight2;
         this.extendedPanelAccountOptions.Name = "extendedPanelAccountOptions";
         this.extendedPanelAccountOptions.PufferPaintBorderColor = System.Drawing.Color.Gray;
         GraphicsPathSizeGripBottomRight2.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
         this.extendedPanelAccountOptions.regionPath = GraphicsPathSizeGripBottomRight2;
         // 
         // tableLayoutPanelACcount
         // 
         resources.ApplyResources(this.tableLayoutPanelACcount, "tableLayoutPanelACcount");
         this.tableLayoutPanelACcount.Controls.Add(this.labelHost, 0, 0);
         this.tableLayoutPanelACcount.Controls.Add(this.netComputerComboBoxHost, 1, 0);
         this.tableLayoutPanelACcount.Controls.Add(this.labelUser, 0, 1);
         this.tableLayoutPanelACcount.Controls.Add(this.textBoxUsername, 1, 1);
         this.tableLayoutPanelACcount.Controls.Add(this.textBoxPassword, 1, 2);
         this.tableLayoutPanelACcount.Controls.Add(this.labelPassword, 0, 2);
         this.tableLayoutPanelACcount.Controls.Add(this.labelDomain, 0, 3);
         this.tableLayoutPanelACcount.Controls.Add(this.textBoxDomain, 1, 3);
         this.tableLayoutPanelACcount.Name = "tableLayoutPanelACcount";
         // 
         // labelHost
         // 
         resources.ApplyResources(this.labelHost, "labelHost");
         this.labelHost.Name = "labelHost";
         // 
         // netComputerComboBoxHost
         // 
         resources.ApplyResources(this.netComputerComboBoxHost, "netComputerComboBoxHost");
         this.netComputerComboBoxHost.DropDownWidthAutoAdjust = false;
         this.netComputerComboBoxHost.FormattingEnabled = true;
         this.netComputerComboBoxHost.LowerCase = true;
         this.netComputerComboBoxHost.Name = "netComputerComboBoxHost";
         this.netComputerComboBoxHost.TextChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
         this.netComputerComboBoxHost.SelectedIndexChanged += new System.EventHandler(this.OnUserChangeThroughUIControl);
         // 
         // labelUser
         // 
         resources.ApplyResources(this.labelUser, "labelUser");
         this.labelUser.Name = "labelUser";
         // 
         // labelPassword
         // 
         resources.ApplyResources(this.labelPassword, "labelPassword");
         this.labelPassword.Name = "labelPassword";
         // 
         // labelDomain
         // 
         resources.ApplyResources(this.labelDomain, "labelDomain");
         this.labelDomain.Name = "labelDomain";
         // 
         // EditSensorExecute
         // 
         resources.ApplyResources(this, "$this");
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this.extendedPanelAccountOptions);
         this.Controls.Add(this.extendedPanelExecuteOptions);
         this.MinimumSize = new System.Drawing.Size(148, 401);
         this.Name = "EditSensorExecute";
         this.Controls.SetChildIndex(this.extendedPanelExecuteOptions, 0);
         this.Controls.SetChildIndex(this.extendedPanelAccountOptions, 0);
         this.extendedPanelExecuteOptions.ResumeLayout(false);
         this.extendedPanelExecuteOptions.PerformLayout();
         this.extendedPanelAccountOptions.ResumeLayout(false);
         this.tableLayoutPanelACcount.ResumeLayout(false);
         this.tableLayoutPanelACcount.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this.netComputerComboBoxHost)).EndInit();
         this.ResumeLayout(false);
      }
      #endregion

      /// <summary>
      /// Created first in InitializeComponent and passed to the ToolTip constructor, which makes
      /// the tooltip part of this container.
      /// </summary>
      private System.ComponentModel.IContainer components;
      private System.Windows.Forms.Panel panel1;
      private System.Windows.Forms.ToolTip toolTip;
      /// <summary>
      /// Its browse button and ShellAutoCompletionMode are switched on or off whenever the host
      /// changes between local and remote; FolderMode is false for this field.
      /// </summary>
      private Shell.PathEdit pathEditExecutableFile;
      /// <summary>
      /// Holds the file, working directory and arguments controls and is placed last in
      /// SentinelControls; its height can also be set by a right double-click on the arguments
      /// label.
      /// </summary>
      private Forms.ExtendedPanel extendedPanelExecuteOptions;
      /// <summary>
      /// Holds the table with the host, user, password and domain rows and is placed second to last
      /// in SentinelControls.
      /// </summary>
      private Forms.ExtendedPanel extendedPanelAccountOptions;
      private System.Windows.Forms.Label labelPassword;
      private System.Windows.Forms.TextBox textBoxPassword;
      private System.Windows.Forms.Label labelUser;
      private System.Windows.Forms.TextBox textBoxUsername;
      private System.Windows.Forms.Label labelWorkingDirectory;
      /// <summary>
      /// Set up with FolderMode true, and its button and autocompletion follow the same local or
      /// remote rule as the executable field.
      /// </summary>
      private Shell.PathEdit pathEditWorkingDirectory;
      private System.Windows.Forms.Label labelFilename;
      private System.Windows.Forms.TextBox textBoxArguments;
      private System.Windows.Forms.Label labelArguments;
      private System.Windows.Forms.TableLayoutPanel tableLayoutPanelACcount;
      private System.Windows.Forms.Label labelHost;
      /// <summary>
      /// Configured with LowerCase set to true, and its text is the host value that every local or
      /// remote check in this class tests.
      /// </summary>
      private UserControls.ServerComputerComboBox netComputerComboBoxHost;
      private System.Windows.Forms.Label labelDomain;
      private System.Windows.Forms.TextBox textBoxDomain;
   }
}
