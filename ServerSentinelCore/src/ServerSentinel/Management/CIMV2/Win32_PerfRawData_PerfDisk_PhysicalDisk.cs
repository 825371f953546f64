/*
 * Wraps one set of physical-disk counter values from the root\\CIMV2 namespace and exposes them as
 * typed, read-only properties. Each getter gets a key from a static helper, asks the inherited
 * GetValue for it, and unboxes the result, so each property type must match exactly the boxed type
 * GetValue returns. Several counters are paired with a _Base property, and the class also exposes
 * Frequency_* and Timestamp_* values. No arithmetic links these values here, so any rate or
 * percentage must be worked out by the caller from the raw numbers.
 */
namespace Cysaren.ServerSentinel.Management.CIMV2
{
    /// <summary>
    /// This class carries the Namespace attribute but, unlike Win32_OperatingSystem, not the
    /// Singleton attribute.
    /// </summary>
    [Cysaren.ServerSentinel.Core.Management.Namespace("root\\CIMV2")]
    public class Win32_PerfRawData_PerfDisk_PhysicalDisk : Cysaren.ServerSentinel.Core.Management.WmiWrapperBase
    {
        
        /// <summary>
        /// Both arguments pass unchanged to WmiWrapperBase, which every getter below depends on.
        /// </summary>
        public Win32_PerfRawData_PerfDisk_PhysicalDisk(System.Management.ManagementBaseObject pManagementObject, Cysaren.ServerSentinel.Core.Management.WmiSession pSession) : 
                base(pManagementObject, pSession)
        {
        }
        
        public ulong AvgDiskBytesPerRead
        {
            get
            {
                // A counter and its _Base partner are read through separate GetValue calls. This
                // class does not read them together or check that they match.
                return ((ulong)(this.GetValue(Cysaren.ServerSentinel.Core.Configuration.RegistrySettings.Ⴗ(typeof(Cysaren.ServerSentinel.Core.Configuration.ListViewSettings), 383482508, 4))));
            }
        }
        
        public uint AvgDiskBytesPerRead_Base
        {
            get
            {
                // The _Base values are uint here while their counters are ulong, so a caller
                // dividing one by the other has to handle the mixed types and guard against a base
                // of zero, which would throw DivideByZeroException in integer division.
                return ((uint)(this.GetValue(Cysaren.DataModel.Time.UserControlSingleTimespan.Ⴐ(8, '.', 485226653, 6))));
            }
        }
        
        public ulong AvgDiskBytesPerTransfer
        {
            get
            {
                return ((ulong)(this.GetValue(Cysaren.ServerSentinel.Core.Sensors.ReceiveBufferSizeDefinition.Ⴓ(19, 7, 109653426, null))));
            }
        }
        
        public uint AvgDiskBytesPerTransfer_Base
        {
            get
            {
                return ((uint)(this.GetValue(Cysaren.DataModel.Editors.EditSensorHttp.Ⴀ(1321251189, 0, 3))));
            }
        }
        
        public ulong AvgDiskBytesPerWrite
        {
            get
            {
                return ((ulong)(this.GetValue(Cysaren.ServerSentinel.Core.Resources.ActionNotificationNetSend.Ⴈ(1675986891, 16, 1))));
            }
        }
        
        public uint AvgDiskBytesPerWrite_Base
        {
            get
            {
                return ((uint)(this.GetValue(Cysaren.ServerSentinel.Core.Sensors.NetworkSensorData.Ⴄ('¸', 1747557616, 3, null))));
            }
        }
        
        public ulong AvgDiskQueueLength
        {
            get
            {
                return ((ulong)(this.GetValue(Cysaren.DataModel.ListView.TotalGigabytesDefinition.Ⴈ(5, 21, 823743648))));
            }
        }
        
        public ulong AvgDiskReadQueueLength
        {
            get
            {
                return ((ulong)(this.GetValue(Cysaren.DataModel.ListView.CodeGenerationFillFreeSpaceDefinition.Ⴈ(20, 181012458, 0, typeof(Cysaren.DataModel.EFileAttributes)))));
            }
        }
        
        public uint AvgDisksecPerRead
        {
            get
            {
                // The seconds-per-operation counters are uint in this class, whereas the byte and
                // queue-length counters are ulong. The unbox throws InvalidCastException if
                // GetValue returns any other integer type.
                return ((uint)(this.GetValue(Cysaren.ServerSentinel.Core.Sensors.XPathExtensionMethods.Ⴀ(null, 281416890, 6, null))));
            }
        }
        
        public uint AvgDisksecPerRead_Base
        {
            get
            {
                return ((uint)(this.GetValue(Cysaren.ServerSentinel.Core.Resources.ActionExecute.Ⴅ(null, 494605709, 8))));
            }
        }
        
        public uint AvgDisksecPerTransfer
        {
            get
            {
                return ((uint)(this.GetValue(Cysaren.ServerSentinel.Core.Configuration.RegistrySettings.Ⴗ(typeof(Cysaren.DataModel.Conditions.ConditionEventArgs), 383482798, 0))));
            }
        }
        
        public uint AvgDisksecPerTransfer_Base
        {
            get
            {
                return ((uint)(this.GetValue(Cysaren.DataModel.Time.UserControlSingleTimespan.Ⴐ(8, '\u0096', 485228120, 7))));
            }
        }
        
        public uint AvgDisksecPerWrite
        {
            get
            {
                return ((uint)(this.GetValue(Cysaren.ServerSentinel.Core.Sensors.ReceiveBufferSizeDefinition.Ⴓ(6, 7, 109652726, null))));
            }
        }
        
        public uint AvgDisksecPerWrite_Base
        {
            get
            {
                return ((uint)(this.GetValue(Cysaren.DataModel.Editors.EditSensorHttp.Ⴀ(1321250896, 8, 2))));
            }
        }
        
        public ulong AvgDiskWriteQueueLength
        {
            get
            {
                return ((ulong)(this.GetValue(Cysaren.ServerSentinel.Core.Resources.ActionNotificationNetSend.Ⴈ(1675986118, 30, 2))));
            }
        }
        
        public string Caption
        {
            get
            {
                return ((string)(this.GetValue(Cysaren.ServerSentinel.Core.Sensors.XPathExtensionMethods.Ⴀ(null, 281417085, 5, null))));
            }
        }
        
        public uint CurrentDiskQueueLength
        {
            get
            {
                // This value is returned as is; it has no _Base, frequency or timestamp partner in
                // this class.
                return ((uint)(this.GetValue(Cysaren.DataModel.ListView.TotalGigabytesDefinition.Ⴈ(3, 18, 823744338))));
            }
        }
        
        public string Description
        {
            get
            {
                return ((string)(this.GetValue(Cysaren.ServerSentinel.Core.Sensors.XPathExtensionMethods.Ⴀ(null, 281419078, 2, null))));
            }
        }
        
        public ulong DiskBytesPersec
        {
            get
            {
                // Despite the per-second name, the property returns whatever raw number GetValue
                // provides. Nothing here divides by elapsed time.
                return ((ulong)(this.GetValue(Cysaren.ServerSentinel.Core.Sensors.XPathExtensionMethods.Ⴀ(null, 281417555, 1, null))));
            }
        }
        
        public ulong DiskReadBytesPersec
        {
            get
            {
                return ((ulong)(this.GetValue(Cysaren.ServerSentinel.Core.Resources.ActionExecute.Ⴅ(null, 494605808, 1))));
            }
        }
        
        public uint DiskReadsPersec
        {
            get
            {
                return ((uint)(this.GetValue(Cysaren.ServerSentinel.Core.Configuration.RegistrySettings.Ⴗ(typeof(Cysaren.DataModel.Database.DatabaseOperationUpdateItem<>), 383482731, 3))));
            }
        }
        
        public uint DiskTransfersPersec
        {
            get
            {
                return ((uint)(this.GetValue(Cysaren.DataModel.Time.UserControlSingleTimespan.Ⴐ(12, '\u0015', 485228074, 6))));
            }
        }
        
        public ulong DiskWriteBytesPersec
        {
            get
            {
                return ((ulong)(this.GetValue(Cysaren.ServerSentinel.Core.Sensors.ReceiveBufferSizeDefinition.Ⴓ(15, 6, 109652673, null))));
            }
        }
        
        public uint DiskWritesPersec
        {
            get
            {
                return ((uint)(this.GetValue(Cysaren.DataModel.Editors.EditSensorHttp.Ⴀ(1321250965, 11, 1))));
            }
        }
        
        public ulong Frequency_Object
        {
            get
            {
                // The Frequency_* and Timestamp_* properties are plain ulong reads. No relation
                // between them is enforced in this class.
                return ((ulong)(this.GetValue(Cysaren.DataModel.ListView.CodeGenerationFillFreeSpaceDefinition.Ⴈ(18, 181012393, 8, typeof(Cysaren.ServerSentinel.Core.Text.PatternMatching.PatternBase)))));
            }
        }
        
        public ulong Frequency_PerfTime
        {
            get
            {
                return ((ulong)(this.GetValue(Cysaren.ServerSentinel.Core.Sensors.XPathExtensionMethods.Ⴀ(null, 281416878, 6, null))));
            }
        }
        
        public ulong Frequency_Sys100NS
        {
            get
            {
                return ((ulong)(this.GetValue(Cysaren.ServerSentinel.Core.Resources.ActionExecute.Ⴅ(null, 494606020, 3))));
            }
        }
        
        /// <summary>
        /// Name is the only property in this class marked with the Key attribute.
        /// </summary>
        [Cysaren.ServerSentinel.Core.Management.Key()]
        public string Name
        {
            get
            {
                return ((string)(this.GetValue(Cysaren.DataModel.ListView.TotalGigabytesDefinition.Ⴈ(1, 5, 823745687))));
            }
        }
        
        public ulong PercentDiskReadTime
        {
            get
            {
                return ((ulong)(this.GetValue(Cysaren.ServerSentinel.Core.Sensors.XPathExtensionMethods.Ⴀ(null, 281417618, 1, null))));
            }
        }
        
        public ulong PercentDiskReadTime_Base
        {
            get
            {
                return ((ulong)(this.GetValue(Cysaren.ServerSentinel.Core.Resources.ActionExecute.Ⴅ(null, 494605355, 2))));
            }
        }
        
        public ulong PercentDiskTime
        {
            get
            {
                return ((ulong)(this.GetValue(typeof(ulong))));
            }
        }
        
        public ulong PercentDiskTime_Base
        {
            get
            {
                return ((ulong)(this.GetValue(Cysaren.DataModel.Time.UserControlSingleTimespan.Ⴐ(14, 'a', 485228051, 1))));
            }
        }
        
        public ulong PercentDiskWriteTime
        {
            get
            {
                return ((ulong)(this.GetValue(Cysaren.ServerSentinel.Core.Sensors.ReceiveBufferSizeDefinition.Ⴓ(11, 5, 109652781, null))));
            }
        }
        
        public ulong PercentDiskWriteTime_Base
        {
            get
            {
                return ((ulong)(this.GetValue(Cysaren.DataModel.Editors.EditSensorHttp.Ⴀ(1321251058, 23, 1))));
            }
        }
        
        public ulong PercentIdleTime
        {
            get
            {
                return ((ulong)(this.GetValue(Cysaren.DataModel.ListView.TotalGigabytesDefinition.Ⴈ(2, 28, 823743589))));
            }
        }
        
        public ulong PercentIdleTime_Base
        {
            get
            {
                return ((ulong)(this.GetValue(Cysaren.ServerSentinel.Core.Sensors.NetworkSensorData.Ⴄ(' ', 1747557196, 0, null))));
            }
        }
        
        public uint SplitIOPerSec
        {
            get
            {
                // SplitIOPerSec is a uint, like the other per-second operation counts (reads,
                // writes and transfers), while the byte-rate counters are ulong.
                return ((uint)(this.GetValue(Cysaren.DataModel.ListView.TotalGigabytesDefinition.Ⴈ(3, 16, 823744244))));
            }
        }
        
        public ulong Timestamp_Object
        {
            get
            {
                return ((ulong)(this.GetValue(Cysaren.DataModel.Time.UserControlSingleTimespan.Ⴐ(4, '¶', 485226990, 7))));
            }
        }
        
        public ulong Timestamp_PerfTime
        {
            get
            {
                return ((ulong)(this.GetValue(Cysaren.ServerSentinel.Core.Configuration.RegistrySettings.Ⴗ(typeof(Cysaren.DataModel.Attributes.SensorDataUIConverter), 383482821, 8))));
            }
        }
        
        public ulong Timestamp_Sys100NS
        {
            get
            {
                // As with every value-type getter here, a null value throws NullReferenceException
                // when unboxed rather than returning zero.
                return ((ulong)(this.GetValue(Cysaren.DataModel.Time.UserControlSingleTimespan.Ⴐ(13, 'b', 485226926, 8))));
            }
        }
    }
}
