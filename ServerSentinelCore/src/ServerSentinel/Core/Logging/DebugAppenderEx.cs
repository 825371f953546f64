namespace Cysaren.ServerSentinel.Core.Logging
{
	using log4net.Appender;
	using log4net.Core;

	/// <summary>
	/// Debug appender implementation supporting extended logging.
	/// </summary>
	public class DebugAppenderEx : DebugAppender
	{
		#region Auto properties

		/// <summary>
		/// Gets or sets the show category property.
		/// </summary>
		public bool ShowCategory
		{
			get;
			set;
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="DebugAppenderEx" /> class.
		/// </summary>
		public DebugAppenderEx()
		{
			ShowCategory = true;
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Handles the specified logging event without writing any output.
		/// </summary>
		/// <param name="pLoggingEvent">The logging event.</param>
		protected override void Append( LoggingEvent pLoggingEvent )
		{
		}

		#endregion
	}
}
