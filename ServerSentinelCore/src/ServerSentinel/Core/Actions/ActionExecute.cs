/*
 * Defines a database-persisted action that runs a program with arguments, optionally under stored
 * account credentials, and reports success only when the program's exit code is zero. Its
 * properties are shown in a property grid with localized names and descriptions. The username,
 * password and domain properties all read and write one shared NetworkCredentials object, which is
 * created on the first write. Execute hands the actual launch to ExecHelper.ExecuteActionProcess
 * and turns any nonzero exit code, plus any error output, into a failed result. MigrateSchema adds
 * the Host column to existing databases.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Management;
using System.Windows.Forms;
using System.Xml.Serialization;
using Cysaren.DataModel;
using Cysaren.DataModel.Actions;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.DbSettings;
using Cysaren.DataModel.Editors.Grid;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Net;
using Cysaren.Utils;
using NHibernate;
using NHibernate.Mapping.Attributes;
using NHibernate.SqlTypes;
using Cysaren.DataModel.actioncontrols;
using Cysaren.ExtensionMethods;
using Cysaren.Net;
using Cysaren.ServerSentinel.Core.Logging;
using Cysaren.ServerSentinel.Core.Resources;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.Forms;

// ReSharper disable ArrangeStaticMemberQualifier

namespace Cysaren.ServerSentinel.Core.Actions
{
    /// <summary>
    /// Mapped as a joined subclass, so its columns sit in their own table and are linked to the
    /// base Action row through the Action_Id column.
    /// </summary>
    [NHibernate.Mapping.Attributes.JoinedSubclass(ExtendsType = typeof(Action))]
    [NHibernate.Mapping.Attributes.Key(1, Column = "Action_Id")]
    [SentinelObject(HelpUrl = "Actions_ProcessScriptExecution.html")]
    public class ActionExecute : Action, IProvideInitialSetup, IProvideAssistance, IExecute
    {

        #region Constants


        /// <summary>
        /// These names serve as keys for localized display names and descriptions; the description
        /// key is each name plus cDescription, and cPropertyUncHost is also the name raised in the
        /// property change notification.
        /// </summary>
        private const string cPropertyFilename = "Filepath";
        private const string cPropertyArguments = "Arguments";
        private const string cPropertyNetworkCredentialsAssigned = "NetworkCredentialsAssigned";
        private const string cPropertyAccountUsername = "AccountUsername";
        private const string cPropertyAccountPassword = "AccountPassword";
        private const string cPropertyAccountDomain = "AccountDomain";
        private const string cPropertyLoadUserProfile = "LoadUserProfile";
        private const string cPropertyWorkingDirectory = "WorkingDirectory";
        private const string cPropertyWaitForExit = "WaitForExit";
        private const string cPropertyUncHost = "Host";


        #endregion
        #region Fields


        private string m_Filename;
        private string m_Arguments;
        private NetworkCredentials m_NetworkCredentials;
        private string m_WorkingDirectory;
        private bool m_WaitForExit;
        private string m_UncHost;
        /// <summary>
        /// When the host is empty it falls back to this value, which then receives the UNC prefix
        /// like any other host.
        /// </summary>
        private const string cHostLocal = "localhost";
        private const string cUNCPrefix = @"\\";


        #endregion
        #region IExecute Members

        /// <summary>
        /// Persisted but hidden from the property grid; nothing in this class reads it.
        /// </summary>
        [NHibernate.Mapping.Attributes.Property]
        [DefaultValue(false)]
        [Browsable(false)]
        public virtual bool ExecuteInUIContext { get; set; }
        #endregion
        #region Properties Actions

        [Editor(typeof(PathEditor), typeof(UITypeEditor))]
        [LocalizedDisplayName(typeof(ActionExecute), cPropertyFilename)]
        [LocalizedDescription(typeof(ActionExecute), cPropertyFilename + cDescription)]
        [OpenFileDialogParams(typeof(ActionExecute), "PathEditorFileFilterExecutables", "PathEditorTitleExecutables")]
        [NHibernate.Mapping.Attributes.Property(Length = 255)]
        public virtual string Filename
        {
            get { return m_Filename; }
            // Truncated to 255 characters to match the mapped column length, as are Arguments and
            // WorkingDirectory.
            set { m_Filename = value.Truncate(255); }
        }
   
        [LocalizedDisplayName(typeof(ActionExecute), cPropertyArguments)]
        [LocalizedDescription(typeof(ActionExecute), cPropertyArguments + cDescription)]
        [NHibernate.Mapping.Attributes.Property(Length = 255)]
        public virtual string Arguments
        {
            get { return m_Arguments; }
            set { m_Arguments = value.Truncate(255); }
        }


        /// <summary>
        /// With Cascade all, saving or deleting the action also saves or deletes its credentials,
        /// which load lazily through a proxy; the property is protected and not browsable, so
        /// editors reach it only through the account properties below.
        /// </summary>
        [NHibernate.Mapping.Attributes.ManyToOne(Cascade = "all", ClassType = typeof(NetworkCredentials), Lazy = Laziness.Proxy, Name = "NetworkCredentials")]
        [Browsable(false)]
        [Visibility(Visibility.None)]
        protected virtual NetworkCredentials NetworkCredentials
        {
            get { return m_NetworkCredentials; }
            set { m_NetworkCredentials = value; }
        }
        [LocalizedDisplayName(typeof(ActionExecute), cPropertyNetworkCredentialsAssigned)]
        [LocalizedDescription(typeof(ActionExecute), cPropertyNetworkCredentialsAssigned + cDescription)]
        [Browsable(false)]
        public virtual bool NetworkCredentialsAssigned
        {
            // Counts as assigned only when a credentials object exists and its username is
            // non-empty; a password or domain alone does not count.
            get { return (m_NetworkCredentials != null) && !String.IsNullOrEmpty(NetworkCredentials.Username); }
        }

        [LocalizedDisplayName(typeof(ActionExecute), cPropertyAccountUsername)]
        [LocalizedDescription(typeof(ActionExecute), cPropertyAccountUsername + cDescription)]
        public virtual string AccountUsername
        {
            // Reading never creates a credentials object and yields an empty string when none
            // exists; only a setter creates one, so a first write of any account field allocates
            // the shared record.
            get { return (m_NetworkCredentials == null) ? string.Empty : NetworkCredentials.Username; }
            set
            {
                if (m_NetworkCredentials == null) m_NetworkCredentials = new NetworkCredentials();
                NetworkCredentials.Username = value;
            }
        }

        [Browsable(false)]
        public virtual string AccountPassword
        {
            // Holds the encrypted form and is hidden from the grid; the Password property below
            // exposes the plain form and is excluded from XML serialization, so XML output carries
            // only this encrypted value.
            get { return (m_NetworkCredentials == null) ? string.Empty : NetworkCredentials.PasswordEncrypted; }
            set
            {
                if (m_NetworkCredentials == null) m_NetworkCredentials = new NetworkCredentials();
                NetworkCredentials.PasswordEncrypted = value;
            }
        }

        [XmlIgnore]
        [PasswordPropertyText(true)]
        [LocalizedDisplayName(typeof(ActionExecute), cPropertyAccountPassword)]
        [LocalizedDescription(typeof(ActionExecute), cPropertyAccountPassword + cDescription)]
        public virtual string Password
        {
            // Shown masked in the grid because of PasswordPropertyText.
            get { return (m_NetworkCredentials == null) ? string.Empty : NetworkCredentials.Password; }
            set
            {
                if (m_NetworkCredentials == null) m_NetworkCredentials = new NetworkCredentials();
                NetworkCredentials.Password = value;
            }
        }

        [LocalizedDisplayName(typeof(ActionExecute), cPropertyAccountDomain)]
        [LocalizedDescription(typeof(ActionExecute), cPropertyAccountDomain + cDescription)]
        public virtual string AccountDomain
        {
            get { return (m_NetworkCredentials == null) ? string.Empty : NetworkCredentials.Domain; }
            set
            {
                if (m_NetworkCredentials == null) m_NetworkCredentials = new NetworkCredentials();
                NetworkCredentials.Domain = value;
            }
        }

        public override string ExecuteDescription
        {
            get
            {
                // Reads the field directly rather than UncHost, so the localhost default from that
                // getter is not applied here.
                bool isLocalHost = Network.IsLocalHost(m_UncHost);
                // A space is prepended only to non-empty arguments, so run.exe with -x fills the
                // placeholders with "run.exe" and " -x", and run.exe without arguments gives
                // "run.exe" and an empty string.
                return (isLocalHost) ?
                    Properties.Resources.ActionExecute_ExecuteDescriptionLocal.FormatString(
                        m_Filename,
                        m_Arguments.IsNullOrEmpty() ? string.Empty : ' ' + m_Arguments)
                    :
                    Properties.Resources.ActionExecute_ExecuteDescriptionRemote.FormatString(
                        m_Filename,
                        m_Arguments.IsNullOrEmpty() ? string.Empty : ' ' + m_Arguments,
                        m_UncHost);
            }
        }

        [LocalizedDisplayName(typeof(ActionExecute), cPropertyLoadUserProfile)]
        [LocalizedDescription(typeof(ActionExecute), cPropertyLoadUserProfile + cDescription)]
        [NHibernate.Mapping.Attributes.Property]
        [TypeConverter(typeof(BooleanToStringConverter))]
        [DefaultValue(false)]
        public virtual bool LoadUserProfile
        { get; set; }

        [LocalizedDisplayName(typeof(ActionExecute), cPropertyWorkingDirectory)]
        [LocalizedDescription(typeof(ActionExecute), cPropertyWorkingDirectory + cDescription)]
        [NHibernate.Mapping.Attributes.Property(Length = 255)]
        public virtual string WorkingDirectory
        {
            get { return (m_WorkingDirectory); }
            set { m_WorkingDirectory = value.Truncate(255); }
        }
        [LocalizedDisplayName(typeof(ActionExecute), cPropertyWaitForExit)]
        [LocalizedDescription(typeof(ActionExecute), cPropertyWaitForExit + cDescription)]
        [NHibernate.Mapping.Attributes.Property]
        [TypeConverter(typeof(BooleanToStringConverter))]
        [DefaultValue(false)]
        [Browsable(false)]
        public virtual bool WaitForExit
        {
            get { return (m_WaitForExit); }
            set { m_WaitForExit = value; }
        }

        [LocalizedDisplayName(typeof(ActionExecute), cPropertyUncHost)]
        [LocalizedDescription(typeof(ActionExecute), cPropertyUncHost + cDescription)]
        [NHibernate.Mapping.Attributes.Property(Length = 255)]
        public virtual string UncHost
        {
            get
            {
                // Stores the default into the field on read, so later direct reads of m_UncHost
                // also see it.
                if (string.IsNullOrEmpty(m_UncHost)) m_UncHost = cHostLocal;
                return m_UncHost;

            }
            set
            {
                // A null value is ignored and leaves the current host and no change notification.
                if (value == null) return;
                m_UncHost = value.Truncate(255);
                // Empty input becomes localhost, and the prefix step then turns it into
                // \\localhost.
                if (string.IsNullOrEmpty(m_UncHost)) m_UncHost = cHostLocal;

                // Ensures the UNC form: srv01 becomes \\srv01, while \\srv01 is kept unchanged.
                if (!m_UncHost.StartsWith (cUNCPrefix, StringComparison.CurrentCultureIgnoreCase )) m_UncHost = cUNCPrefix + m_UncHost;

                // Raised after every non-null assignment, even when the resulting value equals the
                // previous one.
                OnPropertyChanged(cPropertyUncHost);
            }
        }


        #endregion
        #region Public Methods


        public ActionExecute()
            : base()
        {
        }

        public override ActionResult Execute(Sensor pSensor, Condition pActionCondition)
        {
            // The base Execute runs before the process is launched.
            base.Execute(pSensor, pActionCondition);
            ExecHelperData helperData = ExecHelper.ExecuteActionProcess(this, pSensor, pActionCondition);
            // Zero is the only exit code treated as success.
            if (helperData.ExitCode == 0) return ActionResult.Successful();

            string message = Resources.ActionExecute.ErrorMessage_ExitCodeNotEqualZero.FormatString(helperData.ExitCode);
            // Any error output is added on a new line after the exit code message, so the failure
            // shows both.
            if (helperData.ErrorStream.IsNotNullOrEmpty()) message = message + Environment.NewLine + helperData.ErrorStream;

            return ActionResult.Failed(message);
        }

        #endregion



        /// <summary>
        /// This action needs no initial values when it is first created.
        /// </summary>
        public virtual void SetupInitialValues()
        {
        }


        /// <summary>
        /// Opens the assistant modally for this action and disposes the form after it closes; the
        /// caller receives the dialog result.
        /// </summary>
        public virtual DialogResult ShowAssistant(IWin32Window pOwner)
        {
            using (var f = new AssistanceFormExecuteAction())
            {
                return f.ShowDialog(pOwner, this);
            }
        }

        [Browsable(false)]
        public virtual Action Action
        {
            // Lets the interfaces hand back this instance as its Action.
            get { return this; }
        }
        [Description("Migrates the database schema to the most current version")]
        public static void MigrateSchema(IConfigureNHibernate pIConfigureNHibernate, ISession pSession)
        {
            // Adds the Host column as a 255-character string if it is absent, matching the length
            // limit that UncHost applies.
            pIConfigureNHibernate.CreateIfNotExists(pSession, "Host", "Host", new SqlType(System.Data.DbType.String, 255));
        }
    }
}
