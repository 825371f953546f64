/*
 * Drive categories numbered 0 to 6, with ALL set to -1, apart from them.
 */
namespace Cysaren.DataModel.Sensors.Sys
{
	public enum DriveType
	{
		ALL				= -1,
		Unknown			= 0,
		No_Root_Dir		= 1,
		Removable		= 2,
		Fixed			= 3,
		Remote			= 4,
		CDROM			= 5,
		Ramdisk			= 6,
	}
}
