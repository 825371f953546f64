namespace Cysaren.ServerSentinel.DatabaseMigration
{
	/// <summary>
	/// Constants of the migration tool.
	/// </summary>
	internal static class Constants
	{
		/// <summary>
		/// The name of the monitoring service, stopped during the migration.
		/// </summary>
		public const string cServiceName = Cysaren.ServerSentinel.Core.Configuration.ApplicationSettings.cServiceName;

		/// <summary>
		/// Time in milliseconds to wait for the service to stop or start.
		/// </summary>
		public const int cServiceTimeout = 30000;
	}
}
