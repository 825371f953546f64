/*
 * Defines an action that, when run for a firing condition, writes a configured value to each
 * selected OID on one SNMP agent, using a shared set of connection and security settings. The
 * class is persisted as a joined subclass of Action: scalar settings map to columns, the two v3
 * passwords live in separate credential rows, and the OID sets sit behind a many-to-many join
 * table. A setup assistant form is created on demand with this action; the action finds that
 * form's steps by position and keeps them in step with edits to the OID list. Each setter raises a
 * change notification.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;

using Cysaren.DataModel.Actions;
using Cysaren.DataModel.Actions.Snmp;
using Cysaren.DataModel.Actions.Snmp.Controls;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Net;
using Cysaren.DataModel.Sensors.Snmp;
using Cysaren.DataModel.Snmp;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Core.Actions;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.Utils;

using log4net;

using NHibernate.Mapping.Attributes;

using SnmpSource;

using Action = Cysaren.ServerSentinel.Core.Actions.Action;

namespace Cysaren.ServerSentinel.NetworkLibrary.Actions
{
	/// <summary>
	/// Mapped as a joined subclass of Action, so its row shares the Action_Id key with the base
	/// Action row.
	/// </summary>
	[SentinelObject(HelpUrl = "Actions_SnmpAction.html")]
	[Key(1, Column = "Action_Id")]
	[JoinedSubclass(0, ExtendsType = typeof(Action))]
	public class ActionSnmp : Action, IProvideAssistance, INotifyPropertyChanged
	{
		#region Property Constants
		/// <summary>
		/// Names passed to OnPropertyChanged by the matching setters; changing one changes the name
		/// listeners receive.
		/// </summary>
		private const string cPropertyActionOIDList = "ActionOIDList";
		private const string cPropertyAuthenticationMethod = "AuthenticationMethod";
		private const string cPropertyAuthenticationPassword = "AuthenticationPassword";
		private const string cPropertyEncryptionMethod = "EncryptionMethod";
		private const string cPropertyPassword = "Password";
		private const string cPropertySnmpVersion = "SnmpVersion";
		private const string cPropertyCommunity = "Community";
		private const string cPropertyPort = "Port";
		private const string cPropertyIP = "IP";
		private const string cPropertyUsername = "Username";
		private const string cPropertyContextName = "ContextName";
		/// <summary>
		/// Created on first read of AssistanceForm and then reused, so every assistant call on this
		/// action works on the same form and steps.
		/// </summary>
		private AssistanceFormActionSnmp m_AssistanceForm;
		private bool m_SuppressClickEvent;
		/// <summary>
		/// Cached references to assistant steps, looked up by their position in the form's step
		/// list.
		/// </summary>
		private AssistanceStepActionSnmpOidOverview m_OidOverview;
		private AssistanceStepActionSnmpOidValue m_ControlOidValue;
		private SnmpVersion m_Version;
		private string m_Username;
		private string m_ContextName;
		/// <summary>
		/// Credential objects that hold the plain and encrypted form of the encryption and
		/// authentication passwords; both are created on first access.
		/// </summary>
		private NetworkCredentials m_NetworkCredentialsEnc;
		private EncryptionsMethod m_EncryptionMethod;
		private AuthenticationMethod m_AuthenticationMethod;
		private NetworkCredentials m_NetworkCredentialsAuth;
		private SnmpV3AuthenticationEncryptionFlags m_SecurityLevel;
		private IList<SnmpSensor_ActionOidSet> m_ActionOidList;
		#endregion Property Constants

		#region "Constructor & Destructor"

		/// <summary>
		///     Initializes a new instance of the <see cref="ActionSnmp" /> class.
		/// </summary>
		public ActionSnmp()
		{
			// The handler is attached before the defaults are applied, so it already runs for
			// every setter call in SetupInitialValues.
			PropertyChanged += OnSensorPropertyChanged;
			SetupInitialValues();
			// Runs for every new instance, not once per process, because the constructor calls it
			// each time.
			StartParsing();
		}
		#endregion "Constructor & Destructor"

		#region "Public Methods"

		public override string ExecuteDescription
		{
			get
			{
				// Joins each OID set as "Name->NewValue" with ", "; for sets A with value 1 and B
				// with value 2 this gives "A->1, B->2", formatted with the IP and port.
				return StringExtensions.FormatString(Properties.Resources.ActionSnmp_ExecuteDescription, CultureInfo.InvariantCulture, m_IP, m_Port, ActionOIDList.ToString(x => String.Format("{0}->{1}", x.Name, x.NewValue), ", "));
			}
		}

		/// <summary>
		///     Assistance form of the SnmpAction
		/// </summary>
		[XmlIgnore]
		[Browsable(false)]
		public virtual AssistanceFormActionSnmp AssistanceForm
		{
			get
			{
				// The form receives this action, so the form and its steps read and change this
				// same instance.
				if (m_AssistanceForm == null)
					m_AssistanceForm = new AssistanceFormActionSnmp(this);
				return m_AssistanceForm;
			}
			set { m_AssistanceForm = value; }
		}

		/// <summary>
		///     Flag to prevent the list click event to fire at the first time
		/// </summary>
		[Browsable(false)]
		[XmlIgnore]
		public virtual bool SuppressClickEvent
		{
			get { return m_SuppressClickEvent; }
			set
			{
				m_SuppressClickEvent = value;
				// Passes the flag on to the form, which creates the form first if it does not
				// exist yet.
				AssistanceForm.SuppressClickEvent(value);
			}
		}

		/// <summary>
		///     The overview step of the Snmp Action Assistance
		/// </summary>
		[Browsable(false)]
		[XmlIgnore]
		public virtual AssistanceStepActionSnmpOidOverview OidOverview
		{
			get
			{
				// With SNMPv3 the form has one more step before the overview, so the overview
				// moves from index 1 to index 2.
				int stepIndex = 1;
				if (AssistanceForm.IsThirdVersion)
					stepIndex = 2;
				if (m_OidOverview == null)
				{
					m_OidOverview = AssistanceForm.AssistanceSteps[stepIndex] as AssistanceStepActionSnmpOidOverview;
				}
				else if (AssistanceForm.SnmpConfig.SettingsChanged || (AssistanceForm.IsThirdVersion && AssistanceForm.SnmpVersion.SettingsChanged))
				{
					AssistanceForm.AssistanceSteps[stepIndex] = new AssistanceStepActionSnmpOidOverview();
					m_OidOverview = AssistanceForm.AssistanceSteps[stepIndex] as AssistanceStepActionSnmpOidOverview;
				}
				return m_OidOverview;
			}
			set { m_OidOverview = value; }
		}

		/// <summary>
		///     The Oid Value of the Snmp Action Assistance
		/// </summary>
		[XmlIgnore]
		[Browsable(false)]
		public virtual AssistanceStepActionSnmpOidValue ControlOidValue
		{
			get
			{
				// Same shift as the overview: index 2, or 3 with SNMPv3. Once cached, this step is
				// never looked up again or replaced, even if settings change later.
				int stepIndex = 2;
				if (AssistanceForm.IsThirdVersion)
					stepIndex = 3;
				if (m_ControlOidValue == null)
				{
					m_ControlOidValue = AssistanceForm.AssistanceSteps[stepIndex] as AssistanceStepActionSnmpOidValue;
				}
				return m_ControlOidValue;
			}
			set { m_ControlOidValue = value; }
		}

		/// <summary>
		///     The IP property represents the IP4 address of the agent which is to address
		///     <value>Must be either empty or a valid IP4 address. Defaults to <c>empty</c></value>
		/// </summary>
		[Description("The IP address of the agent to set the value.")]
		[LocalizedDescription(typeof(ActionSnmp), "IP_Description")]
		[LocalizedDisplayName(typeof(ActionSnmp), "IP")]
		[Property(Length = 1200)]
		public virtual string IP
		{
			get
			{
				// Null is turned into an empty string on read, so callers never get null here,
				// though the setter accepts null.
				if (m_IP == null)
					m_IP = String.Empty;
				return m_IP;
			}
			set
			{
				// Every setter follows the same pattern: store the value, then raise the change
				// notification under its constant name.
				m_IP = value;
				OnPropertyChanged(cPropertyIP);
			}
		}

		/// <summary>
		///     The port on the agent which is to address
		///     <value>Must be either zero or a valid port number. Defaults to <c>161</c></value>
		/// </summary>
		[Property]
		[LocalizedDisplayName(typeof(ActionSnmp), "Port")]
		[Description("The port the SNMP Manager tries to connect to the agent")]
		[LocalizedDescription(typeof(ActionSnmp), "Port_Description")]
		public virtual int Port
		{
			get { return m_Port; }
			set
			{
				// No range check is done here; the field starts at 161, and SetupInitialValues
				// then sets the value from resources.
				m_Port = value;
				OnPropertyChanged(cPropertyPort);
			}
		}

		/// <summary>
		///     The community value of the Agent
		///     <value>Can be either empty or a string with a maximum length of 255 characters. Defaults to <c>public</c></value>
		/// </summary>
		[LocalizedDescription(typeof(ActionSnmp), "Community_Description")]
		[Property(Length = 1200)]
		[Description("The Community Value of the agent")]
		[LocalizedDisplayName(typeof(ActionSnmp), "Community")]
		public virtual string Community
		{
			get { return m_Community; }
			set
			{
				m_Community = value;
				OnPropertyChanged(cPropertyCommunity);
			}
		}

		/// <summary>
		///     The SnmpVersion property indicates which Snmp version was used to contact the agent.
		///     <value>Value in the SnmpVersion enum. Defaults to <c>SnmpVersion.Ver2</c></value>
		/// </summary>
		[Property(TypeType = typeof(SnmpVersionType))]
		[LocalizedDisplayName(typeof(ActionSnmp), "SnmpVersion")]
		[LocalizedDescription(typeof(ActionSnmp), "SnmpVersion_Description")]
		[Description("Flag which indicates the SNMP Version (1 = SNMPv1, 2 = SNMPv2c, 3 = 3 = SNMPv3")]
		public virtual SnmpVersion SnmpVersion
		{
			get { return m_Version; }
			set
			{
				m_Version = value;
				OnPropertyChanged(cPropertySnmpVersion);
			}
		}

		//V3 Properties
		/// <summary>
		///     The Username to access the security parameters. Only relevant for SNMP v3
		///     <value>Can be either null or a string with a maximum length of 32 characters. Defaults to <c>null</c></value>
		/// </summary>
		[Description("The Username which is need to connect to the agent (Only SNMPv3)")]
		[LocalizedDescription(typeof(ActionSnmp), "Username_Description")]
		[Property(Length = 1200)]
		[LocalizedDisplayName(typeof(ActionSnmp), "Username")]
		public virtual string Username
		{
			get { return m_Username; }
			set
			{
				m_Username = value;
				OnPropertyChanged(cPropertyUsername);
			}
		}

		/// <summary>
		///     The ContextName property represents the label for a context.
		///     <value>Can be either null or a string. Defaults to <c>null</c></value>
		/// </summary>
		[Property(Length = 1200)]
		[LocalizedDescription(typeof(ActionSnmp), "ContextName_Description")]
		[LocalizedDisplayName(typeof(ActionSnmp), "ContextName")]
		[Description("The context name of the user (Only SNMPv3)")]
		public virtual string ContextName
		{
			get { return m_ContextName; }
			set
			{
				m_ContextName = value;
				OnPropertyChanged(cPropertyContextName);
			}
		}

		/// <summary>
		///     The NetworkCredentialsEnc to store the EncryptionPassword. Only relevant for SNMP v3
		///     <value>Can be either empty or a string with a maximum length of 32 characters.</value>
		/// </summary>
		[ManyToOne(0, Name = "PasswordEncryptionAction", ClassType = typeof(NetworkCredentials), Lazy = Laziness.Proxy, Cascade = "all")]
		[Browsable(false)]
		[Visibility(Visibility.Permanent)]
		protected virtual NetworkCredentials PasswordEncryptionAction
		{
			get
			{
				// Created on demand so the password properties never dereference null. The mapping
				// is a lazily proxied many-to-one with cascade all, so this object is saved and
				// deleted along with the action.
				if (m_NetworkCredentialsEnc == null)
					m_NetworkCredentialsEnc = new NetworkCredentials();
				return m_NetworkCredentialsEnc;
			}
			set { m_NetworkCredentialsEnc = value; }
		}

		/// <summary>
		///     Encrypted version of the password
		/// </summary>
		[Browsable(false)]
		public virtual string EncPassword
		{
			// Reads and writes the encrypted field of the same credentials object that
			// EncryptionPassword uses for the plain text.
			get { return PasswordEncryptionAction.PasswordEncrypted; }
			set { PasswordEncryptionAction.PasswordEncrypted = value; }
		}

		/// <summary>
		///     The plain (unencrypted) version of the password used to drive the session access;
		/// </summary>
		[XmlIgnore]
		[Browsable(false)]
		public virtual string EncryptionPassword
		{
			get { return PasswordEncryptionAction.Password; }
			set
			{
				PasswordEncryptionAction.Password = value;
				// Notifies under "Password", not under this property's own name.
				OnPropertyChanged(cPropertyPassword);
			}
		}

		/// <summary>
		///     The plain (unencrypted) version of the password used to drive the session access
		/// </summary>
		[LocalizedDisplayName(typeof(ActionSnmp), "Password")]
		[PasswordPropertyText(true)]
		[LocalizedDescription(typeof(ActionSnmp), "Password_Description")]
		public virtual string PasswordPlain
		{
			// The visible, masked grid entry; it only forwards to EncryptionPassword, so both
			// share one value and one notification.
			get { return EncryptionPassword; }
			set { EncryptionPassword = value; }
		}

		/// <summary>
		///     The EncryptionMethod property represents the way the SNMP v3 packets are being encrypted
		///     <value>Value in the Encryption enum. Defaults to <c>Encryption.DES</c></value>
		/// </summary>
		[LocalizedDescription(typeof(ActionSnmp), "EncryptionMethod_Description")]
		[LocalizedDisplayName(typeof(ActionSnmp), "EncryptionMethod")]
		[Property(TypeType = typeof(EncryptionMethodType))]
		[Description("The Encryption Method which is used (Supports only MD5 and SHA)")]
		public virtual EncryptionsMethod EncryptionMethod
		{
			get { return m_EncryptionMethod; }
			set
			{
				m_EncryptionMethod = value;
				OnPropertyChanged(cPropertyEncryptionMethod);
			}
		}

		/// <summary>
		///     The AuthenticationMethod property represents the way the SNMP v3 packets are being authenticated
		///     <value>Value in the Encryption enum. Defaults to <c>Encryption.DES</c></value>
		/// </summary>
		[LocalizedDescription(typeof(ActionSnmp), "AuthenticationMethod_Description")]
		[LocalizedDisplayName(typeof(ActionSnmp), "AuthenticationMethod")]
		[Property(TypeType = typeof(AuthenticationMethodType))]
		[Description("The Authentication Method which is used (Supports only DES and AES128)")]
		public virtual AuthenticationMethod AuthenticationMethod
		{
			get { return m_AuthenticationMethod; }
			set
			{
				m_AuthenticationMethod = value;
				OnPropertyChanged(cPropertyAuthenticationMethod);
			}
		}

		/// <summary>
		///     The NetworkCredentialsAuth to store the AuthenticationPassword. Only relevant for SNMP v3
		///     <value>Can be either empty or a string with a maximum length of 32 characters.</value>
		/// </summary>
		[Browsable(false)]
		[Visibility(Visibility.Permanent)]
		[ManyToOne(0, Name = "PasswordAuthenticationAction", ClassType = typeof(NetworkCredentials), Lazy = Laziness.Proxy, Cascade = "all")]
		protected virtual NetworkCredentials PasswordAuthenticationAction
		{
			get
			{
				if (m_NetworkCredentialsAuth == null)
					m_NetworkCredentialsAuth = new NetworkCredentials();
				return m_NetworkCredentialsAuth;
			}
			set { m_NetworkCredentialsAuth = value; }
		}

		/// <summary>
		///     Encrypted version of the password
		/// </summary>
		[Browsable(false)]
		public virtual string AuthPassword
		{
			get { return PasswordAuthenticationAction.PasswordEncrypted; }
			set { PasswordAuthenticationAction.PasswordEncrypted = value; }
		}

		/// <summary>
		///     The AuthenticationPassword property represents the password for all SNMP v3 packets sent to the agent
		///     <value>Can be either empty or a string with a maximum length of 32 characters. Defaults to <c>password</c></value>
		/// </summary>
		[LocalizedDescription(typeof(ActionSnmp), "AuthenticationPassword_Description")]
		[XmlIgnore]
		[PasswordPropertyText(true)]
		[LocalizedDisplayName(typeof(ActionSnmp), "AuthenticationPassword")]
		public virtual string AuthenticationPassword
		{
			get
			{
				// Writes an empty string into the credentials when the password is null, so the
				// getter never returns null; the field read on the next line is non-null because
				// the property call just created it.
				if (PasswordAuthenticationAction.Password == null)
					PasswordAuthenticationAction.Password = String.Empty;
				return m_NetworkCredentialsAuth.Password;
			}
			set
			{
				PasswordAuthenticationAction.Password = value;
				OnPropertyChanged(cPropertyAuthenticationPassword);
			}
		}

		/// <summary>
		///     This property indicates which SecurityLevel is used. (0 = noAuthNoPriv,1 = authNoPriv,2 = authPriv)
		///     <value>Value in the SecurityLevel enum. Defaults to <c>noAuthNoPriv</c></value>
		/// </summary>
		[Browsable(false)]
		[Property(TypeType = typeof(SecurityLevelType))]
		[Description("Flag which indicates the Securtiy Level (0 = No Authentication and Encryption, 1 = Only Authentication, 2 = Both")]
		public virtual SnmpV3AuthenticationEncryptionFlags SecurityLevel
		{
			get { return m_SecurityLevel; }
			set
			{
				m_SecurityLevel = value;
				// The notification name comes from SecurityLevelType.strName, not from a local
				// constant. SetupInitialValues never assigns this property, so a new action keeps
				// the enum's zero value.
				OnPropertyChanged(SecurityLevelType.strName);
			}
		}

		/// <summary>
		///     The OID and corresponding value that are to be tested/alarmed against
		///     <value>Must contain a valid OID. Defaults to <c>Empty</c></value>
		/// </summary>
		[Key(1, Column = "Action_Id")]
		[Bag(0, Table = "MM_ActionSnmp_ActionOidSet", Cascade = "save-update, replicate", Lazy = CollectionLazy.Extra)]
		[ManyToMany(2, Column = "ActionOidSetId", ClassType = typeof(SnmpSensor_ActionOidSet))]
		[XmlIgnore]
		[Browsable(false)]
		public virtual IList<SnmpSensor_ActionOidSet> ActionOIDList
		{
			get
			{
				// Created on demand for new actions. When the action is loaded, this is an
				// extra-lazy many-to-many bag through MM_ActionSnmp_ActionOidSet, and new sets are
				// saved with the action through the save-update cascade.
				if (m_ActionOidList == null)
					m_ActionOidList = new List<SnmpSensor_ActionOidSet>();
				return m_ActionOidList;
			}
			set { m_ActionOidList = value; }
		}

		/// <summary>
		///     Returns a listing of all of the <see cref="m_ActionOidList">ActionOIDList</see>
		///     <value>Can be either empty or a String. Defaults to <c>Empty</c></value>
		/// </summary>
		[ReadOnly(true)]
		[LocalizedDescription(typeof(ActionSnmp), "ActionOIDList_Description")]
		[LocalizedDisplayName(typeof(ActionSnmp), "ActionOIDList")]
		public virtual string OIDList
		{
			get
			{
				// Collects each set's Oid and renders the collection with ","; this string is
				// shown read-only in the property grid.
				var sb = new StringCollectionEx { Separators = new[] { Environment.NewLine, ";", " " } };
				foreach (SnmpSensor_ActionOidSet oidSet in ActionOIDList)
					sb.Add(oidSet.Oid);
				return sb.ToString(",");
			}
		}

		[Browsable(false)]
		public virtual SnmpSensor_ActionOidSet[] ActionOIDListSerializable
		{
			// The getter returns a copy as an array. The setter appends rather than replaces,
			// ignores null and does not check for duplicates: an array of 3 given to a list of 2
			// leaves 5 entries.
			get { return ActionOIDList.ToArray(); }
			set
			{
				if (value == null)
					return;
				SnmpSensor_ActionOidSet[] oids = value;
				for (int i = 0; i < oids.Length; i++)
				{
					SnmpSensor_ActionOidSet setOid = oids[i];
					ActionOIDList.Add(setOid);
				}
			}
		}

		/// <summary>
		///     Flag indicating if the assistant is to suppress or activate any change events
		///     or other behaviour in the UI elements the assistant messes with.
		/// </summary>
		[Browsable(false)]
		[XmlIgnore]
		public virtual bool SuppressUiChangeEvents
		{
			get { return m_SuppressUiChangeEvents; }
			set { m_SuppressUiChangeEvents = value; }
		}
		private string m_IP = String.Empty;
		private int m_Port = 161;
		private string m_Community = String.Empty;
		private bool m_SuppressUiChangeEvents;

		#region "CleanUp"

		/// <summary>
		///     The CleanUp function is used to clean up the netSentry Object before the instance gets removed.
		/// </summary>
		public override void CleanUp()
		{
			// Base cleanup runs first. Then every OID set in the list gets the Id -1.
			base.CleanUp();
			foreach (SnmpSensor_ActionOidSet oidSet in ActionOIDList)
				oidSet.Id = -1;
		}

		/// <summary>
		///     Removes the specified item from the <see cref="m_ActionOidList">ActionOIDList</see> and updates
		///     the ListView in the <see cref="OidOverview">OidOverview</see>
		/// </summary>
		/// <param name="pItem">The item to remove</param>
		public virtual void RemoveItemFromList(SnmpSensor_ActionOidSet pItem)
		{
			// Matches by Oid value, not by reference. If several entries share the Oid, only the
			// last match is removed.
			SnmpSensor_ActionOidSet sensorObject = null;
			foreach (SnmpSensor_ActionOidSet actionSensor in ActionOIDList)
			{
				if (!actionSensor.Oid.Equals(pItem.Oid))
					continue;
				sensorObject = actionSensor;
			}
			if (sensorObject != null)
				ActionOIDList.Remove(sensorObject);
			// The overview is refreshed with the given item even when nothing matched. Reading
			// OidOverview creates the form if needed.
			OidOverview.UpdateList(pItem);
		}

		/// <summary>
		///     Adds the specified item to the  <see cref="m_ActionOidList">ActionOIDList</see> and updates
		///     the <see cref="ControlOidValue">OidValue List</see>
		/// </summary>
		/// <param name="pItem">The Item to Add</param>
		public virtual void AddItemToList(SnmpSensor_ActionOidSet pItem)
		{
			// An item whose Oid is already present is ignored, and the value step is then not
			// refreshed.
			foreach (SnmpSensor_ActionOidSet oidSet in ActionOIDList)
			{
				if (oidSet.Oid.Equals(pItem.Oid))
					return;
			}
			ActionOIDList.Add(pItem);
			// Refreshes the value step so it shows the new entry; this reads ControlOidValue,
			// which may create the form.
			ControlOidValue.SetList();
		}

		/// <summary>
		///     Method to update the <see cref="m_ActionOidList">ActionOIDList</see>
		/// </summary>
		public virtual void UpdateList()
		{
			// Refreshes only the value step; the overview step is left as it is.
			ControlOidValue.SetList();
		}

		/// <summary>
		///     Function to Start Parsing the existing mib files. The listing of objects inside the mibs
		///     will be determined in a background thread in order to shorten the response time of the ui.
		/// </summary>
		private static void StartParsing()
		{
			MIBUtils.StartParsing();
		}
		#endregion "CleanUp"

		#region SetupInitialValues

		/// <summary>
		///     Sets the initial property values to their default values
		/// </summary>
		public virtual void SetupInitialValues()
		{
			// Resource strings are parsed with the current culture; a non-numeric resource makes
			// Convert throw a FormatException here, inside the constructor.
			Port = Convert.ToInt32(Properties.Resources.SNNPDefaultPort, CultureInfo.CurrentCulture);
			Community = Properties.Resources.SNMPDefaultCommunity;
			// The integer from resources goes through SnmpUtils.GetVersion to get the enum value.
			SnmpVersion = SnmpUtils.GetVersion(Convert.ToInt32(Properties.Resources.SNMPDefaultVersion, CultureInfo.CurrentCulture));
			Username = Properties.Resources.SNMPDefaultUser;
			// Both passwords are written into their lazily created credential objects through the
			// setters, so each assignment raises a notification.
			AuthenticationPassword = Properties.Resources.SNMPDefaultAuthPasswort;
			ContextName = Properties.Resources.SNMPDefaultContextName;
			AuthenticationMethod = SnmpUtils.GetAuthMethod(Properties.Resources.SNMPDefaultAuthMethod);
			EncryptionMethod = SnmpUtils.GetEncMethod(Properties.Resources.SNMPDefaultEncMethod);
			EncryptionPassword = Properties.Resources.SNMPDefaultEncPasswort;
			IP = Properties.Resources.LocalHost;
		}
		#endregion SetupInitialValues

		#endregion "Public Methods"

		#region Snmp

		/// <summary>
		///     Executes the action
		/// </summary>
		/// <param name="pSensor">The Sensor object that contains the checkDefinition.</param>
		/// <param name="pActionCondition">The condition that triggers the action.</param>
		public override ActionResult Execute(Sensor pSensor, Condition pActionCondition)
		{
			// Base execution runs first. Then both a null and an empty OID list fail with the same
			// message before any network call.
			base.Execute(pSensor, pActionCondition);
			if (ActionOIDList == null)
				return ActionResult.Failed(Properties.Resources.ActionSnmpNoOidListSet);
			if (ActionOIDList.Count == 0)
				return ActionResult.Failed(Properties.Resources.ActionSnmpNoOidListSet);
			try
			{
				// Sets are written one at a time with the same connection and security settings.
				// The first exception ends the loop, so later sets are not tried.
				foreach (SnmpSensor_ActionOidSet oidSet in ActionOIDList)
				{
					// The authentication and encryption enums go through SnmpUtils conversions;
					// SecurityLevel is passed as stored.
					SnmpMethods.SetValue(IP, Port, Community, SnmpVersion, Username, ContextName, SecurityLevel, AuthenticationPassword, SnmpUtils.ConvertedAuthenticationMethods(AuthenticationMethod), EncryptionPassword,
										 SnmpUtils.ConvertedEncryptionMethods(EncryptionMethod), oidSet.Oid, oidSet.NewValue, oidSet.DataType);
				}
				return ActionResult.Successful();
			}
			catch (Exception ex)
			{
				// The exception is logged and returned as a failed result instead of being thrown
				// to the caller.
				cLogger.Error(Properties.Resources.ErrorSetupOID, ex);
				return ActionResult.Failed(ex);
			}
		}

		#endregion Snmp

		/// <summary>
		/// One logger shared by all instances of this type.
		/// </summary>
		private static readonly ILog cLogger = LogManager.GetLogger(typeof(ActionSnmp));

		public virtual DialogResult ShowAssistant(IWin32Window pOwner)
		{
			// Shows the form as a modal dialog with the given owner and this action, and returns
			// its dialog result; later calls reuse the same form.
			return AssistanceForm.ShowDialog(pOwner, this);
		}

		private void OnSensorPropertyChanged(object pSender, PropertyChangedEventArgs pArgs)
		{
			SuppressUiChangeEvents = true;
			SuppressUiChangeEvents = false;
		}
	}
}
