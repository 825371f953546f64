/*
 * Two typed wrappers over WMI management objects, each tagged with the ROOT\\WMI namespace through
 * NamespaceAttribute. Each passes its object and session to WmiWrapperBase and exposes read-only
 * properties that fetch a named value through GetValue and cast it to the declared type. The two
 * classes differ only in that the first also reads Length.
 */
using System;
using System.Management;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Core.Management;

namespace Cysaren.ServerSentinel.Management.WMI
{
	[Namespace("ROOT\\WMI")]
	public class MSStorageDriver_FailurePredictData : WmiWrapperBase
	{
    #region Constructors
	  public MSStorageDriver_FailurePredictData(ManagementBaseObject pManagementObject, WmiSession pSession) : base(pManagementObject, pSession) {}
    #endregion Constructors

    #region Properties
    /// <summary>
    /// This is an unboxing cast, so a null or non-bool value from GetValue makes the getter throw.
    /// </summary>
    public bool Active { get { return (bool)GetValue("Active"); }}
	  
		
		/// <summary>
		/// InstanceName is the only property in either class that carries the Key attribute.
		/// </summary>
		[Key] public string InstanceName { get { return (string)GetValue("InstanceName"); }}
	  
		
		public UInt32 Length { get { return (UInt32)GetValue("Length"); }}
	  
		
		public byte[] VendorSpecific { get { return (byte[])GetValue("VendorSpecific"); }}
	  #endregion Properties
	}
}

namespace Cysaren.ServerSentinel.Management.WMI
{
	[Namespace("ROOT\\WMI")]
	public class MSStorageDriver_FailurePredictThresholds : WmiWrapperBase
	{
    #region Constructors
	  public MSStorageDriver_FailurePredictThresholds(ManagementBaseObject pManagementObject, WmiSession pSession) : base(pManagementObject, pSession) {}
    #endregion Constructors

    #region Properties
    public bool Active { get { return (bool)GetValue("Active"); }}
	  
		
		[Key] public string InstanceName { get { return (string)GetValue("InstanceName"); }}
	  
		
		public byte[] VendorSpecific { get { return (byte[])GetValue("VendorSpecific"); }}
	  #endregion Properties
	}
}
