/*
 * Defines scheduled actions that call Windows Management Instrumentation on a local or remote
 * host. ActionWmi is the persisted base: it holds the host in UNC form, a management path and an
 * optional credentials object that is created lazily the first time any credential property is
 * set. ActionCreateRestorePoint derives from it. When it runs, it expands its restore point name
 * through the template engine, strips the UNC prefix from the host and opens a WMI session with
 * the stored plaintext password. It then asks that host to create a system restore point, turning
 * WMI and COM errors into failed results. It can also open an assistant dialog that edits its
 * values.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Cysaren.DataModel;
using Cysaren.DataModel.Actions;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Net;
using Cysaren.Diagnostics;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Core.Actions;
using Cysaren.ServerSentinel.Core.Management;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.OSLibrary.Properties;
using Cysaren.Utils;
using NHibernate.Mapping.Attributes;

namespace Cysaren.ServerSentinel.OSLibrary.Actions
{
	[SentinelSince(Version = "1.6.0.7")]
	[VisibilityAttribute(Visibility.NeverVisible)]
	[JoinedSubclass(0, ExtendsType = typeof(Cysaren.ServerSentinel.Core.Actions.Action))]
	[NHibernate.Mapping.Attributes.Key(1, Column = "Action_Id")]
	public class ActionWmi : Cysaren.ServerSentinel.Core.Actions.Action, IProvideInitialSetup, INotifyPropertyChanged
	{
		#region Constructor
		public ActionWmi()
		{
		}
		#endregion

		#region IProvideInitialSetup

		/// <summary>
		/// Assigns the host through the UncHost setter, so the UNC prefix is added and a change
		/// notification is raised. It also replaces the management path default that the field
		/// initializer set.
		/// </summary>
		public virtual void SetupInitialValues()
		{
			UncHost = Properties.Resources.ActionWmi_DefaultHost;
			ManagementPath = Properties.Resources.RootCimv2;
		}

		#endregion

		#region Private attributes properties

		protected const string cReturnValue = "ReturnValue";
		protected const string cPrefixUnc = @"\\";

		private const string cPropertyUncHost = "Host";
		private const string cPropertyUsername = "Username";
		private const string cPropertyPassword = "Password";
		private const string cPropertyDomain = "Domain";
		private const string cPropertyManagementPath = "ManagementPath";

		/// <summary>
		/// Stored host always begins with the UNC prefix once set through the property.
		/// </summary>
		private string m_UncHost;

		/// <summary>
		/// Gets or sets the host.
		/// </summary>
		[LocalizedDescription(typeof(ActionWmi), "Host_Description")]
		[LocalizedDisplayName(typeof(ActionWmi), "Host")]
		[Property(Length = 255)]
		public virtual string UncHost
		{
			get
			{
				return m_UncHost;
			}
			set
			{
				// 253 characters plus the two-character prefix gives 255, the mapped column
				// length. For example, a 300-character name is cut to 253 and becomes 255 once
				// prefixed.
				m_UncHost = value.Truncate(253);

				// The check ignores case, and a value that already has the prefix is left as it
				// is. So "server" becomes \\server while \\server stays unchanged.
				if (!m_UncHost.StartsWith(cPrefixUnc, StringComparison.CurrentCultureIgnoreCase))
				{
					m_UncHost = cPrefixUnc + m_UncHost;
				}
				OnPropertyChanged(cPropertyUncHost);
			}
		}

		/// <summary>
		/// Gets or sets the management path.
		/// </summary>
		[LocalizedDescription(typeof(ActionWmi), "ManagementPath_Description")]
		[LocalizedDisplayName(typeof(ActionWmi), "ManagementPath")]
		[Property(Length = 255)]
		public virtual string ManagementPath
		{
			get
			{
				return m_ManagementPath;
			}
			set
			{
				m_ManagementPath = value.Truncate(255);
			}
		}
		/// <summary>
		/// Starts from a resource default; SetupInitialValues later overwrites it for newly set-up
		/// actions.
		/// </summary>
		private string m_ManagementPath = Properties.Resources.Property_ManagementPath_Default;

		#endregion

		#region Private attributes (C# 3.0)

		[Browsable(false)]
		[XmlIgnore]
		public override string ExecuteDescription
		{
			get
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Persisted as a lazily loaded, cascading many-to-one association, so saving or deleting
		/// the action also saves or deletes its credentials.
		/// </summary>
		[VisibilityAttribute(Visibility.NeverVisible)]
		[Browsable(false)]
		[ManyToOne(0, Name = "NetworkCredentials", ClassType = typeof(Cysaren.DataModel.Net.NetworkCredentials), Lazy = Laziness.Proxy, Cascade = "all")]
		protected virtual NetworkCredentials NetworkCredentials
		{
			get
			{
				return m_NetworkCredentials;
			}
			set
			{
				m_NetworkCredentials = value;
			}
		}
		private NetworkCredentials m_NetworkCredentials;

		[Browsable(false)]
		public virtual bool NetworkCredentialsAssigned
		{
			// Reports true only when a credentials object exists and its username is non-empty. A
			// stored password or domain alone does not count as assigned credentials.
			get
			{
				if (m_NetworkCredentials == null)
				{
					return false;
				}

				if (string.IsNullOrEmpty(NetworkCredentials.Username))
				{
					return false;
				}

				return true;
			}
		}

		[LocalizedDescription(typeof(ActionWmi), "Username_Description")]
		[LocalizedDisplayName(typeof(ActionWmi), "Username")]
		public virtual string Username
		{
			// Reading never creates the credentials object; an absent object reads as an empty
			// string.
			get
			{
				if (NetworkCredentials == null)
				{
					return string.Empty;
				}

				return NetworkCredentials.Username;
			}
			set
			{
				// Writing any credential property creates the credentials object on first use.
				// Username, passwords and domain therefore share one object.
				if (NetworkCredentials == null)
				{
					NetworkCredentials = new NetworkCredentials();
				}

				NetworkCredentials.Username = value;
			}
		}

		/// <summary>
		/// Exposes the plain form of the same password that Password stores encrypted. XmlIgnore
		/// keeps it out of XML serialization, so only the encrypted form is written there.
		/// </summary>
		[LocalizedDescription(typeof(ActionWmi), "Password_Description")]
		[LocalizedDisplayName(typeof(ActionWmi), "Password")]
		[PasswordPropertyText(true)]
		[XmlIgnore]
		public virtual string PasswordPlain
		{
			get
			{
				if (NetworkCredentials == null)
				{
					return string.Empty;
				}

				return NetworkCredentials.Password;
			}
			set
			{
				if (NetworkCredentials == null)
				{
					NetworkCredentials = new NetworkCredentials();
				}

				NetworkCredentials.Password = value;
			}
		}

		/// <summary>
		/// Hidden from the property grid but not from XML, so this is the serialized password form;
		/// it reads and writes the encrypted value.
		/// </summary>
		[Browsable(false)]
		public virtual string Password
		{
			get
			{
				if (NetworkCredentials == null)
				{
					return string.Empty;
				}

				return NetworkCredentials.PasswordEncrypted;
			}
			set
			{
				if (NetworkCredentials == null)
				{
					NetworkCredentials = new NetworkCredentials();
				}

				NetworkCredentials.PasswordEncrypted = value;
			}
		}

		[LocalizedDescription(typeof(ActionWmi), "Domain_Description")]
		[LocalizedDisplayName(typeof(ActionWmi), "Domain")]
		public virtual string Domain
		{
			get
			{
				if (NetworkCredentials == null)
				{
					return string.Empty;
				}

				return NetworkCredentials.Domain;
			}
			set
			{
				if (NetworkCredentials == null)
				{
					NetworkCredentials = new NetworkCredentials();
				}

				NetworkCredentials.Domain = value;
			}
		}

		#endregion

		#region Action overrides

		/// <summary>
		/// Adds nothing to the base behaviour; subclasses call it before doing their own WMI work.
		/// </summary>
		public override ActionResult Execute(Sensor pSensor, Cysaren.DataModel.Conditions.Condition pActionCondition)
		{
			return base.Execute(pSensor, pActionCondition);
		}

		#endregion
	}

	[SentinelObject(HelpUrl = "Actions_RestorePointCreation.html")]
	[JoinedSubclass(0, ExtendsType = typeof(ActionWmi))]
	[NHibernate.Mapping.Attributes.Key(1, Column = "CreateRestorePointAction_Id")]
	public class ActionCreateRestorePoint : ActionWmi, IProvideAssistance
	{
		#region Private attributes properties

		// WMI class and method to do this
		private const string cClass					= "SystemRestore";
		private const string cNamespace				= @"\root\default";
		private const string cMethod				= "CreateRestorePoint";

		// Arguments and fields used by this action, and sometimes an assistant
		private const string cRestorePointDescription = "RestorePointDescription";
		private const string cEventType = "EventType";

		private string m_RestorePointName;

		#endregion

		#region Properties

		/// <summary>
		/// Get a short description of the action that will detail exactly what it is doing.
		/// It can do this by referring to parameters that are passed in from events, sensors and conditions.
		/// </summary>
		public override string ExecuteDescription
		{
			get
			{
				// Formats the raw RestorePointName, not the template-expanded text that Execute
				// uses.
				return Properties.Resources.ActionCreateRestorePoint_ExecuteDescription.FormatString(m_RestorePointName);
			}
		}

		[LocalizedDescription(typeof(ActionCreateRestorePoint), "RestorePointDescription_Description")]
		[LocalizedDisplayName(typeof(ActionCreateRestorePoint), "RestorePointDescription")]
		[Property(Length = 255)]
		public virtual string RestorePointName
		{
			get
			{
				return m_RestorePointName;
			}
			set
			{
				m_RestorePointName = value.Truncate(255);
			}
		}

		/// <summary>
		/// Overridden only to hide the management path from the property grid for this action;
		/// storage stays in the base.
		/// </summary>
		[Browsable(false)]
		public override string ManagementPath
		{
			get
			{
				return base.ManagementPath;
			}
			set
			{
				base.ManagementPath = value;
			}
		}
		#endregion

		#region Action overrides

		public override ActionResult Execute(Sensor pSensor, Cysaren.DataModel.Conditions.Condition pActionCondition)
		{
			string restorePoint;
			string computer;
			WmiSession lSession;
			ActionResult retVal;

			// The base result is discarded; only the outcome of the restore point call decides the
			// returned result.
			base.Execute(pSensor, pActionCondition);

			// Expands placeholders in the configured name using values from the sensor, its data,
			// the condition and this action.
			restorePoint = TemplateEngineWrapper.AccessibleEvents(RestorePointName, pSensor, pSensor.SensorData, pActionCondition, this, false);
			// An empty expansion falls back to a name built from two resource strings joined by a
			// space.
			if (string.IsNullOrEmpty(restorePoint))
			{
				restorePoint = Properties.Resources.Controller + " " + Properties.Resources.RestorePoint;
			}
			restorePoint = restorePoint.Truncate(256);

			try
			{
				computer = UncHost;

				// WMI expects a bare machine name, so \\server becomes server by dropping the
				// first two characters.
				if (computer.StartsWith(cPrefixUnc, StringComparison.OrdinalIgnoreCase))
				{
					computer = computer.Substring(2);
				}

				// The session uses PasswordPlain, the decrypted password. Empty username, password
				// and domain come from absent credentials.
				lSession = new WmiSession(computer, Username, PasswordPlain, Domain);
				// Requests a restore point that marks the start of a system change with the
				// settings-modification type.
				Management.DEFAULT.SystemRestore.CreateRestorePoint(lSession, restorePoint, Management.DEFAULT.EventType.BeginSystemChange, Management.DEFAULT.RestorePointType.ModifySettings);
				retVal = ActionResult.Successful();
			}
			catch (System.Management.ManagementException lEx)
			{
				// A NotFound status from WMI is reported with a resource message instead of the
				// raw exception. Any other management error is passed through as the failure.
				if (lEx.ErrorCode == System.Management.ManagementStatus.NotFound )
				{
					retVal = ActionResult.Failed(Resources.ActionCreateRestorePoint.Error_NotSupported);
				}
				else
				{
					retVal = ActionResult.Failed(lEx);
				}
			}
			catch (System.Runtime.InteropServices.COMException lEx)
			{
				retVal = ActionResult.Failed(lEx);
			}

			return retVal;
		}

		#endregion

		#region IProvideAssistance

		/// <summary>
		/// display a dialog that allows the user to set several values required
		/// by this action.
		/// </summary>
		public virtual System.Windows.Forms.DialogResult ShowAssistant(System.Windows.Forms.IWin32Window pOwner)
		{
			// The assistant form receives this action and edits its values while the dialog is
			// shown.
			var lForm = new Cysaren.SensorLibrary.ActionControls.AssistanceFormActionCreateRestorePoint();

			try
			{
				return lForm.ShowDialog(pOwner, this);
			}
			finally
			{
				// Disposes the form whether the dialog returns normally or throws.
				if (lForm != null) lForm.Dispose();
			}
		}

		#endregion
	}
}
