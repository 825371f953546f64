namespace Cysaren.ServerSentinel.OSLibrary.Sensors
{
	/// <summary>
	/// Enumeration to mirror start-mode on the service manager.
	/// </summary>
	public enum ServiceStartMode
	{
		/// <summary>
		/// Not an official enum, this is our internal enum representing that we couldn't read the data value.
		/// </summary>
		Unknown = 0,
		
	    /// <summary>
	    /// Corresponding to Automatic start-up option
		/// </summary>
		Auto,

        /// <summary>
		/// Corresponding to manual start-up option
		/// </summary>
		Manual,

        /// <summary>
		/// Corresponding to disabled start-up option
		/// </summary>
		Disabled,

        /// <summary>
        /// Corresponding to Automatic (Delayed) start-up option
        /// </summary>
        AutoDelay
	}
}
