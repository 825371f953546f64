/*
 * Presents one disk-partition instance from the WMI ROOT\CIMV2 namespace through the same
 * WmiWrapperBase pattern as the disk-drive wrapper. Each getter fetches its named value through
 * the inherited GetValue when it is read. Value-type getters unbox, so they need an exact boxed
 * type. SetPowerState and Reset route through the inherited Session and return the unboxed
 * ReturnValue.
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
	[global::Cysaren.ServerSentinel.Core.Management.Namespace("ROOT\\CIMV2")]
	public class Win32_DiskPartition : global::Cysaren.ServerSentinel.Core.Management.WmiWrapperBase
	{
		/// <summary>
		/// Stores nothing itself and leaves the management object and session to the base class.
		/// </summary>
		public Win32_DiskPartition(ManagementBaseObject pManagementObject, WmiSession pSession)
			: base(pManagementObject, pSession)
		{

		}

		/// <summary>
		/// Here too the value must be a boxed UInt16. A null or another numeric type throws an
		/// InvalidCastException or a NullReferenceException instead of converting.
		/// </summary>
		public UInt16 Access
		{
			get
			{ return (UInt16)GetValue("Access"); }
		}

		public UInt16 Availability
		{
			get
			{ return (UInt16)GetValue("Availability"); }
		}

		public UInt64 BlockSize
		{
			get
			{ return (UInt64)GetValue("BlockSize"); }
		}

		public Boolean Bootable
		{
			get
			{ return (Boolean)GetValue("Bootable"); }
		}

		public Boolean BootPartition
		{
			get
			{ return (Boolean)GetValue("BootPartition"); }
		}

		public String Caption
		{
			get
			{ return (String)GetValue("Caption"); }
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

		public String Description
		{
			get
			{ return (String)GetValue("Description"); }
		}

		[global::Cysaren.ServerSentinel.Core.Management.Key]
		public String DeviceID
		{
			get
			{ return (String)GetValue("DeviceID"); }
		}

		/// <summary>
		/// Unlike the other numeric getters, this one reads an index as UInt32, so a value boxed as
		/// any other integer type fails the unboxing.
		/// </summary>
		public UInt32 DiskIndex
		{
			get
			{ return (UInt32)GetValue("DiskIndex"); }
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

		public UInt32 HiddenSectors
		{
			get
			{ return (UInt32)GetValue("HiddenSectors"); }
		}

		public UInt32 Index
		{
			get
			{ return (UInt32)GetValue("Index"); }
		}

		/// <summary>
		/// The value is returned directly from the unboxing cast, so a null value throws rather
		/// than producing a default DateTime.
		/// </summary>
		public DateTime InstallDate
		{
			get
			{ return (DateTime)GetValue("InstallDate"); }
		}

		public UInt32 LastErrorCode
		{
			get
			{ return (UInt32)GetValue("LastErrorCode"); }
		}

		public String Name
		{
			get
			{ return (String)GetValue("Name"); }
		}

		public UInt64 NumberOfBlocks
		{
			get
			{ return (UInt64)GetValue("NumberOfBlocks"); }
		}

		public String PNPDeviceID
		{
			get
			{ return (String)GetValue("PNPDeviceID"); }
		}

		/// <summary>
		/// A null result becomes an empty array, so enumeration never sees null. The read-only
		/// wrapper is rebuilt on each read.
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

		public Boolean PrimaryPartition
		{
			get
			{ return (Boolean)GetValue("PrimaryPartition"); }
		}

		public String Purpose
		{
			get
			{ return (String)GetValue("Purpose"); }
		}

		public Boolean RewritePartition
		{
			get
			{ return (Boolean)GetValue("RewritePartition"); }
		}

		public UInt64 Size
		{
			get
			{ return (UInt64)GetValue("Size"); }
		}

		public UInt64 StartingOffset
		{
			get
			{ return (UInt64)GetValue("StartingOffset"); }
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

		/// <summary>
		/// Type is a reference-typed string, so a missing value yields null rather than an
		/// exception.
		/// </summary>
		public String Type
		{
			get
			{ return (String)GetValue("Type"); }
		}

		/// <summary>
		/// This mirrors the disk-drive version. The caller receives the raw numeric code, and
		/// success is not checked here.
		/// </summary>
		public UInt32 SetPowerState(PowerState pPowerState, DateTime pTime)
		{
			IDictionary<String, Object> inParams = new Dictionary<String, Object>();
			// The cast stores the enum's numeric value under the key PowerState. The key must
			// match the method's parameter name exactly.
			inParams.Add("PowerState", (UInt16)pPowerState);
			inParams.Add("Time", pTime);
			// The type argument is Win32_DiskPartition, so the session resolves the method against
			// this partition instance rather than a drive.
			IDictionary<String, Object> outParams = Session.InvokeMethod<Win32_DiskPartition>(this, "SetPowerState", inParams);
			return (uint)outParams["ReturnValue"];
		}

		public UInt32 Reset()
		{
			// No inputs are needed, so null stands in for the dictionary, and the result must
			// contain a UInt32 ReturnValue.
			IDictionary<String, Object> outParams = Session.InvokeMethod<Win32_DiskPartition>(this, "Reset", null);
			return (uint)outParams["ReturnValue"];
		}
	}
}
