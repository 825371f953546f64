/*
 * Fixed codes 100 to 103, declared out of numeric order; zero is unnamed.
 */
namespace Cysaren.ServerSentinel.Management.DEFAULT {
	public enum EventType {
		BeginNestedSystemChange = 102,
		BeginSystemChange = 100,
		EndNestedSystemChange = 103,
		EndSystemChange = 101
	}
}
