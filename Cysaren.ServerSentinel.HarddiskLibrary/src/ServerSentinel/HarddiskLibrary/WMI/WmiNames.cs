/*
 * Names of the WMI objects and properties the hard-disk sensors look at (Win32_DiskDrive, Win32_Volume).
 */
namespace Cysaren.ServerSentinel.HarddiskLibrary.WMI
{
    internal static class ObjectType
    {
        public const string DISK = "Disk";
    }

    internal static class Volume
    {
        public const string PROPERTY_DEVICEID = "DeviceID";
        public const string PROPERTY_DRIVELETTER = "DriveLetter";
        public const string PROPERTY_FILESYSTEM = "FileSystem";
        public const string PROPERTY_VOLUMENAME = "VolumeName";
    }
}
