/*
 * Holds what is needed to launch an external program, optionally under another account and with
 * sensor, condition and action context, plus the serializable result of such a run. The IExecute
 * constructor copies the launch and account fields from its source and leaves Sensor, Condition
 * and Action null. The two-argument constructor uses empty strings for the directory and
 * credentials, does not load a user profile, and waits for exit.
 */
using System;
using System.Runtime.Serialization;

using Cysaren.Utils;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.DataModel.Conditions;
using Cysaren.ServerSentinel.Core.Actions;
using System.Security.Principal;
using Action = Cysaren.ServerSentinel.Core.Actions.Action;

namespace Cysaren.DataModel
{
	public class ProcessStartInfoEx
	{
		public string Filename { get; set; }
		public string Arguments { get; set; }
		public string WorkingDirectory { get; set; }

		public bool LoadUserProfile { get; set; }
		public bool WaitForExit { get; set; }

		public Sensor Sensor { get; set; }
		public Condition Condition { get; set; }
		public Action Action { get; set; }

		public string Username { get; set; }
		public string Password { get; set; }
		public string Domain { get; set; }

		public ProcessStartInfoEx(IExecute pExecute)
			:
			this(pExecute.Filename, pExecute.Arguments, pExecute.WorkingDirectory, pExecute.AccountUsername, pExecute.Password, pExecute.AccountDomain, pExecute.LoadUserProfile, pExecute.WaitForExit, null, null, null)
		{}



		public ProcessStartInfoEx(string pFilename, string pArguments, string pWorkingDirectory, 
																	 string pUsername, string pPassword, string pDomain, 
																	 bool pLoadUserProfile, bool pWaitForExit,
																	 Sensor pSensor, Condition pCondition, Action pAction )
		{
			Filename = pFilename;
			Arguments = pArguments;
			// Trim removes every leading and trailing double quote, so a quoted path such as
			// "C:\Work" becomes C:\Work. A null directory stays null instead of throwing.
			WorkingDirectory = pWorkingDirectory == null ?
												null :
												pWorkingDirectory.Trim(new char[] { '"' });

			LoadUserProfile = pLoadUserProfile;
			WaitForExit = pWaitForExit;

			Sensor = pSensor;
			Condition = pCondition;
			Action = pAction;

			Username = pUsername;
			Password = pPassword;
			Domain = pDomain;
		}

		/// <summary>
		/// Passes string.Empty rather than null, so the working directory goes through Trim and
		/// stays an empty string.
		/// </summary>
		public ProcessStartInfoEx(string pFilename, string pArguments)
			: this(pFilename, pArguments, string.Empty, string.Empty, string.Empty, string.Empty, false, true, null, null, null)
		{ }
    }

	/// <summary>
	/// Each of the four properties is marked DataMember, so output, error text, exception and exit
	/// code are all included when the object is serialized as a data contract.
	/// </summary>
	[System.Runtime.Serialization.DataContractAttribute()]
	public class ImpersonationExecuteResult
	{
		[System.Runtime.Serialization.DataMemberAttribute()]
		public string Output { get; set; }
		[System.Runtime.Serialization.DataMemberAttribute()]
		public string Error { get; set; }
		[System.Runtime.Serialization.DataMemberAttribute()]
		public Exception Exception { get; set; }
		[System.Runtime.Serialization.DataMemberAttribute()]
		public int ExitCode { get; set; }
	}
}
