/*
 * Declares the persisted and template-facing state of Sensor. NHibernate mapping attributes bind
 * the fields to a joined-subclass table of ExecutionTask. The Rules list is mapped as an ordered
 * many-to-many and reports its changes through OnPropertyChanged. Several string properties are
 * built at read time by reflecting over the sensor's own properties and formatting them for text
 * or HTML output. Serialization helper properties mirror relations as Ids and rule arrays, and
 * SuppressExecution combines the dependency and exclusion-time checks into one gate.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Serialization;
using System.Collections.Specialized;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using Cysaren.ExtensionMethods;
using Cysaren.DataModel;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.Editors;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Management;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.Service;
using Cysaren.DataModel.Time;
using Cysaren.TemplateEngine;
using Cysaren.Utils;
using NHibernate.Mapping.Attributes;
using Cysaren.ServerSentinel.Core.Utils;
using Cysaren.ServerSentinel.Model;
using log4net;
using Cysaren.DataModel.Database;
using NHibernate;
using System.Collections.Concurrent;

namespace Cysaren.ServerSentinel.Core.Sensors
{
    /// <summary>
    /// Base class for Sensors.
    /// </summary>
    [NHibernate.Mapping.Attributes.Key(1, Column = "Task_Id")]
    [SentinelObject]
    [JoinedSubclass(ExtendsType = typeof(ExecutionTask))]
    public partial class Sensor
        : ExecutionTask, IActivatable, ITimestamped, IDescriptive, IValidateSettings, IGroupSensor, INotifyPropertyChanged
    {
        public const int cDefaultIntValue = -1;
        private const string cPropertyComment = "Comment";
        /// <summary>
        /// Localization key for the value of <see cref="Sensor.Description"/>.
        /// </summary>
        public const string cPropertyDescription = "Description";
        /// <summary>
        /// Localization key for the value of <see cref="Sensor.Information"/>.
        /// </summary>
        protected const string cPropertyInformation = "Information";
        /// <summary>
        /// Passed to OnPropertyChanged by the CheckIntervalMillis setter.
        /// </summary>
        private const string cPropertyCheckInterval = "CheckInterval";
        /// <summary>
        /// Passed to OnPropertyChanged by the Rules setter after a real replacement of the list.
        /// </summary>
        private const string cPropertyRules = "Rules";
        /// <summary>
        /// Localization key for the value of <see cref="Sensor.SensorData"/>.
        /// </summary>
        public const string cPropertySensorData = "SensorData";
        /// <summary>
        /// Passed as the last TemplateEngineSource argument by Description, ShortSensor,
        /// SensorString and CountCurrentStatus.
        /// </summary>
        private const string cPropertySensor = "Sensor";
        private const string cPropertyShortSensor = "ShortSensor";
        /// <summary>
        /// Keys for the HTML summaries ShortSensorHTML and SensorStringHTML; the spelling must stay
        /// as it is wherever these keys are matched.
        /// </summary>
        public const string cPropertySensorHMTL = "SensorHTML";
        public const string cPropertyShortSensorHMTL = "ShortSensorHTML";
        private const string cPropertyExecuting = "Executing";
        /// <summary>
        /// The DependsOnSensor setter raises its change under a literal string with this same text.
        /// </summary>
        public const string cPropertyDependsOnSensor = "DependsOnSensor";

        /// <summary>
        /// Name of the variable containing the name of the Sensor.
        /// </summary>
        public const string cVariableSensorName = "Name";
        private const string cPropertyCountCurrentStatus = "CountCurrentStatus";

        #region Members

        /// <summary>
        /// Null when the sensor has no exclusion times; saves cascade to the referenced object.
        /// </summary>
        private ExclusionTimes m_ExclusionTimes = null;

        /// <summary>
        /// Can hold a value below the minimum, for instance after loading; the getter replaces it
        /// on read.
        /// </summary>
        private long m_CheckIntervalMillis;
        private byte[] m_Comment;
        private string m_Description;
        private SensorGroup m_Group;
        private Sensor m_DependsOnSensor;

        private string m_FilterValue;
        private string m_FilterProperty;
        private ConditionOperator m_FilterOperator;
        private bool m_FilterActive;

        /// <summary>
        /// Set when an async availability request is queued and cleared by the LastStatus setter;
        /// while it is set, refresh calls return early.
        /// </summary>
        private bool m_AvailabilityTaskInProgress;
        /// <summary>
        /// Set by SetAvailability and cleared by ResetAvailability. While false, the next refresh
        /// queues an availability request.
        /// </summary>
        private bool m_AvailabilityValid;
        private double? m_LastValidAvailability;
        private double? m_Availability;
        private DateTime? m_LastCheckTime;
        private bool m_SettingsValidDeactivateTest;
        private bool m_Executing;
        /// <summary>
        /// Holds the group that ParentGroup had before its latest assignment.
        /// </summary>
        private SensorGroup m_LastGroup;
        private SensorData m_SensorData;

        private readonly NotifyCollectionChangedEventHandler RulesCollectionChangedEventHandler;

        #endregion

        #region Events

        public event EventHandler<CheckEventArgs> BeforeCheckProbeConditions;
        public event EventHandler<CheckEventArgs> AfterCheckProbeConditions;
        public event EventHandler<ConditionEventArgs> BeforeCheckSensorConditions;
        public event EventHandler<ConditionEventArgs> AfterCheckSensorConditions;

        public event EventHandler CheckSkipped;
        public event EventHandler MonitorCheckSkipped;
        public event EventHandler DependencyCheckSkipped;
        public event SettingsChangedEventHandler AvailabilityInvalidated;

        #endregion

        #region Properties

        /// <summary>
        /// The Order_Index column keeps the list order of conditions in the MM_Sensor_Condition
        /// join table.
        /// </summary>
        [NHibernate.Mapping.Attributes.Key(1, Column = "Id_Sensor")]
        [NHibernate.Mapping.Attributes.List(0, Name = "Rules", Lazy = CollectionLazy.Extra, Cascade = "save-update, replicate", CollectionTypeType = typeof(NHibernate.Collection.Observable.ObservableListType<Condition>), Table = "MM_Sensor_Condition")]
        [Index(2, Column = "Order_Index")]
        [XmlIgnore]
        [ManyToMany(3, Column = "Id_Condition", ClassType = typeof(Condition), Lazy = RestrictedLaziness.Proxy)]
        public virtual IList<Condition> Rules
        {
            get
            {
                return m_Rules;
            }
            // Assigning the same reference returns without notifying. Otherwise the old list is
            // detached first, so it stops raising changes into this sensor. The new list is
            // attached only if it supports INotifyCollectionChanged; null is accepted. The
            // property change is raised only after a real replacement.
            protected set
            {
                if (m_Rules != value)
                {
                    if (m_Rules != null)
                    {
                        ((INotifyCollectionChanged)m_Rules).CollectionChanged -= RulesCollectionChangedEventHandler;
                    }
                    m_Rules = value;
                    if (m_Rules != null && m_Rules is INotifyCollectionChanged)
                    {
                        ((INotifyCollectionChanged)m_Rules).CollectionChanged += RulesCollectionChangedEventHandler;
                    }
                }
                else
                {
                    return;
                }
                OnPropertyChanged(cPropertyRules);
            }
        }
        [Visibility(Cysaren.DataModel.Attributes.Visibility.None)]
        [ManyToOne(0, Name = "ExclusionTimes", ClassType = typeof(ExclusionTimes), Cascade = "save-update, replicate")]
        [Browsable(false)]
        public virtual Cysaren.DataModel.Time.ExclusionTimes ExclusionTimes
        {
            get { return m_ExclusionTimes; }
            set { m_ExclusionTimes = value; }
        }

        [NHibernate.Mapping.Attributes.Property(Type = "Int64")]
        [Browsable(false)]
        public virtual long CheckIntervalMillis
        {
            // Reading can change state: a stored value below CheckIntervalMinimum is overwritten
            // with CheckIntervalDefaultMillis and returned, without a property-change event. For
            // example, with a minimum of 1000 and a stored 500, the getter keeps and returns the
            // default.
            get
            {
                if (m_CheckIntervalMillis < CheckIntervalMinimum)
                {
                    m_CheckIntervalMillis = CheckIntervalDefaultMillis;
                }
                return m_CheckIntervalMillis;
            }
            set
            {
                m_CheckIntervalMillis = value;
                OnPropertyChanged(cPropertyCheckInterval);
            }
        }

        #region Timestamp

        /// <summary>
        /// Stored as a binary blob and hidden from property grids and visibility-driven views.
        /// </summary>
        [NHibernate.Mapping.Attributes.Property(Type = "BinaryBlob")]
        [System.ComponentModel.Browsable(false)]
        [ReadOnly(true)]
        [Visibility(Cysaren.DataModel.Attributes.Visibility.None)]
        public virtual byte[] Comment
        {
            get { return m_Comment; }
            set { m_Comment = value; }
        }

        [LocalizedDescription(typeof(Sensor), Sensor.cPropertyDescription + ResourceHelper.cDescriptionSufffix)]
        [LocalizedDisplayName(typeof(Sensor), Sensor.cPropertyDescription)]
        [TemplateEngineSource(typeof(Sensor), Sensor.cPropertyDescription, cPropertySensor)]
        [Category("2 Sensor Properties")]
        [System.ComponentModel.Description("A short description of up to 255 characters")]
        [NHibernate.Mapping.Attributes.Property(Length = 255)]
        public virtual string Description
        {
            get
            {
                return m_Description;
            }
            // The value is cut to at most 255 characters to fit the mapped column length before
            // the change is reported.
            set
            {
                m_Description = StringExtensions.Truncate(value, 255);
                OnPropertyChanged(cPropertyDescription);
            }
        }

        [XmlIgnore]
        public virtual bool IsCancelled
        {
            get;
            set;
        }

        /// <summary>
        /// Maps the LastCheckTime column to a plain DateTime; the attribute marks LastCheckTime as
        /// its replacement.
        /// </summary>
        [System.Obsolete("Use LastCheckTime instead of this")]
        [XmlIgnore]
        [NHibernate.Mapping.Attributes.Property(Column = "LastCheckTime")]
        [Browsable(false)]
        protected internal virtual DateTime LastCheckTimeObsolete
        {
            get { return m_LastCheckTimeObsolete; }
            set { m_LastCheckTimeObsolete = value; }
        }

        /// <summary>
        /// Mapped to the ConsistencyTimeStamp column; a new sensor starts with the time it was
        /// constructed.
        /// </summary>
        [NHibernate.Mapping.Attributes.Property(Column = "ConsistencyTimeStamp")]
        [Browsable(false)]
        [XmlIgnore]
        public virtual DateTime Timestamp
        {
            get
            {
                return this.m_Timestamp;
            }
            set
            {
                this.m_Timestamp = value;
            }
        }

        #endregion

        #region NHibernate mappings

        [XmlIgnore]
        [ManyToOne(0, Name = "ParentGroup", Lazy = Laziness.Proxy, ClassType = typeof(SensorGroup), Cascade = "replicate")]
        public virtual SensorGroup ParentGroup
        {
            get { return m_Group; }
            // Every assignment first copies the current group into LastGroup, even when the same
            // group is assigned again; then LastGroup and ParentGroup end up equal. No
            // property-change event is raised here.
            set
            {
                LastGroup = m_Group;
                m_Group = value;
            }
        }

        [XmlIgnore]
        [Compare]
        [Visibility(Cysaren.DataModel.Attributes.Visibility.None)]
        [ManyToOne(0, Name = "DependsOnSensor", ClassType = typeof(Sensor), Lazy = Laziness.Proxy, Cascade = "replicate")]
        public virtual Sensor DependsOnSensor
        {
            get
            {
                return m_DependsOnSensor;
            }
            // Changes only when the reference differs. SerializableDependsOnSensor is kept in step
            // with the dependency's Id, or -1 when it is cleared.
            set
            {
                if (m_DependsOnSensor != value)
                {
                    SerializableDependsOnSensor = value != null ? value.Id : -1;
                    m_DependsOnSensor = value;
                    OnPropertyChanged("DependsOnSensor");
                }
            }
        }

        [Visibility(Cysaren.DataModel.Attributes.Visibility.None)]
        [NHibernate.Mapping.Attributes.Property(Length = 255)]
        [System.ComponentModel.Browsable(false)]
        public virtual string FilterValue
        {
            get
            {
                return m_FilterValue;
            }
            // Cut to at most 255 characters to fit its mapped column.
            set
            {
                m_FilterValue = StringExtensions.Truncate(value, 255);
            }
        }

        [Visibility(Cysaren.DataModel.Attributes.Visibility.None)]
        [NHibernate.Mapping.Attributes.Property(Length = 255)]
        [System.ComponentModel.Browsable(false)]
        public virtual string FilterProperty
        {
            get
            {
                return m_FilterProperty;
            }
            set
            {
                m_FilterProperty = value;
            }
        }

        /// <summary>
        /// Persisted through the custom SensorOperatorType NHibernate type.
        /// </summary>
        [Visibility(Cysaren.DataModel.Attributes.Visibility.None)]
        [System.ComponentModel.Browsable(false)]
        [NHibernate.Mapping.Attributes.Property(TypeType = typeof(SensorOperatorType))]
        public virtual ConditionOperator FilterOperator
        {
            get
            {
                return m_FilterOperator;
            }
            set
            {
                m_FilterOperator = value;
            }
        }

        [Visibility(Cysaren.DataModel.Attributes.Visibility.None)]
        [NHibernate.Mapping.Attributes.Property]
        [System.ComponentModel.Browsable(false)]
        public virtual bool FilterActive
        {
            get
            {
                return m_FilterActive;
            }
            set
            {
                m_FilterActive = value;
            }
        }

        #endregion

        #region ToString

        [LocalizedDescription(typeof(Sensor), Sensor.cPropertyShortSensor + ResourceHelper.cDescriptionSufffix)]
        [LocalizedDisplayName(typeof(Sensor), Sensor.cPropertyShortSensor)]
        [TemplateEngineSource(typeof(Sensor), Sensor.cPropertyShortSensor, cPropertySensor)]
        [XmlIgnore]
        [Cysaren.DataModel.Attributes.Visibility(Cysaren.DataModel.Attributes.Visibility.None)]
        public virtual string ShortSensor
        {
            // Builds one "DisplayName = value" line per short-sensor property, skipping empty
            // values; each line, the last included, ends in Environment.NewLine. For example, a
            // property shown as "Host" with value "srv1" yields "Host = srv1" plus a newline. With
            // no non-empty values the result is an empty string.
            get
            {
                StringBuilder stringBuilder = new StringBuilder();

                foreach (PropertyInfo property in SensorHelper.GetShortSensorProperties(GetType()))
                {
                    string template = string.Empty;
                    string value = TemplateEngineWrapper.GetFormattedValue(property, this).ToString();

                    if (string.IsNullOrEmpty(value))
                    {
                        continue;
                    }

                    template = ResourceHelper.GetDisplayName(property) + " = " + value;

                    stringBuilder.Append(template + Environment.NewLine);
                }

                return stringBuilder.ToString();
            }
        }

        [TemplateEngineSource(typeof(Sensor), Sensor.cPropertyShortSensorHMTL)]
        [TemplateEngineToolStripIcon(false)]
        [XmlIgnore]
        [Browsable(false)]
        [Cysaren.DataModel.Attributes.Visibility(Cysaren.DataModel.Attributes.Visibility.None)]
        public virtual string ShortSensorHTML
        {
            // The same property list and skipping as ShortSensor, but each name is bold and each
            // entry ends with <br/>, all inside an html/body wrapper.
            get
            {
                StringBuilder stringBuilder = new StringBuilder();

                stringBuilder.Append("<html><body>");
                IList<PropertyInfo> properties = SensorHelper.GetShortSensorProperties(GetType());

                foreach (PropertyInfo property in properties)
                {
                    string template = string.Empty;
                    string value = TemplateEngineWrapper.GetFormattedValue(property, this).ToString();
                    if (string.IsNullOrEmpty(value))
                    {
                        continue;
                    }

                    template = "<b>" + ResourceHelper.GetDisplayName(property) + "</b> = " + value;

                    stringBuilder.Append(template + "<br/>");
                }

                stringBuilder.Append("</body></html>");

                return stringBuilder.ToString();
            }
        }

        [Cysaren.TemplateEngine.TemplateEngineSource(typeof(Sensor), Sensor.cPropertySensor, cPropertySensor)]
        [LocalizedDisplayName(typeof(Sensor), Sensor.cPropertySensor)]
        [LocalizedDescription(typeof(Sensor), Sensor.cPropertySensor + ResourceHelper.cDescriptionSufffix)]
        [Browsable(false)]
        [XmlIgnore]
        [Cysaren.DataModel.Attributes.Visibility(Cysaren.DataModel.Attributes.Visibility.None)]
        public virtual string SensorString
        {
            get
            {
                return ToString();
            }
        }

        [TemplateEngineSource(typeof(Sensor), Sensor.cPropertySensorHMTL)]
        [TemplateEngineToolStripIcon(false)]
        [Browsable(false)]
        [XmlIgnore]
        [Cysaren.DataModel.Attributes.Visibility(Cysaren.DataModel.Attributes.Visibility.None)]
        public virtual string SensorStringHTML
        {
            // Exposes the table row built by ToHtml to the template engine.
            get
            {
                return ToHtml();
            }
        }

        [LocalizedDisplayName(typeof(Sensor), Sensor.cPropertyCountCurrentStatus)]
        [LocalizedDescription(typeof(Sensor), Sensor.cPropertyCountCurrentStatus + ResourceHelper.cDescriptionSufffix)]
        [TemplateEngineSource(typeof(Sensor), Sensor.cPropertyCountCurrentStatus, cPropertySensor)]
        [XmlIgnore]
        [Cysaren.DataModel.Attributes.Visibility(Cysaren.DataModel.Attributes.Visibility.None)]
        public virtual string CountCurrentStatus
        {
            get
            {
                // The count comes from ConfiguredObjects and is formatted with the current
                // culture.
                return ConfiguredObjects.GetCurrentStatusCount(this).ToString(CultureInfo.CurrentCulture);
            }
        }

        #endregion

        #region Serialization

        public virtual long SerializableDependsOnSensor
        {
            get
            {
                return m_SerializableDependsOnSensor;
            }
            set
            {
                m_SerializableDependsOnSensor = value;
            }
        }


        /// <summary>
        /// Copies Rules into a new array in list order, so resizing the array does not affect
        /// Rules; the Condition objects themselves are shared.
        /// </summary>
        public virtual Condition[] SerializableRules
        {
            get
            {

                Condition[] rulesArray = new Condition[Rules.Count];
                int counter = 0;
                foreach (Condition rule in Rules)
                {
                    rulesArray[counter++] = rule;
                }

                return rulesArray;
            }
            // A null array is ignored and the existing rules stay. Otherwise a fresh list is
            // assigned through the Rules setter, so the change handler is attached and a property
            // change is raised. Each Add then fires the collection handler again.
            set
            {
                if (value == null)
                {
                    return;
                }

                Rules = new ObservableCollection<Condition>();
                for (int counter = 0; counter < value.Length; counter++)
                {
                    Condition rule = (Condition)value[counter];
                    Rules.Add(rule);
                }
            }
        }

        public virtual long SerializableGroup
        {
            // Caches ParentGroup.Id only while the field is still -1, so a later group change is
            // not reflected. For example, after reading 7 from group 7, a move to group 9 still
            // returns 7 until the setter assigns a new value.
            get
            {
                if (m_SerializableGroup == -1)
                {
                    if (ParentGroup != null)
                    {
                        m_SerializableGroup = ParentGroup.Id;
                    }
                    else
                    {
                        m_SerializableGroup = -1;
                    }
                }
                return m_SerializableGroup;
            }
            set
            {
                m_SerializableGroup = value;
            }
        }

        #endregion

        #region Availability

        #region Properties

        protected virtual bool SuppressExecution
        {
            // Execution is suppressed when the sensor is dependent or inside its exclusion times.
            // The dependency is checked first, so the exclusion-time check is skipped for
            // dependent sensors.
            get
            {
                if (IsDependent())
                {
                    return true;
                }
                if (IsWithinExclusionTimes())
                {
                    return true;
                }
                return false;
            }
        }

        #endregion

        #region Other

        /// <summary>
        /// Returns the localized display name of the runtime type, not the CLR full type name.
        /// </summary>
        public virtual string TypeFullname
        {
            get
            {
                return ResourceHelper.GetDisplayName(GetType());
            }
        }

        #endregion

        #endregion

        #endregion
    }
}
