using System;
using System.Linq;
using System.Management;
using System.Windows.Forms;
using Cysaren.Utils;
using Cysaren.DataModel.Actions;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.Interfaces;
using Cysaren.ServerSentinel.Core.Management;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.Management.CIMV2;
using Cysaren.SensorLibrary.ActionControls;
using NHibernate.Mapping.Attributes;

namespace Cysaren.ServerSentinel.OSLibrary.Actions
{
	/// <summary>
///  Defines the <see cref="ShutdownAction">action</see> that can be applied to a local or remote host to Shutdown, log off, reboot or force shutdown the operating system.
/// </summary>
/// <revisionHistory>
///  <revision date='June 6, 2004' version='1.1.0'>First Release</revision>
///  <revision date='9/13/2007' version='2.0.0'>Revised for version 2.0.</revision>
/// </revisionHistory>
/// <threadsafety
///  static='True'
///  instance='True'
/// />
[SentinelObject(HelpUrl = "Actions_Shutdown.html"), NHibernate.Mapping.Attributes.Key(1, Column = "Action_Id"), JoinedSubclass(0, ExtendsType = typeof(ActionWmi))]
	public class ShutdownAction : ActionWmi, IProvideAssistance
	{
		#region Constant Variables

		private const int cForceFlag = 4;
		private const string cManagementPath = @"\root\cimv2";
		private const string cClass = "Win32_OperatingSystem";
		private const string cMethod = "Win32Shutdown";
		private const string cPropertyForce = "Force";
		private const string cPropertyShutdownFlag = "ShutdownFlag";

		#endregion
		#region Private Member Variables

		private ShutdownOperation m_ShutdownOperation;

		#endregion
		#region Public Properties

		/// <summary>
/// 	Gets / sets IF flag to Force flag.
/// </summary>
[LocalizedDisplayName(typeof (ShutdownAction), "Force"), LocalizedDescription(typeof (ShutdownAction), "Force_Description"), Property]
		public virtual bool Force { get; set; }

		/// <summary>
/// 	Gets / sets ShutdownFlag to ShutdownFlag.
/// </summary>
[LocalizedDisplayName(typeof (ShutdownAction), "ShutdownFlag"), LocalizedDescription(typeof (ShutdownAction), "ShutdownFlag_Description"), Property]
		public virtual ShutdownOperation ShutdownOperation
		{
			get { return m_ShutdownOperation; }

			set { m_ShutdownOperation = value; }
		}

		#endregion
		#region Construction

		/// <summary>
///  Initializes a new instance of the <see cref="ShutdownAction" /> class with default settings.
/// </summary>
public ShutdownAction()
		{
			m_ShutdownOperation = ShutdownOperation.Shutdown;
		}

		#endregion
		#region Public Methods

		/// <summary>
///  Executes calling Win32_OperatingSystem WMI Provider method Win32Shutdown.
/// </summary>
///  <param name="pSensor">[UNUSED].</param>
///  <param name="pActionCondition">[UNUSED].</param>
///  <returns>The result of the action.</returns>
public override ActionResult Execute(Sensor pSensor, Condition pActionCondition)
		{
			int intShutdownFlag;
			string host;
			Win32_OperatingSystem operatingSystem = default(Win32_OperatingSystem);
			ActionResult result = default(ActionResult);

			base.Execute(pSensor, pActionCondition);

			intShutdownFlag = (int) ShutdownOperation;
			if (Force)
				intShutdownFlag = intShutdownFlag + cForceFlag;

			try
			{
				host = UncHost;
				if (host.StartsWith(@"\\", StringComparison.OrdinalIgnoreCase))
					host = host.Substring(2);
				var wmiSession = new WmiSession(host, Username, PasswordPlain, Domain);
				operatingSystem = wmiSession.Query<Win32_OperatingSystem>().FirstOrDefault();

				operatingSystem.Win32Shutdown((ShutdownFlags) intShutdownFlag);

				result = ActionResult.Successful();
			}
			catch (ManagementException ex)
			{
				result = ActionResult.Failed(ex);
			}

			return result;
		}

		/// <summary>
///  Returns the user-assistance form for this type of object.
/// </summary>
///  <param name="pOwner">The optional owner for any forms shown.</param>
///  <returns>The result of the form.</returns>
public virtual DialogResult ShowAssistant(IWin32Window pOwner)
		{
			using (AssistanceFormActionShutdown form = new AssistanceFormActionShutdown())
			{
				return form.ShowDialog(pOwner, this);
			}
		}

		#endregion
	
		internal static string Ⴅ(object p0, object p1, int p2, int p3)
		{
			return string.Empty;
		}
	}
}
