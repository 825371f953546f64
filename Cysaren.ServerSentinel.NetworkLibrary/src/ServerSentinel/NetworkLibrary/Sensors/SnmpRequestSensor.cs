/*
 * Configures and runs a sensor that reads a chosen set of OID values from an SNMP agent and turns
 * the answers into generated sensor data. Check sends the whole OidList through
 * SnmpMethods.GetValueByOidList and rewrites each answer into a key/value pair. It then builds a
 * typed SnmpSensorData instance and stores the pair list as that instance's Result text. After
 * persisting, OnSensorSnmpAfterPersist reads that text back and writes one OID reference row per
 * value. AddItemToOidList and RemoveItemFromOidList edit the list, drop conditions that depend on
 * a removed value, and re-run Check so the data follows the list. Connection and SNMPv3 settings
 * live in plain fields plus two lazily created NetworkCredentials objects, and SettingsInvalid
 * validates the agent address.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Cysaren.DataModel;
using Cysaren.DataModel.Attributes;
using System.Xml.Serialization;
using Cysaren.DataModel.Actions;
using Cysaren.DataModel.CodeGeneration;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Net;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.Sensors.Snmp;
using Cysaren.DataModel.Service;
using Cysaren.DataModel.Snmp;
using Cysaren.DataModel.Utils;
using Cysaren.ServerSentinel.Core;
using Cysaren.TemplateEngine;
using NHibernate.Mapping.Attributes;
using Cysaren.ServerSentinel.Core.Group;
using SnmpSource;

namespace Cysaren.ServerSentinel.NetworkLibrary.Sensors
{
	/// <summary>
	/// Implements a sensor that requests the values of SNMP OIDs from an agent.
	/// </summary>
	[SentinelObject(Group = SensorGroupEnum.SNMP, HelpUrl="Sensors_SnmpRequestSensor.html")]
	[SensorEditor(typeof(DataModel.Sensors.Snmp.Controls.EditSensorRequest))]
	[Key(1, Column = "SnmpSensor_Id")]
	[JoinedSubclass(0, ExtendsType = typeof(SnmpSensor))]
    public class SnmpRequestSensor : SnmpSensor, IAuthenticate, IProvideInitialSetup, INotifyPropertyChanged
	{
		#region Variables
		/// <summary>
		/// Name of the IP property
		/// </summary>
		public const string cPropertyIP = "IP";
		/// <summary>
		/// Name of the Xml Property for the Port
		/// </summary>
		public const string cPropertyPort = "Port";
		/// <summary>
		/// Name of the Xml Property for the Community
		/// </summary>
		public const string cPropertyCommunity = "Community";
		/// <summary>
		/// Name of the Xml Property for the SNMP Version
		/// </summary>
		public const string cPropertyVersion = "Version";
		/// <summary>
		/// Name of the Xml Property for the Encryption Method
		/// </summary>
        public const string cPropertyEncryptionMethod = "EncryptionMethod";
        /// <summary>
        /// Name of the Xml Property for the Encryption Passwort
        /// </summary>
        public const string cPropertyEncryptionPassword = "EncryptionPasswort";
        /// <summary>
        /// Namne of the XML Property for the Authentication Passwort
        /// </summary>
        public const string cPropertyAuthenticationPassword = "AuthenticationPasswort";
        /// <summary>
		/// Name of the Xml Property for the Authentication Method
		/// </summary>
        public const string cPropertyAuthenticationMethod = "AuthenticationMethod";
        /// <summary>
        /// Name of the Xml Property for the Security Level
        /// </summary>
        public const string cPropertySecurityLevel = "SecurityLevel";
		/// <summary>
		/// Name of the Xml Property for the Context Name
		/// </summary>
		public const string cPropertyContextName = "ContetxtName";

        /// <summary>
        /// Name of the Xml Property for the Username
        /// </summary>
        public const string cPropertyUserName = "Username";
		/// <summary>
		/// Name of the Xml Property for the Oid
		/// </summary>
		public const string cPropertyOid = "Oid";
        /// <summary>
        /// Name of the Property for the Persistence
        /// </summary>
        public const string cPropertyClassSpecification = "ClassSpecification";

        /// <summary>
        /// Backing fields for the public settings below; the string fields may hold null, which
        /// their getters replace with an empty string on first read, so callers never receive null.
        /// </summary>
        private string m_IP;
        private int m_Port;
        private string m_Community;
        private SnmpVersion m_Version;
        private string m_Username = string.Empty;
        /// <summary>
        /// Backing list for OidList; it is created lazily by the getter and replaced as a whole by
        /// the OidList setter.
        /// </summary>
        private IList<SnmpSensor_SnmpData> m_Oid;
        /// <summary>
        /// Credential holders for the encryption and authentication passwords; PasswordEncryption
        /// and PasswordAuthentication create them on first access, so the password accessors never
        /// dereference null.
        /// </summary>
        private NetworkCredentials m_NetworkCredentialsEnc;
        private NetworkCredentials m_NetworkCredentialsAuth;
        private EncryptionsMethod m_EncryptionMethod;
        private AuthenticationMethod m_AuthenticationMethod;
        private string m_ContextName;
        private SnmpV3AuthenticationEncryptionFlags m_SecurityLevel;
        /// <summary>
        /// One logger shared by all instances; CheckDestination uses it to record failed
        /// discoveries.
        /// </summary>
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof(SnmpRequestSensor));
        #endregion
		/// <summary>
		/// Constructor.
		/// </summary>
		public SnmpRequestSensor()
		{
			// Runs once per new instance, before any setting is assigned; Check later resolves
			// answer values through MIBAccess.
			MIBUtils.StartParsing();
		}

		#region Methods
		/// <summary>
		/// Method to remove an OID added ro the OID List
		/// </summary>
		/// <param name="pItemOID">OID which is to remove</param>
		/// <param name="pItemName">Name of the OID</param>
		public virtual void RemoveItemFromOidList(string pItemOID, string pItemName)
		{
            
            // Affected conditions are collected first and removed in a second pass, because
            // removing from Rules while enumerating it would invalidate the enumerator.
            IList<Cysaren.DataModel.Conditions.ConditionRelation> lAffected = new List<Cysaren.DataModel.Conditions.ConditionRelation>();
            try
            {
                foreach (Cysaren.DataModel.Conditions.Condition currRelation in Rules)
                {
                    // Every rule is cast to ConditionRelation. A rule counts as affected when its
                    // PropertyName equals either the display name or the dotted OID, so a
                    // condition written against either form is caught.
                    Cysaren.DataModel.Conditions.ConditionRelation r = (Cysaren.DataModel.Conditions.ConditionRelation)currRelation;

                    if (r.PropertyName.Equals(pItemName) || r.PropertyName.Equals(pItemOID))
                    {
                        lAffected.Add(r);
                    }
                }
                if (lAffected != null)
                {
                    if (lAffected.Count > 0)
                    {
                        // Asks the user before deleting dependent conditions. Any answer but Yes
                        // returns early and leaves both the conditions and the OID in place, but
                        // the finally block below still runs Check.
                        DialogResult result = MessageBox.Show(Cysaren.ServerSentinel.NetworkLibrary.Properties.Resources.OneOfTheConditionIsAffected, Cysaren.ServerSentinel.NetworkLibrary.Properties.Resources.RemovedOID, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                        if (result != DialogResult.Yes)
                        {
                            return;
                        }
                        foreach (Cysaren.DataModel.Conditions.ConditionRelation r in lAffected)
                        {
                            Rules.Remove(r);
                        }
                    }
                }

                // Only the first entry whose ObjectIdentifier equals pItemOID is removed; the name
                // is not compared here.
                foreach (var lItem in OidList)
                {
                    if (lItem.ObjectIdentifier.Equals(pItemOID))
                    {
                        // The break right after Remove is required, because continuing a foreach
                        // over a list that was just modified would throw.
                        OidList.Remove(lItem);

                        OnPropertyChanged(cPropertyOid);
                        break;
                    }
                }
            }
            finally
            {
                // Runs on every exit path, including the cancelled dialog, so the sensor data is
                // rebuilt from the current list. Any exception from Check is swallowed and
                // replaced by an empty SnmpSensorData.
                try
                {
                    Check();
                }
                catch (Exception) { SensorData = new SnmpSensorData(); }
            }
		}

		/// <summary>
		/// Method to add an OID  to OID List
		/// </summary>
		/// <param name="pItem">Item which is added</param>
		public virtual void AddItemToOidList(SnmpSensor_SnmpData pItem)
		{
			// An entry whose ObjectIdentifier already exists is ignored silently: nothing is
			// added, no change event is raised and Check is not run. Entries with the same name
			// but a different OID are still added.
			foreach (SnmpSensor_SnmpData lItem in OidList)
			{
				if (lItem.ObjectIdentifier.Equals(pItem.ObjectIdentifier))
				{
					return;
				}
			}
			OidList.Add(pItem);

            OnPropertyChanged(cPropertyOid);

			// Re-runs Check so SensorData matches the enlarged list, and an exception replaces
			// SensorData with an empty SnmpSensorData. A Failed result is not an exception, so in
			// that case SensorData keeps its previous value.
			try
			{
				Check();
			}
            catch (Exception) { SensorData = new SnmpSensorData(); }
        }

		
		/// <summary>
		/// Checks whether the destination answers an SNMPv3 discovery
		/// </summary>
		/// <param name="pDestinationIP">IP to check</param>
		/// <param name="pDestinationPort">Port to check</param>
		/// <param name="pDestinationUsername">User to check</param>
        public virtual void CheckDestination(string pDestinationIP, int pDestinationPort, string pDestinationUsername)
        {
            // Only tests that an SNMPv3 discovery succeeds against the given address, port and
            // user; the sensor's own stored settings are not read.
            try
            {
                SnmpPdu.V3Discover(pDestinationIP, pDestinationPort, pDestinationUsername, 1000);
            }
            catch (Exception ex)
            {
                // Any failure is logged and rethrown as DestinationFailedException, whose text is
                // the original message with a prefix; the original exception is not attached as
                // the inner exception.
                logger.ErrorFormat("SNMPv3 discovery of the destination failed: {0}", ex.Message);
                throw new DestinationFailedException("Destination check failed: " + ex.Message);
            }
        }

        /// <summary>
        /// Method which call the methods to set the initial settings of the class.
        /// </summary>
        public virtual void SetupInitialValues()
        {
            // Defaults come from string resources. Port and version are parsed as integers with
            // the current culture, so a non-numeric resource makes Convert.ToInt32 throw here.
            // SnmpUtils maps the method names and the version number to their enum values.
            Port = Convert.ToInt32(Cysaren.ServerSentinel.NetworkLibrary.Properties.Resources.SNNPDefaultPort, System.Globalization.CultureInfo.CurrentCulture);
            Username = Cysaren.ServerSentinel.NetworkLibrary.Properties.Resources.SNMPDefaultUser;
            ContextName = Cysaren.ServerSentinel.NetworkLibrary.Properties.Resources.SNMPDefaultContextName;
            EncryptionPassword = Cysaren.ServerSentinel.NetworkLibrary.Properties.Resources.SNMPDefaultEncPasswort;
            EncryptionMethod = Cysaren.DataModel.Sensors.Snmp.SnmpUtils.GetEncMethod(Cysaren.ServerSentinel.NetworkLibrary.Properties.Resources.SNMPDefaultEncMethod);
            Community = Cysaren.ServerSentinel.NetworkLibrary.Properties.Resources.SNMPDefaultCommunity;
            SnmpVersion = Cysaren.DataModel.Sensors.Snmp.SnmpUtils.GetVersion(Convert.ToInt32(Cysaren.ServerSentinel.NetworkLibrary.Properties.Resources.SNMPDefaultVersion, System.Globalization.CultureInfo.CurrentCulture));
            AuthenticationPassword = Cysaren.ServerSentinel.NetworkLibrary.Properties.Resources.SNMPDefaultAuthPasswort;
            AuthenticationMethod = Cysaren.DataModel.Sensors.Snmp.SnmpUtils.GetAuthMethod(Cysaren.ServerSentinel.NetworkLibrary.Properties.Resources.SNMPDefaultAuthMethod);
            IP = Cysaren.ServerSentinel.NetworkLibrary.Properties.Resources.LocalHost;
            // Replaces any existing OID list with an empty one, so a sensor set up this way gets
            // the EmptyList failure from Check until an OID is added.
            OidList = new List<SnmpSensor_SnmpData>();
            this.InitialStartup = true;
        }

        /// <summary>
        /// Migrates the database schema to the most actual version
        /// </summary>
        /// <param name="pIConfigureNHibernate">Configuration used to alter the table</param>
        /// <param name="pSession">Session of the database</param>
        [Description("Migrates the database schema to the most actual version")]
        public static void MigrateSchema(Cysaren.DataModel.DbSettings.IConfigureNHibernate pIConfigureNHibernate, NHibernate.ISession pSession)
        {
            // Static and independent of any instance. Changes the ClassSpecification column of the
            // SnmpSensor table, which receives the serialized value list in Check, to a string
            // type of length 1073741823.
            pIConfigureNHibernate.AlterTable(pSession, "SnmpSensor", cPropertyClassSpecification, new NHibernate.SqlTypes.SqlType(System.Data.DbType.String, 1073741823));
        }
		#endregion

		#region overriden from SnmpSensor

        /// <summary>
        /// Writes the OID references of the result after persisting
        /// </summary>
        /// <param name="pSender">Sender of the event</param>
        /// <param name="pArgs">Arguments of the check</param>
        protected override void OnSensorSnmpAfterPersist(object pSender, CheckEventArgs pArgs)
        {
            GeneratedValueList results = null;
            // Sets both persistence flags on the event arguments before the reference rows are
            // written.
            pArgs.PersistResult = true;
            pArgs.PersistDirectly = true;
            // Parses the Result text, which Check set from GeneratedValueList.ToString, back into
            // key/type pairs. Each pair becomes an OID reference row tied to SensorData.Id, so
            // this relies on SensorData already having its id.
            results = new GeneratedValueList(SnmpSensorData.Result);

            foreach (var currGeneratedValue in results)
            {
                SnmpSensor_OIDReference entry = new SnmpSensor_OIDReference(currGeneratedValue.Key, currGeneratedValue.Type, SensorData.Id);
                OIDReferenceAccess.WriteEntryInDB(entry);
            }
        }

		/// <summary>
		/// Checks the destination of the sensor.
		/// </summary>
        public override CheckResult Check()
        {
            IList<SnmpSensor_SnmpData> resultList = null;
            // An empty list short-circuits to a Failed result before any request is sent, and
            // SensorData is left untouched.
            if (OidList.Count == 0)
            {
                return new DataModel.Sensors.CheckResult(Cysaren.ServerSentinel.NetworkLibrary.Properties.Resources.EmptyList, SensorStatus.ERROR);
            }
            try
            {
                // An SnmpException becomes a Failed result carrying its message and inner
                // exception. Any other exception propagates to the caller, where AddItemToOidList
                // and RemoveItemFromOidList replace SensorData with an empty instance.
                resultList = SnmpMethods.GetValueByOidList(this);
            }
            catch (SnmpException ex)
            {
                return new DataModel.Sensors.CheckResult(ex.Message, ex.InnerException, SensorStatus.ERROR);
            }
            // Clears the Result of the current data before the new list is built; the fresh
            // instance created below then replaces SensorData.
            this.SnmpSensorData.Result = string.Empty;
            GeneratedValueList list = new GeneratedValueList();
            String neutralKey;
            String neutralValue;
            String value;
            foreach (var snmpSensor_SnmpData in resultList)
            {
                // Dots in the OID become underscores to form the value key; for example,
                // 1.3.6.1.2.1.1.5.0 becomes 1_3_6_1_2_1_1_5_0.
                neutralKey =  snmpSensor_SnmpData.ObjectIdentifier.Replace('.','_');
                neutralValue = snmpSensor_SnmpData.Value;
                // The answer's value is passed to MIBAccess.GetNameByOid; a value the MIB names (an
                // OID) is replaced by that name, any other value is kept. It is stored with the
                // answer's DataType.
                value = MIBAccess.GetNameByOid(neutralValue);
                if (string.IsNullOrEmpty(value))
                {
                    value = neutralValue;
                }
                neutralValue = value;
                list.Add(new GeneratedValue(neutralKey, neutralValue, snmpSensor_SnmpData.DataType));
            }
            // ClassSpecification is set only once, from the first successful result; later checks
            // with a changed list do not overwrite it.
            if (string.IsNullOrEmpty(ClassSpecification))
            {
                ClassSpecification = list.ToString();
            }
            Cysaren.DataModel.Sensors.Snmp.ClassSpecifierSnmp snmpClassSpecifierToUse;
            SnmpSensorData lResultingSnmpSensorData;
            // If CreateClassSpecifier returns a specifier, CodeGenerator generates the data object
            // from it and ApplyData fills it. Otherwise the sensor's CreateSensorData is used.
            // Both results are cast with as, so an instance of another type would arrive here as
            // null.
            snmpClassSpecifierToUse = SnmpSensor.CreateClassSpecifier(list);
            lResultingSnmpSensorData = new SnmpSensorData();
            if (snmpClassSpecifierToUse != null)
            {
                lResultingSnmpSensorData = CodeGenerator.Instance.CreateSensorDataInstance(snmpClassSpecifierToUse, this) as SnmpSensorData;

                snmpClassSpecifierToUse.ApplyData(lResultingSnmpSensorData, snmpClassSpecifierToUse.PropertyDefinitionData);
            }
            else
            {
                lResultingSnmpSensorData = CreateSensorData() as SnmpSensorData;
            }
            // Result holds the serialized list, which OnSensorSnmpAfterPersist later parses back
            // into OID reference rows.
            lResultingSnmpSensorData.Result = list.ToString();
            
            // SensorData is swapped only on success; the failed paths above leave the previous
            // data in place.
            SensorData = lResultingSnmpSensorData;
            return new DataModel.Sensors.CheckResult(SensorStatus.OK);
        }

        /// <summary>
        /// Clean up the properties of the current instance
        /// </summary>
        public override void CleanUp()
        {
            #region SetValues
            // After the base clean-up, the two credential objects and every OID entry get their Id
            // set to -1. Reading PasswordAuthentication and PasswordEncryption here creates them
            // if they were still null.
            base.CleanUp(); //simple clean up
            PasswordAuthentication.Id = -1;
            PasswordEncryption.Id = -1;

            foreach(var currSnmpData in OidList)
            {
                currSnmpData.Id = -1;
            }
            #endregion

        }
		#endregion

		#region User Interface Properties
		/// <summary>
        /// The IP address of the agent that will be checked.
        /// </summary>
		[Cysaren.Utils.LocalizedDisplayName(typeof(SnmpRequestSensor), cPropertyIP)]
		[Cysaren.Utils.LocalizedDescription(typeof(SnmpRequestSensor), cPropertyIP)]
        [Category("3 SNMPSensor Properties")]
		[Description("The IP address of the agent that will be checked.")]
		[TemplateEngineSource(typeof(SnmpRequestSensor), cPropertyIP, "Sensor")]
		[ImportantProperty()]
		[Property(Length=1200)]
		public virtual string IP
		{
			get
			{
				// Null is normalized to empty, so Target and SettingsInvalid always receive a
				// string.
				if(m_IP == null)
				{
					m_IP = string.Empty;
				}
				return m_IP;
			}
			set
			{
				m_IP = value;
				OnPropertyChanged(cPropertyIP);
			}
		}
		/// <summary>
        /// The port the SNMP Manager tries to connect to the agent 
        /// </summary>
		[Cysaren.Utils.LocalizedDisplayName(typeof(SnmpRequestSensor), cPropertyPort)]
		[Cysaren.Utils.LocalizedDescription(typeof(SnmpRequestSensor), cPropertyPort)]
        [Description("The port the SNMP Manager tries to connect to the agent")]
		[TemplateEngineSource(typeof(SnmpRequestSensor), cPropertyPort, "Sensor")]
		[Property()]
		public virtual int Port
		{
			get
			{
				// Stays 0 until SetupInitialValues or another caller assigns it; no range check is
				// applied.
				return m_Port;
			}
			set
			{
				m_Port = value;
				OnPropertyChanged(cPropertyPort);
			}
		}

		/// <summary>
        /// The Community value of the agent
        /// </summary>
		[Cysaren.Utils.LocalizedDisplayName(typeof(SnmpRequestSensor), cPropertyCommunity)]
		[Cysaren.Utils.LocalizedDescription(typeof(SnmpRequestSensor), cPropertyCommunity)]
        [Description("The Community value of the agent")]
		[TemplateEngineSource(typeof(SnmpRequestSensor), cPropertyCommunity, "Sensor")]
		[Property(Length=1200)]
		public virtual string Community
		{
			get
			{
				if(m_Community == null)
				{
					m_Community = string.Empty;
				}
				return m_Community;
			}
			set
			{
				m_Community = value;
				OnPropertyChanged(cPropertyCommunity);
			}
		}
		/// <summary>
        /// Flag which indicates the SNMP Version (1 = SNMPv1, 2 = SNMPv2c, 3 = 3 = SNMPv3
        /// </summary>
		[Cysaren.Utils.LocalizedDisplayName(typeof(SnmpRequestSensor), cPropertyVersion)]
		[Cysaren.Utils.LocalizedDescription(typeof(SnmpRequestSensor), cPropertyVersion)]
        [Description("Flag which indicates the SNMP Version (1 = SNMPv1, 2 = SNMPv2c, 3 = 3 = SNMPv3")]
		[TemplateEngineSource(typeof(SnmpRequestSensor), cPropertyVersion, "Sensor")]
		[Property(TypeType= typeof(SnmpVersionType))]
		public virtual SnmpVersion SnmpVersion
		{
			get
			{
				// Stored in the database through SnmpVersionType, the NHibernate type named in the
				// Property attribute.
				return m_Version;
			}
			set
			{
				m_Version = value;
				OnPropertyChanged(cPropertyVersion);
			}
		}

        /// <summary>
        /// The OIDs which are requested from the agent
        /// </summary>
        [Bag(0, Table = "MM_SnmpSensor_SnmpData", Lazy = CollectionLazy.Extra, Cascade = "save-update, replicate")]
        [Key(1, Column = "SnmpSensor_Id")]
        [ManyToMany(2, Column = "SnmpDataId", ClassType = typeof(SnmpSensor_SnmpData))]
        [XmlIgnore()]
        public virtual IList<SnmpSensor_SnmpData> OidList
        {
            get
            {
                // Lazily created so AddItemToOidList, Check and OIDListToString can iterate
                // without a null check. The setter replaces the list instance and raises the Oid
                // change event.
                if (m_Oid == null)
                {
                    m_Oid = new List<SnmpSensor_SnmpData>();
                }
                return m_Oid;
            }
            set
            {
                m_Oid = value;
                OnPropertyChanged(cPropertyOid);
            }
        }

        /// <summary>
        /// Converts all OID's to strings
        /// </summary>
        [TemplateEngineSource(typeof(SnmpRequestSensor), cPropertyOid, "Sensor")]
        [Cysaren.Utils.LocalizedDisplayName(typeof(SnmpRequestSensor), cPropertyOid)]
        [Cysaren.Utils.LocalizedDescription(typeof(SnmpRequestSensor), cPropertyOid)] 
        [ImportantProperty()]
        public virtual string OIDListToString
        {
            get
            {
                // Builds one line per entry, using the name when it is non-empty and the dotted
                // OID otherwise, each followed by Environment.NewLine. For example, an entry named
                // sysName and an unnamed 1.3.6.1.2.1.1.3.0 give those two texts on separate lines.
                // An empty list yields an empty string.
                string oidNames = string.Empty;
                foreach (SnmpSensor_SnmpData x in OidList)
                {
                    oidNames = oidNames + (String.IsNullOrEmpty(x.Name) ? x.ObjectIdentifier : x.Name) + Environment.NewLine;
                }
                return oidNames;
            }
        }

        /// <summary>
        /// Oid Property only for Serialization
        /// </summary>
        public virtual SnmpSensor_SnmpData[] OidListSerializable
        {
            get
            {
                // Returns a new array, so changing the array does not alter OidList.
                return OidList.ToArray();
            }
            set
            {
                // Appends each element to the existing list instead of replacing it, with no
                // duplicate check and no change event; a null array is ignored.
                if (value != null)
                {
                    foreach (var each in value)
                    {
                        OidList.Add(each);
                    }
                }
            }
        }
        /// <summary>
        /// The Username which is needed to connect to the agent (Only SNMPv3)
        /// </summary>
		[Cysaren.Utils.LocalizedDisplayName(typeof(SnmpRequestSensor), cPropertyUserName)]
		[Cysaren.Utils.LocalizedDescription(typeof(SnmpRequestSensor), cPropertyUserName)]
        [Description("The Username which is need to cennect to the agent (Only SNMPv3)")]
		[TemplateEngineSource(typeof(SnmpRequestSensor), cPropertyUserName, "Sensor")]
		[Property(Length=1200)]
        public virtual string Username
        {
            get
            {
                if (m_Username == null)
                {
                    m_Username = string.Empty;
                }
                return m_Username;
            }
            set
            {
                m_Username = value;
                OnPropertyChanged(cPropertyUserName);
            }
        }

        /// <summary>
        /// The encrypted Password for the encryption
        /// </summary>
        [Visibility(Visibility.Invisible)]
        [Browsable(false)]
        [Description("The encrypted Password for the encryption")]
        [ManyToOne(0, Cascade = "all", Lazy = Laziness.Proxy, Name = "PasswordEncryption", ClassType = typeof(NetworkCredentials))]
        [XmlIgnore()]
        protected virtual NetworkCredentials PasswordEncryption
        {
            get
            {
                // Created on first access so the encryption password accessors below always have
                // an object to read and write.
                if (m_NetworkCredentialsEnc == null)
                {
                    m_NetworkCredentialsEnc = new NetworkCredentials();
                }
                return m_NetworkCredentialsEnc;
            }
            private set
            {
                m_NetworkCredentialsEnc = value;
            }
        }
        /// <summary>
        /// The encrypted Password for the Encryption
        /// </summary>
        public virtual string EncryptionPasswordEncrypted
        {
            get
            {
                // Passes straight through to the NetworkCredentials object that holds both the
                // plain and the encrypted form; unlike EncryptionPassword, no change event is
                // raised.
                return PasswordEncryption.PasswordEncrypted;
            }
            set
            {
                PasswordEncryption.PasswordEncrypted = value;
            }
        }
        /// <summary>
        /// The Password for the Encryption
        /// </summary>
        [PasswordPropertyText(true)]
        [XmlIgnore()]
        public virtual string EncryptionPassword
        {
            get
            {
                return PasswordEncryption.Password;
            }
            set
            {
                PasswordEncryption.Password = value;
                OnPropertyChanged(cPropertyEncryptionPassword);
            }
        }

		[XmlIgnore()]
		public virtual string PasswordPlain
		{
			get
			{
				return string.Empty;
			}
			set
			{
			}
		}

        /// <summary>
        /// auth
        /// </summary>
        [Visibility(Visibility.Invisible)]
        [Browsable(false)]
        [ManyToOne(0, Cascade = "all", Lazy = Laziness.Proxy, Name = "PasswordAuthentication", ClassType = typeof(NetworkCredentials))]
        [XmlIgnore()]
        protected virtual NetworkCredentials PasswordAuthentication
        {
            get
            {
                // Created on first access, like PasswordEncryption, so the authentication password
                // accessors never see null.
                if (m_NetworkCredentialsAuth == null)
                {
                    m_NetworkCredentialsAuth = new NetworkCredentials();
                }
                return m_NetworkCredentialsAuth;
            }
            private set
            {
                m_NetworkCredentialsAuth = value;
            }
        }

        /// <summary>
        /// The encrypted Password for the Authentication
        /// </summary>
        public virtual string AuthenticationPasswordEncrypted
        {
            get
            {
                // The same pass-through as EncryptionPasswordEncrypted, applied to the
                // authentication credentials, again without a change event.
                return PasswordAuthentication.PasswordEncrypted;
            }
            set
            {
                PasswordAuthentication.PasswordEncrypted = value;
            }
        }
        /// <summary>
        /// The Password for the Authentication
        /// </summary>
        [PasswordPropertyText(true)]
        [XmlIgnore()]
        public virtual string AuthenticationPassword
        {
            get
            {
                return PasswordAuthentication.Password;
            }
            set
            {
                PasswordAuthentication.Password = value;
                OnPropertyChanged(cPropertyAuthenticationPassword);
            }
        }


        /// <summary>
        /// The Encryption Method which is used (Supports only MD5 and SHA)
        /// </summary>
		[Cysaren.Utils.LocalizedDisplayName(typeof(SnmpRequestSensor), cPropertyEncryptionMethod)]
		[Cysaren.Utils.LocalizedDescription(typeof(SnmpRequestSensor), cPropertyEncryptionMethod)]
        [Description("The Encryption Method which is used (Supports only MD5 and SHA)")]
		[TemplateEngineSource(typeof(SnmpRequestSensor), cPropertyEncryptionMethod, "Sensor")]
		[Property(TypeType = typeof(EncryptionMethodType))]
		public virtual EncryptionsMethod EncryptionMethod
		{
			get
			{
				return m_EncryptionMethod;
			}
			set
			{
				m_EncryptionMethod = value;
				OnPropertyChanged(cPropertyEncryptionMethod);
			}
		}

        /// <summary>
        /// The Authentication Method which is used (Supports only DES and AES128)
        /// </summary>
        [Cysaren.Utils.LocalizedDisplayName(typeof(SnmpRequestSensor), cPropertyAuthenticationMethod)]
        [Cysaren.Utils.LocalizedDescription(typeof(SnmpRequestSensor), cPropertyAuthenticationMethod)]
        [Description("The Authentication Method which is used (Supports only DES and AES128)")]
        [TemplateEngineSource(typeof(SnmpRequestSensor), cPropertyAuthenticationMethod, "Sensor")]
        [Property(TypeType = typeof(AuthenticationMethodType))]
        public virtual AuthenticationMethod AuthenticationMethod
        {
            get
            {
                return m_AuthenticationMethod;
            }
            set
            {
                m_AuthenticationMethod = value;
                OnPropertyChanged(cPropertyAuthenticationMethod);
            }
        }
        /// <summary>
        /// The context name of the user (Only SNMPv3)
        /// </summary>
		[Cysaren.Utils.LocalizedDisplayName(typeof(SnmpRequestSensor), cPropertyContextName)]
		[Cysaren.Utils.LocalizedDescription(typeof(SnmpRequestSensor), cPropertyContextName)]
        [Description("The context name of the user (Only SNMPv3)")]
        [TemplateEngineSource(typeof(SnmpRequestSensor), cPropertyContextName, "Sensor")]
		[Property(Length=1200)]
        public virtual string ContextName
        {
            get
            {
                if (m_ContextName == null)
                {
                    m_ContextName = string.Empty;
                }
                return m_ContextName;
            }
            set
            {
                m_ContextName = value;
                OnPropertyChanged(cPropertyContextName);
            }
        }

        /// <summary>
        /// Flag which indicates the Securtiy Level (0 = No Authentication and Encryption, 1 = Only Authentication, 2 = Both
        /// </summary>
		[Cysaren.Utils.LocalizedDisplayName(typeof(SnmpRequestSensor), cPropertySecurityLevel)]
		[Cysaren.Utils.LocalizedDescription(typeof(SnmpRequestSensor), cPropertySecurityLevel)]
        [Description("Flag which indicates the Securtiy Level (0 = No Authentication and Encryption, 1 = Only Authentication, 2 = Both")]
  		[TemplateEngineSource(typeof(SnmpRequestSensor), cPropertySecurityLevel, "Sensor")]
        [Property(TypeType = typeof(SecurityLevelType))]
        public virtual SnmpV3AuthenticationEncryptionFlags SecurityLevel
        {
            get
            {
                return m_SecurityLevel;
            }
            set
            {
                m_SecurityLevel = value;
            }
        }
		#endregion

        #region Sensor overridables

        /// <summary>
        /// uses the default response time mechanism
        /// </summary>
        protected override bool UseDefaultResponseTimeMechanism
        {
            // Returns true, so response time is measured by the base sensor's default mechanism
            // rather than by this class.
            get { return true; }
        }
		/// <summary>
		/// see base
		/// </summary>
		public override string Target
        {
            // The target is the agent address, so an empty IP gives an empty target.
            get { return IP; }
        }

		/// <summary>
		/// default is 1 minute
		/// </summary>
        public override long CheckIntervalDefaultMillis
        {
            // 60 × 1000 = 60000 milliseconds, one minute.
            get { return 60L * 1000; }
        }

		#endregion

		#region Constraints
		/// <summary>
		/// idenitfies error sources for the user
		/// </summary>
		[XmlIgnore()]
		public override SettingsStatus SettingsInvalid
		{
			get
			{
                // The invalid-IP hint is published into base.m_SettingsHints before validation, so
                // every early Invalid return leaves it visible. Only the Valid paths clear the
                // hints, and clearing also drops the hints copied from the base.
                List<string> lHints = new List<string>();
                foreach(var x in base.SettingsHints)
                {
                    lHints.Add(x);
                }
                lHints.Add(Cysaren.ServerSentinel.NetworkLibrary.Properties.Resources.SNMPSensorSettingsInvalidIP);
                base.m_SettingsHints = lHints.ToArray();

				try
				{
					// A null or empty address is Invalid.
					if (string.IsNullOrEmpty(IP))
                    {
                        return SettingsStatus.Invalid;
                    }
                    // A string the IPv4 pattern does not match is reported Valid with all hints
                    // cleared. The octet checks below run only for strings the pattern accepts.
                    Regex r = new Regex(Cysaren.ServerSentinel.NetworkLibrary.Properties.Resources.RegexIPv4);
                    if (!r.IsMatch(IP))
                    {
                        lHints.Clear();
                        base.m_SettingsHints = lHints.ToArray();
                        return SettingsStatus.Valid;
                    }

                    // A matched address must split into exactly four dot-separated parts.
                    string[] parts = IP.Split('.');
					if (parts.Length != 4)
                    {
                        return SettingsStatus.Invalid;
                    }
                    for (int i = 0; i < parts.Length; i++)
					{
                        // Each part must parse as an integer within 0 to byte.MaxValue. For
                        // example, parts 10, 0, 0 and 256 fail on the last part because 256 > 255.
                        // TryParse already rejects non-numbers, so the later Convert.ToInt32 calls
                        // cannot fail on format.
                        if (!int.TryParse(parts[i], out int portNum))
                        {
                            return SettingsStatus.Invalid;
                        }
                        int c = Convert.ToInt32(parts[i], System.Globalization.CultureInfo.CurrentCulture);
                        if (c < 0)
                        {
                            return SettingsStatus.Invalid;
                        }
                        if (Convert.ToInt32(parts[i], System.Globalization.CultureInfo.CurrentCulture) > byte.MaxValue)
                        {
                            return SettingsStatus.Invalid;
                        }
                    }
                    lHints.Clear();
                    base.m_SettingsHints = lHints.ToArray();

                    return SettingsStatus.Valid;
				}
				catch (ArgumentOutOfRangeException)
				{
					// ArgumentOutOfRangeException and NullReferenceException during validation
					// become Invalid; exceptions of other types propagate to the caller.
					return SettingsStatus.Invalid;
				}
				catch (NullReferenceException)
				{
					return SettingsStatus.Invalid;
				}
			}
        }

        #endregion
		#region SensorData overridables

		/// <summary>
		/// The sensor data as SNMP sensor data
		/// </summary>
        [XmlIgnore()]
        [Browsable(false)]
        public override SnmpSensorData SnmpSensorData
        {
            // A hard cast of SensorData: if SensorData holds another type, an InvalidCastException
            // is thrown, and a null SensorData yields null. Check and OnSensorSnmpAfterPersist
            // read Result through this property.
            get { return (SnmpSensorData)(SensorData); }
        }


		#endregion
	}
}
