/*
 * Supplies the MySQL-specific values and operations of a database Configuration: dialect and
 * driver names, a connection string built from server, port, schema and credentials, and schema
 * maintenance through a caller-supplied connection or session. Dropping the schema first reads
 * every foreign key and table of the configured schema, then removes the keys before the tables in
 * one transaction. The packet limit methods read and write the server's global max_allowed_packet
 * variable. Index creation treats an already existing index as success, and column changes turn
 * NHibernate SQL types into MySQL type names before issuing MODIFY. Disposal releases the session
 * lock object.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Reflection;
using Cysaren.DataModel.Database;
using Cysaren.ServerSentinel.Core.Properties;
using Cysaren.ServerSentinel.GUI.dbsettings;
using Cysaren.Utils;
using log4net;
using NHibernate;
using NHibernate.Mapping;
using NHibernate.SqlTypes;

namespace Cysaren.DataModel.DbSettings
{
	/// <summary>database configuration for MySQL</summary>
	public class ConfigurationMySQL : Configuration, IDisposable
	{
		private static readonly ILog logger = LogManager.GetLogger(typeof(ConfigurationMySQL));

		/// <summary>wheter I am disposed or not</summary>
		private Boolean m_Disposed = false;

		/// <summary>name or ip-address of the computer hosting the database dbms</summary>
		public String Server { get { return m_Server; } set { m_Server = value; } }

		/// <summary>portnumber to use for </summary>
		public String ServerPort { get { return m_ServerPort; } set { m_ServerPort = value; } }

		public String Database { get { return m_Database; } set { m_Database = value; } }

		public String Username { get { return m_Username; } set { m_Username = value; } }

		public String Password { get { return m_Password; } set { m_Password = value; } }

		/// <summary>the name or ip of the server</summary>
		private String m_Server = String.Empty;

		/// <summary>the port of the server</summary>
		private String m_ServerPort = "3306";

		/// <summary>the name of the database schema</summary>
		private String m_Database = String.Empty;

		/// <summary>the database server login username</summary>
		private String m_Username = String.Empty;

		/// <summary>the database server login password</summary>
		private String m_Password = String.Empty;

		private ISynchronizeSession m_SessionAccess = new SynchronizeSessionLockObject();

		public override ISynchronizeSession SessionAccess { get { return m_SessionAccess; } }

		public override String Dialect { get { return "NHibernate.Dialect.MySQL5Dialect"; } }

		public override String DriverClass { get { return "NHibernate.Driver.MySqlDataDriver"; } }

		/// <summary>the clob length of mysql</summary>
		public static String StringClob { get { return "LONGTEXT"; } }

		public override String ConnectionString
		{
			get
			{
				// The same host fills both Data Source and Server, and pooling is turned off.
				// Semicolons in the password are escaped with a backslash so they are not read as
				// key separators, so password "a;b" is written as "a\;b".
				// NHibernate's MySQL dialect makes Guid columns BINARY(16): OldGuids has the driver write and read them so.
				return String.Format(CultureInfo.InvariantCulture, "Data Source={0}; Server={0}; port={1}; Database={2}; User={3}; pooling=false; password={4}; Charset=utf8; OldGuids=true;",
				new Object[] { Server, ServerPort, Database, Username, Password.Replace(";", @"\;") });
			}
		}

		public override String ToString()
		{
			return Resources.DatabaseConfigurationNameMySQL;
		}

		public override void CheckPreconditions(Boolean pCalledFromGui)
		{
		}

#region database handling

		public override void DropSchema(SentinelSchemaExport pSchemaExport, IStatelessSession pSession)
		{
			logger.Info("dropping database schema");
			IDbConnection lConnection = pSession.Connection;
			String lDatabaseSchema = Database;

			IDbCommand lCommand = null;

			// foreign keys need to be dropped first.
			Dictionary<String, String> lAllForeignKeys = GetAllForeignKeys(lConnection, lDatabaseSchema);
			// Both lists are read before the transaction begins, so the drops work from a snapshot
			// taken at the start.
			List<String> lAllTables = GetAllTables(lConnection, lDatabaseSchema);

			NHibernate.Dialect.Dialect lDialect = Cysaren.DataModel.Service.WatchConfig.Dialect;

			// Every drop runs in this transaction, which is committed only after all statements
			// succeed; if one throws, the transaction is disposed without Commit and the exception
			// propagates.
			IDbTransaction lSqlTransaction = lConnection.BeginTransaction(IsolationLevel.ReadCommitted);
			try
			{
				foreach (KeyValuePair<String, String> lForeignKeys in lAllForeignKeys)
				{
					String lForeignKeyName = lForeignKeys.Key;
					String lForeignKeyTable = lForeignKeys.Value;

					// The ForeignKey mapping object exists only so the dialect can produce the
					// drop statement; the two empty strings leave catalog and schema unqualified.
					ForeignKey lForeignKey = new ForeignKey();
					lForeignKey.Table = new Table(lForeignKeyTable);
					lForeignKey.Name = lForeignKeyName;
					String lForeignKeyDrop = lForeignKey.SqlDropString(lDialect, String.Empty, String.Empty).Trim();

					lCommand = lConnection.CreateCommand();
					lCommand.CommandText = lForeignKeyDrop;

					Int32 lFkResult = lCommand.ExecuteNonQuery();
					logger.DebugFormat("{0}: {1}", lForeignKeyDrop, lFkResult);
				}

				foreach (String lTable in lAllTables)
				{
					String lTableDrop = lDialect.GetDropTableString(lTable);

					// drop table.
					lCommand = lConnection.CreateCommand();
					lCommand.CommandText = lTableDrop;

					Int32 lTableResult = lCommand.ExecuteNonQuery();
					logger.DebugFormat("{0}: {1}", lTableDrop, lTableResult);
				}

				lSqlTransaction.Commit();
			}
			finally
			{
				if (lSqlTransaction != null)
				{
					lSqlTransaction.Dispose();
				}
			}
		}

		public static Boolean CheckForDriver()
		{
			// A relative path is resolved against the process's current directory, so the result
			// depends on where the program is started from.
			String path = @"..\..\..\..\Res\Libraries\";
			String DRIVER_MYSQL = path + "MySql.Data.dll";
			if(File.Exists(DRIVER_MYSQL))
			{
				return true;
			}
			return false;
		}

		public override void PrepareRecreateSchema()
		{
			// nothing.
		}

		/// <summary>Gets the maximum packet limit supported by the provider.
		/// This setting can either be readonly (provider MSSQL) or maximum (provider MySQL)</summary>
		/// <param name="pConnection">the connection to use, no loggin in, no change of database</param>
		/// <returns>the buffer size in bytes supported by the databasesystem, -1 is unknown</returns>
		public override Int32 GetMaxAllowedPacketLimit(IDbConnection pConnection)
		{
			Int32 lResult;

			IDbCommand lCommand = pConnection.CreateCommand();
			try
			{
				// first get the current max buffer size
				lCommand.CommandText = "SHOW VARIABLES LIKE 'max_allowed_packet'";

				// If no row comes back or the value does not parse, control falls through to the
				// -1 return.
				lResult = 0;
				using (IDataReader lReader = lCommand.ExecuteReader())
				{
					if (lReader != null)
					{
						if (lReader.Read())
						{
							// SHOW VARIABLES returns name and value columns, so index 1 is the
							// value: a row ("max_allowed_packet", "4194304") returns 4194304. A
							// value too large for Int32 fails TryParse and gives -1.
							if (Int32.TryParse(lReader.GetValue(1).ToString(), out lResult))
							{
								return lResult;
							}
						}
					}
				}
			}
			finally
			{
				if (lCommand != null)
				{
					lCommand.Dispose();
				}
			}

			// error
			return -1;
		}

		/// <summary> Sets the maximum packet limit supported by the provider.
		/// This setting can either be readonly (provider MSSQL) or maximum (provider MySQL)</summary>
		/// <param name="pConnection">the connection to use, no loggin in, no change of database</param>
		/// <param name="pNewSize">the buffer size in bytes to set</param>
		/// <returns>true on success otherwise false</returns>
		public override Boolean SetMaxAllowedPacketLimit(IDbConnection pConnection, Int64 pNewSize)
		{
			Boolean lSetOK;
			IDbCommand lCommand = pConnection.CreateCommand();
			try
			{
				// The size is formatted with the invariant culture so no group separators reach
				// the SQL.
				lCommand.CommandText = String.Format(CultureInfo.InvariantCulture, "SET global max_allowed_packet = {0}", pNewSize);
				try
				{
					lCommand.ExecuteNonQuery();
				}
				catch (Exception)
				{
					// Any execution failure becomes false instead of an exception; the finally
					// block still disposes the command.
					return false;
				}

				lSetOK = true;
			}
			finally
			{
				if (lCommand != null)
				{
					lCommand.Dispose();
				}
			}
			return lSetOK;
		}

		public override void CompleteCreateSchema(ISessionFactory pSessionFactory) { }

		public override void CreateIndexIfNotExists(IDbConnection pConnection, IndexInfo pInfo)
		{
			StringCollectionEx lIndexString = new StringCollectionEx();
			StringCollectionEx lIndexStringColumns;
			using (IDbCommand lCommand = pConnection.CreateCommand())
			{
				try
				{
					// The pieces are joined with no separator, giving for example "CREATE INDEX ix
					// ON t (A,B <sort>)", where an unsorted column adds only its name and a sorted
					// one adds a space and the SortType value's name.
					lIndexString.Add(String.Format(CultureInfo.CurrentCulture, "CREATE INDEX {0} ON {1}", pInfo.Name, pInfo.Table));
					lIndexString.Add(" (");
					lIndexStringColumns = new StringCollectionEx();
					foreach (IndexColumn lColumn in pInfo.Columns)
					{
						IndexColumn lIndexColumn = lColumn;
						if (lIndexColumn.Sort == IndexSort.None)
						{
							lIndexStringColumns.Add(lIndexColumn.Name);
						}
						else
						{
							lIndexStringColumns.Add(String.Concat(lIndexColumn.Name, " ", lIndexColumn.Sort));
						}
					}
					lIndexString.Add(lIndexStringColumns.ToString(","));
					lIndexString.Add(")");
					lCommand.CommandText = lIndexString.ToString(String.Empty);
					lCommand.ExecuteNonQuery();
				}
				catch (DbException lException)
				{
					// The error number is read through reflection, so no provider-specific
					// exception type is needed at compile time; if there is no Number property,
					// the number stays 0 and the exception is rethrown.
					PropertyInfo propInfo = lException.GetType().GetProperty("Number");
					Int32 lMySqlErrorNumber = 0;
					if (propInfo != null)
					{
						lMySqlErrorNumber = (Int32)propInfo.GetValue(lException, null);
					}

					// is this index already available?
					if (lMySqlErrorNumber != 1061)
					{
						throw;
					}
				}
			}
		}

		public override IConfigureDbSettings GetSettingsConfigurator()
		{
			return new ConfigureMySQLSettings();
		}

		public override List<String> GetAllTables(IDbConnection pConnection, String pDatabaseSchema)
		{
			return Cysaren.Data.Utils.GetAllTablesMySQL(pConnection, pDatabaseSchema);
		}

		public override Dictionary<String, String> GetAllForeignKeys(IDbConnection pConnection, String pDatabaseSchema)
		{
			return Cysaren.Data.Utils.GetAllForeignKeysMySQL(pConnection, pDatabaseSchema);
		}

		public override void AlterTable(ISession pSession, String pTable, String pColumn, SqlType pSqlType)
		{
			NHibernate.Dialect.Dialect lDialect = Cysaren.DataModel.Service.WatchConfig.Dialect;
			IDbConnection lConnection = pSession.Connection;
			// String columns are altered only when their length is 1073741823, which becomes
			// LONGTEXT; every other string length returns without any change.
			if (pSqlType.DbType == DbType.String)
			{
				if (pSqlType.Length == Cysaren.DataModel.Service.WatchConfig.cClobValue)
				{
					AlterTable(lConnection, pTable, pColumn, StringClob);
				}
				return;
			}
			// Every non-string type uses the dialect's own name for the SqlType.
			AlterTable(lConnection, pTable, pColumn, lDialect.GetTypeName(pSqlType));
		}

		protected override void AlterTable(IDbConnection pConnection, String pTable, String pColumn, String pType)
		{
			// MySQL changes a column's type with MODIFY, so that keyword is handed to the shared
			// base helper.
			base.AlterTable(pConnection, pTable, pColumn, "MODIFY", pType);
		}

		#endregion database handling

		/// <summary>used to test if I am disposed</summary>
		public Boolean IsDisposed {get {return m_Disposed;}}

		/// <summary>finalizer to clean up when I was improperly closed</summary>
		~ConfigurationMySQL() {Dispose(false);}

		/// <summary>normal dispose</summary>
		public void Dispose() {Dispose(true);GC.SuppressFinalize(this);}

		/// <summary>dispose, if pDisposing then normal Dispose else finally statement</summary>
		protected virtual void Dispose(Boolean pDisposing)
		{
			// A repeated call returns at once, so the session access object is disposed at most
			// once.
			if (m_Disposed) {return;}
			// The session access object is released only on an explicit Dispose, because during
			// finalization other managed objects may already be finalized.
			if (pDisposing)
			{
				if (m_SessionAccess != null)
				{
					m_SessionAccess.Dispose();
					m_SessionAccess = null;
				}
			}
			m_Disposed = true;
		}
	} // eoc
} // eons
