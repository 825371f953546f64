/*
 * Manages a trial period, identifies a remote machine's Windows release, and provides a dialog for
 * alert mail settings. Evaluation keeps one shared Trial object in a static field. Expired,
 * Corrupted and Install each build that object against the application's registry namespace under
 * HKEY_LOCAL_MACHINE if it doesn't exist yet, and DaysLeft and GetExtendedVersionInformation only
 * read it. OperatingSystemEx runs one WMI query in its constructor, and OSVersion maps the stored
 * major.minor version and product type to a named release. SetupMailSettings wraps a mail settings
 * control and writes its values to the global WatchConfig user settings.
 */
using System;
using System.ServiceProcess;
using System.Linq;
using System.Management;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Cysaren;

namespace Cysaren.DataModel.Settings
{
    public static class Evaluation
    {
        #region Members
        /// <summary>
        /// Shared by all members. It stays null until Expired, Corrupted or Install runs, and calls
        /// to those methods are compiled in only when the EVALUATE symbol is defined.
        /// </summary>
        private static Cysaren.Utils.Trial m_Trial;
        #endregion
        #region Commands

        #region Expired
        [Conditional("EVALUATE")]
        public static void Expired()
        {
            if (m_Trial == null)
            {
                m_Trial = new Cysaren.Utils.Trial();
                m_Trial.UseHKeyLM = true;
                m_Trial.PathToEncSerialKey = Cysaren.ServerSentinel.Core.Settings.ApplicationSettings.RegistryNamespace;
                m_Trial.Enabled = true;
            }

            // Install runs on every call, even when the trial object already exists. Corrupted
            // only runs it when it first creates the object.
            m_Trial.Install();

            if (m_Trial.Expired)
                throw new EvaluationException(Cysaren.DataModel.sensorcontrols.EditSensorFTPQuotas.Ⴅ(null, 7, null, 489720385));
        }

        [Conditional("EVALUATE")]
        public static void Corrupted()
        {
            if (m_Trial == null)
            {
                m_Trial = new Cysaren.Utils.Trial();
                m_Trial.UseHKeyLM = true;
                m_Trial.PathToEncSerialKey = Cysaren.ServerSentinel.Core.Settings.ApplicationSettings.RegistryNamespace;
                m_Trial.Enabled = true;
                m_Trial.Install();
            }

            // Failed is checked without reinstalling, so an existing trial object keeps its
            // earlier state.
            if (m_Trial.Failed)
                throw new EvaluationException(UncHelper.Ⴃ('\u001A', 2020738335, null, 2));
        }
        #endregion
        #region DaysLeft
        /// <summary>
        /// Returns -1 when no trial object exists. This includes builds without EVALUATE, where
        /// Expired, Corrupted and Install are never called.
        /// </summary>
        public static int DaysLeft()
        {
            if (m_Trial != null)
                return m_Trial.DaysLeft;
            else 
                return -1;
        }
        #endregion
        #region Install
        [Conditional("EVALUATE")]
        public static void Install()
        {
            // Always replaces any existing trial object, so earlier state is dropped before
            // Install runs again.
            m_Trial = new Cysaren.Utils.Trial();
            m_Trial.UseHKeyLM = true;
            m_Trial.PathToEncSerialKey = Cysaren.ServerSentinel.Core.Settings.ApplicationSettings.RegistryNamespace;
            m_Trial.Enabled = true;
            m_Trial.Install();
        }
        #endregion
        #endregion
        #region Properties

        #region Trial
        public static Cysaren.Utils.Trial Trial
        {
            get { return m_Trial; }
        }
        #endregion
        #region GetExtendedVersionInformation
        public static string GetExtendedVersionInformation
        {
            get
            {
                // The trial resource is formatted with the day count. For example, 12 days left
                // fills its first placeholder with 12.
                if (m_Trial != null)
                    return string.Format(CultureInfo.CurrentCulture, Cysaren.ServerSentinel.Core.Properties.Resources.WatchConfigExtendedVersionInfoTrial, DaysLeft());
                else
                    return Cysaren.ServerSentinel.Core.Properties.Resources.WatchConfigExtendedVersionInfo;
            }
        }
        #endregion
        #endregion
        #region Helpers
        #region From User Control To Hide

        /// <summary>
        /// Calls to this method are compiled in only when NOT_EVALUATE is defined, which is the
        /// opposite switch from the trial methods.
        /// </summary>
        [Conditional("NOT_EVALUATE")]
        public static void RemoveTrialKey()
        {
            try
            {
                // Any exception is swallowed, so a missing key or a failed delete ends the call
                // silently. A missing key makes OpenSubKey return null, which then throws on
                // DeleteValue.
                Microsoft.Win32.Registry.LocalMachine.OpenSubKey(Cysaren.ServerSentinel.Core.Settings.ApplicationSettings.RegistryNamespace).DeleteValue(Cysaren.DataModel.ListView.FreeBytesDefinition.Ⴈ(typeof(Cysaren.DataModel.actioncontrols.UserControlSetStatus), 1976457615, 8));
            }
            catch { }
        }
        #endregion
        #endregion
    }
}

namespace Cysaren.DataModel.Settings
{
    public class OperatingSystemEx
    {
        #region Memebers
        /// <summary>
        /// Stays null when WMI reports the version string that the constructor skips.
        /// </summary>
        private System.Version m_Version;
        private System.PlatformID m_PlatformId;
        private OSType m_OSType;

        /// <summary>
        /// Built lazily from PlatformId and Version unless a caller sets it first.
        /// </summary>
        private System.OperatingSystem m_OperatingSystem;
        #endregion
        #region Properties

        #region Version
        public System.Version Version { get { return m_Version; } }
        #endregion
        #region PlatformId 
        public System.PlatformID PlatformId { get { return m_PlatformId; } }
        #endregion
        #region OSType
        public OSType OSType { get { return m_OSType; } }
        #endregion
         #region CurrentOS
        public System.OperatingSystem CurrentOS
        {
            get
            {
                if (m_OperatingSystem == null)
                    m_OperatingSystem = new System.OperatingSystem(PlatformId, Version ?? new System.Version());

                return m_OperatingSystem;
            }
            set { m_OperatingSystem = value; }
        }
        #endregion
        #endregion

        public OperatingSystemEx(string pHost, string pUsername, string pPassword)
        {
            // Always Win32NT, since WMI returns only Windows systems here.
            m_PlatformId = System.PlatformID.Win32NT;

            // A null or empty host is replaced by a default host string before the query.
            if (string.IsNullOrEmpty(pHost))
                pHost = Cysaren.DataModel.sensorcontrols.EditSensorFTPQuotas.Ⴅ(null, 4, null, 489718499);

            // The WMI connection uses the given credentials, and the query reads only the two
            // named properties of the first result.
            var wmiHelper = new Cysaren.ServerSentinel.Core.WMI.WmiHelper(pHost, Cysaren.DataModel.sensorcontrols.EditSensorFTPDirectory.Ⴄ(4, 12L, 2122742736, 0), pUsername, pPassword, null);
            var result = wmiHelper.SelectFirst(Cysaren.DataModel.Time.ExcludeTimeSpan.Ⴈ(21, 3, 2060384922), null, 
                new string[] { Cysaren.DataModel.sensorcontrols.EditSensorDirectory.Ⴓ(4L, 751001009, 8), ExceptionHandler.Ⴈ(null, typeof(Cysaren.DataModel.Editors.SettingsChangedEventHandler), 49675427, 1)});

            string versionString = result[Cysaren.DataModel.sensorcontrols.EditSensorDirectory.Ⴓ(4L, 751001018, 3)].ToString();
            // WMI returns this property as a boxed uint. It must be unboxed as uint before
            // converting to int, because unboxing straight to int would throw
            // InvalidCastException.
            m_OSType = (OSType)(int)(uint)result[ExceptionHandler.Ⴈ(null, typeof(Cysaren.DataModel.Management.CheckTimeComparer), 49675431, 5)];

            if (versionString != Cysaren.DataModel.Time.ExcludeTimeSpan.Ⴈ(16, 1, 2060385008))
            {
                // Only the first two parts are used. For example, "6.1.7601" gives Version 6.1 and
                // the build number is dropped.
                string[] versionParts = versionString.Split('.');
                int major = Convert.ToInt32(versionParts[0], CultureInfo.CurrentCulture);
                int minor = Convert.ToInt32(versionParts[1], CultureInfo.CurrentCulture);
                m_Version = new System.Version(major, minor);
            }
        }

        #region OSVersion
        /// <summary>
        /// Reads CurrentOS rather than the stored version, so a value assigned through the setter
        /// takes precedence. For example, version 6.1 with OSType.Server gives Server2008R2. A 6.0
        /// or 6.1 version whose OSType is neither WorkStation nor Server falls through to Unknown.
        /// </summary>
        public OSVersionEnum OSVersion
        {
            get
            {
                if ((CurrentOS.Version.Major == 5) && (CurrentOS.Version.Minor == 1))
                    return OSVersionEnum.XP;

                if ((CurrentOS.Version.Major == 5) && (CurrentOS.Version.Minor == 2))
                    return OSVersionEnum.Server2003;

                if ((CurrentOS.Version.Major == 6) && (CurrentOS.Version.Minor == 0))
                {
                    if (OSType == OSType.WorkStation)
                        return OSVersionEnum.Vista;
                    if (OSType == OSType.Server)
                        return OSVersionEnum.Server2008;
                }

                if ((CurrentOS.Version.Major == 6) && (CurrentOS.Version.Minor == 1))
                {
                    if (OSType == OSType.WorkStation)
                        return OSVersionEnum.Win7;
                    if (OSType == OSType.Server)
                        return OSVersionEnum.Server2008R2;
                }

                return OSVersionEnum.Unknown;
            }
        }
        #endregion
    }
}

namespace Cysaren.DataModel.Settings
{
    public class SetupMailSettings : Form
    {
        #region Members

        private Cysaren.DataModel.Service.UserSettings m_UserSettings;
        #endregion
        #region Properties

        #region UserSettings
        public Cysaren.DataModel.Service.UserSettings UserSettings
        {
            get { return m_UserSettings; }
            set { m_UserSettings = value; }
        }
        #endregion
        #endregion

        #region SetupMailSettings 

        /// <summary>
        /// When the branding build is active, the branded application icon replaces the form icon.
        /// The test button shares the mail control's image list and starts at image 0.
        /// </summary>
        public SetupMailSettings ()
        {
            InitializeComponent();

            if(Cysaren.ServerSentinel.Core.Settings.ApplicationSettings.IsBrandingVersion)
            {
                base.Icon = Cysaren.ServerSentinel.Core.Settings.ApplicationSettings.ApplicationIcon;
            }

            buttonTestMail.ImageList = userControlMailSettings.ImageList;
            buttonTestMail.ImageIndex = 0;
        }

        /// <summary>
        /// Loads the control from the given settings. OK and Cancel still save to the global
        /// WatchConfig settings, not to this argument or to the UserSettings property.
        /// </summary>
        public SetupMailSettings(Cysaren.DataModel.Service.UserSettings pUserSettings)
            : this()
        {
            userControlMailSettings.LoadSettings();
        }
        #endregion
        #region Events

        #region OK Button

        private void OnButtonOKClick(object pSender, EventArgs pArgs)
        {
            // With no recipients, setting DialogResult to None overrides buttonOK's OK result, so
            // the form stays open.
            if(!userControlMailSettings.Recipient.Any())
            {
                MessageBox.Show(Cysaren.ServerSentinel.Core.Properties.Resources.SetupMailSettings_YouMustProvideAtLeastOneRecipient, 
                                Cysaren.ServerSentinel.Core.Properties.Resources.SetupMailSettings_ConfigurationIncomplete, 
                                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                DialogResult = DialogResult.None;
                return;
            }

            // Values are copied into the global settings before Save persists them. The order
            // matters because Save would otherwise store the old values.
            userControlMailSettings.SaveSettings();
            Cysaren.DataModel.Service.WatchConfig.Instance.UserSettings.Save();
        }
        #endregion
        #region Button Send Test Mail 

        private void OnButtonSendTestMailClick(object pSender, EventArgs pArgs)
        {
            var mailResult = userControlMailSettings.SendTestMail();

            // Image 2 marks a failure and image 1 a success. Any other result leaves the current
            // image in place.
            if (mailResult == Cysaren.DataModel.actioncontrols.MailSendResult.Failed)
            {
                buttonTestMail.ImageIndex = 2;
            }
            else if(mailResult == Cysaren.DataModel.actioncontrols.MailSendResult.Success)
            {
                buttonTestMail.ImageIndex = 1;
            }

            buttonTestMail.ImageAlign = ContentAlignment.MiddleLeft;
        }
        #endregion
        #region Button Cancel

        private void OnButtonCancelClick(object sender, EventArgs e)
        {
            // With no recipient stored yet, replaces the recipient list with one fixed entry, then
            // saves exactly as OK does. Stored settings stay as they are.
            if (!string.IsNullOrEmpty(Cysaren.ServerSentinel.Core.Configuration.Settings.Template.EmailRecipients))
                return;
            userControlMailSettings.Recipient = new[] { Cysaren.DataModel.ListView.FreeBytesDefinition.Ⴈ(typeof(Cysaren.DataModel.Management.ActiveStates), 1976457627, 8) };
            userControlMailSettings.SaveSettings();
            Cysaren.DataModel.Service.WatchConfig.Instance.UserSettings.Save();
        }
        #endregion

        #endregion
        #region Dipose

        /// <summary>
        /// Disposes the designer container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region Windows Form Designer generated code

        /// <summary>
        /// Holds designer-created components. It is disposed only when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.Label labelHint;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private Cysaren.ServerSentinel.Core.Configuration.MailSettingsControl userControlMailSettings;
        private System.Windows.Forms.Button buttonTestMail;

        /// <summary>
        /// Lays out a three-column table: the hint in row 0, the mail control spanning row 1, and
        /// Test, OK and Cancel in row 2. The mail control starts on port 25 with SSL and TLS off.
        /// AcceptButton and CancelButton make Enter trigger OK and Escape trigger Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetupMailSettings));
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.userControlMailSettings = new Cysaren.ServerSentinel.Core.Configuration.MailSettingsControl();
            this.labelHint = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonTestMail = new System.Windows.Forms.Button();
            this.tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();

            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.buttonOK, Cysaren.DataModel.sensorcontrols.EditSensorDirectory.Ⴓ(3L, 751001007, 8));
            this.buttonOK.Name = Cysaren.DataModel.sensorcontrols.EditSensorDirectory.Ⴓ(3L, 751000992, 7);
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.OnButtonOKClick);

            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, ExceptionHandler.Ⴈ(null, typeof(Cysaren.ServerSentinel.Core.sensorcontrols.EditSensorPerformanceCounter.r), 49672688, 3));
            this.buttonCancel.Name = ExceptionHandler.Ⴈ(null, typeof(Cysaren.ServerSentinel.Core.Resources.HTTPSensor), 49672690, 1);
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.OnButtonCancelClick);

            resources.ApplyResources(this.tableLayoutPanel, Cysaren.DataModel.sensorcontrols.EditSensorFTPQuotas.Ⴅ(null, 6, null, 489719170));
            this.tableLayoutPanel.Controls.Add(this.buttonOK, 1, 2);
            this.tableLayoutPanel.Controls.Add(this.userControlMailSettings, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.labelHint, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.buttonCancel, 2, 2);
            this.tableLayoutPanel.Controls.Add(this.buttonTestMail, 0, 2);
            this.tableLayoutPanel.Name = Cysaren.DataModel.sensorcontrols.EditSensorFTPQuotas.Ⴅ(null, 5, null, 489719169);

            this.tableLayoutPanel.SetColumnSpan(this.userControlMailSettings, 3);
            resources.ApplyResources(this.userControlMailSettings, ExceptionHandler.Ⴈ(null, typeof(Cysaren.ServerSentinel.Core.Resources.ICMPSensor), 49675479, 7));
            this.userControlMailSettings.Name = ExceptionHandler.Ⴈ(null, typeof(Cysaren.DataModel.sensorcontrols.EditSensorFile), 49675476, 4);
            this.userControlMailSettings.Password = Cysaren.DataModel.ListView.FreeKilobytesDefinition.Ⴅ(14, 5, 908401048);
            this.userControlMailSettings.Port = new decimal(new int[] {
            25,
            0,
            0,
            0});
            this.userControlMailSettings.Sender = Cysaren.DataModel.ListView.FreeKilobytesDefinition.Ⴅ(24, 3, 908401054);
            this.userControlMailSettings.Server = UncHelper.Ⴃ('G', 2020743877, null, 4);
            this.userControlMailSettings.Username = Cysaren.DataModel.ListView.FreeKilobytesDefinition.Ⴅ(14, 5, 908401048);
            this.userControlMailSettings.UseSSL = false;
            this.userControlMailSettings.UseTLS = false;

            this.tableLayoutPanel.SetColumnSpan(this.labelHint, 3);
            resources.ApplyResources(this.labelHint, Cysaren.DataModel.sensorcontrols.EditSensorFTPDirectory.Ⴄ(8, 7L, 2122737286, 14));
            this.labelHint.Name = Cysaren.DataModel.sensorcontrols.EditSensorFTPDirectory.Ⴄ(5, 0L, 2122737291, 3);

            resources.ApplyResources(this.buttonTestMail, Cysaren.DataModel.sensorcontrols.EditSensorDirectory.Ⴓ(6L, 751000966, 5));
            this.buttonTestMail.Image = Cysaren.ServerSentinel.Core.Properties.Resources.mail_32;
            this.buttonTestMail.Name = Cysaren.DataModel.sensorcontrols.EditSensorDirectory.Ⴓ(6L, 751000971, 8);
            this.buttonTestMail.UseVisualStyleBackColor = true;
            this.buttonTestMail.Click += new System.EventHandler(this.OnButtonSendTestMailClick);

            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, Cysaren.DataModel.sensorcontrols.EditSensorFTPQuotas.Ⴅ(null, 2, null, 489719256));
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.tableLayoutPanel);
            this.Name = Cysaren.DataModel.sensorcontrols.EditSensorFTPDirectory.Ⴄ(5, 11L, 2122742668, 13);
            this.ShowInTaskbar = false;
            this.tableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
