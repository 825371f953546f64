/*
 * Sends the action's message to each computer in a semicolon-separated list by calling
 * NetMessageBufferSend once per name. When the code is not running as a service, a date and a tab
 * are put in front of the message. Reading SettingsInvalid resolves every name through DNS and
 * records each failure in m_ResolveResults. SettingsHints then formats those failures, so the
 * hints only reflect the most recent SettingsInvalid read. The Computers setter swaps a local-host
 * value for the machine name and caps other values at 1024 characters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Serialization;
using Cysaren.DataModel.Actions;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.Service;
using Cysaren.ExtensionMethods;
using Cysaren.Net;
using Cysaren.ServerSentinel.Core.Actions;
using Cysaren.ServerSentinel.Core.Properties;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.GUI.HelperForms;
using Cysaren.Utils;
using NHibernate.Mapping.Attributes;
using Cysaren.Utils.Forms;

namespace Cysaren.ServerSentinel.Core.Actions
{
	/// <summary>
	/// Sends a network message to the configured computers.
	/// </summary>
	[SentinelObject(HelpUrl = "Actions_WindowsNotification.html", AvailableUntilWindowsVersion = "6.0.0.0")]
	[JoinedSubclass(0, ExtendsType = typeof(ActionNotification))]
	[Key(1, Column = "NotificationAction_Id")]
	public class ActionNotificationNetSend : ActionNotification, IProvideInitialSetup, IProvideAssistance
	{
		#region constants

		/// <summary>
		/// The send service does not accept localhost as recipient, so replacing with NetBIOS name or ip-address.
		/// </summary>
		private const String cLocalhost = "localhost";
		/// <summary>
		/// Separator for Computers: "a;b" yields two names, and "a;;b" also yields an empty name
		/// between them.
		/// </summary>
		internal static char[] c_SplitChars = new[] { ';' };
		private const String cLocalhostIp = "127.0.0.1";
		private const String cPropertyComputers = "Computers";

		#endregion

		#region members

		private String m_Computers;
		/// <summary>
		/// Maps each unresolvable computer name to its exception message; cleared and refilled on
		/// every SettingsInvalid read.
		/// </summary>
		private readonly Dictionary<String, String> m_ResolveResults = new Dictionary<String, String>();

		#endregion

		#region server-sentinel members

		[Property(Length = 1024)]
		[LocalizedDisplayName(typeof (ActionNotificationNetSend), cPropertyComputers)]
		[Category("3 ActionNotificationNetSend")]
		[LocalizedDescription(typeof (ActionNotificationNetSend), cPropertyComputers + "_Description")]
		public virtual String Computers
		{
			get { return m_Computers; }
			set
			{
				// A value that Network.IsLocalHost accepts is stored as the machine name; any
				// other value is cut to 1024 characters to match the column length.
				m_Computers = Network.IsLocalHost(value) ? Environment.MachineName.ToString() : value.Truncate(1024);
				OnPropertyChanged(cPropertyComputers);
			}
		}

		public override String ExecuteDescription
		{
			get { return Properties.Resources.ActionNetSend_ExecuteDescription.FormatString(Message, m_Computers); }
		}

		/// <summary>
		/// Checks whether all configured computers can be resolved.
		/// </summary>
		public override SettingsStatus SettingsInvalid
		{
			get
			{
				SettingsStatus result = SettingsStatus.Valid;
				// Clearing first keeps failures from an earlier check out of the current hints.
				m_ResolveResults.Clear();

				String[] targetComputers = ComputerArray;
				for (Int32 i = 0; i < targetComputers.Length; i++)
				{
					String computer = targetComputers[i];
					try
					{
						System.Net.Dns.GetHostEntry(computer);
					}
					catch (Exception ex)
					{
						// A name listed twice, as in "a;a", keeps only its first failure, because
						// Add would throw on the duplicate key.
						if (!m_ResolveResults.ContainsKey(computer))
							m_ResolveResults.Add(computer, ex.Message);
						// The loop does not stop here, so every failing name is still checked and
						// recorded.
						result = SettingsStatus.Invalid;
					}
				}
				return result;
			}
		}

		[XmlIgnore]
		[Browsable(false)]
		public override IEnumerable<string> SettingsHints
		{
			get
			{
				// Sized to the failure count, so the array is empty when every name resolved or
				// SettingsInvalid has not been read yet.
				var hints = new String[m_ResolveResults.Count];
				var index = 0;
				foreach (KeyValuePair<string, string> item in m_ResolveResults)
				{
					hints[index++] = String.Format(CultureInfo.CurrentCulture, Properties.Resources.ActionNotificationNetSend_SettingsHints, item.Key, item.Value);
				}
				return hints;
			}
		}

		[Browsable(false)]
		public virtual String[] ComputerArray
		{
			// A null list gives an empty array, so callers loop zero times.
			get { return (Computers != null) ? Computers.Split(c_SplitChars) : new String[0]; }
		}

		#endregion

		#region IProvideInitialSetup Member

		public override void SetupInitialValues()
		{
			Computers = Sensor.sm_ComputerName;
		}

		#endregion

		#region Action overrides

		public override ActionResult Execute(Sensor pSensor, Cysaren.DataModel.Conditions.Condition pCondition)
		{
			base.Execute(pSensor, pCondition);
			// Name fills argument 0 of the resource text, and Id fills the appended {1}.
			logger.InfoFormat(
				Cysaren.ServerSentinel.Core.Resources.ActionExecute.ActionResults_Executing + " Id(ActionBase):{1}", Name, Id);

			// The local host name is passed as both the sending server and the sender name.
			String serverName = System.Net.Dns.GetHostName();
			String msg = Message;
			String message = msg;

			if (!WatchConfig.IsService)
			{
				String date = DateTime.Now.ToString("d", CultureInfo.CurrentCulture) + SpecialChars.TAB;
				message = date + message;
			}

			String[] targetComputers = ComputerArray;
			// Length in bytes: 10 characters at a default character size of 2 gives 20.
			int messageLength = message.Length*Marshal.SystemDefaultCharSize;
			for (int i = 0; i < targetComputers.Length; i++)
			{
				String targetComputer = targetComputers[i];
				int status = Cysaren.DataModel.NativeMethods.NetMessageBufferSend(serverName, targetComputer, serverName, message, messageLength);
				// The first nonzero status throws, so computers earlier in the list already got
				// the message and later ones get nothing.
				if (status != 0)
					throw new Win32Exception(status);
			}

			return ActionResult.Successful();
		}

		#endregion

		#region IProvideAssistance Member

		public virtual DialogResult ShowAssistant(IWin32Window pOwner)
		{
			// The using block disposes the form once the dialog returns.
			using (AssistanceForm parameterForm = new Cysaren.DataModel.actioncontrols.AssistanceFormActionNetSend())
			{
				return parameterForm.ShowDialog(pOwner, this);
			}
		}
		#endregion

	}
}
