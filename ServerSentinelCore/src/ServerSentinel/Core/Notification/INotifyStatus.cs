/*
 * Contract with one parameterless Register method that returns nothing to callers.
 */
namespace Cysaren.ServerSentinel.Core.Notification {
	public interface INotifyStatus {
		void Register();
	}
}
