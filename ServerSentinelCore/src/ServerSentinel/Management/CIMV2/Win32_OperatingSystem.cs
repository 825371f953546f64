/*
 * Wraps one operating-system object from the ROOT\\CIMV2 namespace and exposes its values as
 * typed, read-only properties, along with a few methods that can be called on it. Each property
 * getter asks a static helper in another class for a key, passes that key to the inherited
 * GetValue, and casts the boxed result to the property's type. This class keeps no copy of any
 * value, so every read goes back through the base. Each method builds a fresh parameter
 * dictionary, invokes the call through the Session exposed by the base, and reads an entry from
 * the result dictionary that comes back. The wrapped ManagementBaseObject and the WmiSession are
 * both supplied by the caller and handed straight to the base constructor.
 */
namespace Cysaren.ServerSentinel.Management.CIMV2
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    
    /// <summary>
    /// Singleton and Namespace are attributes from Core.Management and hold only metadata. Any
    /// effect they have comes from whatever code reads them, not from this class.
    /// </summary>
    [Cysaren.ServerSentinel.Core.Management.Singleton()]
    [Cysaren.ServerSentinel.Core.Management.Namespace("ROOT\\CIMV2")]
    public class Win32_OperatingSystem : Cysaren.ServerSentinel.Core.Management.WmiWrapperBase
    {
        
        /// <summary>
        /// The constructor adds nothing of its own. Both arguments go unchanged to WmiWrapperBase,
        /// and every getter and method below relies on what the base keeps from them.
        /// </summary>
        public Win32_OperatingSystem(System.Management.ManagementBaseObject pManagementObject, Cysaren.ServerSentinel.Core.Management.WmiSession pSession) : 
                base(pManagementObject, pSession)
        {
        }
        
        public string BootDevice
        {
            get
            {
                // String getters cast with (string). A null value stays null and reaches the
                // caller as is, while a boxed non-string value raises InvalidCastException.
                return ((string)(this.GetValue(Cysaren.ServerSentinel.Core.Configuration.RegistrySettings.Ⴗ(typeof(Cysaren.ServerSentinel.Core.Configuration.MailSettingsForm), 383483199, 6))));
            }
        }
        
        public string BuildNumber
        {
            get
            {
                return ((string)(this.GetValue(Cysaren.DataModel.Time.UserControlSingleTimespan.Ⴐ(0, ';', 485226585, 3))));
            }
        }
        
        public string BuildType
        {
            get
            {
                return ((string)(this.GetValue(Cysaren.ServerSentinel.Core.Sensors.ReceiveBufferSizeDefinition.Ⴓ(14, 4, 109653202, null))));
            }
        }
        
        public string Caption
        {
            get
            {
                return ((string)(this.GetValue(Cysaren.ServerSentinel.Core.Sensors.XPathExtensionMethods.Ⴀ(null, 281417081, 1, null))));
            }
        }
        
        public string CodeSet
        {
            get
            {
                return ((string)(this.GetValue(Cysaren.ServerSentinel.Core.Resources.ActionNotificationNetSend.Ⴈ(1675986691, 16, 1))));
            }
        }
        
        public string CountryCode
        {
            get
            {
                return ((string)(this.GetValue(Cysaren.ServerSentinel.Core.Sensors.NetworkSensorData.Ⴄ('\u00AD', 1747557703, 7, null))));
            }
        }
        
        public string CreationClassName
        {
            get
            {
                return ((string)(this.GetValue(Cysaren.ServerSentinel.Core.Configuration.RegistrySettings.Ⴗ(typeof(Cysaren.ServerSentinel.Core.Actions.ActionDontSave), 383482941, 6))));
            }
        }
        
        public string CSCreationClassName
        {
            get
            {
                return ((string)(this.GetValue(Cysaren.DataModel.ListView.CodeGenerationFillFreeSpaceDefinition.Ⴈ(29, 181011552, 5, typeof(Cysaren.DataModel.actioncontrols.AssistanceFormActionTCP)))));
            }
        }
        
        public string CSDVersion
        {
            get
            {
                return ((string)(this.GetValue(Cysaren.ServerSentinel.Core.Sensors.XPathExtensionMethods.Ⴀ(null, 281417174, 0, null))));
            }
        }
        
        public string CSName
        {
            get
            {
                return ((string)(this.GetValue(Cysaren.ServerSentinel.Core.Resources.ActionExecute.Ⴅ(null, 494605845, 7))));
            }
        }
        
        public short CurrentTimeZone
        {
            get
            {
                // The (short) cast unboxes rather than converts, so it succeeds only when the
                // boxed object is exactly a short. A null throws NullReferenceException, and a
                // boxed int throws InvalidCastException even when its value would fit in a short.
                return ((short)(this.GetValue(Cysaren.DataModel.Time.UserControlSingleTimespan.Ⴐ(11, 'Q', 485227274, 1))));
            }
        }
        
        public bool DataExecutionPrevention_32BitApplications
        {
            get
            {
                // The bool getters follow the same unboxing rule. A null value throws
                // NullReferenceException; it is never read as false.
                return ((bool)(this.GetValue(Cysaren.DataModel.Time.UserControlSingleTimespan.Ⴐ(1, '<', 485226573, 5))));
            }
        }
        
        public bool DataExecutionPrevention_Available
        {
            get
            {
                return ((bool)(this.GetValue(Cysaren.ServerSentinel.Core.Sensors.ReceiveBufferSizeDefinition.Ⴓ(11, 7, 109653189, null))));
            }
        }
        
        public bool DataExecutionPrevention_Drivers
        {
            get
            {
                return ((bool)(this.GetValue(Cysaren.DataModel.Editors.EditSensorHttp.Ⴀ(1321251457, 17, 4))));
            }
        }
        
        public byte DataExecutionPrevention_SupportPolicy
        {
            get
            {
                // The byte cast is also an unbox, not a range check. A value boxed as any wider
                // integer type throws, even if the number lies within 0 to 255.
                return ((byte)(this.GetValue(Cysaren.ServerSentinel.Core.Resources.ActionNotificationNetSend.Ⴈ(1675986707, 23, 7))));
            }
        }
        
        public bool Debug
        {
            get
            {
                return ((bool)(this.GetValue(Cysaren.ServerSentinel.Core.Sensors.NetworkSensorData.Ⴄ('\r', 1747557712, 6, null))));
            }
        }
        
        public string Description
        {
            get
            {
                return ((string)(this.GetValue(Cysaren.ServerSentinel.Core.Sensors.XPathExtensionMethods.Ⴀ(null, 281419084, 8, null))));
            }
        }
        
        public bool Distributed
        {
            get
            {
                return ((bool)(this.GetValue(Cysaren.DataModel.ListView.CodeGenerationFillFreeSpaceDefinition.Ⴈ(17, 181011478, 5, typeof(Cysaren.DataModel.NativeMethods)))));
            }
        }
        
        public uint EncryptionLevel
        {
            get
            {
                return ((uint)(this.GetValue(Cysaren.ServerSentinel.Core.Sensors.XPathExtensionMethods.Ⴀ(null, 281417169, 8, null))));
            }
        }
        
        public byte ForegroundApplicationBoost
        {
            get
            {
                return ((byte)(this.GetValue(Cysaren.ServerSentinel.Core.Resources.ActionExecute.Ⴅ(null, 494605855, 6))));
            }
        }
        
        public ulong FreePhysicalMemory
        {
            get
            {
                // The ulong getters hand back the raw stored number. No unit conversion or scaling
                // is applied here.
                return ((ulong)(this.GetValue(Cysaren.ServerSentinel.Core.Configuration.RegistrySettings.Ⴗ(typeof(Cysaren.DataModel.Sensors.CheckEventArgs), 383482616, 8))));
            }
        }
        
        public ulong FreeSpaceInPagingFiles
        {
            get
            {
                return ((ulong)(this.GetValue(Cysaren.DataModel.Time.UserControlSingleTimespan.Ⴐ(7, 't', 485226519, 2))));
            }
        }
        
        public ulong FreeVirtualMemory
        {
            get
            {
                return ((ulong)(this.GetValue(Cysaren.ServerSentinel.Core.Sensors.ReceiveBufferSizeDefinition.Ⴓ(17, 2, 109653284, null))));
            }
        }
        
        public System.DateTime InstallDate
        {
            get
            {
                // The (DateTime) cast succeeds only if GetValue returns a boxed DateTime. This
                // getter does no parsing, so a boxed string would throw InvalidCastException.
                return ((System.DateTime)(this.GetValue(Cysaren.DataModel.ListView.CodeGenerationFillFreeSpaceDefinition.Ⴈ(19, 181011734, 5, typeof(Cysaren.DataModel.actioncontrols.AssistanceStepEmail2UserInformation)))));
            }
        }
        
        public uint LargeSystemCache
        {
            get
            {
                return ((uint)(this.GetValue(Cysaren.ServerSentinel.Core.Resources.ActionNotificationNetSend.Ⴈ(1675986772, 0, 8))));
            }
        }
        
        public System.DateTime LastBootUpTime
        {
            get
            {
                return ((System.DateTime)(this.GetValue(Cysaren.ServerSentinel.Core.Sensors.NetworkSensorData.Ⴄ(' ', 1747557650, 1, null))));
            }
        }
        
        public System.DateTime LocalDateTime
        {
            get
            {
                return ((System.DateTime)(this.GetValue(Cysaren.DataModel.ListView.TotalGigabytesDefinition.Ⴈ(1, 6, 823743799))));
            }
        }
        
        public string Locale
        {
            get
            {
                return ((string)(this.GetValue(Cysaren.DataModel.ListView.CodeGenerationFillFreeSpaceDefinition.Ⴈ(13, 181011514, 3, typeof(Cysaren.ServerSentinel.Core.Notification.INotifyStatus)))));
            }
        }
        
        public string Manufacturer
        {
            get
            {
                return ((string)(this.GetValue(Cysaren.ServerSentinel.Core.Configuration.RegistrySettings.Ⴗ(typeof(Cysaren.DataModel.Interfaces.ITimestamped), 383483335, 7))));
            }
        }
        
        public uint MaxNumberOfProcesses
        {
            get
            {
                return ((uint)(this.GetValue(Cysaren.ServerSentinel.Core.Resources.ActionExecute.Ⴅ(null, 494605885, 1))));
            }
        }
        
        public ulong MaxProcessMemorySize
        {
            get
            {
                return ((ulong)(this.GetValue(Cysaren.ServerSentinel.Core.Configuration.RegistrySettings.Ⴗ(typeof(Cysaren.DataModel.actioncontrols.AssistanceStepEmail3Template), 383482571, 8))));
            }
        }
        
        public System.Collections.Generic.IEnumerable<string> MUILanguages
        {
            get
            {
                // The value must be a string[] or null. The array is wrapped in a
                // ReadOnlyCollection without being copied, so callers see a view they cannot write
                // through. A null array makes the ReadOnlyCollection constructor throw
                // ArgumentNullException instead of producing an empty sequence.
                return new System.Collections.ObjectModel.ReadOnlyCollection<string>(((string[])(this.GetValue(Cysaren.DataModel.Time.UserControlSingleTimespan.Ⴐ(12, '\u0019', 485226716, 3)))));
            }
        }
        
        public string Name
        {
            get
            {
                return ((string)(this.GetValue(Cysaren.DataModel.ListView.TotalGigabytesDefinition.Ⴈ(5, 27, 823745683))));
            }
        }
        
        public uint NumberOfLicensedUsers
        {
            get
            {
                return ((uint)(this.GetValue(Cysaren.DataModel.Editors.EditSensorHttp.Ⴀ(1321251574, 2, 8))));
            }
        }
        
        public uint NumberOfProcesses
        {
            get
            {
                return ((uint)(this.GetValue(Cysaren.ServerSentinel.Core.Resources.ActionNotificationNetSend.Ⴈ(1675986815, 0, 3))));
            }
        }
        
        public uint NumberOfUsers
        {
            get
            {
                return ((uint)(this.GetValue(Cysaren.ServerSentinel.Core.Sensors.NetworkSensorData.Ⴄ('à', 1747557680, 3, null))));
            }
        }
        
        public uint OperatingSystemSKU
        {
            get
            {
                return ((uint)(this.GetValue(Cysaren.DataModel.ListView.TotalGigabytesDefinition.Ⴈ(2, 14, 823743688))));
            }
        }
        
        public string Organization
        {
            get
            {
                return ((string)(this.GetValue(Cysaren.DataModel.ListView.CodeGenerationFillFreeSpaceDefinition.Ⴈ(6, 181011495, 7, typeof(Cysaren.DataModel.ListViewGroup)))));
            }
        }
        
        public string OSArchitecture
        {
            get
            {
                return ((string)(this.GetValue(Cysaren.ServerSentinel.Core.Sensors.XPathExtensionMethods.Ⴀ(null, 281416735, 6, null))));
            }
        }
        
        public uint OSLanguage
        {
            get
            {
                return ((uint)(this.GetValue(Cysaren.ServerSentinel.Core.Resources.ActionExecute.Ⴅ(null, 494605926, 1))));
            }
        }
        
        public uint OSProductSuite
        {
            get
            {
                return ((uint)(this.GetValue(Cysaren.ServerSentinel.Core.Configuration.RegistrySettings.Ⴗ(typeof(Cysaren.DataModel.Management.SessionExtension.ag), 383482542, 6))));
            }
        }
        
        public ushort OSType
        {
            get
            {
                return ((ushort)(this.GetValue(Cysaren.DataModel.Time.UserControlSingleTimespan.Ⴐ(12, '\u0098', 485226685, 5))));
            }
        }
        
        public string OtherTypeDescription
        {
            get
            {
                return ((string)(this.GetValue(Cysaren.ServerSentinel.Core.Sensors.ReceiveBufferSizeDefinition.Ⴓ(27, 5, 109653366, null))));
            }
        }
        
        public bool PAEEnabled
        {
            get
            {
                return ((bool)(this.GetValue(Cysaren.DataModel.Editors.EditSensorHttp.Ⴀ(1321251072, 4, 6))));
            }
        }
        
        public string PlusProductID
        {
            get
            {
                return ((string)(this.GetValue(Cysaren.ServerSentinel.Core.Resources.ActionNotificationNetSend.Ⴈ(1675986842, 4, 1))));
            }
        }
        
        public string PlusVersionNumber
        {
            get
            {
                return ((string)(this.GetValue(Cysaren.ServerSentinel.Core.Sensors.NetworkSensorData.Ⴄ('T', 1747557570, 1, null))));
            }
        }
        
        public bool PortableOperatingSystem
        {
            get
            {
                return ((bool)(this.GetValue(Cysaren.DataModel.ListView.TotalGigabytesDefinition.Ⴈ(7, 28, 823743643))));
            }
        }
        
        public bool Primary
        {
            get
            {
                return ((bool)(this.GetValue(Cysaren.DataModel.ListView.CodeGenerationFillFreeSpaceDefinition.Ⴈ(3, 181012422, 6, typeof(Cysaren.DataModel.Utils.ListenMode)))));
            }
        }
        
        public Cysaren.ServerSentinel.Core.Management.ProductType ProductType
        {
            get
            {
                // Unboxing to the ProductType enum works only when the boxed value is that enum or
                // an integer of exactly its underlying type. Any other integer type throws
                // InvalidCastException.
                return ((Cysaren.ServerSentinel.Core.Management.ProductType)(this.GetValue(Cysaren.ServerSentinel.Core.Sensors.XPathExtensionMethods.Ⴀ(null, 281416794, 2, null))));
            }
        }
        
        public string RegisteredUser
        {
            get
            {
                return ((string)(this.GetValue(Cysaren.ServerSentinel.Core.Resources.ActionExecute.Ⴅ(null, 494605958, 8))));
            }
        }
        
        public string SerialNumber
        {
            get
            {
                return ((string)(this.GetValue(Cysaren.ServerSentinel.Core.Resources.ActionExecute.Ⴅ(null, 494606301, 7))));
            }
        }
        
        public ushort ServicePackMajorVersion
        {
            get
            {
                return ((ushort)(this.GetValue(Cysaren.DataModel.Time.UserControlSingleTimespan.Ⴐ(14, 'x', 485226676, 5))));
            }
        }
        
        public ushort ServicePackMinorVersion
        {
            get
            {
                return ((ushort)(this.GetValue(Cysaren.ServerSentinel.Core.Sensors.ReceiveBufferSizeDefinition.Ⴓ(24, 0, 109653348, null))));
            }
        }
        
        public ulong SizeStoredInPagingFiles
        {
            get
            {
                return ((ulong)(this.GetValue(Cysaren.DataModel.Editors.EditSensorHttp.Ⴀ(1321251106, 28, 2))));
            }
        }
        
        public string Status
        {
            get
            {
                return ((string)(this.GetValue(Cysaren.DataModel.ListView.TotalGigabytesDefinition.Ⴈ(6, 19, 823745351))));
            }
        }
        
        public uint SuiteMask
        {
            get
            {
                return ((uint)(this.GetValue(Cysaren.ServerSentinel.Core.Sensors.NetworkSensorData.Ⴄ('\u0092', 1747557597, 2, null))));
            }
        }
        
        public string SystemDevice
        {
            get
            {
                return ((string)(this.GetValue(Cysaren.DataModel.ListView.TotalGigabytesDefinition.Ⴈ(1, 4, 823743671))));
            }
        }
        
        public string SystemDirectory
        {
            get
            {
                return ((string)(this.GetValue(Cysaren.DataModel.ListView.CodeGenerationFillFreeSpaceDefinition.Ⴈ(15, 181012425, 3, typeof(Cysaren.DataModel.EFileShare)))));
            }
        }
        
        public string SystemDrive
        {
            get
            {
                return ((string)(this.GetValue(Cysaren.ServerSentinel.Core.Sensors.XPathExtensionMethods.Ⴀ(null, 281416783, 5, null))));
            }
        }
        
        public ulong TotalSwapSpaceSize
        {
            get
            {
                return ((ulong)(this.GetValue(Cysaren.ServerSentinel.Core.Resources.ActionExecute.Ⴅ(null, 494606012, 1))));
            }
        }
        
        public ulong TotalVirtualMemorySize
        {
            get
            {
                return ((ulong)(this.GetValue(Cysaren.ServerSentinel.Core.Configuration.RegistrySettings.Ⴗ(typeof(Cysaren.DataModel.GigaByteSizeDoubleGroup), 383482490, 4))));
            }
        }
        
        public ulong TotalVisibleMemorySize
        {
            get
            {
                return ((ulong)(this.GetValue(Cysaren.DataModel.Time.UserControlSingleTimespan.Ⴐ(13, 'ö', 485226863, 1))));
            }
        }
        
        public string Version
        {
            get
            {
                return ((string)(this.GetValue(Cysaren.DataModel.ListView.CodeGenerationFillFreeSpaceDefinition.Ⴈ(27, 181014347, 2, typeof(Cysaren.DataModel.Interfaces.INotifyValidSettings)))));
            }
        }
        
        public string WindowsDirectory
        {
            get
            {
                return ((string)(this.GetValue(Cysaren.DataModel.Editors.EditSensorHttp.Ⴀ(1321251146, 14, 0))));
            }
        }
        
        public uint Reboot()
        {
            // The parameter dictionary is passed as null because this call takes no inputs. What
            // comes back is a dictionary of outputs keyed by string.
            System.Collections.Generic.IDictionary<string, object> result = base.Session.InvokeMethod<Win32_OperatingSystem>(this, Cysaren.ServerSentinel.Core.Configuration.RegistrySettings.Ⴗ(typeof(Cysaren.DataModel.ListView.UsedBytesDefinition), 383482463, 6), null);
            // The return code is unboxed to uint and handed to the caller without any check. A
            // missing entry raises KeyNotFoundException under the IDictionary indexer contract,
            // and a value boxed as another type throws InvalidCastException.
            return ((uint)(result[Cysaren.ServerSentinel.Core.Resources.ActionNotificationNetSend.Ⴈ(1675987374, 16, 4)]));
        }
        
        public uint Shutdown()
        {
            // This follows the same pattern as Reboot: no parameters, and the return entry is read
            // with a key from the same helper as in Reboot, called with a different second
            // argument.
            System.Collections.Generic.IDictionary<string, object> result = base.Session.InvokeMethod<Win32_OperatingSystem>(this, Cysaren.DataModel.Time.UserControlSingleTimespan.Ⴐ(6, '&', 485226833, 6), null);
            return ((uint)(result[Cysaren.ServerSentinel.Core.Resources.ActionNotificationNetSend.Ⴈ(1675987374, 5, 4)]));
        }
        
        public void Win32Shutdown(ShutdownFlags pFlags)
        {
            // The dictionary is created anew on each call, so no parameters carry over from one
            // invocation to the next.
            System.Collections.Generic.IDictionary<string, object> parameters = new System.Collections.Generic.Dictionary<string, object>();
            // pFlags is converted to int before boxing, so the invoked method receives a plain
            // integer rather than the ShutdownFlags type. Whatever bit pattern pFlags holds passes
            // through as that integer.
            parameters.Add(Cysaren.ServerSentinel.Core.Sensors.ReceiveBufferSizeDefinition.Ⴓ(26, 6, 109653316, null), ((int)(pFlags)));
            System.Collections.Generic.IDictionary<string, object> result = base.Session.InvokeMethod<Win32_OperatingSystem>(this, Cysaren.ServerSentinel.Core.Sensors.NetworkSensorData.Ⴄ('ø', 1747557600, 3, null), parameters);
            // This method does not return the code. It hands the whole result to the static
            // ThrowExceptionOnError and returns nothing, so any report of failure must come from
            // that call.
            Cysaren.ServerSentinel.Core.Management.WmiWrapperBase.ThrowExceptionOnError(result);
        }
        
        public uint Win32ShutdownTracker(string pComment, int pFlags, uint pReasonCode, uint pTimeout)
        {
            // Four inputs go in under four keys. Dictionary.Add throws ArgumentException if two of
            // the helper calls produce the same key.
            System.Collections.Generic.IDictionary<string, object> parameters = new System.Collections.Generic.Dictionary<string, object>();
            // pComment is stored as given, null included; the (string) cast leaves it unchanged.
            // It is also passed as the last argument to the next three key helpers.
            parameters.Add(Cysaren.DataModel.Editors.EditSensorHttp.Ⴀ(1321251167, 17, 8), ((string)(pComment)));
            parameters.Add(Cysaren.ServerSentinel.Core.Sensors.ReceiveBufferSizeDefinition.Ⴓ(18, 7, 109653317, pComment), ((int)(pFlags)));
            // pReasonCode and pTimeout keep their uint type when boxed, so the receiver gets
            // unsigned values, whereas pFlags is boxed as an int.
            parameters.Add(Cysaren.ServerSentinel.Core.Sensors.ReceiveBufferSizeDefinition.Ⴓ(13, 1, 109653435, pComment), ((uint)(pReasonCode)));
            parameters.Add(Cysaren.ServerSentinel.Core.Sensors.ReceiveBufferSizeDefinition.Ⴓ(16, 7, 109650577, pComment), ((uint)(pTimeout)));
            System.Collections.Generic.IDictionary<string, object> result = base.Session.InvokeMethod<Win32_OperatingSystem>(this, Cysaren.DataModel.Editors.EditSensorHttp.Ⴀ(1321251183, 5, 6), parameters);
            // As in Reboot, the code is unboxed to uint and returned without being inspected.
            return ((uint)(result[Cysaren.ServerSentinel.Core.Resources.ActionNotificationNetSend.Ⴈ(1675987372, 24, 6)]));
        }
        
        public uint SetDateTime(System.DateTime pLocalDateTime)
        {
            System.Collections.Generic.IDictionary<string, object> parameters = new System.Collections.Generic.Dictionary<string, object>();
            // The DateTime is boxed as is. Its Kind is neither checked nor converted, so whether
            // the caller passed a local or a UTC value reaches the call unchanged.
            parameters.Add(Cysaren.DataModel.ListView.TotalGigabytesDefinition.Ⴈ(8, 6, 823743806), ((System.DateTime)(pLocalDateTime)));
            System.Collections.Generic.IDictionary<string, object> result = base.Session.InvokeMethod<Win32_OperatingSystem>(this, Cysaren.DataModel.ListView.CodeGenerationFillFreeSpaceDefinition.Ⴈ(23, 181012453, 1, typeof(Cysaren.DataModel.Database.State)), parameters);
            // The result code is returned unchecked, so the caller must examine it to learn
            // whether the time was set.
            return ((uint)(result[Cysaren.ServerSentinel.Core.Resources.ActionNotificationNetSend.Ⴈ(1675987369, 31, 3)]));
        }
    }
}
