/*
 * Describes a SQLite database file to NHibernate. The dialect and driver are fixed names, and the
 * connection string and session lock are built from Filename. CheckPreconditions creates the
 * file's folder before the file is opened. The index and table queries run plain SQL on a
 * connection that the caller opened and keeps owning. Foreign keys are not listed separately for
 * this database.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using Cysaren.DataModel.Database;
using Cysaren.ServerSentinel.Core.Properties;
using Cysaren.ServerSentinel.GUI.dbsettings;

namespace Cysaren.DataModel.DbSettings
{
    /// <summary>
    /// Database configuration for a SQLite database file (the default database).
    /// </summary>
    public class ConfigurationSQLite : Configuration
    {
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof(ConfigurationSQLite));

        /// <summary>
        /// This is a bare file name, so its full path depends on the current directory of the
        /// process. ConfigurationFactory.CreateDefault sets a path in the data folder instead.
        /// </summary>
        private string m_Filename = "sentinel.db";

        /// <summary>
        /// Gets or sets the database file.
        /// </summary>
        public string Filename
        {
            get { return this.m_Filename; }
            set { this.m_Filename = value; }
        }

        public override string Dialect
        {
            get { return "NHibernate.Dialect.SQLiteDialect"; }
        }

        public override string DriverClass
        {
            get { return "NHibernate.Driver.SQLite20Driver"; }
        }

        public override string ConnectionString
        {
            // Example: Filename C:\Data\sentinel.db gives Data
            // Source=C:\Data\sentinel.db;Version=3;BusyTimeout=30000;.
            get { return string.Format(CultureInfo.InvariantCulture, "Data Source={0};Version=3;BusyTimeout=30000;", this.Filename); }
        }

        public override ISynchronizeSession SessionAccess
        {
            // Each read builds a new SQLiteMutex from the full path, so a relative name and an
            // absolute name of one file give it the same argument.
            get { return new SQLiteMutex(System.IO.Path.GetFullPath(this.Filename)); }
        }

        public override string ToString()
        {
            return Resources.DatabaseConfigurationNameSQLite;
        }

        public override void CheckPreconditions(bool pCalledFromGui)
        {
            // GetFullPath comes first, so a bare name such as sentinel.db still yields a directory
            // (the current one). Only a missing folder is created; the file itself is not created
            // here.
            string directory = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(this.Filename));
            if (!System.IO.Directory.Exists(directory))
            {
                System.IO.Directory.CreateDirectory(directory);
            }
        }

        public override IConfigureDbSettings GetSettingsConfigurator()
        {
            return new ConfigureSqLiteSettings();
        }

        public override void CreateIndexIfNotExists(IDbConnection pConnection, IndexInfo pInfo)
        {
            using (IDbCommand command = pConnection.CreateCommand())
            {
                // Example: Name IX_A, Table T, and columns Id (None) and Time (ASC) give CREATE
                // INDEX IF NOT EXISTS IX_A ON T (Id,Time ASC). A repeated call changes nothing,
                // and the log line is written either way.
                command.CommandText = string.Format(CultureInfo.InvariantCulture, "CREATE INDEX IF NOT EXISTS {0} ON {1} ({2})", pInfo.Name, pInfo.Table,
                    string.Join(",", pInfo.Columns.Select(x => x.Sort == IndexSort.None ? x.Name : x.Name + " " + x.Sort)));
                command.ExecuteNonQuery();
                logger.InfoFormat("Index {0} on {1} ensured.", pInfo.Name, pInfo.Table);
            }
        }

        public override List<string> GetAllTables(IDbConnection pConnection, string pDatabaseSchema)
        {
            var result = new List<string>();
            using (IDbCommand command = pConnection.CreateCommand())
            {
                // Names starting with sqlite_ belong to SQLite's own tables and are left out.
                command.CommandText = "SELECT name FROM sqlite_master WHERE type='table' AND name NOT LIKE 'sqlite_%'";
                using (IDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        result.Add(reader.GetString(0));
                    }
                }
            }

            return result;
        }

        public override Dictionary<string, string> GetAllForeignKeys(IDbConnection pConnection, string pDatabaseSchema)
        {
            // SQLite keeps foreign keys inside the table definitions: they go with their tables.
            return new Dictionary<string, string>();
        }
    }
}
