/*
 * Defines an SNMP sensor that is stored as an NHibernate joined subclass of Sensor and whose data
 * type is generated from the shape of its SNMP results. Each instance hooks the base check and
 * condition events so that results are persisted and conditions are evaluated, and the static
 * constructor starts one shared listener for the type. A result string is turned into a
 * GeneratedValueList whose keys and types are hashed into a class specifier, and CodeGenerator
 * builds a matching SnmpSensorData subclass from it. The SensorData getter and
 * GetLastPersistedSensorData swap plain SnmpSensorData for generated instances.
 * ValidateNetworkFilter checks "address/prefix" filters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Cysaren.DataModel.Conditions;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.DataModel.Attributes;
using NHibernate.Mapping.Attributes;
using System.ComponentModel;
using Cysaren.DataModel.Utils;
using Cysaren.DataModel.CodeGeneration;
using Cysaren.DataModel.Sensors.Snmp;
using Cysaren.DataModel.Service;
using System.Xml.Serialization;
using System.Net;
using System.IO;
using Cysaren.DataModel.Sensors;

namespace Cysaren.ServerSentinel.NetworkLibrary.Sensors
{
    [JoinedSubclass(0, ExtendsType = typeof(Cysaren.ServerSentinel.Core.Sensors.Sensor))]
    [Visibility(Visibility.Hidden)]
    [Key(1, Column = "Sensor_Id")]
    public partial class SnmpSensor : Cysaren.ServerSentinel.Core.Sensors.Sensor, INotifyPropertyChanged, IPerformCheckToCreateData, IUseCodeGeneration
    {

        #region Initialisation

        public SnmpSensor()
        {
            // Every instance subscribes its own handlers to the base-class events, so the
            // persistence and condition flags below take effect for each sensor without further
            // setup.
            BeforeCheck += OnSensorSnmpBeforeCheck;
            AfterCheck += OnAfterCheck;
            AfterPersistCheck += OnSensorSnmpAfterPersist;
            BeforeCondition += OnSensorSnmpBeforeCondition;
            AfterCondition += OnSensorSnmpAfterCondition;
        }

        private void OnAfterCheck(object pSender, CheckEventArgs pArgs)
        {
            // Marks every completed check for persistence.
            pArgs.PersistResult = true;
        }

        static SnmpSensor()
        {
            // Runs once, before the first instance is created or a static member is used, so the
            // shared listener is started before any SNMP sensor exists.
            StaticSnmpSensor.StartListener();
        }
        #endregion

        #region StartClassSpecification ----------


        public virtual SnmpSensorData StartClassSpecifikation(string pResult)
        {
            // Only the first result seen becomes the stored specification; later calls keep it,
            // although the specifier below is still built from the current result.
            if(string.IsNullOrEmpty(ClassSpecification))
            ClassSpecification = pResult;

            var classSpec = CreateClassSpecifier(new GeneratedValueList(pResult));
            SnmpSensorData sensorData;
            if (classSpec != null)
            {
                // The generated subclass instance is created first, and ApplyData then fills its
                // properties with the values parsed from the result.
                sensorData = CodeGenerator.Instance.CreateSensorDataInstance(classSpec, this) as SnmpSensorData;
                classSpec.ApplyData(sensorData, classSpec.PropertyDefinitionData);
            }
            else
            {
                sensorData = CreateSensorData() as SnmpSensorData;
            }
            // The raw result string is kept on the data object; the SensorData getter treats a
            // non-null Result as the sign that a generated type can be built.
            sensorData.Result = pResult;
            return sensorData;

        }

        /// <summary>Separators of the hashed specification, as GeneratedValue and GeneratedValueList write it.</summary>
        private const string IContainUserControlTypeNameString = GeneratedValue.cSeparator;
        private const string GeneratedValueTerminatorString = GeneratedValueList.cSeparator;

        /// <summary>
        /// The hash input holds only each value's Key and Type, in list order, so results with the
        /// same keys and types but different values map to the same specifier name. A list of two
        /// entries gives the string k1 + sep + t1 + term + k2 + sep + t2 + term.
        /// </summary>
        public static ClassSpecifierSnmp CreateClassSpecifier(GeneratedValueList pMessage)
        {
            using (var md5 = System.Security.Cryptography.MD5.Create())
            {
                // set the initial hash calculation;
                md5.Initialize();
                string s = string.Empty;
                foreach (var generatedValue in pMessage)
                {
                    s = s + generatedValue.Key + IContainUserControlTypeNameString + generatedValue.Type + GeneratedValueTerminatorString;
                }

                // ASCII encoding turns any non-ASCII character into '?' before hashing.
                var res = md5.ComputeHash(new System.Text.ASCIIEncoding().GetBytes(s));
                // HashSize >> 3 is 128 / 8 = 16 bytes. This only sets the initial capacity, and
                // the builder grows to hold the 32 hex characters that follow.
                var littleBuilder = new System.Text.StringBuilder(Cysaren.ServerSentinel.NetworkLibrary.Properties.Resources.ClassspecifierPrefix.Length + 1 + (md5.HashSize >> 3));
                littleBuilder.Append(Cysaren.ServerSentinel.NetworkLibrary.Properties.Resources.ClassspecifierPrefix);
                foreach (byte b in res)
                    littleBuilder.Append(string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0:x2}", b));

                // The hashed name identifies the generated type, and the list's string form is
                // passed along as its definition.
                return new ClassSpecifierSnmp(littleBuilder.ToString(), pMessage.ToString());
            }
        }

        /// <summary>
        /// Returns the ClassSpecifier for this Instance.
        /// </summary>
        public virtual IClassSpecifier ClassSpecifier
        {
            // Computed again on every get from the stored specification, or from an empty list
            // when none has been stored yet.
            get
            {
                GeneratedValueList sampleData = new GeneratedValueList();
                if (!string.IsNullOrEmpty(ClassSpecification))
                    sampleData = new GeneratedValueList(ClassSpecification);

                return CreateClassSpecifier(sampleData);
            }
        }
        #endregion
        public override Cysaren.ServerSentinel.Core.Sensors.SensorData CreateSensorData()
        {
            var classSpec = ClassSpecifier;
            // Builds the generated data type for this sensor's stored specification.
            return classSpec != null?
                CodeGenerator.Instance.CreateSensorDataInstance(classSpec, this) : new SnmpSensorData();
        }
        public override Condition CreateDefaultCondition()
        {
            var relation = new ConditionRelation();
            relation.Name = Condition.DefaultConditionName;
            relation.Description = String.Format(System.Globalization.CultureInfo.CurrentCulture, Condition.DefaultConditionDescription,
                                                 this.Name, GetType().Name);
            relation.PropertyName = Cysaren.ServerSentinel.Core.Sensors.SensorData.cPropertySensorStatus;
            // The default condition compares SensorStatus <= WARNING and sends the default mail
            // action when it matches.
            relation.Operator = ConditionOperator.LessEqualThan;
            relation.Value = SensorStatus.WARNING.ToString();
            relation.AssociatedActions.Add(DefaultConfiguration.DefaultMailAction);
            return relation;
        }
        protected override List<SensorData> GetLastPersistedSensorData(NHibernate.ISession pSession, int pNumber, Type pSensorDataType)
        {
            // Always queries SnmpSensorData, whatever type the caller passed.
            var results = base.GetLastPersistedSensorData(pSession, pNumber, typeof(SnmpSensorData));
            if (results.Count > 0)
            {
                var parsedResults = new List<SensorData>();
                foreach (SensorData snmpSensorData in results)
                {
                    var snmpData = snmpSensorData as SnmpSensorData;
                    if (snmpData != null)
                    {
                        // Loaded rows are converted to their generated type. Rows that are not
                        // SnmpSensorData, or whose conversion gives no SnmpSensorData, are
                        // dropped, so the list can be shorter than pNumber.
                        var res = snmpData.GenerateInterface() as SnmpSensorData;
                        if (res != null)
                        {
                            parsedResults.Add(res);
                        }
                    }

                }
                return parsedResults;
            }
            return results;
        }

        #region IUseCodeGeneration Members
        /// <summary>
        /// Returns the list of serialization _types that are required 
        /// to serialize class instances containing this type,
        /// or null, if no additional serialization _types are required.
        /// </summary>
        public static Type[] AdditionalSerializationTypes
        {
            get
            {
                // A new array is built on each call, holding the four SNMP data-model types.
                return new Type[] { typeof(Cysaren.DataModel.Sensors.Snmp.SnmpSensor_Trap), typeof(Cysaren.DataModel.Sensors.Snmp.SnmpSensor_TrapFilter),
                typeof(Cysaren.DataModel.Sensors.Snmp.SnmpSensor_MibObject), typeof(Cysaren.DataModel.Sensors.Snmp.SnmpSensor_SnmpData)};

            }
        }
        #endregion

        #region IPerformCheckToCreateData Members
        protected static bool IsService
        {
            get
            {
                // A test environment is treated as running as a service.
                return SnmpUtils.IsTestEnvironment() ? true : WatchConfig.IsService;
            }
        }
        #endregion

        #region --------------------- Properties --------------------------------

        /// <summary>
        /// Empty by default; subclasses may assign their own hint resource paths.
        /// </summary>
        protected string[] m_SettingsHints = new string[] { };

        private bool m_SupressPropertyChangedEvents = false;

        private bool m_InitialStartup = true;
        private ListenMode m_ListenMode;

        /// <summary>
        /// This Property is needed to use also a client created class and is used read only from the CreateInstance-Function.
        /// </summary>
        [Browsable(false), XmlIgnore]
        public virtual SnmpSensorData SnmpSensorData
        {
            get
            {
                // A direct cast: it throws if the current data is some other SensorData type.
                return (SnmpSensorData)SensorData;
            }
        }

        [XmlIgnore]
        public override Cysaren.ServerSentinel.Core.Sensors.SensorData SensorData
        {
            get
            {
                // The lock makes the read and the possible replacement of base data a single step
                // for concurrent callers.
                lock (SensorDataLock)
                {
                    var snmpData = base.SensorData as SnmpSensorData;
                    // Data without a result cannot be generated yet, so the base value is returned
                    // unchanged.
                    if (snmpData == null || snmpData.Result == null)
                        return base.SensorData;
                    // Already generated: returned as is, so later reads skip regeneration.
                    if (snmpData.GetType().IsSubclassOf(typeof(SnmpSensorData)))
                        return snmpData;
                    var generated = snmpData.GenerateInterface() as SnmpSensorData;
                    if (generated == null)
                        return base.SensorData;
                    // Caches the generated instance so the next get takes the subclass shortcut
                    // above.
                    base.SensorData = generated;
                    return generated;
                }
            }
            set { base.SensorData = value; }
        }

        [Visibility(Visibility.Hidden)]
        [Property(Length = 1024)]
        [Browsable(false)]
        public virtual string ClassSpecification
        {
            get { return m_ClassSpecification; }
            // Truncated to the 1024-character mapped column length.
            set { m_ClassSpecification = value.Truncate(1024); }
        }
        private string m_ClassSpecification;

        /// <summary>
        /// Gets or Sets the property to control if the propertychanged events should be fired or not.
        /// </summary>
        /// <remarks>In case of massive changes to the Instance, internal handling of this should be locked.</remarks>
        public virtual bool SupressPropertyChangedEvents
        {
            get { return m_SupressPropertyChangedEvents; }
            set { m_SupressPropertyChangedEvents = value; }
        }

        /// <summary>Gets the hints for configuring the sensor.
        /// These are paths to Resource names holding the help text for P:Jam.ServerSentinel.UserInterface.Controls.SensorSettingControl.HintText
        ///</summary>
        [XmlIgnore]
        public override IEnumerable<string> SettingsHints
        {
            get
            {
                return m_SettingsHints;
            }
        }
        [XmlIgnore]
        public virtual ListenMode ListenMode
        {
            get { return m_ListenMode; }
            set { m_ListenMode = value; }
        }
        [XmlIgnore]
        public virtual bool InitialStartup
        {
            get { return m_InitialStartup; }
            set { m_InitialStartup = value; }
        }

        #endregion

        #region AfterCheck / AfterPersistCheck  Logic

        private void OnSensorSnmpBeforeCheck(object pSender, EventArgs pArgs)
        {
            // nothing to do here
        }

        protected virtual void OnSensorSnmpAfterPersist(object pSender, CheckEventArgs pArgs)
        {
            pArgs.PersistResult = true;
        }

        #endregion

        #region condition Logic

        private void OnSensorSnmpBeforeCondition(object pSender, ConditionEventArgs pArgs)
        {
            // Lets the condition phase run for every check.
            pArgs.ProcessConditions = true;
        }

        private void OnSensorSnmpAfterCondition(object pSender, ConditionEventArgs pArgs)
        {
            pArgs.PersistResult = true;
        }

        #endregion



        public static bool ValidateNetworkFilter(string pNetworkFilter)
        {
            if (pNetworkFilter == null)
            {
                return false;
            }
            try
            {
                // Split always yields at least one part, so parts[0] exists even when there is no
                // "/".
                string[] parts = pNetworkFilter.Split('/');
                IPAddress ipaddress;
                if (!IPAddress.TryParse(parts[0], out ipaddress))
                {
                    return false;
                }
                long mask = 0xFFFFFFFF;
                if (parts.Length > 1)
                {
                    int maskLength = int.Parse(parts[1], System.Globalization.CultureInfo.CurrentCulture);
                    // A prefix of 24 shifts all ones left by 8, giving 0xFFFFFF00. A prefix of 0
                    // is handled separately and gives an empty mask.
                    mask = maskLength == 0 ? 0 : unchecked((uint)-1 << (32 - maskLength));
                }
                byte[] addressBytes = ipaddress.GetAddressBytes();
                for (int i = 0; i < addressBytes.Length; i++)
                {
                    // Byte i takes its mask bits from position (length - 1 - i) * 8. For IPv4,
                    // byte 0 uses bits 24 to 31, and with /24 the last byte gets mask 0x00, so any
                    // nonzero value there fails.
                    int maskPart = unchecked((int)(0xFF & (mask >> ((addressBytes.Length - 1 - i) * 8))));
                    int addressPart = addressBytes[i];

                    if ((addressPart & ~maskPart) != 0)
                    {
                        return false;
                    }
                }
            }
            catch (FormatException)
            {
                // A prefix that is not an integer makes int.Parse throw, and the filter is
                // rejected.
                return false;
            }
            return true;
        }
    }
}
