namespace Cysaren.ServerSentinel.Core.Logging
{
	using System;
	using System.Globalization;

	using log4net.Core;

	/// <summary>
	/// Static class for all extension methods within the logging namespace.
	/// </summary>
	public static class Extensions
	{
		/// <summary>Hidden-string table: zeroes (see README).</summary>
		internal static char[] ႠႥ = new char[180];

		#region Public methods

		/// <summary>
		/// Converts the specified <see cref="LogLevel" />.
		/// </summary>
		/// <param name="pLevel">The log level.</param>
		/// <returns>A suitable <see cref="Level" />.</returns>
		public static Level AsLog4NetLevel( this LogLevel pLevel )
		{
			switch( pLevel )
			{
				case LogLevel.Off:
				{
					return Level.Off;
				}

				case LogLevel.Fatal:
				{
					return Level.Fatal;
				}

				case LogLevel.Error:
				{
					return Level.Error;
				}

				case LogLevel.Warn:
				{
					return Level.Warn;
				}

				case LogLevel.Info:
				{
					return Level.Info;
				}

				case LogLevel.Debug:
				{
					return Level.Debug;
				}

				case LogLevel.All:
				{
					return Level.All;
				}
			}

			throw new InvalidOperationException( String.Format( CultureInfo.CurrentCulture, "Unable to convert log level {0}.", pLevel ) );
		}

		/// <summary>
		/// Formats and writes a Debug log message.
		/// </summary>
		/// <param name="pLog">Source logger.</param>
		/// <param name="pException">The exception to their with the message.</param>
		/// <param name="pFormat">A composite format string.</param>
		/// <param name="pArgs">An Object array containing zero or more objects to format.</param>
		public static void DebugFormat( this log4net.ILog pLog, Exception pException, string pFormat, params object[] pArgs )
		{
			pLog.Debug( String.Format( CultureInfo.InvariantCulture, pFormat, pArgs ), pException );
		}

		/// <summary>
		/// Formats and writes a Debug log message using the specified format provider.
		/// </summary>
		/// <param name="pLog">Source logger.</param>
		/// <param name="pException">The exception to their with the message.</param>
		/// <param name="pFormatProvider">An IFormatProvider that supplies culture-specific formatting information.</param>
		/// <param name="pFormat">A composite format string.</param>
		/// <param name="pArgs">An Object array containing zero or more objects to format.</param>
		public static void DebugFormat( this log4net.ILog pLog, Exception pException, IFormatProvider pFormatProvider, string pFormat, params object[] pArgs )
		{
			pLog.Debug( String.Format( pFormatProvider, pFormat, pArgs ), pException );
		}

		/// <summary>
		/// Formats and writes an Error log message.
		/// </summary>
		/// <param name="pLog">Source logger.</param>
		/// <param name="pException">The exception to their with the message.</param>
		/// <param name="pFormat">A composite format string.</param>
		/// <param name="pArgs">An Object array containing zero or more objects to format.</param>
		public static void ErrorFormat( this log4net.ILog pLog, Exception pException, string pFormat, params object[] pArgs )
		{
			pLog.Error( String.Format( CultureInfo.InvariantCulture, pFormat, pArgs ), pException );
		}

		/// <summary>
		/// Formats and writes an Error log message using the specified format provider.
		/// </summary>
		/// <param name="pLog">Source logger.</param>
		/// <param name="pException">The exception to their with the message.</param>
		/// <param name="pFormatProvider">An IFormatProvider that supplies culture-specific formatting information.</param>
		/// <param name="pFormat">A composite format string.</param>
		/// <param name="pArgs">An Object array containing zero or more objects to format.</param>
		public static void ErrorFormat( this log4net.ILog pLog, Exception pException, IFormatProvider pFormatProvider, string pFormat, params object[] pArgs )
		{
			pLog.Error( String.Format( pFormatProvider, pFormat, pArgs ), pException );
		}

		/// <summary>
		/// Formats and writes a Fatal log message.
		/// </summary>
		/// <param name="pLog">Source logger.</param>
		/// <param name="pException">The exception to their with the message.</param>
		/// <param name="pFormat">A composite format string.</param>
		/// <param name="pArgs">An Object array containing zero or more objects to format.</param>
		public static void FatalFormat( this log4net.ILog pLog, Exception pException, string pFormat, params object[] pArgs )
		{
			pLog.Fatal( String.Format( CultureInfo.InvariantCulture, pFormat, pArgs ), pException );
		}

		/// <summary>
		/// Formats and writes a Fatal log message using the specified format provider.
		/// </summary>
		/// <param name="pLog">Source logger.</param>
		/// <param name="pException">The exception to their with the message.</param>
		/// <param name="pFormatProvider">An IFormatProvider that supplies culture-specific formatting information.</param>
		/// <param name="pFormat">A composite format string.</param>
		/// <param name="pArgs">An Object array containing zero or more objects to format.</param>
		public static void FatalFormat( this log4net.ILog pLog, Exception pException, IFormatProvider pFormatProvider, string pFormat, params object[] pArgs )
		{
			pLog.Fatal( String.Format( pFormatProvider, pFormat, pArgs ), pException );
		}

		/// <summary>
		/// Formats and writes an Info log message.
		/// </summary>
		/// <param name="pLog">Source logger.</param>
		/// <param name="pException">The exception to their with the message.</param>
		/// <param name="pFormat">A composite format string.</param>
		/// <param name="pArgs">An Object array containing zero or more objects to format.</param>
		public static void InfoFormat( this log4net.ILog pLog, Exception pException, string pFormat, params object[] pArgs )
		{
			pLog.Info( String.Format( CultureInfo.InvariantCulture, pFormat, pArgs ), pException );
		}

		/// <summary>
		/// Formats and writes an Info log message using the specified format provider.
		/// </summary>
		/// <param name="pLog">Source logger.</param>
		/// <param name="pException">The exception to their with the message.</param>
		/// <param name="pFormatProvider">An IFormatProvider that supplies culture-specific formatting information.</param>
		/// <param name="pFormat">A composite format string.</param>
		/// <param name="pArgs">An Object array containing zero or more objects to format.</param>
		public static void InfoFormat( this log4net.ILog pLog, Exception pException, IFormatProvider pFormatProvider, string pFormat, params object[] pArgs )
		{
			pLog.Info( String.Format( pFormatProvider, pFormat, pArgs ), pException );
		}

		/// <summary>
		/// Formats and writes a Warn log message.
		/// </summary>
		/// <param name="pLog">Source logger.</param>
		/// <param name="pException">The exception to their with the message.</param>
		/// <param name="pFormat">A composite format string.</param>
		/// <param name="pArgs">An Object array containing zero or more objects to format.</param>
		public static void WarnFormat( this log4net.ILog pLog, Exception pException, string pFormat, params object[] pArgs )
		{
			pLog.Warn( String.Format( CultureInfo.InvariantCulture, pFormat, pArgs ), pException );
		}

		/// <summary>
		/// Formats and writes a Warn log message using the specified format provider.
		/// </summary>
		/// <param name="pLog">Source logger.</param>
		/// <param name="pException">The exception to their with the message.</param>
		/// <param name="pFormatProvider">An IFormatProvider that supplies culture-specific formatting information.</param>
		/// <param name="pFormat">A composite format string.</param>
		/// <param name="pArgs">An Object array containing zero or more objects to format.</param>
		public static void WarnFormat( this log4net.ILog pLog, Exception pException, IFormatProvider pFormatProvider, string pFormat, params object[] pArgs )
		{
			pLog.Warn( String.Format( pFormatProvider, pFormat, pArgs ), pException );
		}
		#endregion
	}
}
