using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using System.Diagnostics;
using NHibernate.Mapping.Attributes;
using System.Globalization;
using Microsoft.Win32;
using System.ComponentModel;
using NHibernate;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using Cysaren.Net;
using Cysaren.ExtensionMethods;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Conditions;
using Cysaren.ServerSentinel.Core.Actions;
using Cysaren.DataModel;
using Cysaren.TemplateEngine;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Core.Properties;
using Cysaren.DataModel.Utils;
using Cysaren.DataModel.Net;
using Cysaren.DataModel.Sensors;
using DbSettings = Cysaren.DataModel.DbSettings;

namespace Cysaren.ServerSentinel.Core.Sensors
{
    using Resources = Cysaren.ServerSentinel.Core.Properties.Resources;

    /// <summary>
    /// This sensor type supervises processes outside WatchKernel.
    /// </summary>
    [JoinedSubclass(
        ExtendsType = typeof(Sensor))]
    [Key(1, Column = "Sensor_Id")]
    [SensorEditor(typeof(Cysaren.DataModel.Editors.EditSensorExecute))]
    [SentinelObject(HelpUrl = "Sensors_ScriptSensor.html")]
    public class ExecSensor : Sensor, IExecute
    {
        #region PropertyNames
        /// <summary>
        /// Used for reflection purposes
        /// </summary>
        public const String cPropertyFilename = "Filename";

        /// <summary>
        /// Used for reflection purposes
        /// </summary>
        public const String cPropertyArguments = "Arguments";

        /// <summary>
        /// Used for reflection purposes
        /// </summary>
        public const String cPropertyWorkingDirectory = "WorkingDirectory";
        /// <summary>
        /// Used for reflection purposes
        /// </summary>
        public const String cPropertyHost = "Host";
        /// <summary>
        /// Used for reflection purposes
        /// </summary>
        public const String cPropertyConsoleInputText = "ConsoleInputText";
        /// <summary>
        /// Used for reflection purposes
        /// </summary>
        public const String cPropertyWaitForExit = "WaitForExit";
        #endregion PropertyNames
        /// <summary>
        /// Short text describing the file and the arguments executed by this sensor
        /// </summary>
        [TemplateEngineSource(SourceCategory = "Sensor", Key = "Information")]
        public override String Information
        {
            get
            {
                return String.Format(CultureInfo.CurrentCulture, Resources.ExecSensorInformation, Filename, Arguments);
            }
        }
        /// <summary>
        /// Complete file name or path on a remote machine (in the form \\machine\share\file.ext) to a binary file taht is to be executed.
        /// </summary>
        [TemplateEngineSource(SourceCategory = "Sensor", Key = cPropertyFilename)]
        [ImportantProperty]
        [Property(Length = 255)]
        [Description("The filename of the process to start. This path needs to be accessible from the machine the service is running on.")]
        public virtual String Filename
        {
            get
            {
                return m_Filename;
            }
            set
            {
                m_Filename = value.Truncate(255);
                OnPropertyChanged(cPropertyFilename);
            }
        }
        /// <summary>
        /// The arguments to pass to the executable file
        /// </summary>
        [TemplateEngineSource(SourceCategory = "Sensor", Key = cPropertyArguments)]
        [ImportantProperty]
        [Property(Length = 255)]
        [Description("The arguments that will be passed when the process is started.")]
        public virtual String Arguments
        {
            get
            {
                return m_Arguments;
            }
            set
            {
                m_Arguments = value.Truncate(255);
                OnPropertyChanged(cPropertyArguments);
            }
        }
        /// <summary>
        /// Credentials for starting the process as a different user.
        /// </summary>
        [ManyToOne(
            Name = "NetworkCredentials",
            ClassType = typeof(NetworkCredentials),
            Cascade = "all",
            Lazy = Laziness.Proxy)]
        [Browsable(false)]
        [Visibility(Visibility.None)]
        protected virtual NetworkCredentials NetworkCredentials
        {
            get { return m_NetworkCredentials; }
            set { m_NetworkCredentials = value; }
        }
        /// <summary>
        /// Whether WatchKernel should use the usernam and password entered here (needed when WatchKernel runs as a system service because Windows uses the system account in that case).
        /// </summary>
        public virtual Boolean NetworkCredentialsAssigned
        {
            get { return m_NetworkCredentials != null && !String.IsNullOrEmpty(NetworkCredentials.Username); }
        }
        /// <summary>
        /// User account the process is started with.
        /// </summary>
        [Description("The user account to start the process in (optional). If this value is set, a 'shellexec' is not possible, ie. you cannot specify a filename like c:\\test.txt to open up the standard text editor")]
        public virtual String AccountUsername
        {
            get
            {
                if (NetworkCredentials == null)
                    return String.Empty;
                return NetworkCredentials.Username;
            }
            set
            {
                if (NetworkCredentials == null)
                    NetworkCredentials = new NetworkCredentials();
                NetworkCredentials.Username = value;
            }
        }
        /// <summary>
        /// Encrypted password of the account the process is started with.
        /// </summary>
        [Browsable(false)]
        public virtual String AccountPassword
        {
            get
            {
                if (NetworkCredentials == null)
                    return String.Empty;
                return NetworkCredentials.PasswordEncrypted;
            }
            set
            {
                if (NetworkCredentials == null)
                    NetworkCredentials = new NetworkCredentials();
                NetworkCredentials.PasswordEncrypted = value;
            }
        }
        /// <summary>
        /// Password of the account the process is started with. There's no NHibernate Mapping to store this value into the DB, the encrypted value is stored instead.
        /// </summary>
        [PasswordPropertyText(true)]
        [Description("The account password when starting a process as a different user (optional).")]
        [XmlIgnore]
        public virtual String Password
        {
            get
            {
                if (NetworkCredentials == null)
                    return String.Empty;
                return NetworkCredentials.Password;
            }
            set
            {
                if (NetworkCredentials == null)
                    NetworkCredentials = new NetworkCredentials();
                NetworkCredentials.Password = value;
            }
        }
        /// <summary>
        /// Domain of the account the process is started with
        /// </summary>
        [Description("The domain the account is on when starting a process as a different user (optional).")]
        public virtual String AccountDomain
        {
            get
            {
                if (NetworkCredentials == null)
                    return String.Empty;
                return NetworkCredentials.Domain;
            }
            set
            {
                if (NetworkCredentials == null)
                    NetworkCredentials = new NetworkCredentials();
                NetworkCredentials.Domain = value;
            }
        }
        /// <summary>
        /// Whether to load the user profile from the registry.
        /// </summary>
        [PropertyAttribute]
        [DefaultValue(false)]
        [Description("Whether the Windows user profile is to be loaded from the registry")]
        [Obsolete("Not used anymore cause we are using impersonation which need to loaaded the profile")]
        public virtual Boolean LoadUserProfile
        {
            get;
            set;
        }
        /// <summary>
        /// Working directory where the file to execute (cause we can pass a default application to the process to execute) is located
        /// </summary>
        [TemplateEngineSource(SourceCategory = "Sensor", Key = cPropertyWorkingDirectory)]
        [Property(Length = 255)]
        [Description("The working directory from which the process should be started.")]
        public virtual String WorkingDirectory
        {
            get
            {
                return m_WorkingDirectory;
            }
            set
            {
                m_WorkingDirectory = value.Truncate(255);
                OnPropertyChanged(cPropertyWorkingDirectory);
            }
        }
        /// <summary>
        /// Host of the server
        /// </summary>
        [TemplateEngineSource(SourceCategory = "Sensor", Key = "Host")]
        [Property(Length = 255)]
        public virtual String UncHost
        {
            get
            {
                if (String.IsNullOrEmpty(m_Host))
                    m_Host = System.Environment.MachineName;
                return m_Host;
            }
            set
            {
                m_Host = value.Truncate(255);
                OnPropertyChanged("UncHost");
            }
        }
        /// <summary>
        /// If text is entered here, it will be passed to the application via the standard input stream.
        /// </summary>
        [TemplateEngineSource(SourceCategory = "Sensor", Key = cPropertyConsoleInputText)]
        [Property(Length = 3999)]
        [Description("If text is entered here, it will be passed to the application via the standard input stream.")]
        public virtual String ConsoleInputText
        {
            get
            {
                return m_ConsoleInputText;
            }
            set
            {
                m_ConsoleInputText = value.Truncate(3999);
                OnPropertyChanged(cPropertyConsoleInputText);
            }
        }
        /// <summary>
        /// Whether we need to wait for the process to exit or we can resume operation after it was started, cause we are not interested in the exit code
        /// </summary>
        [PropertyAttribute]
        [DefaultValue(true)]
        [Description("Whether to wait for the process to finish. If this property is set to false, of course no ExitCode can be collected.")]
        public virtual Boolean WaitForExit
        {
            get
            {
                return m_WaitForExit;
            }
            set
            {
                m_WaitForExit = value;
            }
        }
        private Boolean m_WaitForExit = true;
        private String[] m_SettingsHints = new String[0];

        /// <summary>
        /// Wether this is a powershel script or not
        /// </summary>
        public virtual Boolean IsPowerShellScript
        {
            get
            {
                if (string.IsNullOrEmpty(Filename))
                    return false;
                return m_PowershellRegex.IsMatch(Filename);
            }
        }
        /// <summary>
        /// Whether the settings of this object are valid
        /// </summary>
        public override SettingsStatus SettingsInvalid
        {
            get
            {
                if (String.IsNullOrEmpty(Filename))
                {
                    SettingsValidDeactivateTest = true;
                    return SettingsStatus.Valid;
                }
                else
                {
                    SettingsValidDeactivateTest = false;
                    SettingsStatus lSettingsStatus = base.SettingsInvalid;
                    List<string> settingsHints = new List<string>();
                    foreach (String lNote in base.SettingsHints)
                        settingsHints.Add(lNote);

                    SettingsStatus lStatus = SettingsStatus.Valid;
                    if (Net.Network.IsLocalHost(UncHost))
                        if (!String.IsNullOrEmpty(WorkingDirectory))
                        {
                            string lWorkingDirectory = WorkingDirectory.Trim(new char[] { '"' });
                            if (!System.IO.Directory.Exists(lWorkingDirectory))
                            {
                                settingsHints.Add(Resources.ExecSensorInvalidWorkingDirNotExisting);
                                lStatus = SettingsStatus.Invalid;
                            }
                        }

                    m_SettingsHints = settingsHints.ToArray();

                    if (lStatus == SettingsStatus.Valid)
                        return lSettingsStatus;
                    else
                        return lStatus;
                }
            }
        }
        /// <summary>
        /// Remarks to the validation check
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public override IEnumerable<String> SettingsHints
        {
            get
            {
                return m_SettingsHints;
            }
        }
        /// <summary>
        /// WindowStyle when starting the process
        /// </summary>
        public virtual ProcessWindowStyle WindowStyle
        {
            get { return m_WindowStyle; }
            set { m_WindowStyle = value; }
        }
        /// <summary>
        /// Action associated to the sensors execution
        /// </summary>
        public virtual Cysaren.ServerSentinel.Core.Actions.Action Action { get { return null; } }
        /// <summary>
        /// Returns the Hostname, the check will work on
        /// </summary>
        public override String Target
        {
            get
            {
                String lHostName = UncHost;
                if (lHostName.StartsWith(@"\\", StringComparison.CurrentCultureIgnoreCase))
                    lHostName = lHostName.Substring(2);

                return lHostName;
            }
        }
        /// <summary>
        /// Little helper to create a corresponding ClassSpecifier for the given list of generated files
        /// </summary>
        /// <param name="pMessage"></param>
        /// <returns></returns>
        public static ClassSpecifierExec CreateClassSpecifier(Cysaren.DataModel.CodeGeneration.GeneratedValueList pMessage)
        {
            String lClassSpecifierMessage;
            //Lets create an md5 hash over the message, this will be the class name
            using (MD5 lMd5 = MD5.Create())
            {
                lMd5.Initialize();
                lClassSpecifierMessage = string.Empty;
                foreach (Cysaren.DataModel.CodeGeneration.GeneratedValue lGeneratedValue in pMessage)
                    lClassSpecifierMessage = lClassSpecifierMessage + lGeneratedValue.Key + Resources.NameValueSplitter + lGeneratedValue.Type + Resources.NewLine;

                Byte[] lResult = lMd5.ComputeHash(new System.Text.ASCIIEncoding().GetBytes(lClassSpecifierMessage));

                StringBuilder lStringBuilder = new StringBuilder((Resources.ClassspecifierExecPrefix.Length) + 1 + (lMd5.HashSize >> 3));

                lStringBuilder.Append(Resources.ClassspecifierExecPrefix);

                foreach (Byte lByte in lResult)
                    lStringBuilder.Append(String.Format(CultureInfo.CurrentCulture, Resources.ClassSpecifierCharFormatter, lByte));

                return new ClassSpecifierExec(lStringBuilder.ToString(), pMessage.ToString());
            }
        }
        /// <summary>
        /// Returns the sensor data object for this sensor
        /// </summary>
        /// <returns></returns>
        public override SensorData CreateSensorData()
        {
            return new ExecSensorData();
        }
        /// <summary>
        /// Creates the default condition for this sensor
        /// </summary>
        /// <returns></returns>
        public override Condition CreateDefaultCondition()
        {
            ConditionRelation lCondition = new Cysaren.DataModel.Conditions.ConditionRelation();
            lCondition.Name = Condition.DefaultConditionName;
            lCondition.Description = string.Format(CultureInfo.CurrentCulture, Condition.DefaultConditionDescription, Name, GetType().Name);
            lCondition.PropertyName = "SensorStatus";
            lCondition.Operator = ConditionOperator.NOT_EQUAL;
            lCondition.Value = SensorStatus.OK.ToString();

            lCondition.AssociatedActions.Add(DefaultConfiguration.DefaultMailAction);

            return lCondition;
        }
        /// <summary>
        /// Copies the settings of this sensor to the given sensor
        /// </summary>
        /// <param name="pDestinationSensor"></param>
        public override void CopyTo(Sensor pDestinationSensor)
        {
            lock (this)
            {
                lock (pDestinationSensor)
                {
                    base.CopyTo(pDestinationSensor);
                    ExecSensor lDestinationSensor = pDestinationSensor as ExecSensor;
                    lDestinationSensor.NetworkCredentials = NetworkCredentialsAssigned ? new NetworkCredentials(NetworkCredentials) : null;
                }
            }
        }
        /// <summary>
        /// Releases the resources held by this sensor
        /// </summary>
        public override void CleanUp()
        {
            base.CleanUp();

            if (m_NetworkCredentials != null)
                NetworkCredentials.Id = -1;//We set the db id to an invalid value cause otherwise nhibernate blows up when the owning sensor times out and is getting deleted from the database
        }
        #region Sensor Check
        /// <summary>
        /// Check the condition
        /// </summary>
        public override CheckResult Check()
        {
            String lErrorStream, lOutputStream;
            Int32 lExitCode;
            ExecSensorData lSensorData;
            Cysaren.DataModel.CodeGeneration.GeneratedValueList lGeneratedValueList;
            ClassSpecifierExec lClassSpecifierExec;

            //Check for base checks first
            base.Check();
            
            //Execute the process
            ExecHelperData lExecHelper = null;
            try
            {
                lExecHelper = ExecHelper.ExecuteProcess(this);
            }
            catch (System.Runtime.InteropServices.COMException lException)
            {
                //     SEC_W_LOGON_FAILURE 0x8007052E (d)
                //The user could not be authenticated and a user name or password was specified.
                return new CheckResult(Resources.UnableToConnectToTheServer, lException, SensorStatus.WARNING);
            }
            catch (System.ComponentModel.Win32Exception lException)
            {
                return new CheckResult(Resources.FileNotFound, lException, SensorStatus.ERROR);
            }
            catch (System.UnauthorizedAccessException lException)
            {
                return new CheckResult(Resources.AccessDenied, lException, SensorStatus.ERROR);
            }
            catch (ExecutionException lException)
            {
                return new CheckResult(lException.Message, lException, SensorStatus.ERROR);
            }

            if (lExecHelper.Exception != null)
                return new CheckResult(lExecHelper.Exception.Message, lExecHelper.Exception, SensorStatus.ERROR);

            lErrorStream = lExecHelper.ErrorStream != null ? lExecHelper.ErrorStream : string.Empty;
            lOutputStream = lExecHelper.OutputStream != null ? lExecHelper.OutputStream : string.Empty;
            lExitCode = lExecHelper.ExitCode;

            lSensorData = new ExecSensorData();

            lOutputStream = lOutputStream.Trim();
            lErrorStream = lErrorStream.Trim();
            
                #region Parse Result
            //Parse the stdline result
                lGeneratedValueList = new Cysaren.DataModel.CodeGeneration.GeneratedValueList();
                lGeneratedValueList.Add(new Cysaren.DataModel.CodeGeneration.GeneratedValue("OutputStream", lOutputStream, Parser.GetTypeOfValue(lOutputStream).ToString()));

                //Check whether a code generator does already exists for this value 
                lClassSpecifierExec = CreateClassSpecifier(lGeneratedValueList);
                if (lClassSpecifierExec != null)
                    lSensorData = Cysaren.DataModel.CodeGeneration.CodeGenerator.Instance.CreateSensorDataInstance(lClassSpecifierExec, this) as ExecSensorData;
                else
                    lSensorData = new ExecSensorData();

                lClassSpecifierExec.ApplyData(lSensorData, lClassSpecifierExec.PropertyDefinitionData);
            #endregion Parse Result
            lSensorData.CodeGeneratorSpecification = lGeneratedValueList.ToString();
            lSensorData.ParseResult = lGeneratedValueList.ToString();
            lSensorData.ErrorStreamContent = lErrorStream;
            lSensorData.OutputStreamContent = lOutputStream;
            lSensorData.ExitCode = lExitCode;
            SensorData = lSensorData;

            if (lExitCode != 0 && !IsPropertyUsed<ExecSensorData>(newSensorData => newSensorData.ExitCode))
                return new CheckResult("The process returned an exit code other than 0.", SensorStatus.ERROR);

            if (!String.IsNullOrEmpty(lErrorStream))
                return new CheckResult(lErrorStream, SensorStatus.ERROR);

            if (!String.IsNullOrEmpty(lExecHelper.ErrorMessage))
                return new CheckResult(lExecHelper.ErrorMessage, lExecHelper.Result);
        
            return new CheckResult(SensorStatus.OK);
        }
        #endregion Sensor Check
        /// <summary>
        /// Migrates the database schema of this sensor type to the most current version
        /// </summary>
        [Description("Migrates the database schema to the most current version")]
        public static void MigrateSchema(DbSettings.IConfigureNHibernate pIConfigureNHibernate, ISession pSession)
        {
            #region Concrete Sensor Schema Prototype
            pIConfigureNHibernate.CreateIfNotExists(pSession, "ExecSensor.Filename", "File Specification", new NHibernate.SqlTypes.SqlType(System.Data.DbType.String, 2048));
            pIConfigureNHibernate.CreateIfNotExists(pSession, "ExecSensor.Arguments", "Command Line Parameters", new NHibernate.SqlTypes.SqlType(System.Data.DbType.String, 2048));
            #endregion Concrete Sensor Schema Prototype
        }
        /// <summary>
        /// See Filename property
        /// </summary>
        private String m_Filename;
        /// <summary>
        /// Command-line Parameters that are given to the executable file upon execution. See <see cref="Arguments"/>.
        /// </summary>
        private String m_Arguments;
        /// <summary>
        /// Password and username for accessing the URL depending on CredentialsAssigned (wether the sensor works under a system account or a user's account)
        /// </summary>
        private NetworkCredentials m_NetworkCredentials;
        private static System.Text.RegularExpressions.Regex m_PowershellRegex = new System.Text.RegularExpressions.Regex(Cysaren.ServerSentinel.Core.Resources.ActionExecute.Filename_Extension, RegexOptions.Compiled);
        private String m_WorkingDirectory;
        private String m_Host;
        private String m_ConsoleInputText;
        private ProcessWindowStyle m_WindowStyle;
    }
}
