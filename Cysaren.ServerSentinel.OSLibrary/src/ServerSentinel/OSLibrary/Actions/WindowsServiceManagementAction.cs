/*
 * Performs a service operation on a host through a WMI session and reports the outcome as an
 * ActionResult. Execute resolves the host and the service, stops running dependents when asked,
 * then calls Operate. Operate invokes the matching Win32_Service method and polls the service
 * state until it matches the target or a timeout passes. A restart is carried out as two Operate
 * calls, a stop and then a start, after which dependents whose Started flag is set are started
 * again. ShowAssistant opens a dialog for editing the action.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Cysaren.DataModel.Actions;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Interfaces;
using Cysaren.ExtensionMethods;
using Cysaren.SensorLibrary.ActionControls;
using Cysaren.ServerSentinel.Core.Management;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.Management.CIMV2;
using NHibernate.Mapping.Attributes;

namespace Cysaren.ServerSentinel.OSLibrary.Actions
{
	/// <summary>
	/// Starts, stops, pauses, resumes or restarts a Windows service of the host through WMI (Win32_Service);
	/// stopping may first stop the services that depend on it and restarting starts them again.
	/// </summary>
	[SentinelObject(HelpUrl = "Actions_ManageService.html")]
	[JoinedSubclass(0, ExtendsType = typeof(ActionWmi))]
	[NHibernate.Mapping.Attributes.Key(1, Column = "Action_Id")]
	[Obsolete("Use ActionExec instead.")]
	public class WindowsServiceManagementAction : ActionWmi, IProvideAssistance
	{
		/// <summary>
		/// Upper bound on how long Operate waits for one service to reach its target state. With
		/// the 500 ms sleep between polls, this allows about 60 state queries.
		/// </summary>
		private static readonly TimeSpan cStateTimeout = TimeSpan.FromSeconds(30);

		private ServiceOperation m_TypeOfOperation;
		private string m_ServiceName;
		private bool m_HandleDependencies;

		[Property(Type = "Cysaren.ServerSentinel.OSLibrary.Actions.OperationTypeType, Cysaren.ServerSentinel.OSLibrary")]
		public virtual ServiceOperation TypeOfOperation
		{
			get { return m_TypeOfOperation; }
			set { m_TypeOfOperation = value; }
		}

		[Property(Length = 255)]
		public virtual string ServiceName
		{
			get { return m_ServiceName; }
			set { m_ServiceName = value.Truncate(255); }
		}

		[Property]
		public virtual bool HandleDependencies
		{
			get { return m_HandleDependencies; }
			set { m_HandleDependencies = value; }
		}

		[Browsable(false)]
		public override string ManagementPath
		{
			get { return base.ManagementPath; }
			set { base.ManagementPath = value; }
		}

		public override string ExecuteDescription
		{
			get { return Properties.Resources.ActionWmiManageService_ExecuteDescription.FormatString(m_ServiceName, m_TypeOfOperation); }
		}

		public override ActionResult Execute(Sensor pSensor, Cysaren.DataModel.Conditions.Condition pActionCondition)
		{
			base.Execute(pSensor, pActionCondition);

			var lHost = UncHost;
			// UncHost may carry a leading double backslash, as in \\srv01, which is dropped so the
			// WMI session receives just srv01.
			if (lHost.StartsWith(@"\\", StringComparison.OrdinalIgnoreCase))
				lHost = lHost.Substring(2);

			try
			{
				var lSession = new WmiSession(lHost, Username, PasswordPlain, Domain);
				var lName = ServiceName;
				var lService = lSession.Query<Win32_Service>().Where(x => x.Name == lName).FirstOrDefault();
				// An unknown service name ends the action with a failed result that names the
				// value, before any service is touched.
				if (lService == null)
					return ActionResult.Failed(string.Format(CultureInfo.CurrentCulture, Resources.Messages.Provided_Value_Invalid_Parameter_A, ServiceName));

				// Dependents are gathered only when HandleDependencies is set and the operation
				// stops the service. WMI associators through Win32_DependentService, with this
				// service in the Antecedent role, are the services that depend on it. Otherwise
				// the list is empty, and both dependent loops do nothing.
				var lDependents = HandleDependencies && (TypeOfOperation == ServiceOperation.Stop || TypeOfOperation == ServiceOperation.Restart)
					? lSession.AssociatorsOf(lService).WithAssocClass<Win32_DependentService>().WithRole("Antecedent").WithResultClass<Win32_Service>().ToList()
					: new System.Collections.Generic.List<Win32_Service>();

				foreach (var lDependent in lDependents.Where(x => x.Started))
					Operate(lSession, lDependent, ServiceOperation.Stop);

				// For Restart this call only stops the service, because Operate maps Restart to
				// StopService and waits for the stopped state.
				Operate(lSession, lService, TypeOfOperation);

				if (TypeOfOperation == ServiceOperation.Restart)
				{
					Operate(lSession, lService, ServiceOperation.Start);
					foreach (var lDependent in lDependents.Where(x => x.Started))
						Operate(lSession, lDependent, ServiceOperation.Start);
				}
			}
			catch (UnauthorizedAccessException lException)
			{
				return ActionResult.Failed(lException);
			}
			catch (InvalidOperationException lException)
			{
				return ActionResult.Failed(lException);
			}
			catch (System.Management.ManagementException lException)
			{
				return ActionResult.Failed(lException);
			}
			catch (System.Runtime.InteropServices.COMException lException)
			{
				return ActionResult.Failed(lException);
			}
			catch (System.Net.Sockets.SocketException lException)
			{
				return ActionResult.Failed(lException);
			}

			return ActionResult.Successful();
		}

		/// <summary>
		/// Calls the service method of the operation and waits until the service reaches the state the operation aims at.
		/// </summary>
		private static void Operate(WmiSession pSession, Win32_Service pService, ServiceOperation pOperation)
		{
			switch (pOperation)
			{
				case ServiceOperation.Start: pService.StartService(); break;
				case ServiceOperation.Stop:
				case ServiceOperation.Restart: pService.StopService(); break;
				case ServiceOperation.Pause: pService.PauseService(); break;
				case ServiceOperation.Resume: pService.ResumeService(); break;
			}

			var lTarget = pOperation.ToTargetWmiState();
			if (pOperation == ServiceOperation.Restart)
				lTarget = ServiceOperation.Stop.ToTargetWmiState();
			var lName = pService.Name;
			var lWaitUntil = DateTime.Now + cStateTimeout;
			// When the timeout runs out, the method returns without an error and Execute continues
			// with its next step.
			while (DateTime.Now < lWaitUntil)
			{
				var lNow = pSession.Query<Win32_Service>().Select(x => x.State).Where(x => x.Name == lName).FirstOrDefault();
				// A service that no longer appears in the query ends the wait. The state text has
				// its spaces removed before the comparison, so a value such as Start Pending
				// becomes StartPending.
				if (lNow == null || lNow.State.ToString().Replace(" ", string.Empty) == lTarget)
					return;
				Thread.Sleep(500);
			}
		}

		internal static string Ⴈ(int p0, char p1, int p2)
		{
			return string.Empty;
		}

		/// <summary>
		/// Opens the modal assistant form on this action and returns the dialog result the form
		/// gives back.
		/// </summary>
		public virtual DialogResult ShowAssistant(IWin32Window pOwner)
		{
			using (var lForm = new AssistanceFormActionManageService())
				return lForm.ShowDialog(pOwner, this);
		}
	}
}
