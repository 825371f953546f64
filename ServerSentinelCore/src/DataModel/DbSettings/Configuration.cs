/*
 * Abstract base for a database backend's NHibernate settings: a subclass supplies the dialect,
 * driver and connection string, and the XmlTextReader property merges them into the configuration
 * template resource. It also holds schema upkeep run as plain ADO.NET commands on a session's
 * connection: adding, altering and dropping columns, adding foreign keys, probing whether core
 * tables exist, and dropping or creating the whole schema through a SentinelSchemaExport. The
 * column probes share ColumnSelect, so a subclass that overrides it changes how every probe reads
 * a table. Several helpers read the shared WatchConfig for the dialect, the session lock and the
 * session factory, so it must be set up before they are called.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

using Cysaren.DataModel.Database;
using Cysaren.DataModel.Service;
using Cysaren.DataModel.Utils;
using Cysaren.ServerSentinel.Core.Actions;
using Cysaren.ServerSentinel.Core.Properties;
using Cysaren.ServerSentinel.Core.Sensors;

using log4net;
using NHibernate;
using NHibernate.Dialect;
using NHibernate.Linq;
using NHibernate.SqlTypes;

namespace Cysaren.DataModel.DbSettings
{
    public abstract class Configuration : IConfigureNHibernate
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(Configuration));
        public abstract IConfigureDbSettings GetSettingsConfigurator();

        /// <summary>
        /// Creates the index described by pInfo unless an index of that name already exists; each
        /// backend checks its own catalog.
        /// </summary>
        public abstract void CreateIndexIfNotExists(System.Data.IDbConnection pConnection, IndexInfo pInfo);

        public abstract List<string> GetAllTables(System.Data.IDbConnection pConnection, string pDatabaseSchema);

        /// <summary>
        /// Maps each foreign key constraint name to the table that holds it.
        /// </summary>
        public abstract Dictionary<string, string> GetAllForeignKeys(System.Data.IDbConnection pConnection, string pDatabaseSchema);

        public abstract string Dialect { get; }

        public abstract string DriverClass { get; }

        public abstract string ConnectionString { get; }

        /// <summary>
        /// Builds the NHibernate configuration XML by filling the placeholders of the template
        /// resource. Each Replace swaps every occurrence of its placeholder, and each read builds a
        /// fresh string and reader, so the caller owns the returned reader.
        /// </summary>
        public virtual XmlTextReader XmlTextReader
        {
            get
            {
                string result = Cysaren.ServerSentinel.Core.Properties.Resources.NHibernateConfigurationTemplate;
                result = result.Replace("$Dialect$", Dialect);

                result = result.Replace("$ConnectionString$", ConnectionString);

                // A null DriverClass removes the placeholder so no driver_class property is
                // written; with Firebird the placeholder becomes a connection.driver_class
                // property holding NHibernate.Driver.FirebirdClientDriver.
                if (DriverClass != null)
                {
                    result = result.Replace("$ConnectionDriver$", "<property name=\"connection.driver_class\">" + DriverClass + "</property>");
                }
                else
                {
                    result = result.Replace("$ConnectionDriver$", string.Empty);
                }

                // The additional text is inserted verbatim into the template, so it must be valid
                // XML there; null, the base value, removes the placeholder.
                if (AdditionalProperties != null)
                {
                    result = result.Replace("$AdditionalProperties$", AdditionalProperties);
                }
                else
                {
                    result = result.Replace("$AdditionalProperties$", string.Empty);
                }

                TextReader reader = new StringReader(result);
                return new XmlTextReader(reader);
            }
        }

        /// <summary>
        /// Each read returns a new SynchronizeSessionLockObject; the query helpers below take their
        /// lock from WatchConfig.Instance.SessionAccess instead.
        /// </summary>
        public virtual ISynchronizeSession SessionAccess
        {
            get
            {
                return new SynchronizeSessionLockObject();
            }
        }

        public virtual string AdditionalProperties
        {
            get { return null; }
        }

        /// <summary>
        /// Hook for a backend to check its requirements before use; the base checks nothing.
        /// </summary>
        public virtual void CheckPreconditions(bool pCalledFromGui)
        {
        }

        /// <summary>
        /// Drop(true, true) both writes the drop script to standard output and executes it;
        /// pSession is not used by the base.
        /// </summary>
        public virtual void DropSchema(SentinelSchemaExport pSchemaExport, IStatelessSession pSession)
        {
            logger.Info("Dropping database schema...");
            pSchemaExport.Drop(true, true);
        }

        /// <summary>
        /// Creation goes through CreateSchemaExporter so a subclass can supply its own
        /// SchemaExporting; with pIgnoreError a failed export is only logged as a warning instead
        /// of thrown.
        /// </summary>
        public virtual void CreateSchema(SentinelSchemaExport pSchemaExport, IStatelessSession pSession, bool pIgnoreError)
        {
            bool justDrop = true;
            logger.Info("Creating database schema...");

            CreateSchemaExporter(pSchemaExport, pSession).Start(justDrop, pIgnoreError);
        }

        /// <summary>
        /// Hooks around a schema re-creation; the base versions of both only log at debug level.
        /// </summary>
        public virtual void PrepareRecreateSchema()
        {
            logger.Debug("Preparing for re-creation of the database schema...");
        }

        public virtual void CompleteCreateSchema(ISessionFactory pSessionFactory)
        {
            logger.Debug("Schema re-creation complete.");
        }

        /// <summary>
        /// Query used to probe a table: CreateIfNotExists and DropIfExists only read its column
        /// names, TestExistingSchema also reads one row, so a subclass may narrow it. For table
        /// OPTIONS it gives "select * from OPTIONS".
        /// </summary>
        protected virtual string ColumnSelect(string pTable)
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "select * from {0}", pTable);
        }

        /// <summary>
        /// Changes the type of an existing column: the SqlType is turned into the dialect's type
        /// name via WatchConfig.Dialect, then the connection overloads build the statement.
        /// </summary>
        public virtual void AlterTable(ISession pSession, string pTable, string pColumn, SqlType pSqlType)
        {
            Dialect d = WatchConfig.Dialect;
            System.Data.IDbConnection connection = pSession.Connection;
            AlterTable(connection, pTable, pColumn, d.GetTypeName(pSqlType));
        }

        protected virtual void AlterTable(System.Data.IDbConnection pConnection, string pTable, string pColumn, string pType)
        {
            AlterTable(pConnection, pTable, pColumn, "alter column", pType);
        }

        /// <summary>
        /// Statement shape is "alter table {table} {command} {column} {type}"; for table T, column
        /// C and type BIGINT the 4-argument overload gives "alter table T alter column C BIGINT". A
        /// backend with other syntax can override that overload to pass a different command.
        /// </summary>
        protected virtual void AlterTable(System.Data.IDbConnection pConnection, string pTable, string pColumn, string pAlterCommand, string pType)
        {
            using (System.Data.IDbCommand command = pConnection.CreateCommand())
            {
                command.CommandText = string.Format(System.Globalization.CultureInfo.InvariantCulture,
                    "alter table {0} {1} {2} {3}", new object[] { pTable, pAlterCommand, pColumn, pType });
                int result = command.ExecuteNonQuery();
                logger.InfoFormat(System.Globalization.CultureInfo.CurrentCulture, "{0} {2} added to table {1} (result: {3}).", new object[] { pColumn, pTable, pType, result });
            }
        }

        /// <summary>
        /// Returns true when the column had to be added, false when it was already present.
        /// </summary>
        public virtual bool CreateIfNotExists(ISession pSession, string pTable, string pColumn, SqlType pSqlType)
        {
            Dialect dialect = WatchConfig.Dialect;
            System.Data.IDbConnection connection = pSession.Connection;
            return CreateIfNotExists(connection, pTable, pColumn, dialect.GetTypeName(pSqlType));
        }

        /// <summary>
        /// The constraint name is FK_ plus table plus _ plus referenced table, so TASKS referencing
        /// SENSORS gives FK_TASKS_SENSORS. Any failure, an already existing constraint included, is
        /// swallowed and yields false.
        /// </summary>
        public virtual bool CreateFKIfNotExists(ISession pSession, string pTable, string pColumn, string pRefTable, string[] pPrimaryKeys)
        {
            var dialect = WatchConfig.Dialect;
            var connection = pSession.Connection;
            var constraintName = "FK_" + pTable + "_" + pRefTable;
            var definition = dialect.GetAddForeignKeyConstraintString(constraintName, new[] { pColumn }, pRefTable, pPrimaryKeys, true);
            var result = false;
            try
            {
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = string.Format(System.Globalization.CultureInfo.InvariantCulture, "ALTER TABLE {0} {1}", pTable, definition);
                    command.ExecuteNonQuery();
                    result = true;
                }
            }
            catch(System.Exception)
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Loads every persisted T through a LINQ query and materializes the list while the session
        /// is still open.
        /// </summary>
        public virtual List<T> GetAllInstances<T>(ISession pSession)
        {
            var result = from entry in pSession.Query<T>()
                         select entry;
            return result.ToList<T>();
        }

        /// <summary>
        /// The probe only reads the result's field names, compared ignoring case, so the table
        /// needs no rows. A match returns false at once without altering anything; otherwise the
        /// column is added with "alter table T add C type" and true is returned.
        /// </summary>
        protected virtual bool CreateIfNotExists(System.Data.IDbConnection pConnection, string pTable, string pColumn, string pType)
        {
            bool found = false;

            using (System.Data.IDbCommand command = pConnection.CreateCommand())
            {
                command.CommandText = ColumnSelect(pTable);
                using (System.Data.IDataReader reader = command.ExecuteReader())
                {
                    int fieldIndex;

                    for (fieldIndex = 0; fieldIndex < reader.FieldCount; ++fieldIndex)
                    {
                        if (reader.GetName(fieldIndex).Equals(pColumn, System.StringComparison.OrdinalIgnoreCase))
                        {
                            found = true;
                            return false;
                        }
                    }
                }
            }

            if (!found)
            {
                using (System.Data.IDbCommand command = pConnection.CreateCommand())
                {
                    command.CommandText = string.Format(System.Globalization.CultureInfo.InvariantCulture,
                        "alter table {0} add {1} {2}", pTable, pColumn, pType);
                    int result = command.ExecuteNonQuery();
                    logger.InfoFormat(System.Globalization.CultureInfo.CurrentCulture, "Column {0} of type {1} added to table {2} (result: {3}).", pColumn, pType, pTable, result);
                }
            }

            return true;
        }

        /// <summary>
        /// Returns true whether the column was dropped or already absent; a failing statement
        /// throws instead.
        /// </summary>
        public virtual bool DropIfExists(ISession pSession, string pTable, string pColumn)
        {
            System.Data.IDbConnection connection = pSession.Connection;
            return DropIfExists(connection, pTable, pColumn);
        }

        /// <summary>
        /// Same name probe as CreateIfNotExists; only when the column is found is "alter table T
        /// drop C" executed.
        /// </summary>
        protected virtual bool DropIfExists(System.Data.IDbConnection pConnection, string pTable, string pColumn)
        {
            bool found = false;

            using (System.Data.IDbCommand command = pConnection.CreateCommand())
            {
                command.CommandText = ColumnSelect(pTable);
                using (System.Data.IDataReader reader = command.ExecuteReader())
                {
                    int fieldIndex;

                    for (fieldIndex = 0; fieldIndex < reader.FieldCount; ++fieldIndex)
                    {
                        if (reader.GetName(fieldIndex).Equals(pColumn, System.StringComparison.OrdinalIgnoreCase))
                        {
                            found = true;
                            break;
                        }
                    }
                }
            }

            if (found)
            {
                using (var command = pConnection.CreateCommand())
                {
                    command.CommandText = string.Format(System.Globalization.CultureInfo.InvariantCulture, "alter table {0} drop {1}",
                        pTable, pColumn);
                    int result = command.ExecuteNonQuery();
                    logger.InfoFormat(System.Globalization.CultureInfo.CurrentCulture, "Column {0} dropped from table {1} (result: {2}).", pColumn, pTable, result);
                }
            }

            return true;
        }

        /// <summary>
        /// Reads the version column of one TASKS row. -1 is returned both for task id -1, answered
        /// without a query, and when no row matches; only the first row is read. Any database error
        /// is turned into ApplicationRestartException with the connection-lost message.
        /// </summary>
        public int GetVersionOfTaskObject(ISession pSession, long pTaskId)
        {
            int result = -1;

            if (pTaskId == -1)
            {
                return result;
            }

            string sql = "SELECT version from TASKS where id=" + pTaskId;
            try
            {
                System.Data.IDbConnection connection = pSession.Connection;

                using (System.Data.IDbCommand command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    using (System.Data.IDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            result = reader.GetInt32(0);
                            break;
                        }

                        reader.Close();
                    }
                }
            }
            catch (System.Exception)
            {
                throw new ApplicationRestartException(Cysaren.ServerSentinel.Core.Properties.Resources.DatabaseConnectionLost);
            }

            return result;
        }

        /// <summary>
        /// Maps each sensor id to its version, optionally only rows with active=1; the version is
        /// read as a 32-bit value and widened to long. Dictionary.Add throws if an id appears
        /// twice.
        /// </summary>
        public virtual System.Collections.Generic.Dictionary<long, long> GetSensorsIdentifierAndVersion(ISession pSession,
            bool pActiveOnly)
        {
            long sensorId;
            long sensorVersion;

            string sql = pActiveOnly ? "SELECT id, version from SENSORS where active=1" : "SELECT id, version from SENSORS";
            System.Collections.Generic.Dictionary<long, long> dict = new System.Collections.Generic.Dictionary<long, long>();

            System.Data.IDbConnection connection = pSession.Connection;

            using (System.Data.IDbCommand command = connection.CreateCommand())
            {
                command.CommandText = sql;
                using (System.Data.IDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        sensorId = reader.GetInt64(0);
                        sensorVersion = reader.GetInt32(1);
                        dict.Add(sensorId, sensorVersion);
                    }
                }
            }

            return dict;
        }

        /// <summary>
        /// Selects the sensors linked to the action through SENSORS_ACTIONS, where AKEY holds the
        /// action id and SKEY the sensor id; the id is written as a number into the SQL text.
        /// </summary>
        protected virtual string GetInfoAffectedSensorsQuery(Action pAction)
        {
            var sb = new System.Text.StringBuilder();
            sb.Append("SELECT s.FILTERMODE, s.DISPLAYKEY, s.ID ");
            sb.Append("from SENSORS s ");
            sb.Append("inner join SENSORS_ACTIONS a on a.SKEY=s.ID ");
            sb.Append("where a.AKEY=");
            sb.Append(pAction.Id);
            return sb.ToString();
        }

        /// <summary>
        /// Returns one line per linked sensor; the row count is discarded.
        /// </summary>
        public virtual string GetInfoAffectedSensorsFor(Action pAction)
        {
            int count;
            string sql = GetInfoAffectedSensorsQuery(pAction);
            return GetInfoAffectedSensorsFor(sql, out count);
        }

        /// <summary>
        /// Same columns as the action query, for the single sensor with this id.
        /// </summary>
        protected virtual string GetInfoAffectedSensorsQuery(Sensor pSensor)
        {
            var sb = new System.Text.StringBuilder();
            sb.Append("SELECT s.FILTERMODE, s.DISPLAYKEY, s.ID ");
            sb.Append("from SENSORS s where s.ID=");
            sb.Append(pSensor.Id);
            return sb.ToString();
        }

        /// <summary>
        /// Unlike the action variant this one also maps ID, so each row's third element is the
        /// sensor id copied into pSensorIds; the array is sized by the row count from the
        /// formatting helper. With no rows it returns an empty string and an empty array.
        /// </summary>
        public virtual string GetInfoAffectedSensorsFor(Sensor pSensor, out long[] pSensorIds)
        {
            string sensorInfos;
            string sql;
            System.Collections.IList affectedSensors = null;

            pSensorIds = new long[0];
            sql = GetInfoAffectedSensorsQuery(pSensor);

            // The query runs under the shared session lock in a session of its own; the result
            // list is read after both are released.
            using (ISynchronizeSession asession = WatchConfig.Instance.SessionAccess.Lock)
            {
                using (ISession session = WatchConfig.Instance.SessionFactory.OpenSession())
                {
                    affectedSensors = session.CreateSQLQuery(sql).AddScalar("DISPLAYKEY", NHibernateUtil.String).AddScalar("FILTERMODE", NHibernateUtil.String).AddScalar("ID", NHibernateUtil.Int64).List();
                }
            }

            if (affectedSensors == null)
            {
                return string.Empty;
            }

            sensorInfos = GetInfoAffectedSensorsFor(affectedSensors, out int count);
            pSensorIds = new long[count];
            System.Collections.IEnumerator iter = affectedSensors.GetEnumerator();

            int index = 0;
            while (iter.MoveNext())
            {
                object sens = iter.Current;
                object[] info = sens as object[];
                if (info != null)
                {
                    pSensorIds[index++] = (long)info[2];
                }
            }

            return sensorInfos;
        }

        /// <summary>
        /// Only DISPLAYKEY and FILTERMODE are mapped as scalars, so each row holds just those two
        /// values although the action query also selects ID.
        /// </summary>
        private static string GetInfoAffectedSensorsFor(string pSqlQuery, out int pCount)
        {
            System.Collections.IList affectedSensors = null;
            pCount = 0;

            using (ISynchronizeSession asession = WatchConfig.Instance.SessionAccess.Lock)
            {
                using (ISession session = WatchConfig.Instance.SessionFactory.OpenSession())
                {
                    affectedSensors = session.CreateSQLQuery(pSqlQuery).AddScalar("DISPLAYKEY", NHibernateUtil.String).AddScalar("FILTERMODE", NHibernateUtil.String).List();
                }
            }

            if (affectedSensors == null)
            {
                return string.Empty;
            }

            return GetInfoAffectedSensorsFor(affectedSensors, out pCount);
        }

        /// <summary>
        /// Formats each row as "[first scalar] second scalar", in AddScalar order, i.e.
        /// "[DISPLAYKEY] FILTERMODE", joined by Environment.NewLine with none after the last. Rows
        /// ("A","x") and ("B","y") give "[A] x", a newline, "[B] y" with pCount 2; an empty list
        /// gives "" and 0. pCount also counts a row that is not an object array.
        /// </summary>
        private static string GetInfoAffectedSensorsFor(System.Collections.IList pAffectedSensors, out int pCount)
        {
            System.Text.StringBuilder sb;
            System.Collections.IEnumerator sensor;
            object[] info;

            pCount = 0;
            sb = new System.Text.StringBuilder();
            sensor = pAffectedSensors.GetEnumerator();
            if (!sensor.MoveNext())
            {
                return sb.ToString();
            }

            while (true)
            {
                info = sensor.Current as object[];
                if (info != null)
                {
                    sb.Append(string.Format(System.Globalization.CultureInfo.CurrentCulture, "[{0}] {1}", info[0], info[1]));
                }

                ++pCount;
                if (!sensor.MoveNext())
                {
                    break;
                }

                sb.Append(System.Environment.NewLine);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Treats the schema as usable only if each of five core tables can be queried; one command
        /// is reused with new text for each table and at most one row is read. The first failure,
        /// such as a missing table, logs its message at info and its stack trace at debug and makes
        /// the result false.
        /// </summary>
        public virtual bool TestExistingSchema(System.Data.Common.DbConnection pConnection)
        {
            bool result = true;

            string[] tables = new string[]
            {
                "MAILSETTINGS", "HTTPSERVERSETTINGS", "LOGGINGS", "OPTIONS", "VERSIONS"
            };

            try
            {
                using (System.Data.Common.DbCommand command = pConnection.CreateCommand())
                {
                    for (int i = 0; i < tables.Length; ++i)
                    {
                        string table = tables[i];

                        command.CommandText = ColumnSelect(table);
                        using (System.Data.Common.DbDataReader reader = command.ExecuteReader())
                        {
                            if (reader.HasRows)
                            {
                                reader.Read();
                            }
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                while (true)
                {
                    logger.InfoFormat("Schema may be invalid. {0}", e.Message);
                    logger.DebugFormat("{0}", e.StackTrace);
                    break;
                }

                result = false;
            }

            return result;
        }

        /// <summary>
        /// Factory hook used by CreateSchema; a subclass can return its own SchemaExporting here.
        /// </summary>
        protected virtual SchemaExporting CreateSchemaExporter(SentinelSchemaExport pSchemaExport, IStatelessSession pSession)
        {
            return new SchemaExporting(pSchemaExport, pSession);
        }

        /// <summary>
        /// The base reports -1, no known limit, and SetMaxAllowedPacketLimit returns true without
        /// changing anything.
        /// </summary>
        public virtual int GetMaxAllowedPacketLimit(System.Data.IDbConnection pConnection)
        {
            return -1;
        }

        public virtual bool SetMaxAllowedPacketLimit(System.Data.IDbConnection pConnection, long pNewSize)
        {
            return true;
        }
    }
}
