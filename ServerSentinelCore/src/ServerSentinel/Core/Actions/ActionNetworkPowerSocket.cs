/*
 * Controls a four-socket network power switch by building a text command script and handing it to
 * the inherited TCP action to send. Execute starts the script with a login line built from the
 * stored credentials, then asks CreateCommand for each of the four sockets in order. CreateCommand
 * turns the socket's configured operation into port commands. For an interrupt, it first opens a
 * separate TCP exchange through GetState to read the socket's current state. Username, Password
 * and PasswordEncrypted all read and write one NetworkCredentials object, which is created on the
 * first write. That object is persisted with the action.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Cysaren.DataModel;
using Cysaren.DataModel.Actions;
using Cysaren.DataModel.actioncontrols;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.Database;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Net;
using Cysaren.DataModel.Utils;
using Cysaren.DataModel.Utils.Enums;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Core.Properties;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.Core.Utils;
using Cysaren.Utils;

using NHibernate;
using NHibernate.Mapping.Attributes;
using NHibernate.SqlTypes;
using System.Xml.Serialization;

namespace Cysaren.ServerSentinel.Core.Actions
{
    /// <summary>
    /// ActionNetworkPowerSocket
    /// </summary>
    [JoinedSubclass(ExtendsType = typeof(ActionTCP))]
    [Cysaren.DataModel.Attributes.SentinelObject(HelpUrl = "Actions_NetworkPowerSocketControlling.html")]
    [Key(1, Column = "ActionTCP_Id")]
    public class ActionNetworkPowerSocket : ActionTCP, IProvideInitialSetup, IProvideAssistance
    {
        /// <summary>
        /// Login line of every command script: the first placeholder takes Username and the second
        /// takes Password.
        /// </summary>
        private const string cLoginString = "login {0} {1}";
        /// <summary>
        /// Switches a socket: the first placeholder is the socket number (1 to 4), the second is
        /// "0" for off or "1" for on.
        /// </summary>
        private const string cPortSetCommand = "port {0} {1}";
        /// <summary>
        /// Asks for a socket's state; GetState expects the device to answer with an integer.
        /// </summary>
        private const string cPortGetCommand = "port {0}";

        /// <summary>
        /// Builds one localized line for each socket whose operation is not Noop, in socket order 1
        /// to 4. Sockets left at Noop add nothing, so an all-Noop action gives an empty string.
        /// </summary>
        public override string ExecuteDescription
        {
            get
            {
                StringBuilder desc = new StringBuilder();
                if (m_PowerSocket1 != SwitchPowerOperations.Noop)
                    desc.Append(Properties.Resources.ActionNetworkPowerSocket_ExecuteDescription.FormatString(ResourceHelper.GetDisplayName(m_PowerSocket1), 1) + Environment.NewLine);
                if (m_PowerSocket2 != SwitchPowerOperations.Noop)
                    desc.Append(Properties.Resources.ActionNetworkPowerSocket_ExecuteDescription.FormatString(ResourceHelper.GetDisplayName(m_PowerSocket2), 2) + Environment.NewLine);
                if (m_PowerSocket3 != SwitchPowerOperations.Noop)
                    desc.Append(Properties.Resources.ActionNetworkPowerSocket_ExecuteDescription.FormatString(ResourceHelper.GetDisplayName(m_PowerSocket3), 3) + Environment.NewLine);
                // Socket 4's line gets no trailing newline, so the text ends with a newline only
                // when socket 4 is Noop.
                if (m_PowerSocket4 != SwitchPowerOperations.Noop)
                    desc.Append(Properties.Resources.ActionNetworkPowerSocket_ExecuteDescription.FormatString(ResourceHelper.GetDisplayName(m_PowerSocket4), 4));
                return desc.ToString();
            }
        }

        #region Properties

        /// <summary>
        /// Seconds that an Interrupt waits between switching off and on. CreateCommand multiplies
        /// it by 1000 before passing it to PerformDelay, so the default 1 becomes 1000.
        /// </summary>
        private const string cPropertyInterruptDelay = "InterruptDelay";
        [LocalizedDisplayName(typeof(ActionNetworkPowerSocket), cPropertyInterruptDelay)]
        [LocalizedDescription(typeof(ActionNetworkPowerSocket), cPropertyInterruptDelay + "_Description")]
        [Property]
        public virtual int InterruptDelay
        {
            get { return m_InterruptDelay; }
            set { m_InterruptDelay = value; }
        }
        private int m_InterruptDelay = 1;

        #region User and Password

        /// <summary>
        /// Holds the login data for the device. It stays null until one of the credential setters
        /// runs, and it is persisted with cascade "all", so a newly created instance is saved along
        /// with the action.
        /// </summary>
        private Cysaren.DataModel.Net.NetworkCredentials m_NetworkCredentials;
        [Browsable(false)]
        [Visibility(Cysaren.DataModel.Attributes.Visibility.None)]
        [ManyToOne(Name = "NetworkCredentials", ClassType = typeof(Cysaren.DataModel.Net.NetworkCredentials), Lazy = Laziness.Proxy, Cascade= "all")]
        protected virtual NetworkCredentials NetworkCredentials
        {
            get { return m_NetworkCredentials; }
            set { m_NetworkCredentials = value; }
        }

        private const string cPropertyUsername = "Username";
        [LocalizedDisplayName(typeof(ActionNetworkPowerSocket), cPropertyUsername)]
        [LocalizedDescription(typeof(ActionNetworkPowerSocket), cPropertyUsername + "_Description")]
        public virtual string Username
        {
            get
            {
                // With no credentials object yet, the getter returns an empty string rather than
                // failing. The login line then carries an empty user name.
                if (NetworkCredentials == null)
                    return string.Empty;
                else
                    return NetworkCredentials.Username;
            }
            set
            {
                // The first write of any credential creates the shared credentials object, so
                // setting Username alone is enough to make Password and PasswordEncrypted
                // non-null-backed.
                if (NetworkCredentials == null) NetworkCredentials = new NetworkCredentials();
                NetworkCredentials.Username = value;
            }
        }

        /// <summary>
        /// Stored form of the password and hidden from the property grid. Unlike Password, it is
        /// not marked XmlIgnore, so XML serialization keeps only this form.
        /// </summary>
        [Browsable(false)]
        public virtual string PasswordEncrypted
        {
            get
            {
                if (NetworkCredentials == null)
                    return string.Empty;
                else
                    return NetworkCredentials.PasswordEncrypted;
            }
            set
            {
                if (NetworkCredentials == null) NetworkCredentials = new NetworkCredentials();
                NetworkCredentials.PasswordEncrypted = value;
            }
        }

        private const string cPropertyPassword = "Password";
        [LocalizedDisplayName(typeof(ActionExecute), cPropertyPassword)]
        [LocalizedDescription(typeof(ActionExecute), cPropertyPassword + "_Description")]
        [XmlIgnore]
        [PasswordPropertyText(true)]
        public virtual string Password
        {
            get
            {
                if (NetworkCredentials == null)
                    return string.Empty;
                else
                    return NetworkCredentials.Password;
            }
            set
            {
                if (NetworkCredentials == null) NetworkCredentials = new Cysaren.DataModel.Net.NetworkCredentials();
                NetworkCredentials.Password = value;
            }
        }

        #endregion

        #region PowerSocket Controlling

        /// <summary>
        /// Operation for socket 1, stored as a SwitchPowerOperations value. It cannot be edited in
        /// a property grid because of ReadOnly(true), and it defaults to Noop.
        /// </summary>
        private const string cPropertyPowerSocket1 = "PowerSocket1";
        [LocalizedDisplayName(typeof(ActionExecute), cPropertyPowerSocket1)]
        [LocalizedDescription(typeof(ActionExecute), cPropertyPowerSocket1 + "_Description")]
        [Property(TypeType = typeof(SwitchPowerOperations))]
        [TypeConverter(typeof(EnumLocalizationConverter))]
        [ReadOnly(true)]
        public virtual SwitchPowerOperations PowerSocket1
        {
            get { return m_PowerSocket1; }
            set { m_PowerSocket1 = value; }
        }
        private SwitchPowerOperations m_PowerSocket1 = SwitchPowerOperations.Noop;

        private const string cPropertyPowerSocket2 = "PowerSocket2";
        [LocalizedDisplayName(typeof(ActionExecute), cPropertyPowerSocket2)]
        [LocalizedDescription(typeof(ActionExecute), cPropertyPowerSocket2 + "_Description")]
        [Property(TypeType = typeof(SwitchPowerOperations))]
        [TypeConverter(typeof(EnumLocalizationConverter))]
        [ReadOnly(true)]
        public virtual SwitchPowerOperations PowerSocket2
        {
            get { return m_PowerSocket2; }
            set { m_PowerSocket2 = value; }
        }
        private SwitchPowerOperations m_PowerSocket2 = SwitchPowerOperations.Noop;

        private const string cPropertyPowerSocket3 = "PowerSocket3";
        [LocalizedDisplayName(typeof(ActionExecute), cPropertyPowerSocket3)]
        [LocalizedDescription(typeof(ActionExecute), cPropertyPowerSocket3 + "_Description")]
        [Property(TypeType = typeof(SwitchPowerOperations))]
        [TypeConverter(typeof(EnumLocalizationConverter))]
        [ReadOnly(true)]
        public virtual SwitchPowerOperations PowerSocket3
        {
            get { return m_PowerSocket3; }
            set { m_PowerSocket3 = value; }
        }
        private SwitchPowerOperations m_PowerSocket3 = SwitchPowerOperations.Noop;

        private const string cPropertyPowerSocket4 = "PowerSocket4";
        [LocalizedDisplayName(typeof(ActionExecute), cPropertyPowerSocket4)]
        [LocalizedDescription(typeof(ActionExecute), cPropertyPowerSocket4 + "_Description")]
        [Property(TypeType = typeof(SwitchPowerOperations))]
        [TypeConverter(typeof(EnumLocalizationConverter))]
        [ReadOnly(true)]
        public virtual SwitchPowerOperations PowerSocket4
        {
            get { return m_PowerSocket4; }
            set { m_PowerSocket4 = value; }
        }
        private SwitchPowerOperations m_PowerSocket4 = SwitchPowerOperations.Noop;


        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Get the State of the given Powersocket
        /// </summary>
        private NetworkPowerStatus GetState(int pPortNumber)
        {
            // Runs its own TCP exchange, separate from the script sent by Execute. It logs in,
            // then queries the one port, and waits for the device's reply.
            StringCollectionEx cmds = new StringCollectionEx();
            cmds.Add(cLoginString.FormatString(Username, Password));
            cmds.Add(cPortGetCommand.FormatString(pPortNumber));
            string result = PerformSimpleTCPCommandsWithResult(cmds);
            int id = 0;
            // A numeric reply is cast straight to NetworkPowerStatus. Any non-numeric reply,
            // including an empty one, maps to Unknown.
            if (int.TryParse(result, out id))
                return (NetworkPowerStatus)id;
            else
                return NetworkPowerStatus.Unknown;
        }

        /// <summary>
        /// Creates a command according to the given operation
        /// </summary>
        private string CreateCommand(int pPortNumber, SwitchPowerOperations pOperation)
        {
            string result = string.Empty;
            switch (pOperation)
            {
                // Noop adds nothing at all, not even a newline, so skipped sockets leave no blank
                // lines in the script.
                case SwitchPowerOperations.Noop:
                    return string.Empty;
                case SwitchPowerOperations.Off:
                    // The port number is formatted with the invariant culture, so the command text
                    // does not depend on the machine's regional settings.
                    result += cPortSetCommand.FormatString(pPortNumber.ToString(System.Globalization.CultureInfo.InvariantCulture), "0");
                    break;
                case SwitchPowerOperations.On:
                    result += cPortSetCommand.FormatString(pPortNumber.ToString(System.Globalization.CultureInfo.InvariantCulture), "1");
                    break;
                case SwitchPowerOperations.Interrupt:
                    // Interrupt queries the device before the main script is sent. This costs an
                    // extra connection per interrupted socket.
                    NetworkPowerStatus state = GetState(pPortNumber);
                    // The off command is added only when the socket reports On. Off or Unknown
                    // skips it, and the line added next then starts the text with an empty line.
                    if (state == NetworkPowerStatus.On)
                        result += cPortSetCommand.FormatString(pPortNumber.ToString(System.Globalization.CultureInfo.InvariantCulture), "0");
                    result += Environment.NewLine;
                    // Whatever text PerformDelay returns for the delay in milliseconds is placed
                    // between the off and on steps. With InterruptDelay 3, it receives 3000.
                    result += PerformDelay(this.InterruptDelay * 1000);
                    result += Environment.NewLine;
                    // An interrupt always ends by switching the socket on, whatever state GetState
                    // reported.
                    result += cPortSetCommand.FormatString(pPortNumber.ToString(System.Globalization.CultureInfo.InvariantCulture), "1");
                    break;
                default:
                    return string.Empty;
            }
            // Every non-empty command ends with a newline, so the next socket's command starts on
            // its own line.
            result += Environment.NewLine;
            return result;
        }

        /// <summary>
        /// Executes the TCP command
        /// </summary>
        public override ActionResult Execute(Sensor pSensor, Condition pActionCondition)
        {
            // The script must begin with the login line. Socket commands follow in the fixed order
            // 1 to 4, each already ending with a newline.
            string commands = cLoginString.FormatString(Username, Password);
            commands += Environment.NewLine;
            commands += CreateCommand(1, PowerSocket1);
            commands += CreateCommand(2, PowerSocket2);
            commands += CreateCommand(3, PowerSocket3);
            commands += CreateCommand(4, PowerSocket4);
            // Two localized resource strings are appended after the socket commands, separated by
            // a newline.
            commands += Properties.Resources.ActionExecute_SingleCommand;
            commands += Environment.NewLine;
            commands += Properties.Resources.ActionNotificationNetSend_ActiontestButton_Execute_Testing;
            // Commands is the script that the inherited TCP execution sends, so it must be set
            // before base.Execute runs.
            this.Commands = commands;

            // The result of the base execution is not used. This method returns a successful
            // result once base.Execute returns without an exception.
            base.Execute(pSensor, pActionCondition);
            return ActionResult.Successful();
        }

        /// <summary>
        /// Shows the assistant for this action
        /// </summary>
        DialogResult IProvideAssistance.ShowAssistant(IWin32Window pOwner)
        {
            // The assistant form receives this action instance and is disposed when the dialog
            // closes. Its dialog result is passed back to the caller.
            using (AssistanceFormActionNetworkPowerSocket paf = new AssistanceFormActionNetworkPowerSocket())
            {
                return paf.ShowDialog(pOwner, this);
            }
        }

        /// <summary>
        /// Setup initial properties
        /// </summary>
        public override void SetupInitialValues()
        {
            // Base defaults are applied first, so the values set below override any that the base
            // sets for the same properties.
            base.SetupInitialValues();
            WaitForInput = false;
            InterruptDelay = 1;
            // Delay and Port are inherited TCP settings, set here to 250 and 1234. WaitForInput is
            // turned off before them.
            Delay = 250;
            Port = 1234;
        }

        /// <summary>
        /// Migrates the database schema to the most current version
        /// </summary>
        [Description("Migrates the database schema to the most current version")]
        public static void MigrateSchema(DataModel.DbSettings.IConfigureNHibernate pIConfigureNHibernate, ISession pSession)
        {
            // Asks the NHibernate configurator to create an Int32-typed schema item if it does not
            // exist yet. The item is identified by a resource string and a registry setting, so
            // running this again on an up-to-date schema adds nothing.
            pIConfigureNHibernate.CreateIfNotExists(pSession, Properties.Resources.NetworkSensorData_ActionNetworkPowerSocket_ExecuteCommand_CreateCommand_login_0__1_, RegistrySettings.ActionTCP_InterruptDelay, new SqlType(System.Data.DbType.Int32));
        }

        #endregion
    }
}
