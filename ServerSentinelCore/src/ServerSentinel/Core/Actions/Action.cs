using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Resources;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;
using System.Diagnostics.CodeAnalysis;

using log4net;

using NHibernate.Mapping.Attributes;
using NHibernate;
using NHibernate.SqlTypes;

using Cysaren.DataModel.Actions;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.DbSettings;
using Cysaren.DataModel.Editors;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Management;
using Cysaren.DataModel.Time;
using Cysaren.ExtensionMethods;
using Cysaren.Forms;
using Cysaren.Utils;
using Cysaren.DataModel.Sensors;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.Core.Properties;
using Cysaren.ServerSentinel.Core.Utils;

using System.Drawing;
namespace Cysaren.ServerSentinel.Core.Actions
{
    #region Action

    /// <summary>
    /// A simple class to extend for actions
    /// </summary>
    [DataModel.Attributes.SentinelObject]
    [DataModel.Compare()]
    [System.Serializable]
    [Class(Polymorphism = PolymorphismType.Explicit, Table = "`Action`")]
    public abstract class Action : INotifyPropertyChanged
        , DataModel.Interfaces.IIdentifiable
        , DataModel.Interfaces.IActivatable
        , DataModel.Interfaces.IDescriptive
        , DataModel.Interfaces.IValidateSettings
        , DataModel.Interfaces.INotifyValidSettings
        , DataModel.Time.IExcludeTime
    {
        #region Constants

        /// <summary>
        /// The description postfix
        /// </summary>
        protected const string cDescriptionPostfix = "_Description";
        protected const string cDescription = cDescriptionPostfix;
        /// <summary>
        /// The property name for the is enabled
        /// </summary>
        public const string cPropertyActive = "Active";
        /// <summary>
        /// The name of the property name
        /// </summary>
        public const string cPropertyName = "Name";
        /// <summary>
        /// The name of the property description
        /// </summary>
        public const string cPropertyDescription = "Description";

        public const string cPropertEnableActionLogging = "EnableActionLogging";
        public const string cTestPrefix = "[Test] ";

        /// <summary>
        /// The variable time
        /// </summary>
        public const string cVariableTime = "%time%";

        /// <summary>
        /// The variable date
        /// </summary>
        public const string cVariableDate = "%date%";

        /// <summary>
        /// The variable date rfc
        /// </summary>
        public const string cVariableDateRfc = "%daterfc%";

        /// <summary>
        /// The name of the property exclusion times
        /// </summary>
        private const string cPropertyExclusionTimes = "ExclusionTimes";

        #endregion

        #region Public properties and fields

        private DataModel.Sensors.SettingsStatus m_LastSettingsInvalid = DataModel.Sensors.SettingsStatus.Invalid;

        /// <summary>
        /// Gets the action icon.
        /// </summary>
        /// <value>The action icon.</value>
        [XmlIgnore]
        [Browsable(false)]
        public virtual System.Drawing.Image ActionIcon
        {
            get { return ResourceHelper.GetIconSmall(GetType()).ResizeImage(16); }
        }

        /// <summary>
        /// Gets the large action icon.
        /// </summary>
        /// <value>The large action icon.</value>
        [XmlIgnore]
        [Browsable(false)]
        public virtual System.Drawing.Image ActionLargeIcon
        {
            get
            {
                Image lImage = ResourceHelper.GetIconLarge(GetType());
                if (lImage == null)
                    return ActionIcon;

                return lImage;
            }
        }

        /// <summary>
        /// Gets the notification item.
        /// </summary>
        /// <value>The notification item.</value>
        [XmlIgnore]
        [Browsable(false)]
        public virtual NotificationItem NotificationItem
        {
            get { return null; }
        }

        /// <summary>
        /// Gets or sets whether the settings are validated when a property changes
        /// </summary>
        [DefaultValue(false)]
        [Browsable(false)]
        public virtual bool ValidateSettings { set; get; }

        /// <summary>
        /// Returns the status if the settings are valid
        /// </summary>
        [Browsable(false)]
        public virtual SettingsStatus SettingsInvalid
        {
            get { return SettingsStatus.Valid; }
        }

        /// <summary>
        /// Gets the settings hint.
        /// </summary>
        /// <value>The settings hint.</value>
        [Browsable(false)]
        public virtual IEnumerable<string> SettingsHints
        {
            get { return new string[] { }; }
        }

        /// <summary>
        /// Gets the tag.
        /// </summary>
        /// <value>The tag.</value>
        [XmlIgnore]
        [Browsable(false)]
        public virtual object Tag
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlIgnore]
        [System.ComponentModel.Browsable(false)]
        public virtual ModificationState ModificationState
        {
            get { return m_State; }
            set { m_State = value; }
        }

        /// <summary>
        /// Contains the type (action run type)
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public virtual string ExecuteDescription
        {
            get { return string.Empty; }
        }
        [Id(0, Name = "Id", Column = "Id", Type = "Int64", UnsavedValue = "-1", Length = 10)]
        [Browsable(false)]
        [Generator(1, Class = "native")]
        [Param(2, Name = "sequence", Content = "uid_sequence")]
        public virtual long Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is enabled.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is enabled; otherwise, <c>false</c>.
        /// </value>
        [PropertyAttribute(Column = "IsActive")]
        [TypeConverter(typeof(BooleanToStringConverter))]
        [Category("1 Action")]
        [DefaultValue(true)]
        [LocalizedDescription(typeof(Action), cPropertyActive + cDescriptionPostfix)]
        [LocalizedDisplayName(typeof(Action), cPropertyActive)]
        public virtual bool Active
        {
            get { return m_Active; }
            set
            {
                if (m_Active == value)
                    return;
                m_Active = value;

                OnPropertyChanged("Active");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to log this action for web view
        /// </summary>
        /// <value><c>true</c> if logging is enabled; otherwise, <c>false</c>.</value>
        [PropertyAttribute]
        [Category("1 Action")]
        [DefaultValue(false)]
        [TypeConverter(typeof(DataModel.Attributes.IvertedBooleanToStringConverter))]
        [LocalizedDescription(typeof(Action), cPropertEnableActionLogging + cDescriptionPostfix)]
        [LocalizedDisplayName(typeof(Action), cPropertEnableActionLogging)]
        public virtual bool DisableActionLogging
        {
            get { return m_DisableActionLogging; }
            set
            {
                if (m_DisableActionLogging == value)
                    return;
                m_DisableActionLogging = value;

                OnPropertyChanged("EnableActionLogging");
            }
        }

        #region Name

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        [PropertyAttribute(Length = 255)]
        [Category("1 Action")]
        [LocalizedDescription(typeof(Action), cPropertyName + cDescriptionPostfix)]
        [DefaultValue(null)]
        [LocalizedDisplayName(typeof(Action), cPropertyName)]
        public virtual string Name
        {
            get { return m_Name; }
            set
            {
                m_Name = value.Truncate(255);

                OnPropertyChanged("Name");
            }
        }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        #endregion
        #region Description

        [PropertyAttribute(Length = 512)]
        [Category("1 Action")]
        [LocalizedDescription(typeof(Action), cPropertyDescription + cDescriptionPostfix)]
        [LocalizedDisplayName(typeof(Action), cPropertyDescription)]
        public virtual string Description
        {
            get { return m_Description; }
            set
            {
                m_Description = value.Truncate(512);

                OnPropertyChanged("Description");
            }
        }

        /// <summary>
        /// Gets or sets the exclusion times.
        /// </summary>
        /// <value>The exclusion times.</value>
        #endregion
        #region ExclusionTimes

        [ManyToOne(0, Name = cPropertyExclusionTimes, ClassType = typeof(ExclusionTimes), Lazy = Laziness.Proxy, Cascade = "all")]
        [Browsable(false)]
        [Category("1 Action")]
        [LocalizedDescription(typeof(Action), cPropertyExclusionTimes + cDescriptionPostfix)]
        [LocalizedDisplayName(typeof(Action), cPropertyExclusionTimes)]
        [DataModel.Attributes.Visibility(DataModel.Attributes.Visibility.None)]
        public virtual ExclusionTimes ExclusionTimes
        {
            get { return m_ExclusionTimes; }
            set { m_ExclusionTimes = value; }
        }

        #endregion
        #region NonEditable

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="Action"/> is editable.
        /// </summary>
        /// <value><c>true</c> if editable; otherwise, <c>false</c>.</value>
        [PropertyAttribute]
        [Browsable(false)]
        [DefaultValue(false)]
        [DataModel.Attributes.Visibility(DataModel.Attributes.Visibility.None)]
        public virtual bool NonEditable
        {
            get { return m_Editable; }
            set { m_Editable = value; }
        }

        /// <summary>
        /// Gets or sets the internal id.
        /// </summary>
        /// <value>The internal id.</value>
        #endregion
        #region InternalId

        [DataModel.Attributes.Visibility(DataModel.Attributes.Visibility.None)]
        [PropertyAttribute(Length = 512)]
        [Browsable(false)]
        public virtual string InternalId
        {
            get { return m_InternalId; }
            set { m_InternalId = value; }
        }

        #endregion
        #region Event and Eventhandler invocation

        /// <summary>
        /// Event when settings change is valid
        /// </summary>
        #endregion
        #region Custom event SettingsChangedValid

        public virtual event SettingsChangedEventHandler SettingsChangedValid
        {
            add
            {
                SettingsChangedEventHandler handler = m_SettingsChangedValid;
                SettingsChangedEventHandler eventhandler2;
                do
                {
                    eventhandler2 = handler;
                    SettingsChangedEventHandler eventhandler3 = (SettingsChangedEventHandler)Delegate.Combine(eventhandler2, value);
                    handler = System.Threading.Interlocked.CompareExchange<SettingsChangedEventHandler>(ref m_SettingsChangedValid, eventhandler3, eventhandler2);
                }while (handler != eventhandler2);
            }
            remove
            {
                SettingsChangedEventHandler handler = m_SettingsChangedValid;
                SettingsChangedEventHandler eventhandler2;
                do
                {
                    eventhandler2 = handler;
                    SettingsChangedEventHandler eventhandler3 = (SettingsChangedEventHandler)Delegate.Remove(eventhandler2, value);
                    handler = System.Threading.Interlocked.CompareExchange<SettingsChangedEventHandler>(ref m_SettingsChangedValid, eventhandler3, eventhandler2);
                }while (handler != eventhandler2);
            }
        }

        /// <summary>
        /// Event when settings is invalid
        /// </summary>
        #endregion
        #region Custom event SettingsChangedInvalid

        public virtual event SettingsChangedEventHandler SettingsChangedInvalid
        {
            add
            {
                SettingsChangedEventHandler handler = m_SettingsChangedInvalid;
                SettingsChangedEventHandler eventhandler2;
                do
                {
                    eventhandler2 = handler;
                    SettingsChangedEventHandler eventhandler3 = (SettingsChangedEventHandler)Delegate.Combine(eventhandler2, value);
                    handler = System.Threading.Interlocked.CompareExchange<SettingsChangedEventHandler>(ref m_SettingsChangedInvalid, eventhandler3, eventhandler2);
                }while (handler != eventhandler2);
            }
            remove
            {
                SettingsChangedEventHandler handler = m_SettingsChangedInvalid;
                SettingsChangedEventHandler eventhandler2;
                do
                {
                    eventhandler2 = handler;
                    SettingsChangedEventHandler eventhandler3 = (SettingsChangedEventHandler)Delegate.Remove(eventhandler2, value);
                    handler = System.Threading.Interlocked.CompareExchange<SettingsChangedEventHandler>(ref m_SettingsChangedInvalid, eventhandler3, eventhandler2);
                }while (handler != eventhandler2);
            }
        }
        #endregion

        #endregion

        #region Constructors

        #endregion

        #region Methods

        protected virtual void OnSettingsChangedValid()
        {
            if (m_SettingsChangedValid == null)
            {
                return;
            }
            else
            {
                m_SettingsChangedValid(this, new SettingsChangedEventArgs());
            }
        }

        /// <summary>
        /// Raises the <see cref="E:SettingsChangedInvalid"/> event.
        /// </summary>
        #endregion
        #region Protected methods

        protected virtual void OnSettingsChangedInvalid()
        {
            if (m_SettingsChangedInvalid == null)
            {
                return;
            }
            else
            {
                m_SettingsChangedInvalid(this, new SettingsChangedEventArgs());
            }
        }

        /// <summary>
        /// Public clean up function for the actions
        /// </summary>
        #endregion
        #region Public methods

        public virtual void CleanUp()
        {
            Id = -1;
        }

        /// <summary>
        /// Determines whether [is within excluded time] [the specified DateTime to check].
        /// </summary>
        /// <param name="pDateTime">The DateTime to check.</param>
        /// <returns>
        /// 	<c>true</c> if [is within excluded time] [the specified time]; otherwise, <c>false</c>.
        /// </returns>
        public virtual bool IsWithinExcludedTime(System.DateTime pDateTime)
        {
            if (ExclusionTimes == null)
            {
                return false;
            }
            return ExclusionTimes.IsWithinExcludedTime(pDateTime);
        }

        /// <summary>
        /// Test action
        /// Execute action and handle notification item ("packet")
        /// </summary>
        /// <param name="pSensor">The sensor.</param>
        /// <param name="pActionCondition">The action condition.</param>
        /// <returns>Result of action execution</returns>
        public virtual ActionResult Test(Sensor pSensor, Condition pActionCondition, out Boolean pHandleNotificationItem)
        {
            pHandleNotificationItem = true;
            return Execute(pSensor, pActionCondition);
        }

        /// <summary>
        /// Executes the action
        /// </summary>
        /// <param name="pSensor">Sensor instance that fired condition instance</param>
        /// <param name="pActionCondition">Condition instance that was fired due to sensor fault</param>
        /// <returns>Result of action execution</returns>
        public virtual ActionResult Execute(Sensor pSensor, Condition pActionCondition)
        {
            string lDescription = string.Empty;

            if (pSensor == null)
                throw new ArgumentNullException("pSensor");

            if (pActionCondition == null)
                throw new ArgumentNullException("pActionCondition");
            SensorData lSensorData = pSensor.SensorData;

            lDescription = AppendDescription(pActionCondition, lSensorData);

            logger.DebugFormat(CultureInfo.CurrentCulture, AddingActionsRessource.SensorActionError_message + AddingActionsRessource.ConditionExecution, ToString(),
                Id, GetType(), pActionCondition, pSensor);

            if (string.IsNullOrEmpty(lSensorData.Status))
                lSensorData.Status = string.Empty;

            if (!string.IsNullOrEmpty(lDescription))
                lSensorData.Status += Environment.NewLine;
            lSensorData.Status += lDescription;

            return ActionResult.Successful();
        }

        /// <summary>
        /// Creates the replace description.
        /// </summary>
        /// <param name="pActionCondition">The action condition.</param>
        /// <param name="sensorData">The sensor data.</param>
        /// <returns></returns>
        public virtual string CreateDesricption(Condition pActionCondition, SensorData sensorData)
        {
            string lDescription = string.Empty;

            lDescription = pActionCondition.GetHumanReadableDescription(Properties.Resources.ActionSensorStatusAugmentationNotMet,
                sensorData.GetType());

            if (pActionCondition.ConsecutiveMatches == 1)
                return lDescription;
            else
                lDescription = pActionCondition.GetHumanReadableDescription(Properties.Resources.ActionSensorStatusAugmentation,
                    sensorData.GetType());

            if (sensorData.Status == null)
                return string.Empty;

            if (sensorData.Status.Contains(lDescription))
                return string.Empty;
            return lDescription;
        }
        public virtual string AppendDescription(Condition pActionCondition, SensorData pSensorData)
        {
            return CreateDesricption(pActionCondition, pSensorData);
        }

        #region Event and Eventhandler invocation

        public virtual event PropertyChangedEventHandler PropertyChanged;

        #endregion

        /// <summary>
        /// Raises the <see cref="E:PropertyChanged"/> event.
        /// </summary>
        /// <param name="pPropertyName">Name of the p property.</param>
        #endregion
        #region Protected methods

        public virtual void OnPropertyChanged(string pPropertyName)
        {
            CheckForValidSettings();
            if (PropertyChanged == null)
            {
                return;
            }

            PropertyChanged(this, new PropertyChangedEventArgs(pPropertyName));
        }

        /// <summary>
        /// Raises the valid or invalid settings event when the settings status has changed.
        /// </summary>
        public virtual void CheckForValidSettings()
        {
            if (ValidateSettings == false)
                return;

            if (SettingsInvalid != m_LastSettingsInvalid)
                m_LastSettingsInvalid = SettingsInvalid;
            else
                return;

            if (SettingsInvalid == SettingsStatus.Invalid)
                OnSettingsChangedInvalid();
            else if (SettingsInvalid == SettingsStatus.Valid)
                OnSettingsChangedValid();
        }
        #endregion

        #region Schema migrations

        /// <summary>
        /// Migrates the database schema to the most current version
        /// </summary>
        /// <param name="pIConfigureNHibernate"></param>
        /// <param name="pSession"></param>
        [System.ComponentModel.Description("Migrates the database schema to the most current version")]
        public static void MigrateSchema(IConfigureNHibernate pIConfigureNHibernate, ISession pSession)
        {
            pIConfigureNHibernate.CreateIfNotExists(
                pSession,
                AddingActionsRessource.Action,
                Properties.Resources.FirstNotification_Subject,
                new SqlType(DbType.String));
            pIConfigureNHibernate.CreateIfNotExists(
                pSession,
                AddingActionsRessource.Action,
                Properties.Resources.ActionIsActive_Subject,
                new SqlType(DbType.Boolean));
        }

        #endregion
        #region Private and protected field
        protected Action()
        {
        }

        #region id

        private long m_Id = -1;

        #endregion
        #region Active

        private bool m_Active = true;

        #endregion
        internal static readonly ILog logger = LogManager.GetLogger(typeof(Action));
        #region State

        private ModificationState m_State;
        private bool m_DisableActionLogging;
        private string m_Name;
        private string m_Description;
        private ExclusionTimes m_ExclusionTimes;
        private bool m_Editable;
        private string m_InternalId;
        private SettingsChangedEventHandler m_SettingsChangedValid;
        private SettingsChangedEventHandler m_SettingsChangedInvalid;

        #endregion

        #endregion
    }
    #endregion
}
