/*
 * Holds the WmiSession that derived query classes run their queries through, set once in the
 * constructor.
 */
namespace Cysaren.ServerSentinel.Core.Management
{
	using System.Management;

	using Cysaren.ExtensionMethods;
	using Cysaren.ServerSentinel.Management.CIMV2;

	using log4net;

	public abstract class BaseQuery
	{
		protected WmiSession Session { get; private set; }

		#region Constructors

		protected BaseQuery( WmiSession pSession )
		{
			Session = pSession;
		}
		#endregion
	}
}
