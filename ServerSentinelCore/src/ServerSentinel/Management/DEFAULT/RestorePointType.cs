/*
 * Codes skip 2 to 9 and 11, so each value is set explicitly.
 */
namespace Cysaren.ServerSentinel.Management.DEFAULT {
	public enum RestorePointType {
		ApplicationInstall = 0,
		ApplicationUninstall = 1,
		DeviceDriverInstall = 10,
		ModifySettings = 12,
		CancelledOperation = 13
	}
}
