/*
 * Product types numbered one to three; zero, the default, is unnamed.
 */
namespace Cysaren.ServerSentinel.Core.Management {
	public enum ProductType {
		WorkStation = 1,
		DomainController = 2,
		Server = 3
	}
}
