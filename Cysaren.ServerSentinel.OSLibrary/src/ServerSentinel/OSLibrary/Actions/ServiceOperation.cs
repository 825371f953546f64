/*
 * Five operations on a service; their values run from 0 to 4 in declared order.
 */
namespace Cysaren.ServerSentinel.OSLibrary.Actions
{
	public enum ServiceOperation
	{
		Start,
		Stop,
		Pause,
		Resume,
		Restart
	}
}
