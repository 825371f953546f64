/*
 * Firebird backend for the database configuration. Its properties default to a local server on
 * port 3050 with the embedded engine's user, an empty password and an empty database, and
 * FbConnectionStringBuilder combines them into a UTF8 connection string that the base class writes
 * into the NHibernate template. Its catalog helpers read Firebird's RDB$ system tables to create
 * missing indexes and to list user tables and foreign keys.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using Cysaren.DataModel.Database;
using Cysaren.ServerSentinel.Core.Properties;
using FirebirdSql.Data.FirebirdClient;

namespace Cysaren.DataModel.DbSettings
{
    /// <summary>
    /// Database configuration for a Firebird database (a server, or the embedded engine).
    /// </summary>
    public class ConfigurationFirebird : Configuration
    {
        /// <summary>The user of the embedded engine.</summary>
        public const string EmbeddedUsername = "SYSDBA";

        public ConfigurationFirebird()
        {
            this.Host = "localhost";
            this.Port = 3050;
            this.ServerType = FbServerType.Default;
            this.Username = EmbeddedUsername;
            this.Password = string.Empty;
            this.FilenameAlias = string.Empty;
        }

        public string Host { get; set; }

        public int Port { get; set; }

        public FbServerType ServerType { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }

        /// <summary>Gets or sets the database file or its alias on the server.</summary>
        public string FilenameAlias { get; set; }

        public override string Dialect
        {
            get { return "NHibernate.Dialect.FirebirdDialect"; }
        }

        public override string DriverClass
        {
            get { return "NHibernate.Driver.FirebirdClientDriver"; }
        }

        public override string ConnectionString
        {
            get
            {
                // ServerType selects the client mode, Default for a server at Host and Port or
                // Embedded for the embedded engine; Database holds the file path or the server
                // alias.
                var builder = new FbConnectionStringBuilder
                {
                    DataSource = this.Host,
                    Port = this.Port,
                    Database = this.FilenameAlias,
                    ServerType = this.ServerType,
                    UserID = this.Username,
                    Password = this.Password,
                    Charset = "UTF8",
                };

                return builder.ConnectionString;
            }
        }

        public override string ToString()
        {
            return Resources.DatabaseConfigurationNameFirebirdSQL;
        }

        public override IConfigureDbSettings GetSettingsConfigurator()
        {
            return new dbsettingscontrols.ConfigureFirebirdSettings();
        }

        /// <summary>
        /// The index name is compared in upper case, as Firebird stores unquoted identifiers; any
        /// count above zero leaves the existing index untouched.
        /// </summary>
        public override void CreateIndexIfNotExists(IDbConnection pConnection, IndexInfo pInfo)
        {
            using (IDbCommand command = pConnection.CreateCommand())
            {
                command.CommandText = "SELECT COUNT(*) FROM RDB$INDICES WHERE RDB$INDEX_NAME = @name";
                IDbDataParameter parameter = command.CreateParameter();
                parameter.ParameterName = "@name";
                parameter.Value = pInfo.Name.ToUpperInvariant();
                command.Parameters.Add(parameter);
                if (Convert.ToInt32(command.ExecuteScalar(), CultureInfo.InvariantCulture) > 0)
                {
                    return;
                }
            }

            using (IDbCommand command = pConnection.CreateCommand())
            {
                // Direction applies to the whole index, so a single ASC column makes it ascending:
                // name IX_A on table T with columns A (ASC) and B gives "CREATE ASCENDING INDEX
                // IX_A ON T (A,B)"; with no ASC column the keyword is left out.
                bool ascending = pInfo.Columns.Any(x => x.Sort == IndexSort.ASC);
                command.CommandText = string.Format(CultureInfo.InvariantCulture, "CREATE {0}INDEX {1} ON {2} ({3})", ascending ? "ASCENDING " : string.Empty,
                    pInfo.Name, pInfo.Table, string.Join(",", pInfo.Columns.Select(x => x.Name)));
                command.ExecuteNonQuery();
            }
        }

        public override List<string> GetAllTables(IDbConnection pConnection, string pDatabaseSchema)
        {
            var result = new List<string>();
            using (IDbCommand command = pConnection.CreateCommand())
            {
                // Only user tables are listed: system flag 0 or null, and no view definition; TRIM
                // strips the padding of the fixed-width name columns.
                command.CommandText = "SELECT TRIM(RDB$RELATION_NAME) FROM RDB$RELATIONS WHERE COALESCE(RDB$SYSTEM_FLAG, 0) = 0 AND RDB$VIEW_BLR IS NULL";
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
            var result = new Dictionary<string, string>();
            using (IDbCommand command = pConnection.CreateCommand())
            {
                // Keyed by constraint name; the indexer makes a repeated name overwrite the
                // earlier entry instead of throwing.
                command.CommandText = "SELECT TRIM(RDB$CONSTRAINT_NAME), TRIM(RDB$RELATION_NAME) FROM RDB$RELATION_CONSTRAINTS WHERE RDB$CONSTRAINT_TYPE = 'FOREIGN KEY'";
                using (IDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        result[reader.GetString(0)] = reader.GetString(1);
                    }
                }
            }

            return result;
        }
    }
}
