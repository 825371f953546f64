/*
 * Wraps one WMI Win32_Process instance in the ROOT\CIMV2 namespace named by the attribute on the
 * class. Each property reads its WMI value through GetValue inherited from WmiWrapperBase and
 * casts it to the declared type, and no property keeps a field of its own. The static Create runs
 * the class method through a WmiSession without needing an instance. The instance methods pass
 * this object to its Session so the call targets this process. Every method reads its results from
 * a dictionary keyed by output parameter name, with the status code under returnValue.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Runtime.InteropServices;
using Cysaren.ServerSentinel.Core.Management;

namespace Cysaren.ServerSentinel.Management.CIMV2 {
	[Namespace(@"ROOT\CIMV2")]
	public class Win32_Process : WmiWrapperBase {
		/// <summary>
		/// Both arguments go straight to the base constructor, and this class adds no state of its
		/// own.
		/// </summary>
		public Win32_Process(ManagementBaseObject pManagementObject, WmiSession pSession)
			: base(pManagementObject, pSession) {
		}

		public String Caption {
			get {
				return (String)this.GetValue("Caption");
			}
		}

		public String CommandLine {
			get {
				return (String)this.GetValue("CommandLine");
			}
		}

		public String CreationClassName {
			get {
				return (String)this.GetValue("CreationClassName");
			}
		}

		/// <summary>
		/// This is an unboxing cast: a null from GetValue throws NullReferenceException and a value
		/// of another boxed type throws InvalidCastException, and the same holds for every numeric
		/// property here.
		/// </summary>
		public System.DateTime CreationDate {
			get {
				return (System.DateTime)this.GetValue("CreationDate");
			}
		}

		public String CSCreationClassName {
			get {
				return (String)this.GetValue("CSCreationClassName");
			}
		}

		public String CSName {
			get {
				return (String)this.GetValue("CSName");
			}
		}

		public String Description {
			get {
				return (String)this.GetValue("Description");
			}
		}

		public String ExecutablePath {
			get {
				return (String)this.GetValue("ExecutablePath");
			}
		}

		public UInt16 ExecutionState {
			get {
				return (UInt16)this.GetValue("ExecutionState");
			}
		}

		/// <summary>
		/// Handle is the only property marked with the Key attribute.
		/// </summary>
		[Key]
		public String Handle {
			get {
				return (String)this.GetValue("Handle");
			}
		}

		public UInt32 HandleCount {
			get {
				return (UInt32)this.GetValue("HandleCount");
			}
		}

		public System.DateTime InstallDate {
			get {
				return (System.DateTime)this.GetValue("InstallDate");
			}
		}

		public UInt64 KernelModeTime {
			get {
				return (UInt64)this.GetValue("KernelModeTime");
			}
		}

		public UInt32 MaximumWorkingSetSize {
			get {
				return (UInt32)this.GetValue("MaximumWorkingSetSize");
			}
		}

		public UInt32 MinimumWorkingSetSize {
			get {
				return (UInt32)this.GetValue("MinimumWorkingSetSize");
			}
		}

		public String Name {
			get {
				return (String)this.GetValue("Name");
			}
		}

		public String OSCreationClassName {
			get {
				return (String)this.GetValue("OSCreationClassName");
			}
		}

		public String OSName {
			get {
				return (String)this.GetValue("OSName");
			}
		}

		public UInt64 OtherOperationCount {
			get {
				return (UInt64)this.GetValue("OtherOperationCount");
			}
		}

		public UInt64 OtherTransferCount {
			get {
				return (UInt64)this.GetValue("OtherTransferCount");
			}
		}

		public UInt32 PageFaults {
			get {
				return (UInt32)this.GetValue("PageFaults");
			}
		}

		public UInt32 PageFileUsage {
			get {
				return (UInt32)this.GetValue("PageFileUsage");
			}
		}

		public UInt32 ParentProcessId {
			get {
				return (UInt32)this.GetValue("ParentProcessId");
			}
		}

		public UInt32 PeakPageFileUsage {
			get {
				return (UInt32)this.GetValue("PeakPageFileUsage");
			}
		}

		public UInt64 PeakVirtualSize {
			get {
				return (UInt64)this.GetValue("PeakVirtualSize");
			}
		}

		public UInt32 PeakWorkingSetSize {
			get {
				return (UInt32)this.GetValue("PeakWorkingSetSize");
			}
		}

		public UInt32 Priority {
			get {
				return (UInt32)this.GetValue("Priority");
			}
		}

		public UInt64 PrivatePageCount {
			get {
				return (UInt64)this.GetValue("PrivatePageCount");
			}
		}

		public UInt32 ProcessId {
			get {
				return (UInt32)this.GetValue("ProcessId");
			}
		}

		public UInt32 QuotaNonPagedPoolUsage {
			get {
				return (UInt32)this.GetValue("QuotaNonPagedPoolUsage");
			}
		}

		public UInt32 QuotaPagedPoolUsage {
			get {
				return (UInt32)this.GetValue("QuotaPagedPoolUsage");
			}
		}

		public UInt32 QuotaPeakNonPagedPoolUsage {
			get {
				return (UInt32)this.GetValue("QuotaPeakNonPagedPoolUsage");
			}
		}

		public UInt32 QuotaPeakPagedPoolUsage {
			get {
				return (UInt32)this.GetValue("QuotaPeakPagedPoolUsage");
			}
		}

		public UInt64 ReadOperationCount {
			get {
				return (UInt64)this.GetValue("ReadOperationCount");
			}
		}

		public UInt64 ReadTransferCount {
			get {
				return (UInt64)this.GetValue("ReadTransferCount");
			}
		}

		public UInt32 SessionId {
			get {
				return (UInt32)this.GetValue("SessionId");
			}
		}

		public String Status {
			get {
				return (String)this.GetValue("Status");
			}
		}

		public System.DateTime TerminationDate {
			get {
				return (System.DateTime)this.GetValue("TerminationDate");
			}
		}

		public UInt32 ThreadCount {
			get {
				return (UInt32)this.GetValue("ThreadCount");
			}
		}

		public UInt64 UserModeTime {
			get {
				return (UInt64)this.GetValue("UserModeTime");
			}
		}

		public UInt64 VirtualSize {
			get {
				return (UInt64)this.GetValue("VirtualSize");
			}
		}

		public String WindowsVersion {
			get {
				return (String)this.GetValue("WindowsVersion");
			}
		}

		public UInt64 WorkingSetSize {
			get {
				return (UInt64)this.GetValue("WorkingSetSize");
			}
		}

		public UInt64 WriteOperationCount {
			get {
				return (UInt64)this.GetValue("WriteOperationCount");
			}
		}

		public UInt64 WriteTransferCount {
			get {
				return (UInt64)this.GetValue("WriteTransferCount");
			}
		}

		/// <summary>
		/// Invokes the class-level Create with the three inputs keyed by their WMI parameter names,
		/// and returns the new ProcessId rather than the status code, unlike the instance methods.
		/// </summary>
		public static uint Create(WmiSession pWmiSession, string pCommandLine, string pCurrentDirectory, object pProcessStartupInformation) {
			IDictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("CommandLine", pCommandLine);
			parameters.Add("CurrentDirectory", pCurrentDirectory);
			parameters.Add("ProcessStartupInformation", pProcessStartupInformation);
			IDictionary<string, object> l_StaticMethodResult = pWmiSession.InvokeStaticMethod<Win32_Process>("Create", parameters);
			// The status code must come back boxed as uint, or this cast throws before any code is
			// checked.
			uint l_Result = (uint)l_StaticMethodResult["returnValue"];
			// Five codes map to fixed HRESULTs, and since each value is negative,
			// Marshal.ThrowExceptionForHR throws, so Create leaves with that exception. Any other
			// code, zero included, falls through.
			switch (l_Result) {
				case 2:
					Marshal.ThrowExceptionForHR(-2147024891);
					break;
				case 3:
					Marshal.ThrowExceptionForHR(-2147023582);
					break;
				case 8:
					Marshal.ThrowExceptionForHR(-2147418113);
					break;
				case 9:
					Marshal.ThrowExceptionForHR(-2147024893);
					break;
				case 21:
					Marshal.ThrowExceptionForHR(-2147024809);
					break;
			}
			// Reached for every code not listed in the switch, so the ProcessId entry is read and
			// unboxed whatever that status was.
			return (uint)l_StaticMethodResult["ProcessId"];
		}

		/// <summary>
		/// Sends the reason code to WMI's Terminate for this process and hands back the raw status
		/// without turning it into an exception, unlike Create.
		/// </summary>
		public uint Terminate(uint pReason) {
			IDictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("Reason", pReason);
			IDictionary<string, object> l_MethodResult = this.Session.InvokeMethod<Win32_Process>(this, "Terminate", parameters);
			return (uint)l_MethodResult["returnValue"];
		}

		/// <summary>
		/// Passes null because there are no input parameters. Both out strings are assigned from
		/// the result before the status is returned, and that status is not checked here.
		/// </summary>
		public uint GetOwner(out string pDomain, out string pUser) {
			IDictionary<string, object> l_MethodResult = this.Session.InvokeMethod<Win32_Process>(this, "GetOwner", null);
			pDomain = (string)l_MethodResult["Domain"];
			pUser = (string)l_MethodResult["User"];
			return (uint)l_MethodResult["returnValue"];
		}

		/// <summary>
		/// Same pattern as GetOwner, with a single out value read from the Sid entry.
		/// </summary>
		public uint GetOwnerSid(out string pSid) {
			IDictionary<string, object> l_MethodResult = this.Session.InvokeMethod<Win32_Process>(this, "GetOwnerSid", null);
			pSid = (string)l_MethodResult["Sid"];
			return (uint)l_MethodResult["returnValue"];
		}

		/// <summary>
		/// The priority goes in as int, while the Priority property reads the value back as UInt32.
		/// </summary>
		public uint SetPriority(int pPriority) {
			IDictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("Priority", pPriority);
			IDictionary<string, object> l_MethodResult = this.Session.InvokeMethod<Win32_Process>(this, "SetPriority", parameters);
			return (uint)l_MethodResult["returnValue"];
		}

		/// <summary>
		/// Takes no inputs and reads no output values, only the status code.
		/// </summary>
		public uint AttachDebugger() {
			IDictionary<string, object> l_MethodResult = this.Session.InvokeMethod<Win32_Process>(this, "AttachDebugger", null);
			return (uint)l_MethodResult["returnValue"];
		}

		/// <summary>
		/// The AvailableVirtualSize entry must be a boxed ulong or the cast throws, and the out
		/// value is set before the unchecked status is returned.
		/// </summary>
		public uint GetAvailableVirtualSize(out ulong pAvailableVirtualSize) {
			IDictionary<string, object> l_MethodResult = this.Session.InvokeMethod<Win32_Process>(this, "GetAvailableVirtualSize", null);
			pAvailableVirtualSize = (ulong)l_MethodResult["AvailableVirtualSize"];
			return (uint)l_MethodResult["returnValue"];
		}
	}
}
