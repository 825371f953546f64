using System;

namespace Cysaren.ServerSentinel.Management.CIMV2 {
	[Flags]
	public enum ShutdownFlags {
		/// <summary>
		/// Shut down in an orderly manner, close everything that is open, and then log off.
		/// </summary>
		LogOff = 0,

		/// <summary>
		/// Shut down in an orderly manner, close everything that is open, and then shut down the system.
		/// </summary>
		Shutdown = 1,

		/// <summary>
		/// Shut down in an orderly manner, close everything that is open, and then reboot
		/// </summary>
		Reboot = 2,

		/// <summary>
		/// Close all open files where applications have unsaved state data. Unsaved state data of all applications might be lost
		/// </summary>
		Force = 4,

		/// <summary>
		/// Shut down and turn power off (where supported)
		/// </summary>
		PowerOff = 8
	}
}
