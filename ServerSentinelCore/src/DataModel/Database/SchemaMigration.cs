/*
 * Brings the application's database schema up to the running version with NHibernate.
 * MigrateCoreDatabase compares the stored database version with the application version and sets
 * the shared ApplicationSettings.NeedMigration flag. When the schema is behind, it creates the
 * settings table and indexes, runs a SchemaUpdate and usually stamps the new version.
 * MigrateAdditionalDatabase reads that flag, so it only does work when the core migration ran
 * first in the same process and found the schema behind. MigrateDatabase and
 * MigrateAdditionalDatabase then invoke the static Configure method of sensor, condition, action
 * and notification types through reflection. Most errors are logged and swallowed, so callers see
 * failure mainly through logs or MigrateDatabase's return value.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using NHibernate.Hql.Ast.ANTLR;
using NHibernate.Mapping;
using NHibernate.Mapping.Attributes;
using NHibernate.Type;
using System;
using System.IO;
using Cysaren.DataModel.DbSettings;
using Cysaren.DataModel.Service;
using Cysaren.DataModel.Sensors;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Core;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Core.Properties;
using log4net;
using NHibernate;
using NHibernate.Dialect;
using NHibernate.Tool.hbm2ddl;
using System.Reflection;
using NHibernate.Transform;

namespace Cysaren.DataModel.Database
{
    /// <summary>
    /// All members are static; state shared between calls is kept in
    /// ApplicationSettings.NeedMigration and WatchConfig rather than in this class.
    /// </summary>
    public static class SchemaMigration
    {
        /// <summary>
        /// One log4net logger named after this class, used by every method here for progress and
        /// error messages.
        /// </summary>
        internal static readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof(SchemaMigration));

        
        /// <summary>
        /// Creates only the app_globalsettings table. The mapped tables are filtered down to that
        /// name, a creation script is generated for them with the configured dialect, and the
        /// script's first statement runs on a connection opened straight from the connection
        /// provider, outside any NHibernate session. Any failure, including an empty script or a
        /// statement the database rejects, is logged and swallowed, so callers continue regardless.
        /// </summary>
        private static void CreateApplicationSettings(ExtendedConfiguration pCfg)
        {
            try
            {
                List<Table> appTableMaps = new List<Table>();
                foreach (Table table in pCfg.TableMappings)
                {
                    // Exact, case-sensitive name match; every other mapped table is left out of
                    // the script.
                    if (!table.Name.Equals("app_globalsettings"))
                        continue;

                    appTableMaps.Add(table);
                }
                // The dialect is resolved from the configuration properties once and cached on
                // WatchConfig for later calls.
                if (WatchConfig.Dialect == null)
                    WatchConfig.Dialect = Dialect.GetDialect(pCfg.Properties);
                var script = pCfg.GenerateSchemaCreationScript(WatchConfig.Dialect, appTableMaps);

                using (NHibernate.Connection.IConnectionProvider connectionProvider = NHibernate.Connection.ConnectionProviderFactory.NewConnectionProvider(pCfg.DetermineConnectionProperties()))
                {
                    using (System.Data.IDbConnection connection = connectionProvider.GetConnection())
                    {
                        using (System.Data.IDbCommand command = connection.CreateCommand())
                        {
                            // Only the first generated statement is executed; any further
                            // statements in the script are not run here.
                            command.CommandText = script[0];
                            command.CommandType = System.Data.CommandType.Text;
                            command.ExecuteNonQuery();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                logger.ErrorFormat(System.Globalization.CultureInfo.CurrentCulture, "CreateApplicationSettings: {0}", e.Message);
            }
        }
        
        /// <summary>
        /// Creates a temporary session and updates the database
        /// </summary>
        /// <returns>false if the migration failed</returns>
        public static bool MigrateDatabase()
        {
            //clear mapping directory
            var files = Directory.GetFiles(NHibernateUtils.MappingsPath);
            // Every file in the mappings directory is deleted, but subdirectories are left alone
            // because only GetFiles is used. An exception here is outside the try below, so it
            // reaches the caller instead of producing false.
            for (int i = 0; i < files.Length; i++)
            {
                var fileLoc = files[i];
                File.Delete(fileLoc);
            }

            // Rebuilds the shared configuration with schema creation requested and errors ignored;
            // this also runs before the try, so its exceptions propagate too.
            WatchConfig.CreateInstance(SchemaOperation.Create | SchemaOperation.IgnoreErrors);
            try
            {
                using (var session = WatchConfig.Instance.SessionFactory.OpenSession())
                {
                    // Order matters: the settings table exists before types are configured, and
                    // the version is stamped last. The stamp is written only if nothing escaped
                    // the two earlier calls, which log most of their own errors.
                    CreateApplicationSettings(WatchConfig.Instance.CurrentConfiguration);
                    MigrateTypes(session, WatchConfig.Instance.HibernateConfigurator);
                    ApplicationSettings.SetDatabaseVersion(session, RegistrySettings.Version);
                }
            }
            catch (Exception e)
            {
                logger.ErrorFormat("MigrateDatabase Exception:{0}", e.ToString());
                return false;
            }
            return true;
        }

        static bool CheckIfJoinedToUnionMigrationIsNeeded(Version pDatabaseVersion)
        {
            if (pDatabaseVersion == null)
                return false;
            if (pDatabaseVersion.Equals(new Version(0, 0, 0, 0)))
                return true;
            if (pDatabaseVersion.Major < 3)
                return true;
            return false;
        }

        /// <summary>
        /// migrate 
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1303")]
        public static void MigrateCoreDatabase(ISessionFactory pSessionFactory, ExtendedConfiguration pCfg)
        {
            // Reset first so that MigrateAdditionalDatabase, which reads this flag, does nothing
            // unless this call finds an outdated database.
            ApplicationSettings.NeedMigration = false;
            try
            {
                SchemaUpdate updater;
                using (var session = pSessionFactory.OpenSession())
                {
                    Version dbVersion;
                    #region Version checking
                    // The do/while(false) blocks in this method are only scopes that break can
                    // leave early; each runs exactly once.
                    do
                    {
                        dbVersion = ApplicationSettings.GetDatabaseVersion(session);
                        logger.InfoFormat("Application Database:{0}", dbVersion == null ? Resources.None : dbVersion.ToString());
                        // A null version counts as outdated just like a lower one.
                        if (dbVersion == null || dbVersion < ApplicationSettings.ApplicationVersion)
                        {
                            logger.InfoFormat("Found sdd version is {0} which is lower than {1}", dbVersion == null ? Resources.None : dbVersion.ToString(), Resources.AbstractSentinelVersion);
                            ApplicationSettings.NeedMigration = true;
                        }
                    } while (false);
                    // Returning here disposes the session and skips every migration step.
                    if (!ApplicationSettings.NeedMigration)
                        return;
                    #endregion
                    #region Needed migration message
                    do
                    {
                        // With /migratedb on the command line this check is skipped and migration
                        // goes ahead. Without it, a database below 3.x stops the process: a
                        // warning box is shown unless running as a service, then
                        // Environment.Exit(0) ends the application. A null version does not take
                        // this exit, because the helper returns false for null.
                        if (Environment.CommandLine.Contains("/migratedb"))
                            break;
                        if (CheckIfJoinedToUnionMigrationIsNeeded(dbVersion) == false)
                            break;
                        if (!WatchConfig.IsService)
                        {
                            string message = Resources.TheSelectedDatabaseBelongsToAVersionOf0LowerThan30And.FormatString(ApplicationSettings.ApplicationVersionString);
                            message += Environment.NewLine;
                            message += Resources.PleaseExecuteDatabaseMigrationInTheStartmenuUnder0Maintenance.FormatString(RegistrySettings.AppName);
                            System.Windows.Forms.MessageBox.Show(message, Resources.DatabaseMigrationIsNeeded, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                        }
                        logger.InfoFormat(System.Globalization.CultureInfo.CurrentCulture, "Manual database migration needed - exiting");
                        System.Environment.Exit(0);
                    } while (false);
                    #endregion
                    #region performing migration
                    // Settings table, then indexes, then a full SchemaUpdate; Execute(true, true)
                    // both writes the script to the console and applies it to the database.
                    CreateApplicationSettings(pCfg);
                    pCfg.CreateIndexes();
                    logger.InfoFormat(System.Globalization.CultureInfo.CurrentCulture, "sissc table created");
                    updater = new SchemaUpdate(pCfg);
                    updater.Execute(true, true);
                    #endregion
                    #region sdd exceptions ( ANT parser)
                    do
                    {
                        // SchemaUpdate collects its failures instead of throwing; each one is
                        // logged and the method carries on.
                        if (updater.Exceptions.Count <= 0) break;
                        foreach (var exc in updater.Exceptions)
                        {
                            logger.ErrorFormat(System.Globalization.CultureInfo.CurrentCulture,
                                "Error while executing database migration: {0}", exc.ToString());
                        }

                    } while (false);
                    #endregion
                    do
                    {
                        logger.InfoFormat(System.Globalization.CultureInfo.CurrentCulture, "Database migration executed");
                        // The version is stamped only for an automatic migration. Reaching this
                        // point with a pre-3 database implies /migratedb was given, and in that
                        // mode the version is also left unwritten; MigrateDatabase writes it after
                        // configuring the types.
                        if (CheckIfJoinedToUnionMigrationIsNeeded(dbVersion))
                            break;
                        if (Environment.CommandLine.Contains("/migratedb"))
                            break;
                        ApplicationSettings.SetDatabaseVersion(session, RegistrySettings.Version);
                    } while (false);

                }
            }
            catch (Exception pE)
            {
                // Any exception, including one from reading or writing the version, is logged and
                // not rethrown, so the caller continues.
                logger.ErrorFormat(System.Globalization.CultureInfo.CurrentCulture,
                               "Error while executing database migration: {0}", pE.ToString());
            }
        }
        /// <summary>
        /// migrates the additional database settings database
        /// </summary>
        public static void MigrateAdditionalDatabase(ISessionFactory pSessionFactory, IConfigureNHibernate pHibernateConfigurator, ExtendedConfiguration pCfg)
        {
            SchemaUpdate updater;
            try
            {
                using (var session = pSessionFactory.OpenSession())
                {
                    // Does nothing when MigrateCoreDatabase left NeedMigration false, so it must
                    // be called after that method; this return also skips MigrateTypes below.
                    do
                    {
                        if (!ApplicationSettings.NeedMigration)
                            return;
                        logger.InfoFormat(System.Globalization.CultureInfo.CurrentCulture,
                                          "CysarenApplicationSettings table migration is needed");

                        // Runs SchemaUpdate on this second configuration, printing and applying
                        // the script; collected exceptions are logged but do not stop the steps
                        // that follow.
                        updater = new SchemaUpdate(pCfg);
                        updater.Execute(true, true);
                        if (updater.Exceptions.Count <= 0)
                            break;
                        foreach (var exc in updater.Exceptions)
                        {
                            logger.ErrorFormat("Error while executing database migration: {0}", exc.ToString());
                        }

                    } while (false);
                    do
                    {
                        logger.InfoFormat(System.Globalization.CultureInfo.CurrentCulture, "Database migration executed");
                    } while (false);
                    // Reached whenever migration was needed, even if SchemaUpdate reported errors.
                    MigrateTypes(session, pHibernateConfigurator);
                }
            }
            catch (Exception e)
            {
                logger.ErrorFormat(System.Globalization.CultureInfo.CurrentCulture,
                                   "Error while executing database migration: {0}", e.ToString());
            }
        }

        
        /// <summary>
        /// Calls the static Configure method of every mapped type of the assembly
        /// that derives from one of the configurable base types
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1303")]
        public static void MigrateTypes(ISessionFactory pSessionFactory, IConfigureNHibernate pHibernateConfigurator, ExtendedConfiguration pCfg, Assembly pAssembly)
        {
            // Opens its own session rather than taking one, and keeps it open while every
            // Configure call runs.
            using (var session = pSessionFactory.OpenSession())
            {
                foreach (PersistentClass persistentClass in pCfg.ClassMappings)
                {
                    // Mapped entities whose names do not resolve to a type in the given assembly
                    // are skipped.
                    var validType = pAssembly.GetType(persistentClass.EntityName);
                    if (validType == null)
                        continue;
                    var baseTypes = new List<Type>
                                        {
                                            typeof (Cysaren.ServerSentinel.Core.Sensors.Sensor)
                                            ,typeof (Conditions.Condition),
                                            typeof(Cysaren.ServerSentinel.Core.Actions.Action),
                                            typeof(Management.NotificationItem)
                                        };
                    foreach (var baseType in baseTypes)
                    {
                        // IsSubclassOf is strict, so the listed base types themselves are never
                        // configured here; a type deriving from more than one listed base has
                        // Configure invoked once per match.
                        if (!validType.IsSubclassOf(baseType))
                            continue;
                        // Requires a public static Configure declared with exactly
                        // (IConfigureNHibernate, ISession). Without FlattenHierarchy, a static
                        // Configure inherited only from a base class is not found and the type is
                        // skipped.
                        MethodInfo migrateMethod = validType.GetMethod(
                            "Configure",
                            BindingFlags.Static | BindingFlags.Public
                            , null, CallingConventions.Any
                            , new Type[] { typeof(IConfigureNHibernate), typeof(ISession) }
                            , null);
                        if (migrateMethod == null)
                            continue;
                        logger.InfoFormat("Configuring {0}", validType.ToString());
                        try
                        {
                            migrateMethod.Invoke(null, new object[] { pHibernateConfigurator, session });
                            logger.InfoFormat("{0} configured", validType.ToString());
                        }
                        catch (Exception e)
                        {
                            // Reflection wraps the callee's exception in a
                            // TargetInvocationException, so the inner exception is unwrapped to
                            // log the real message and stack trace; the loop then goes on with the
                            // next type.
                            if (e.InnerException != null)
                                e = e.InnerException;
                            logger.ErrorFormat("Error executing {0}: {1}", validType.ToString(), e.Message);
                            logger.ErrorFormat("Exception: {0}", e.StackTrace);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same Configure dispatch, but the type list comes from WatchConfig.InstanceFactory and
        /// the caller's session is used. Condition, Sensor and Action are appended after the
        /// discovered types, so their own Configure runs last; NotificationItem is used for
        /// discovery but not appended.
        /// </summary>
        private static void MigrateTypes(ISession session, IConfigureNHibernate pHibernateConfigurator)
        {
            List<Type> typesToConfigure = WatchConfig.InstanceFactory.GetAvailableTypesForBaseTypes(typeof(Cysaren.ServerSentinel.Core.Sensors.Sensor), typeof(Conditions.Condition), typeof(Cysaren.ServerSentinel.Core.Actions.Action), typeof(Management.NotificationItem));
            typesToConfigure.Add(typeof(Conditions.Condition));
            typesToConfigure.Add(typeof(Cysaren.ServerSentinel.Core.Sensors.Sensor));
            typesToConfigure.Add(typeof(Cysaren.ServerSentinel.Core.Actions.Action));
            foreach (Type type in typesToConfigure)
            {
                MethodInfo migrateMethod = type.GetMethod(
                    "Configure",
                    BindingFlags.Static | BindingFlags.Public
                    , null, CallingConventions.Any
                    , new Type[] { typeof(IConfigureNHibernate), typeof(ISession) }
                    , null);
                if (migrateMethod == null)
                    continue;
                logger.InfoFormat(System.Globalization.CultureInfo.CurrentCulture, "Configuring {0}", type.ToString());
                try
                {
                    migrateMethod.Invoke(null, new object[] { pHibernateConfigurator, session });
                    logger.InfoFormat(System.Globalization.CultureInfo.CurrentCulture, "{0} configured", type.ToString());
                }
                catch (Exception e)
                {
                    if (e.InnerException != null)
                        e = e.InnerException;
                    logger.ErrorFormat(System.Globalization.CultureInfo.CurrentCulture, "Error executing {0}: {1}", type.ToString(), e.Message);
                    logger.ErrorFormat(System.Globalization.CultureInfo.CurrentCulture, "Exception: {0}", e.StackTrace);
                }
            }
        }
    }
}
