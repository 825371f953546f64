using System.Management;
using System.Runtime.Versioning;
using System;
using Cysaren.ServerSentinel.Core.Management;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.Management.WMI;
using System.IO;
using Cysaren.DataModel;
using System.Collections.Generic;

namespace Cysaren.ServerSentinel.Management.CIMV2
{
	[global::Cysaren.ServerSentinel.Core.Management.NamespaceAttribute(@"ROOT\CIMV2")]
	public class Win32_LogicalDisk : global::Cysaren.ServerSentinel.Core.Management.WmiWrapperBase
	{
		public Win32_LogicalDisk(global::System.Management.ManagementBaseObject pManagementObject, global::Cysaren.ServerSentinel.Core.Management.WmiSession pSession):
			base(pManagementObject, pSession)
		{
		}
		
		/// <summary>
		/// Indicates if device access is readable, writeable, both, or is unknown.
		/// </summary>
		public global::System.UInt16 Access
		{
			get
			{
				return (global::System.UInt16)GetValue(global::Cysaren.ServerSentinel.Core.Configuration.RegistrySettings.Ⴗ(typeof(global::Cysaren.ServerSentinel.Core.Sensors.XPath), 383483321, 8));
			}
		}
		
		/// <summary>
		/// Indicates device availability, status and descriptions.
		/// </summary>
		public global::System.UInt16 Availability
		{
			get
			{
				return (global::System.UInt16)GetValue(global::Cysaren.ServerSentinel.Core.Configuration.RegistrySettings.Ⴗ(typeof(global::Cysaren.ServerSentinel.Management.WMI.MSStorageDriver_FailurePredictData), 383482909, 1));
			}
		}
		
		/// <summary>
		/// Size, in bytes, of the blocks the volume is formatted with.
		/// </summary>
		public global::System.UInt64 BlockSize
		{
			get
			{
				return (global::System.UInt64)GetValue(global::Cysaren.ServerSentinel.Core.Sensors.ReceiveBufferSizeDefinition.Ⴓ(18, 2, 109653127, null));
			}
		}
		
		/// <summary>
		/// Short textual description of the object.
		/// </summary>
		public string Caption
		{
			get
			{
				return (string)GetValue(global::Cysaren.ServerSentinel.Core.Sensors.XPathExtensionMethods.Ⴀ(null, 281417081, 1, null));
			}
		}
		
		/// <summary>
		/// Indicates whether compression has been enabled for the file system.
		/// </summary>
		public global::System.Boolean Compressed
		{
			get
			{
				return (global::System.Boolean)GetValue(global::Cysaren.ServerSentinel.Core.Resources.ActionNotificationNetSend.Ⴈ(1675986667, 8, 6));
			}
		}
		
		/// <summary>
		/// Win32 Configuration Manager error code.
		/// </summary>
		public global::System.UInt32 ConfigManagerErrorCode
		{
			get
			{
				return (global::System.UInt32)GetValue(global::Cysaren.DataModel.ListView.TotalGigabytesDefinition.Ⴈ(8, 14, 823743973));
			}
		}
		
		/// <summary>
		/// If TRUE, the device is using a user-defined configuration.
		/// </summary>
		public global::System.Boolean ConfigManagerUserConfig
		{
			get
			{
				return (global::System.Boolean)GetValue(global::Cysaren.DataModel.ListView.CodeGenerationFillFreeSpaceDefinition.Ⴈ(14, 181011835, 2, typeof(global::Cysaren.ServerSentinel.Management.WMI.MSStorageDriver_FailurePredictThresholds)));
			}
		}
		
		/// <summary>
		/// Creation class name.
		/// </summary>
		public string CreationClassName
		{
			get
			{
				return (string)GetValue(global::Cysaren.ServerSentinel.Core.Configuration.RegistrySettings.Ⴗ(typeof(global::Cysaren.DataModel.ExecutionState), 383482938, 1));
			}
		}
		
		/// <summary>
		/// Textual description of the object.
		/// </summary>
		public string Description
		{
			get
			{
				return (string)GetValue(global::Cysaren.ServerSentinel.Core.Sensors.XPathExtensionMethods.Ⴀ(null, 281419076, 0, null));
			}
		}
		
		/// <summary>
		/// Unique identifier for a device on a computer system.
		/// </summary>
		[global::Cysaren.ServerSentinel.Core.Management.KeyAttribute]
		public string DeviceID
		{
			get
			{
				return (string)GetValue(global::Cysaren.DataModel.Time.UserControlSingleTimespan.Ⴐ(12, '\u00C7', 485227484, 7));
			}
		}
		
		/// <summary>
		/// Indicates the type of the drive this logical disk represents.
		/// </summary>
		public global::System.IO.DriveType DriveType
		{
			get
			{
				return (global::System.IO.DriveType)GetValue(global::Cysaren.ServerSentinel.Core.Configuration.RegistrySettings.Ⴗ(typeof(global::Cysaren.DataModel.Service.CachedUserAssembly), 383483142, 2));
			}
		}
		
		/// <summary>
		/// Indicates if the errors encountered on the disk have been corrected. Because an error
		///  can be momentary, this property can be used to determine if the error is cleared or
		///  is still active. Specific error details are in the ErrorMethodology and ErrorDescri
		/// ption properties.
		/// TRUE indicates no error reported.
		/// </summary>
		public global::System.Boolean ErrorCleared
		{
			get
			{
				return (global::System.Boolean)GetValue(global::Cysaren.ServerSentinel.Core.Sensors.ReceiveBufferSizeDefinition.Ⴓ(13, 1, 109653176, null));
			}
		}
		
		/// <summary>
		/// Detailed description of the use of the error detection methodology reported
		///  in ErrorMethodology.
		/// </summary>
		public string ErrorDescription
		{
			get
			{
				return (string)GetValue(global::Cysaren.DataModel.Editors.EditSensorHttp.Ⴀ(1321251795, 24, 4));
			}
		}
		
		/// <summary>
		/// Error checking methodology (CRC, ECC, none, unknown) supported by the logical disk.
		/// </summary>
		public string ErrorMethodology
		{
			get
			{
				return (string)GetValue(global::Cysaren.ServerSentinel.Core.Resources.ActionNotificationNetSend.Ⴈ(1675986492, 31, 4));
			}
		}
		
		/// <summary>
		/// Type of file system on the logical disk.
		/// </summary>
		public string FileSystem
		{
			get
			{
				return (string)GetValue(global::Cysaren.ServerSentinel.Core.Resources.ActionNotificationNetSend.Ⴈ(1675986762, 20, 5));
			}
		}
		
		/// <summary>
		/// Space, in bytes, that is available on the logical disk.  Alerts can
		///  be triggered if disk space falls below specified goals.
		/// </summary>
		public global::System.UInt64 FreeSpace
		{
			get
			{
				return (global::System.UInt64)GetValue(global::Cysaren.ServerSentinel.Core.Sensors.NetworkSensorData.Ⴄ('\u0098', 1747557737, 1, null));
			}
		}
		
		/// <summary>
		/// Date and time the disk was installed.  This property does not need
		///  a value to indicate that the disk is installed.
		/// </summary>
		public global::System.DateTime InstallDate
		{
			get
			{
				return (global::System.DateTime)GetValue(global::Cysaren.DataModel.ListView.CodeGenerationFillFreeSpaceDefinition.Ⴈ(23, 181011734, 5, typeof(global::cb<,,>)));
			}
		}
		
		/// <summary>
		/// Most recent error code reported by the logical disk.
		/// </summary>
		public global::System.UInt32 LastErrorCode
		{
			get
			{
				return (global::System.UInt32)GetValue(global::Cysaren.ServerSentinel.Core.Resources.ActionExecute.Ⴅ(null, 494606229, 2));
			}
		}
		
		/// <summary>
		/// Maximum length, in characters, of a filename component supported by
		///  the file system.  A file name component is that portion of a file name
		///  between backslashes.
		/// </summary>
		public global::System.UInt32 MaximumComponentLength
		{
			get
			{
				return (global::System.UInt32)GetValue(global::Cysaren.ServerSentinel.Core.Sensors.XPathExtensionMethods.Ⴀ(null, 281416759, 0, null));
			}
		}
		
		/// <summary>
		/// Integer indicating type of media used, or that this capability is
		///  unknown.
		/// </summary>
		public global::System.UInt32 MediaType
		{
			get
			{
				return (global::System.UInt32)GetValue(global::Cysaren.ServerSentinel.Core.Resources.ActionNotificationNetSend.Ⴈ(1675986583, 4, 8));
			}
		}
		
		/// <summary>
		/// Label by which the object is known.
		/// </summary>
		public string Name
		{
			get
			{
				return (string)GetValue(global::Cysaren.DataModel.ListView.TotalGigabytesDefinition.Ⴈ(3, 0, 823745685));
			}
		}
		
		/// <summary>
		/// Total number of blocks on the volume.
		/// </summary>
		public global::System.UInt64 NumberOfBlocks
		{
			get
			{
				return (global::System.UInt64)GetValue(global::Cysaren.DataModel.Time.UserControlSingleTimespan.Ⴐ(14, '\u00CC', 485226533, 1));
			}
		}
		
		/// <summary>
		/// Windows Plug and Play device identifier of the logical device.
		/// </summary>
		public string PNPDeviceID
		{
			get
			{
				return (string)GetValue(global::Cysaren.DataModel.Time.UserControlSingleTimespan.Ⴐ(0, '\u009D', 485227411, 6));
			}
		}
		
		/// <summary>
		/// Array of the specific power-related capabilities of a logical device.
		/// EXAMPLE: 3,7,8 If this device supports the Power Management, Wake Up, and
		///  SetPowerState methods.
		/// </summary>
		public global::System.Collections.Generic.IEnumerable<PowerManagementCapability> PowerManagementCapabilities
		{
			get
			{
				return new global::System.Collections.ObjectModel.ReadOnlyCollection<PowerManagementCapability>((global::System.Collections.Generic.IList<PowerManagementCapability>)(PowerManagementCapability[])GetValue(global::Cysaren.ServerSentinel.Core.Sensors.ReceiveBufferSizeDefinition.Ⴓ(20, 0, 109653147, null)));
			}
		}
		
		/// <summary>
		/// TRUE if the device can change its power state based on usage and other criteria.
		/// </summary>
		public global::System.Boolean PowerManagementSupported
		{
			get
			{
				return (global::System.Boolean)GetValue(global::Cysaren.DataModel.Editors.EditSensorHttp.Ⴀ(1321251826, 12, 4));
			}
		}
		
		/// <summary>
		/// Pointer to the provider of a network resource.  For example, for the
		///  logical disk "H:", this property value could be "\\homeserv\users".
		///  This property only applies to logical disks mapped to a network location.
		/// </summary>
		public string ProviderName
		{
			get
			{
				return (string)GetValue(global::Cysaren.ServerSentinel.Core.Sensors.NetworkSensorData.Ⴄ('a', 1747557672, 4, null));
			}
		}
		
		/// <summary>
		/// Purpose of the logical disk.
		/// </summary>
		public string Purpose
		{
			get
			{
				return (string)GetValue(global::Cysaren.DataModel.ListView.TotalGigabytesDefinition.Ⴈ(6, 21, 823743737));
			}
		}
		
		/// <summary>
		/// Indicates if quotas are disabled for a logical disk.  Quotas are
		///  typically used to limit storage space allocated to subdirectories.
		/// </summary>
		public global::System.Boolean QuotasDisabled
		{
			get
			{
				return (global::System.Boolean)GetValue(global::Cysaren.DataModel.ListView.CodeGenerationFillFreeSpaceDefinition.Ⴈ(7, 181012441, 8, typeof(global::Cysaren.DataModel.ListView.AvailableBytesDefinition)));
			}
		}
		
		/// <summary>
		/// Indicates if a quota illegally exceeds the amount of free space
		///  on the volume.  Can be true only when quotas are enabled.
		/// </summary>
		public global::System.Boolean QuotasIncomplete
		{
			get
			{
				return (global::System.Boolean)GetValue(global::Cysaren.ServerSentinel.Core.Sensors.XPathExtensionMethods.Ⴀ(null, 281416719, 7, null));
			}
		}
		
		/// <summary>
		/// Indicates if the quotas are being rebuilt.
		/// </summary>
		public global::System.Boolean QuotasRebuilding
		{
			get
			{
				return (global::System.Boolean)GetValue(global::Cysaren.ServerSentinel.Core.Resources.ActionExecute.Ⴅ(null, 494605934, 4));
			}
		}
		
		/// <summary>
		/// Size, in bytes, of the logical disk. Alerts can be triggered if disk
		///  space falls below specified goals.
		/// </summary>
		public global::System.UInt64 Size
		{
			get
			{
				return (global::System.UInt64)GetValue(global::Cysaren.ServerSentinel.Core.Resources.ActionNotificationNetSend.Ⴈ(1675988286, 5, 1));
			}
		}
		
		/// <summary>
		/// Indicates current status of the object.  Various operational and
		///  non-operational statuses can be defined.  Operational statuses are
		///  OK, Degraded, Pred Fail (an element, such as a SMART-enabled hard disk
		///  drive, may be functioning properly but predicting a failure in the near
		///  future), and Starting.  Unknown and Stopping are non-operational statuses.
		///  Error indicates that the device is in an error condition.  This status
		///  can be used to indicate that an error condition exists, but the related
		///  resource is still OK (such as a printer that is out of paper, but able
		///  to print queued jobs).  Stressed indicates an OK status, but at a reduced
		///  level of service due to load.  NonRecover indicates that the error is
		///  not recoverable.  No Contact and Lost Comm (lost communication) indicate
		///  that monitoring system has knowledge of a managed object, but has never
		///  been able to establish communications with it.  No Contact means that
		///  the monitoring system has never been able to contact the managed object.
		///  Lost Comm indicates contact has been lost with a previously contacted
		///  object.  DMTF has standardized the descriptions of these statuses.
		/// </summary>
		public string Status
		{
			get
			{
				return (string)GetValue(global::Cysaren.DataModel.ListView.TotalGigabytesDefinition.Ⴈ(1, 20, 823745344));
			}
		}
		
		/// <summary>
		/// Indicates status information for this logical disk. This value applies
		///  only to logical disks mapped to network locations.
		/// </summary>
		public global::System.UInt16 StatusInfo
		{
			get
			{
				return (global::System.UInt16)GetValue(global::Cysaren.DataModel.Editors.EditSensorHttp.Ⴀ(1321251365, 27, 7));
			}
		}
		
		/// <summary>
		/// Indicates if the file system supports per-user quotas.
		/// </summary>
		public global::System.Boolean SupportsDiskQuotas
		{
			get
			{
				return (global::System.Boolean)GetValue(global::Cysaren.DataModel.Editors.EditSensorHttp.Ⴀ(1321251091, 23, 6));
			}
		}
		
		/// <summary>
		/// Indicates if the file system supports file-based compression.
		/// </summary>
		public global::System.Boolean SupportsFileBasedCompression
		{
			get
			{
				return (global::System.Boolean)GetValue(global::Cysaren.ServerSentinel.Core.Resources.ActionNotificationNetSend.Ⴈ(1675986857, 27, 2));
			}
		}
		
		/// <summary>
		/// Creation class name of the scoping computer system.
		/// </summary>
		public string SystemCreationClassName
		{
			get
			{
				return (string)GetValue(global::Cysaren.ServerSentinel.Core.Resources.ActionNotificationNetSend.Ⴈ(1675986631, 4, 3));
			}
		}
		
		/// <summary>
		/// Name of the scoping computer system.
		/// </summary>
		public string SystemName
		{
			get
			{
				return (string)GetValue(global::Cysaren.ServerSentinel.Core.Sensors.NetworkSensorData.Ⴄ('Y', 1747557791, 5, null));
			}
		}
		
		/// <summary>
		/// TRUE if the volume is dirty.
		/// </summary>
		public global::System.Boolean VolumeDirty
		{
			get
			{
				return (global::System.Boolean)GetValue(global::Cysaren.DataModel.ListView.CodeGenerationFillFreeSpaceDefinition.Ⴈ(0, 181012363, 6, typeof(global::Cysaren.ServerSentinel.Core.Configuration.ChartViewConfigCollection.b)));
			}
		}
		
		/// <summary>
		/// The system software's label that is assigned to the logical disk.
		/// </summary>
		public string VolumeName
		{
			get
			{
				return (string)GetValue(global::Cysaren.ServerSentinel.Core.Sensors.XPathExtensionMethods.Ⴀ(null, 281416937, 3, null));
			}
		}
		
		/// <summary>
		/// Serial number assigned to the file system.  The storage system software
		///  supplies this value. The value consists of a maximum of 8 hexadecimal
		///  characters.
		/// </summary>
		public string VolumeSerialNumber
		{
			get
			{
				return (string)GetValue(global::Cysaren.ServerSentinel.Core.Resources.ActionExecute.Ⴅ(null, 494605572, 6));
			}
		}
		
		/// <param name="pPowerState">0 - Full Power
		///
		///2 - Low Power
		///
		///3 - Standby
		///
		///7 - Off
		///</param>
		/// <param name="pTime">Calendar time that indicates when the managed element should change to this power state.  A time interval of 00000000000000.000000:000 indicates an immediate power state change.</param>
		/// <remarks>
		/// Indicates a request to change the power state of a device or of a device's
		///  controller.  The change to the new state may be delayed by a specified amount of
		///  time.  Parameters are PowerState and Time.
		/// PowerState: Power state to set the device to. An enumeration.
		/// </remarks>
		public global::System.UInt32 SetPowerState(PowerState pPowerState, global::System.DateTime pTime)
		{
			global::System.Collections.Generic.IDictionary<string, object> @params = default(global::System.Collections.Generic.IDictionary<string, object>);
			global::System.Collections.Generic.IDictionary<string, object> outParams = default(global::System.Collections.Generic.IDictionary<string, object>);
			
			@params = new global::System.Collections.Generic.Dictionary<string, object>();
			@params.Add(global::Cysaren.DataModel.ListView.CodeGenerationFillFreeSpaceDefinition.Ⴈ(4, 181011524, 3, typeof(global::Cysaren.ServerSentinel.Core.Sensors.XPath)), (object)(global::System.UInt16)pPowerState);
			
			@params.Add(global::Cysaren.ServerSentinel.Core.Sensors.NetworkSensorData.Ⴄ('\u0008', 1747557804, 3, null), pTime);
			
			outParams = Session.InvokeMethod<Win32_LogicalDisk>(this, global::Cysaren.ServerSentinel.Core.Sensors.XPathExtensionMethods.Ⴀ(null, 281417212, 2, null), @params);
			
			global::System.UInt32 ret = (global::System.UInt32)outParams[global::Cysaren.ServerSentinel.Core.Resources.ActionNotificationNetSend.Ⴈ(1675987375, 6, 5)];
			return ret;
		}
		
		/// <summary>
		/// Resets the logical device. 
		/// </summary>
		public global::System.UInt32 Reset()
		{
			global::System.Collections.Generic.IDictionary<string, object> outParams = default(global::System.Collections.Generic.IDictionary<string, object>);
			
			
			outParams = Session.InvokeMethod<Win32_LogicalDisk>(this, global::Cysaren.ServerSentinel.Core.Sensors.XPathExtensionMethods.Ⴀ(null, 281417193, 7, null), null);
			
			global::System.UInt32 ret = (global::System.UInt32)outParams[global::Cysaren.ServerSentinel.Core.Resources.ActionNotificationNetSend.Ⴈ(1675987370, 1, 0)];
			return ret;
		}
		
		/// <param name="pFixErrors">Boolean indicating the mode of operation: 
		///
		///TRUE: Change mode to fix errors.  Must close volume before repairs can be made. 
		///
		///FALSE: Verification-only mode. Locking volume not required.</param>
		/// <param name="pForceDismount">Boolean indicating whether to dismount the volume before checking.  The 'vol' must be locked using LockVolume before using this operator.</param>
		/// <param name="pOkToRunAtBootUp">Boolean indicating whether the check process should be allowed to run at boot-up; otherwise, the check is done immediately.  This parameter is only valid for the local computer; for remote computers, the parameter is ignored and is assumed to be FALSE.</param>
		/// <param name="pRecoverBadSectors">Boolean indicating whether to scan for bad sectors and recover any encountered readable information.</param>
		/// <param name="pSkipFolderCycle">Boolean indicating whether check should run without ensuring that all directories adhere to rules regarding folder cycles.</param>
		/// <param name="pVigorousIndexCheck">Boolean indicating whether check should go through the motions of scanning the drive even if it determines that checking is unnecessary. This parameter is only valid if running on NTFS.</param>
		public global::System.UInt32 Chkdsk(global::System.Boolean pFixErrors, global::System.Boolean pForceDismount, global::System.Boolean pOkToRunAtBootUp, global::System.Boolean pRecoverBadSectors, global::System.Boolean pSkipFolderCycle, global::System.Boolean pVigorousIndexCheck)
		{
			global::System.Collections.Generic.IDictionary<string, object> @params = default(global::System.Collections.Generic.IDictionary<string, object>);
			global::System.Collections.Generic.IDictionary<string, object> outParams = default(global::System.Collections.Generic.IDictionary<string, object>);
			
			@params = new global::System.Collections.Generic.Dictionary<string, object>();
			@params.Add(global::Cysaren.ServerSentinel.Core.Sensors.XPathExtensionMethods.Ⴀ(null, 281416897, 0, null), (object)pFixErrors);
			
			@params.Add(global::Cysaren.ServerSentinel.Core.Sensors.NetworkSensorData.Ⴄ('\u0017', 1747557445, 3, null), (object)pForceDismount);
			
			@params.Add(global::Cysaren.ServerSentinel.Core.Sensors.ReceiveBufferSizeDefinition.Ⴓ(9, 5, 109653443, null), (object)pOkToRunAtBootUp);
			
			@params.Add(global::Cysaren.ServerSentinel.Core.Resources.ActionExecute.Ⴅ(null, 494605614, 7), (object)pRecoverBadSectors);
			
			@params.Add(global::Cysaren.DataModel.ListView.CodeGenerationFillFreeSpaceDefinition.Ⴈ(8, 181012241, 0, typeof(global::ႤႰ)), (object)pSkipFolderCycle);
			
			@params.Add(global::Cysaren.ServerSentinel.Core.Sensors.NetworkSensorData.Ⴄ('Z', 1747557476, 7, null), (object)pVigorousIndexCheck);
			
			outParams = Session.InvokeMethod<Win32_LogicalDisk>(this, global::Cysaren.ServerSentinel.Core.Resources.ActionExecute.Ⴅ(null, 494605675, 7), @params);
			
			global::System.UInt32 ret = (global::System.UInt32)outParams[global::Cysaren.ServerSentinel.Core.Resources.ActionNotificationNetSend.Ⴈ(1675987372, 25, 6)];
			return ret;
		}
		
		/// <summary>
		/// This method is used to schedule an autochk process to run when the volume is accessed.
		/// </summary>
		/// <param name="pWmiSession">Session to use for the invocation.</param>
		/// <param name="pLogicalDisk">Logical Disks it applies to.</param>
		/// <returns>0 - Success
		///
		///1 - Error
		///
		///
		///
		///2 - Command not supported
		///
		///
		///
		///3 - No permission
		///
		///
		///
		///4 - Drive not found
		///
		///
		///
		///5 - Incorrect drive state for operation
		///
		///
		///
		///6 - Unknown file system
		///
		///
		///
		///7 - Invalid sector size
		///
		///
		///
		///8 - File system changed during execution</returns>
		public static global::System.UInt32 ScheduleAutoChk(global::Cysaren.ServerSentinel.Core.Management.WmiSession pWmiSession, string[] pLogicalDisk)
		{
			global::System.Collections.Generic.IDictionary<string, object> @params = default(global::System.Collections.Generic.IDictionary<string, object>);
			global::System.Collections.Generic.IDictionary<string, object> outParams = default(global::System.Collections.Generic.IDictionary<string, object>);
			
			@params = new global::System.Collections.Generic.Dictionary<string, object>();
			@params.Add(global::Cysaren.ServerSentinel.Core.Resources.ActionExecute.Ⴅ(null, 494605714, 1), (object)pLogicalDisk);
			
			outParams = pWmiSession.InvokeStaticMethod<Win32_LogicalDisk>(global::Cysaren.DataModel.Time.UserControlSingleTimespan.Ⴐ(14, '\u0007', 485226934, 2), @params);
			
			global::System.UInt32 ret = (global::System.UInt32)outParams[global::Cysaren.ServerSentinel.Core.Resources.ActionNotificationNetSend.Ⴈ(1675987362, 20, 8)];
			return ret;
		}
		
		/// <summary>
		/// This method is used to exclude volumes from the list of volumes that are checked automatically at startup.
		/// </summary>
		/// <param name="pWmiSession">Session to use for the invocation.</param>
		/// <param name="pLogicalDisk">Logical Disks it applies to.</param>
		/// <returns>0 - Success
		///
		///1 - Error
		///
		///
		///
		///2 - Command not supported
		///
		///
		///
		///3 - No permission
		///
		///
		///
		///4 - Too many operations
		///
		///
		///
		///5 - System busy
		///
		///
		///
		///6 - Operation already executing</returns>
		public static global::System.UInt32 ExcludeFromAutochk(global::Cysaren.ServerSentinel.Core.Management.WmiSession pWmiSession, string[] pLogicalDisk)
		{
			global::System.Collections.Generic.IDictionary<string, object> @params = default(global::System.Collections.Generic.IDictionary<string, object>);
			global::System.Collections.Generic.IDictionary<string, object> outParams = default(global::System.Collections.Generic.IDictionary<string, object>);
			
			@params = new global::System.Collections.Generic.Dictionary<string, object>();
			@params.Add(global::Cysaren.ServerSentinel.Core.Resources.ActionExecute.Ⴅ(null, 494605716, 7), (object)pLogicalDisk);
			
			outParams = pWmiSession.InvokeStaticMethod<Win32_LogicalDisk>(global::Cysaren.ServerSentinel.Core.Sensors.ReceiveBufferSizeDefinition.Ⴓ(0, 7, 109652590, null), @params);
			
			global::System.UInt32 ret = (global::System.UInt32)outParams[global::Cysaren.ServerSentinel.Core.Resources.ActionNotificationNetSend.Ⴈ(1675987369, 11, 3)];
			return ret;
		}
	}
}
