/*
 * Power states numbered one to six; zero, the default, is unnamed.
 */
namespace Cysaren.ServerSentinel.Management.CIMV2 {
	public enum PowerState {
		FullPower = 1,
		PowerSaveLowPowerMode = 2,
		PowerSaveStandby = 3,
		PowerSaveOther = 4,
		PowerCycle = 5,
		PowerOff = 6
	}
}
