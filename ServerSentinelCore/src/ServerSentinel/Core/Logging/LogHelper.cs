/*
 * Configures log4net in code for the application's own loggers and NHibernate's loggers.
 * InitializeGuiLoggers or InitializeServiceLoggers attaches a rolling file appender and a debug
 * appender to the common logger, and a separate file appender to the NHibernate logger. Each then
 * sets levels from the matching settings section and marks the repository configured. The two
 * methods differ only in base folder, file names and settings section. UpdateLoggers later changes
 * only the three levels and raises the repository's configuration-changed event.
 */
using System;

using System.IO;

using log4net;
using log4net.Repository.Hierarchy;
using log4net.Appender;
using log4net.Repository;
using log4net.Layout;

using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Core.Logging;
using System.Windows.Forms;
using Cysaren.Utils;

namespace Cysaren.ServerSentinel.Core.Logging
{
	public static class LogHelper
	{
		private const string cDirectoryName = "logs";
		private const string cFileNameGui = "log-gui.log";
		private const string cFileNameGuiHibernate = "log-gui-hibernate.log";
		private const string cFileNameService = "log-service.log";
		private const string cFileNameServiceHibernate = "log-service-hibernate.log";
		/// <summary>
		/// Logger names follow log4net's dotted hierarchy, so NHibernate.SQL is a child of
		/// NHibernate. With log4net's default additivity its events reach the NHibernate file
		/// appender, while its own level decides which are written.
		/// </summary>
		private const string cNHibernateLogger = "NHibernate";
		private const string cNHibernateSqlLogger = "NHibernate.SQL";
		/// <summary>
		/// This is the parent of every logger whose name starts with "Cysaren.", so appenders
		/// attached here receive events from all of them.
		/// </summary>
		private const string cCommonLogger = "Cysaren";



		#region Properties

		/// <summary>
		/// Creates the logs folder on each read if it is missing. CreateDirectory also creates any
		/// missing parent folders.
		/// </summary>
		private static string GuiLogPath
		{
			get
			{
				var logpath = Path.Combine(ApplicationSettings.ApplicationDataPath, "logs");

				if (!Directory.Exists(logpath))
					Directory.CreateDirectory(logpath);

				return logpath;
			}
		}

		private static string ServiceLogPath
		{
			get
			{
				var logpath = Path.Combine(ApplicationSettings.CommonApplicationDataPath, "logs");

				if (!Directory.Exists(logpath))
					Directory.CreateDirectory(logpath);

				return logpath;
			}
		}

		/// <summary>
		/// GetLogger returns the same logger instance for a given name, so levels and appenders set
		/// through this property persist.
		/// </summary>
		private static Logger CommonLogger
		{
			get { return Hierarchy.GetLogger(cCommonLogger) as Logger; }
		}

		private static Hierarchy m_Hierarchy = null;
		/// <summary>
		/// The repository is fetched lazily on first use, and its root appenders are removed at
		/// that point. After that, output goes only to the appenders this class attaches to named
		/// loggers.
		/// </summary>
		private static Hierarchy Hierarchy
		{
			get
			{
				if (m_Hierarchy == null)
				{
					m_Hierarchy = (Hierarchy)LogManager.GetRepository();
					m_Hierarchy.Root.RemoveAllAppenders();
				}

				return m_Hierarchy;
			}
		}

		/// <summary>
		/// Passes through to log4net's switch for its own internal diagnostics, such as appender
		/// errors.
		/// </summary>
		public static bool InternalDebugging
		{
			get { return log4net.Util.LogLog.InternalDebugging; }
			set { log4net.Util.LogLog.InternalDebugging = value; }
		}
		#endregion



		private static Logger NHibernateLogger
		{
			get { return Hierarchy.GetLogger(cNHibernateLogger) as Logger; }
		}

		private static Logger NHibernateSqlLogger
		{
			get { return Hierarchy.GetLogger(cNHibernateSqlLogger) as Logger; }
		}




		/// <summary>
		/// ActivateOptions runs after all properties are set, because log4net applies the settings
		/// only when it is called.
		/// </summary>
		private static DebugAppender CreateDebugAppender()
		{
			DebugAppenderEx lResult = new DebugAppenderEx();

			lResult.Layout = CreateLayout();
			lResult.ShowCategory = false;

			lResult.ActivateOptions();

			return lResult;
		}

		/// <summary>
		/// MinimalLock opens the file only while writing, so other processes can access it between
		/// writes. With size rolling and StaticLogFileName, output always goes to pFilePath. When
		/// MaxFileSize bytes are reached, older content shifts to .1, .2 and so on up to
		/// pMaxBackups. For example, with 3 backups, the next roll discards the oldest file.
		/// </summary>
		private static RollingFileAppender CreateFileAppender(string pFilePath, long pMaxFileSize, int pMaxBackups)
		{
			RollingFileAppender lResult = new RollingFileAppender();

			lResult.AppendToFile = true;
			lResult.File = pFilePath;
			lResult.Layout = CreateLayout();
			lResult.LockingModel = new FileAppender.MinimalLock();
			lResult.RollingStyle = RollingFileAppender.RollingMode.Size;
			lResult.MaxFileSize = pMaxFileSize;
			lResult.MaxSizeRollBackups = pMaxBackups;
			lResult.StaticLogFileName = true;

			lResult.ActivateOptions();

			return lResult;
		}

		private static PatternLayout CreateLayout()
		{
			PatternLayout lResult = new PatternLayout();
			// %-5level pads the level name to five characters so messages line up across lines.
			lResult.ConversionPattern = "%date{yyyy-MM-dd HH:mm:ss} [%-5level] - [%source] | %message%newline";
			lResult.ActivateOptions();

			return lResult;
		}







		/// <summary>
		/// The debug appender goes only on the common logger. NHibernate.SQL gets a level but no
		/// appender, so its output goes through its parent's file.
		/// </summary>
		public static void InitializeGuiLoggers()
		{
			DebugAppender debug = CreateDebugAppender();

			{
				RollingFileAppender file = CreateFileAppender(Path.Combine(GuiLogPath, cFileNameGui), Configuration.Settings.Gui.Log.CommonLogFileSize, Configuration.Settings.Gui.Log.CommonLogBackups);
				CommonLogger.Level = Extensions.AsLog4NetLevel(Configuration.Settings.Gui.Log.CommonLogLevel);
				CommonLogger.AddAppender(file);
				CommonLogger.AddAppender(debug);
			}


			{
				RollingFileAppender file = CreateFileAppender(Path.Combine(GuiLogPath, cFileNameGuiHibernate), Configuration.Settings.Gui.Log.NHibernateLogFileSize, Configuration.Settings.Gui.Log.NHibernateLogBackups);
				NHibernateLogger.Level = Extensions.AsLog4NetLevel(Configuration.Settings.Gui.Log.NHibernateLogLevel);
				NHibernateLogger.AddAppender(file);

				NHibernateSqlLogger.Level = Extensions.AsLog4NetLevel(Configuration.Settings.Gui.Log.NHibernateSqlLogLevel);
			}

			// Marks the repository configured so log4net treats this programmatic setup as
			// complete.
			Hierarchy.Configured = true;
		}

		public static void InitializeServiceLoggers()
		{
			DebugAppender debug = CreateDebugAppender();

			{
				RollingFileAppender file = CreateFileAppender(Path.Combine(ServiceLogPath, cFileNameService), Configuration.Settings.Service.Log.CommonLogFileSize, Configuration.Settings.Service.Log.CommonLogBackups);
				CommonLogger.Level = Extensions.AsLog4NetLevel(Configuration.Settings.Service.Log.CommonLogLevel);
				CommonLogger.AddAppender(file);
				CommonLogger.AddAppender(debug);
			}


			{
				RollingFileAppender file = CreateFileAppender(Path.Combine(ServiceLogPath, cFileNameServiceHibernate), Configuration.Settings.Service.Log.NHibernateLogFileSize, Configuration.Settings.Service.Log.NHibernateLogBackups);
				NHibernateLogger.Level = Extensions.AsLog4NetLevel(Configuration.Settings.Service.Log.NHibernateLogLevel);
				NHibernateLogger.AddAppender(file);

				NHibernateSqlLogger.Level = Extensions.AsLog4NetLevel(Configuration.Settings.Service.Log.NHibernateSqlLogLevel);
			}

			Hierarchy.Configured = true;
		}

		/// <summary>
		/// Appenders stay attached unchanged, so file paths, sizes and backup counts keep the
		/// values set at initialization.
		/// </summary>
		public static void UpdateLoggers(LogLevel pCommonLogLevel, LogLevel pNHibernateLogLevel, LogLevel pNHibernateSqlLogLevel)
		{
			CommonLogger.Level = pCommonLogLevel.AsLog4NetLevel();
			NHibernateLogger.Level = pNHibernateLogLevel.AsLog4NetLevel();
			NHibernateSqlLogger.Level = pNHibernateSqlLogLevel.AsLog4NetLevel();

			// Notifies subscribers of the repository's ConfigurationChanged event that the levels
			// changed.
			Hierarchy.RaiseConfigurationChanged(new EventArgs());
		}
	}
}
