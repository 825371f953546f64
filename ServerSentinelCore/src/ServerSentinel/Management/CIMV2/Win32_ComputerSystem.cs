/*
 * Wraps one Win32_ComputerSystem instance of the ROOT\CIMV2 namespace, built from a
 * ManagementBaseObject and a WmiSession handed to the base. Each property reads one WMI property
 * by its exact name through the base GetValue and casts it to a CLR type. Array properties turn a
 * null array into an empty read-only collection. Each method packs its arguments into a dictionary
 * keyed by WMI parameter name and invokes the WMI method of the same name through the session. It
 * then returns that method's ReturnValue.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Management;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Core.Management;

namespace Cysaren.ServerSentinel.Management.CIMV2
{
	[Namespace("ROOT\\CIMV2")]
	public class Win32_ComputerSystem : WmiWrapperBase
	{
    #region Constructors
	  /// <summary>
	  /// Both arguments go straight to the base; this class adds no state of its own.
	  /// </summary>
	  public Win32_ComputerSystem(ManagementBaseObject pManagementObject, WmiSession pSession) : base(pManagementObject, pSession) {}
    #endregion Constructors

    #region Properties
    /// <summary>
    /// The scalar getters unbox directly, so each expects GetValue to return exactly the listed
    /// type; a null, or a number of another size or sign, cannot be unboxed and throws.
    /// </summary>
    public UInt16 AdminPasswordStatus { get { return (UInt16)GetValue("AdminPasswordStatus"); }}
	  
		
		public bool AutomaticManagedPagefile { get { return (bool)GetValue("AutomaticManagedPagefile"); }}
	  
		
		public bool AutomaticResetBootOption { get { return (bool)GetValue("AutomaticResetBootOption"); }}
	  
		
		public bool AutomaticResetCapability { get { return (bool)GetValue("AutomaticResetCapability"); }}
	  
		
		public UInt16 BootOptionOnLimit { get { return (UInt16)GetValue("BootOptionOnLimit"); }}
	  
		
		public UInt16 BootOptionOnWatchDog { get { return (UInt16)GetValue("BootOptionOnWatchDog"); }}
	  
		
		public bool BootROMSupported { get { return (bool)GetValue("BootROMSupported"); }}
	  
		
		public string BootupState { get { return (string)GetValue("BootupState"); }}
	  
		
		public string Caption { get { return (string)GetValue("Caption"); }}
	  
		
		public UInt16 ChassisBootupState { get { return (UInt16)GetValue("ChassisBootupState"); }}
	  
		
		public string CreationClassName { get { return (string)GetValue("CreationClassName"); }}
	  
		
		public Int16 CurrentTimeZone { get { return (Int16)GetValue("CurrentTimeZone"); }}
	  
		
		public bool DaylightInEffect { get { return (bool)GetValue("DaylightInEffect"); }}
	  
		
		public string Description { get { return (string)GetValue("Description"); }}
	  
		
		public string DNSHostName { get { return (string)GetValue("DNSHostName"); }}
	  
		
		public string Domain { get { return (string)GetValue("Domain"); }}
	  
		
		public UInt16 DomainRole { get { return (UInt16)GetValue("DomainRole"); }}
	  
		
		public bool EnableDaylightSavingsTime { get { return (bool)GetValue("EnableDaylightSavingsTime"); }}
	  
		
		public UInt16 FrontPanelResetStatus { get { return (UInt16)GetValue("FrontPanelResetStatus"); }}
	  
		
		public bool HypervisorPresent { get { return (bool)GetValue("HypervisorPresent"); }}
	  
		
		public bool InfraredSupported { get { return (bool)GetValue("InfraredSupported"); }}
	  
		
		/// <summary>
		/// ReadOnlyCollection wraps the array without copying it, so callers cannot write through
		/// the result; when GetValue returns null, the empty array keeps the result non-null as an
		/// empty sequence.
		/// </summary>
		public IEnumerable<string> InitialLoadInfo { get { return new ReadOnlyCollection<string>((string[])GetValue("InitialLoadInfo") ?? new string[0]	); } }
	  
		
		public DateTime InstallDate { get { return (DateTime)GetValue("InstallDate"); }}
	  
		
		public UInt16 KeyboardPasswordStatus { get { return (UInt16)GetValue("KeyboardPasswordStatus"); }}
	  
		
		public string LastLoadInfo { get { return (string)GetValue("LastLoadInfo"); }}
	  
		
		public string Manufacturer { get { return (string)GetValue("Manufacturer"); }}
	  
		
		public string Model { get { return (string)GetValue("Model"); }}
	  
		
		/// <summary>
		/// Name is the only property of this class marked with the Key attribute.
		/// </summary>
		[Key] public string Name { get { return (string)GetValue("Name"); }}
	  
		
		public string NameFormat { get { return (string)GetValue("NameFormat"); }}
	  
		
		public bool NetworkServerModeEnabled { get { return (bool)GetValue("NetworkServerModeEnabled"); }}
	  
		
		public UInt32 NumberOfLogicalProcessors { get { return (UInt32)GetValue("NumberOfLogicalProcessors"); }}
	  
		
		public UInt32 NumberOfProcessors { get { return (UInt32)GetValue("NumberOfProcessors"); }}
	  
		
		/// <summary>
		/// Unlike the string arrays, the byte array is returned as GetValue gives it, with neither
		/// a null check nor a read-only wrapper.
		/// </summary>
		public byte[] OEMLogoBitmap { get { return (byte[])GetValue("OEMLogoBitmap"); }}
	  
		
		public IEnumerable<string> OEMStringArray { get { return new ReadOnlyCollection<string>((string[])GetValue("OEMStringArray") ?? new string[0]	); } }
	  
		
		public bool PartOfDomain { get { return (bool)GetValue("PartOfDomain"); }}
	  
		
		public Int64 PauseAfterReset { get { return (Int64)GetValue("PauseAfterReset"); }}
	  
		
		public UInt16 PCSystemType { get { return (UInt16)GetValue("PCSystemType"); }}
	  
		
		public UInt16 PCSystemTypeEx { get { return (UInt16)GetValue("PCSystemTypeEx"); }}
	  
		
		/// <summary>
		/// The cast succeeds for a UInt16 array as well as an array of this enum: the enum's
		/// underlying type is ushort, so the CLR accepts the array cast without converting
		/// elements. Numbers outside the enum's members stay as plain values.
		/// </summary>
		public IEnumerable<PowerManagementCapability> PowerManagementCapabilities { get { return new ReadOnlyCollection<PowerManagementCapability>((PowerManagementCapability[]) GetValue("PowerManagementCapabilities") ?? new PowerManagementCapability[0]); } }
	  
		
		public bool PowerManagementSupported { get { return (bool)GetValue("PowerManagementSupported"); }}
	  
		
		public UInt16 PowerOnPasswordStatus { get { return (UInt16)GetValue("PowerOnPasswordStatus"); }}
	  
		
		public UInt16 PowerState { get { return (UInt16)GetValue("PowerState"); }}
	  
		
		public UInt16 PowerSupplyState { get { return (UInt16)GetValue("PowerSupplyState"); }}
	  
		
		public string PrimaryOwnerContact { get { return (string)GetValue("PrimaryOwnerContact"); }}
	  
		
		public string PrimaryOwnerName { get { return (string)GetValue("PrimaryOwnerName"); }}
	  
		
		public UInt16 ResetCapability { get { return (UInt16)GetValue("ResetCapability"); }}
	  
		
		public Int16 ResetCount { get { return (Int16)GetValue("ResetCount"); }}
	  
		
		public Int16 ResetLimit { get { return (Int16)GetValue("ResetLimit"); }}
	  
		
		public IEnumerable<string> Roles { get { return new ReadOnlyCollection<string>((string[])GetValue("Roles") ?? new string[0]	); } }
	  
		
		public string Status { get { return (string)GetValue("Status"); }}
	  
		
		public IEnumerable<string> SupportContactDescription { get { return new ReadOnlyCollection<string>((string[])GetValue("SupportContactDescription") ?? new string[0]	); } }
	  
		
		public UInt16 SystemStartupDelay { get { return (UInt16)GetValue("SystemStartupDelay"); }}
	  
		
		public IEnumerable<string> SystemStartupOptions { get { return new ReadOnlyCollection<string>((string[])GetValue("SystemStartupOptions") ?? new string[0]	); } }
	  
		
		public byte SystemStartupSetting { get { return (byte)GetValue("SystemStartupSetting"); }}
	  
		
		public string SystemType { get { return (string)GetValue("SystemType"); }}
	  
		
		public UInt16 ThermalState { get { return (UInt16)GetValue("ThermalState"); }}
	  
		
		public UInt64 TotalPhysicalMemory { get { return (UInt64)GetValue("TotalPhysicalMemory"); }}
	  
		
		public string UserName { get { return (string)GetValue("UserName"); }}
	  
		
		public UInt16 WakeUpType { get { return (UInt16)GetValue("WakeUpType"); }}
	  
		
		public string Workgroup { get { return (string)GetValue("Workgroup"); }}
	  #endregion Properties
    #region Methods
    
    
    
    
    
    
		/// <summary>
		/// pPowerState is sent as a UInt16 number and pTime as a DateTime without conversion; the
		/// result is unboxed from the out-parameter dictionary as UInt32.
		/// </summary>
		public UInt32 SetPowerState(PowerState pPowerState, DateTime pTime)
    {
	    IDictionary<string, object> lInParameters = null;
	    IDictionary<string, object> lOutParameters = null;

		  lInParameters = new Dictionary<string, object>();
			lInParameters.Add("PowerState", (UInt16)pPowerState);
      lInParameters.Add("Time", pTime);
		  // The dictionary keys must match the WMI method's parameter names exactly, since the key
		  // is the only link between an argument and its parameter.
		  lOutParameters = Session.InvokeMethod<Win32_ComputerSystem>(this, "SetPowerState", lInParameters);
      return (UInt32)lOutParameters["ReturnValue"];
		}


		/// <summary>
		/// The new name and credentials are passed unchanged; a null password or user name goes
		/// into the dictionary as null.
		/// </summary>
		public UInt32 Rename(string pName, string pPassword, string pUserName)
    {
	    IDictionary<string, object> lInParameters = null;
	    IDictionary<string, object> lOutParameters = null;

		  lInParameters = new Dictionary<string, object>();
			lInParameters.Add("Name", pName);
			lInParameters.Add("Password", pPassword);
      lInParameters.Add("UserName", pUserName);
		  lOutParameters = Session.InvokeMethod<Win32_ComputerSystem>(this, "Rename", lInParameters);
      return (UInt32)lOutParameters["ReturnValue"];
		}


		/// <summary>
		/// pFJoinOptions is passed through as one UInt32 with no check of its bits; the five
		/// arguments go in under their WMI parameter names.
		/// </summary>
		public UInt32 JoinDomainOrWorkgroup(string pAccountOU, UInt32 pFJoinOptions, string pName, string pPassword, string pUserName)
    {
	    IDictionary<string, object> lInParameters = null;
	    IDictionary<string, object> lOutParameters = null;

		  lInParameters = new Dictionary<string, object>();
		  lInParameters.Add("AccountOU", pAccountOU);
			lInParameters.Add("FJoinOptions", pFJoinOptions);
			lInParameters.Add("Name", pName);
			lInParameters.Add("Password", pPassword);
      lInParameters.Add("UserName", pUserName);
		  lOutParameters = Session.InvokeMethod<Win32_ComputerSystem>(this, "JoinDomainOrWorkgroup", lInParameters);
      return (UInt32)lOutParameters["ReturnValue"];
		}


		/// <summary>
		/// Follows the same pattern as JoinDomainOrWorkgroup, with the unjoin options passed
		/// through unchecked.
		/// </summary>
		public UInt32 UnjoinDomainOrWorkgroup(UInt32 pFUnjoinOptions, string pPassword, string pUserName)
    {
	    IDictionary<string, object> lInParameters = null;
	    IDictionary<string, object> lOutParameters = null;

		  lInParameters = new Dictionary<string, object>();
			lInParameters.Add("FUnjoinOptions", pFUnjoinOptions);
			lInParameters.Add("Password", pPassword);
      lInParameters.Add("UserName", pUserName);
		  lOutParameters = Session.InvokeMethod<Win32_ComputerSystem>(this, "UnjoinDomainOrWorkgroup", lInParameters);
      return (UInt32)lOutParameters["ReturnValue"];
		}
	  #endregion Methods
	}
}
