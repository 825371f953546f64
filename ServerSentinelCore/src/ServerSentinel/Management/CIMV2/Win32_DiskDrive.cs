/*
 * Presents one disk-drive instance from the WMI ROOT\CIMV2 namespace as typed, read-only
 * properties plus two callable methods. The constructor hands the management object and session to
 * WmiWrapperBase. Each getter then reads its value by name through the inherited GetValue on every
 * access and casts it to the declared type; nothing is cached in this class. Array properties
 * replace a null result with an empty array before wrapping it read-only. SetPowerState and Reset
 * call through the inherited Session: inputs go into a name/value dictionary, and the result's
 * ReturnValue entry is unboxed.
 */
using Cysaren.ServerSentinel.Core.Management;
using System;
using System.Management;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Cysaren.DataModel.Interfaces;
using System.Collections;
using Cysaren.DataModel.Attributes;
using System.ComponentModel;
using Cysaren.DataModel;

namespace Cysaren.ServerSentinel.Management.CIMV2
{
	/// <summary>
	/// The escaped literal yields the namespace path ROOT\CIMV2, which ties this wrapper to that
	/// WMI namespace.
	/// </summary>
	[global::Cysaren.ServerSentinel.Core.Management.Namespace("ROOT\\CIMV2")]
	public class Win32_DiskDrive : global::Cysaren.ServerSentinel.Core.Management.WmiWrapperBase
	{
		/// <summary>
		/// Both arguments go straight to the base class. Later property reads use the base's
		/// GetValue, and method calls use its Session.
		/// </summary>
		public Win32_DiskDrive(ManagementBaseObject pManagementObject, WmiSession pSession)
			: base(pManagementObject, pSession)
		{

		}

		/// <summary>
		/// Casting object to UInt16 is an unboxing, so the stored value must be a boxed UInt16
		/// exactly. A null or differently typed value throws at this getter, and the same holds for
		/// every value-type property below.
		/// </summary>
		public UInt16 Availability
		{
			get
			{ return (UInt16)GetValue("Availability"); }
		}

		public UInt32 BytesPerSector
		{
			get
			{ return (UInt32)GetValue("BytesPerSector"); }
		}

		/// <summary>
		/// When GetValue returns null, the ?? substitutes an empty array, so callers get an empty
		/// sequence rather than null. The ReadOnlyCollection wraps the array without copying it,
		/// and a new wrapper is built on each access.
		/// </summary>
		public IEnumerable<UInt16> Capabilities
		{
			get
			{ return new ReadOnlyCollection<UInt16>((UInt16[])GetValue("Capabilities") ?? new UInt16[0]); }
		}

		public IEnumerable<String> CapabilityDescriptions
		{
			get
			{ return new ReadOnlyCollection<String>((String[])GetValue("CapabilityDescriptions") ?? new String[0]); }
		}

		/// <summary>
		/// String properties use a reference cast, so a missing value comes back as null instead of
		/// throwing.
		/// </summary>
		public String Caption
		{
			get
			{ return (String)GetValue("Caption"); }
		}

		public String CompressionMethod
		{
			get
			{ return (String)GetValue("CompressionMethod"); }
		}

		public UInt32 ConfigManagerErrorCode
		{
			get
			{ return (UInt32)GetValue("ConfigManagerErrorCode"); }
		}

		public Boolean ConfigManagerUserConfig
		{
			get
			{ return (Boolean)GetValue("ConfigManagerUserConfig"); }
		}

		public String CreationClassName
		{
			get
			{ return (String)GetValue("CreationClassName"); }
		}

		public UInt64 DefaultBlockSize
		{
			get
			{ return (UInt64)GetValue("DefaultBlockSize"); }
		}

		public String Description
		{
			get
			{ return (String)GetValue("Description"); }
		}

		/// <summary>
		/// This is the only property in the class marked with the Key attribute.
		/// </summary>
		[global::Cysaren.ServerSentinel.Core.Management.Key]
		public String DeviceID
		{
			get
			{ return (String)GetValue("DeviceID"); }
		}

		public Boolean ErrorCleared
		{
			get
			{ return (Boolean)GetValue("ErrorCleared"); }
		}

		public String ErrorDescription
		{
			get
			{ return (String)GetValue("ErrorDescription"); }
		}

		public String ErrorMethodology
		{
			get
			{ return (String)GetValue("ErrorMethodology"); }
		}

		public String FirmwareRevision
		{
			get
			{ return (String)GetValue("FirmwareRevision"); }
		}

		public UInt32 Index
		{
			get
			{ return (UInt32)GetValue("Index"); }
		}

		/// <summary>
		/// The value is unboxed as a DateTime, so whatever GetValue returns must already be a boxed
		/// DateTime; null throws here.
		/// </summary>
		public DateTime InstallDate
		{
			get
			{
				DateTime retValue = (DateTime)GetValue("InstallDate");
				return retValue;
			}
		}

		public String InterfaceType
		{
			get
			{ return (String)GetValue("InterfaceType"); }
		}

		public UInt32 LastErrorCode
		{
			get
			{ return (UInt32)GetValue("LastErrorCode"); }
		}

		public String Manufacturer
		{
			get
			{ return (String)GetValue("Manufacturer"); }
		}

		public UInt64 MaxBlockSize
		{
			get
			{ return (UInt64)GetValue("MaxBlockSize"); }
		}

		public UInt64 MaxMediaSize
		{
			get
			{ return (UInt64)GetValue("MaxMediaSize"); }
		}

		public Boolean MediaLoaded
		{
			get
			{ return (Boolean)GetValue("MediaLoaded"); }
		}

		public String MediaType
		{
			get
			{ return (String)GetValue("MediaType"); }
		}

		public UInt64 MinBlockSize
		{
			get
			{ return (UInt64)GetValue("MinBlockSize"); }
		}

		public String Model
		{
			get
			{ return (String)GetValue("Model"); }
		}

		public String Name
		{
			get
			{ return (String)GetValue("Name"); }
		}

		public Boolean NeedsCleaning
		{
			get
			{ return (Boolean)GetValue("NeedsCleaning"); }
		}

		public UInt32 NumberOfMediaSupported
		{
			get
			{ return (UInt32)GetValue("NumberOfMediaSupported"); }
		}

		public UInt32 Partitions
		{
			get
			{ return (UInt32)GetValue("Partitions"); }
		}

		public String PNPDeviceID
		{
			get
			{ return (String)GetValue("PNPDeviceID"); }
		}

		/// <summary>
		/// This property uses the same null-to-empty rule as Capabilities, but the element type is
		/// the PowerManagementCapability enum.
		/// </summary>
		public IEnumerable<PowerManagementCapability> PowerManagementCapabilities
		{
			get
			{
				ReadOnlyCollection<PowerManagementCapability> retValue = new ReadOnlyCollection<PowerManagementCapability>((PowerManagementCapability[])GetValue("PowerManagementCapabilities") ?? new PowerManagementCapability[0]);
				return retValue;
			}
		}

		public Boolean PowerManagementSupported
		{
			get
			{ return (Boolean)GetValue("PowerManagementSupported"); }
		}

		public UInt32 SCSIBus
		{
			get
			{ return (UInt32)GetValue("SCSIBus"); }
		}

		public UInt16 SCSILogicalUnit
		{
			get
			{ return (UInt16)GetValue("SCSILogicalUnit"); }
		}

		public UInt16 SCSIPort
		{
			get
			{ return (UInt16)GetValue("SCSIPort"); }
		}

		public UInt16 SCSITargetId
		{
			get
			{ return (UInt16)GetValue("SCSITargetId"); }
		}

		public UInt32 SectorsPerTrack
		{
			get
			{ return (UInt32)GetValue("SectorsPerTrack"); }
		}

		public String SerialNumber
		{
			get
			{ return (String)GetValue("SerialNumber"); }
		}

		public UInt32 Signature
		{
			get
			{ return (UInt32)GetValue("Signature"); }
		}

		public UInt64 Size
		{
			get
			{ return (UInt64)GetValue("Size"); }
		}

		public String Status
		{
			get
			{ return (String)GetValue("Status"); }
		}

		public UInt16 StatusInfo
		{
			get
			{ return (UInt16)GetValue("StatusInfo"); }
		}

		public String SystemCreationClassName
		{
			get
			{ return (String)GetValue("SystemCreationClassName"); }
		}

		public String SystemName
		{
			get
			{ return (String)GetValue("SystemName"); }
		}

		public UInt64 TotalCylinders
		{
			get
			{ return (UInt64)GetValue("TotalCylinders"); }
		}

		public UInt32 TotalHeads
		{
			get
			{ return (UInt32)GetValue("TotalHeads"); }
		}

		public UInt64 TotalSectors
		{
			get
			{ return (UInt64)GetValue("TotalSectors"); }
		}

		public UInt64 TotalTracks
		{
			get
			{ return (UInt64)GetValue("TotalTracks"); }
		}

		public UInt32 TracksPerCylinder
		{
			get
			{ return (UInt32)GetValue("TracksPerCylinder"); }
		}

		/// <summary>
		/// Returns the method's numeric ReturnValue as an unsigned integer, and it does not
		/// interpret that code.
		/// </summary>
		public UInt32 SetPowerState(PowerState pPowerState, DateTime pTime)
		{
			IDictionary<String, Object> inParams = new Dictionary<String, Object>();
			// The enum is converted to its numeric UInt16 value before it is stored, so the
			// parameter dictionary holds a number rather than the enum.
			inParams.Add("PowerState", (UInt16)pPowerState);
			inParams.Add("Time", pTime);
			// The generic argument, this instance and the method name tell the session which
			// object and method to invoke. The parameter names used as keys must match the
			// method's input parameter names.
			IDictionary<String, Object> outParams = Session.InvokeMethod<Win32_DiskDrive>(this, "SetPowerState", inParams);
			// The indexer throws if the result has no ReturnValue entry, and the unboxing throws
			// unless the entry is a boxed UInt32.
			return (uint)outParams["ReturnValue"];
		}

		/// <summary>
		/// Reset takes no inputs, so null is passed in place of a parameter dictionary.
		/// </summary>
		public UInt32 Reset()
		{
			IDictionary<String, Object> outParams = Session.InvokeMethod<Win32_DiskDrive>(this, "Reset", null);
			return (uint)outParams["ReturnValue"];
		}
	}
}
