namespace Cysaren.DataModel.DbSettings
{
  // Imports
  using System;
  using System.Collections.Generic;
  using System.Data;
  using System.Globalization;
  using Cysaren.DataModel.Database;
  using Cysaren.DataModel.Service;
  using Cysaren.Utils;
  using log4net;
  using NHibernate;
  using NHibernate.Dialect;
  using NHibernate.Mapping;
  using ForeignKey = NHibernate.Mapping.ForeignKey;
  using Table = NHibernate.Mapping.Table;

  /// <summary>
  /// Microsoft SQL Server database configuration.
  /// </summary>
  public class ConfigurationMsSQL : Configuration
  {
    /// <summary>MsSql2000Dialect for NHibernate.</summary>
    private const string cDialectSql2000 = "NHibernate.Dialect.MsSql2000Dialect";

    /// <summary>MsSql2005Dialect for NHibernate.</summary>
    private const string cDialectSql2005 = "NHibernate.Dialect.MsSql2005Dialect";

    /// <summary>MsSql2008Dialect for NHibernate.</summary>
    private const string cDialectSql2008 = "NHibernate.Dialect.MsSql2008Dialect";

    /// <summary>MsSql2012Dialect for NHibernate.</summary>
    private const string cDialectSql2012 = "NHibernate.Dialect.MsSql2012Dialect";
    private readonly static ILog logger = LogManager.GetLogger(typeof(ConfigurationMsSQL));
    #region Properties

    private bool m_UseSSPI = false;
    
    /// <summary>
    /// Gets or sets a flag to use authentication with or without username password.
    /// </summary>
    public bool UseSSPI { 
      get
      {
        return m_UseSSPI;
      }
      set
      {
        m_UseSSPI = value;  
      }
    }
    
    private string m_Server = string.Empty;
    
    /// <summary>
    /// Gets or sets the server instance name, host name or IP address.
    /// </summary>
    public string Server
    {
      get
      {
        return m_Server;
      }

      set
      {
        m_Server = value;
      }
    }
    
    private string m_Catalog = string.Empty;
    
    /// <summary>
    /// Gets or sets the database/catalog.
    /// </summary>
    public string Catalog
    {
      get
      {
        return m_Catalog;
      }

      set
      {
        m_Catalog = value;
      }
    }
    
    private string m_Username = string.Empty;
    
    /// <summary>
    /// Gets or sets the username.
    /// </summary>
    public string Username
    {
      get
      {
        return m_Username;
      }

      set
      {
        m_Username = value;
      }
    }
    
    private string m_Password = string.Empty;
    
    /// <summary>
    /// Gets or sets the password.
    /// </summary>
    public string Password
    {
      get
      {
        return m_Password;
      }

      set
      {
        m_Password = value;
      }
    }
    
    private string m_Dialect = cDialectSql2005;

    /// <summary>
    /// Gets or sets the NHibernate dialect to use.
    /// </summary>
    public string SqlDialect
    {
      get
      {
        return m_Dialect;
      }

      set
      {
        m_Dialect = value;
      }
    }

    /// <summary>
    /// Gets or sets the MS SQL Server database type.
    /// </summary>
    [System.Xml.Serialization.XmlIgnore]
    public SqlServerType SqlDatabaseType
    {
      get
      {
        switch (SqlDialect)
        {
          case cDialectSql2000: 
            return SqlServerType.Server2000;
          case cDialectSql2005: 
            return SqlServerType.Server2005;
          case cDialectSql2008: 
            return SqlServerType.Server2008;
          case cDialectSql2012: 
            return SqlServerType.Server2012;
          default: 
            return SqlServerType.Server2005;
        };
      }

      set
      {
        switch (value)
        {
          case SqlServerType.Server2000:
            SqlDialect = cDialectSql2000;
            break;
          case SqlServerType.Server2005:
            SqlDialect = cDialectSql2005;
            break;
          case SqlServerType.Server2008:
            SqlDialect = cDialectSql2008;
            break;
          case SqlServerType.Server2012:
            SqlDialect = cDialectSql2012;
            break;
          default:
            SqlDialect = cDialectSql2005;
            break;
        }
      }
    }

    /// <summary>
    /// Gets a compliant database dialect name.
    /// </summary>
    public override string Dialect
    {
      get
      {
        return SqlDialect;
      }
    }

    /// <summary>
    /// Gets a compliant connection string.
    /// </summary>
    public override string ConnectionString
    {
      get
      {
        return string.Format(
          CultureInfo.InvariantCulture,
          UseSSPI ? @"server={0};Initial Catalog={1};Integrated Security=SSPI;" : @"server={0};Initial Catalog={1};User ID={2};Password=""{3}""",
          Server,
          Catalog,
          Username,
          Password.Replace("\"", "\"\""));
      }
    }

    /// <summary>
    /// Gets a system dependent session access class.
    /// </summary>
    public override ISynchronizeSession SessionAccess
    {
      get
      {
        return new SynchronizeSessionDummy();
      }
    }

    /// <summary>
    /// Gets the driver class to be complaint with NHibernate, may return null if none is required.
    /// </summary>
    public override string DriverClass
    {
      get
      {
        return null;
      }
    }

    #endregion

    /// <summary>
    /// Returns the database configuration name.
    /// </summary>
    /// <returns>Returns the name of this configuration.</returns>
    public override string ToString()
    {
      return Cysaren.ServerSentinel.Core.Properties.Resources.DatabaseConfigurationNameMsSQL;
    }

    /// <summary>
    /// Gets the select statement for a certain table.
    /// </summary>
    /// <param name="pTable">The table for which the select statement is applicable.</param>
    /// <returns>Returns the select statement for the given table.</returns>
    protected override string ColumnSelect(string pTable)
    {
      return string.Format(CultureInfo.InvariantCulture, "select * from [dbo].[{0}]", pTable);
    }
    
    /// <summary>
    /// Create an index if it does not exists.
    /// </summary>
    /// <param name="pConnection">The database connection.</param>
    /// <param name="pInfo">The index information.</param>
    public override void CreateIndexIfNotExists(IDbConnection pConnection, IndexInfo pInfo)
    {
      using (IDbCommand cmdc = pConnection.CreateCommand())
      {
        StringCollectionEx sqlCmd = new StringCollectionEx();
        sqlCmd.Add("create ");
          
        if (pInfo.Clustered)
        {
          sqlCmd.Add(string.Format(CultureInfo.CurrentCulture, "clustered index [{0}] on [{1}] ", pInfo.Name, pInfo.Table));
        }
        else
        {
          sqlCmd.Add(string.Format(CultureInfo.CurrentCulture, "nonclustered index [{0}] on [{1}] ", pInfo.Name, pInfo.Table));
        };

        sqlCmd.Add("(");
        StringCollectionEx sqlCmdC = new StringCollectionEx();
        foreach(IndexColumn curKey in pInfo.Columns)
        {
          if (curKey.Sort == IndexSort.ASC)
          {
            sqlCmdC.Add(curKey.Name);
          }
          else
          {
            sqlCmdC.Add(curKey.Name + " " + curKey.Sort.ToString());
          }
        }
        
        sqlCmd.Add(sqlCmdC.ToString(","));
        sqlCmd.Add(")");
        
        if ((pInfo.IncludeColumns != null) && (pInfo.IncludeColumns.Count > 0))
        {
          sqlCmd.Add("include (");
          StringCollectionEx sqlCmdI = new StringCollectionEx();
          foreach(IndexColumn curColumn in pInfo.IncludeColumns)
          {
            sqlCmdI.Add(curColumn.Name);
          }
          
          sqlCmd.Add(sqlCmdI.ToString(","));
          sqlCmd.Add(")");
        }
      
        cmdc.CommandText = sqlCmd.ToString(Environment.NewLine);
        cmdc.ExecuteNonQuery();
      }
    }
    
    /// <summary>
    /// Alter a the given table and column with the given type.
    /// </summary>
    /// <param name="pConnection">The database connection.</param>
    /// <param name="pTable">The table to alter.</param>
    /// <param name="pColumn">The column to alter.</param>
    /// <param name="pType">The new type to apply.</param>
    protected override void AlterTable(IDbConnection pConnection, string pTable, string pColumn, string pType)
    {
      using (IDbCommand cmdc = pConnection.CreateCommand())
      {
        cmdc.CommandText = string.Format(CultureInfo.InvariantCulture, "alter table [{0}] alter column [{1}] {2}", pTable, pColumn, pType);
        int rowsAffected = cmdc.ExecuteNonQuery();
        logger.InfoFormat(
          CultureInfo.CurrentCulture,
          "Changed column {0}[{1}] to {2}, altered {3} rows!",
          pColumn,
          pTable,
          pType,
          rowsAffected);
      }
    }

    /// <summary>
    /// Prepare recreation of the schema.
    /// </summary>
    public override void PrepareRecreateSchema()
    {
    }

    /// <summary>
    /// Complete actions after the database schema has been created.
    /// </summary>
    /// <param name="pSessionFactory">Session to session factory to use.</param>
    public override void CompleteCreateSchema(ISessionFactory pSessionFactory)
    {
    }

    /// <summary> 
    /// Drops all foreign keys and tables of the schema.
    /// </summary>
    /// <param name="pSchemaExport">Schema export to create schema from.</param>
    /// <param name="pSession">Session to use.</param>
    public override void DropSchema(SentinelSchemaExport pSchemaExport, IStatelessSession pSession)
    {
      logger.Info("Dropping and recreating MSSQL database schema");

      var connection = pSession.Connection;
      string database = Catalog;
      Dictionary<string, string> allForeignKeys = GetAllForeignKeys(connection, database);
      List<string> allTables = GetAllTables(connection, database);

      NHibernate.Dialect.Dialect dialect = WatchConfig.Dialect;
      IDbCommand cmd = null;
      IDbTransaction txn = connection.BeginTransaction(IsolationLevel.ReadCommitted);
      try
      {
        var foreignKey = new ForeignKey();
        foreach (KeyValuePair<string, string> fk in allForeignKeys)
        {
          var key = fk.Key;
          var value = fk.Value;
          foreignKey.Table = new Table(value);
          foreignKey.Name = key;

          var sql = foreignKey.SqlDropString(dialect, String.Empty, String.Empty).Trim();
          var dropDescription = string.Format(CultureInfo.CurrentCulture, "{0} on {1} is {2}", key, value, WatchConfig.Dialect.GetDropForeignKeyConstraintString(key));
          using (cmd = connection.CreateCommand())
          {
            cmd.Transaction = txn;
            cmd.CommandText = sql;
            var rowsAffected = cmd.ExecuteNonQuery();
            logger.DebugFormat("SQL: {0}\n{1}", dropDescription, rowsAffected);
          }
        }

        foreach (string tableName in allTables)
        {
          var sqlDeleteTable = WatchConfig.Dialect.GetDropTableString(tableName);
          using (cmd = connection.CreateCommand())
          {
            cmd.Transaction = txn;
            cmd.CommandText = sqlDeleteTable;
            var rowsAffected = cmd.ExecuteNonQuery();
            logger.DebugFormat("SQL: {0}\n{1}", sqlDeleteTable, rowsAffected);
          }
        }

        txn.Commit();
      }
      finally
      {
        if (txn != null)
        {
          txn.Dispose();
        }
      }
    }
    
    /// <summary>
    /// Gets the settings configurator.
    /// </summary>
    /// <returns>Return the settings configurator.</returns>
    public override IConfigureDbSettings GetSettingsConfigurator()
    {
      return new Cysaren.ServerSentinel.GUI.dbsettings.ConfigureMsSQLSettings();
    }

    /// <summary>
    /// Get all the tables in the database.
    /// </summary>
    /// <param name="pConnection">The current database connection.</param>
    /// <param name="pDatabaseSchema">The current database schema.</param>
    /// <returns>Returns all the tables.</returns>
    public override List<string> GetAllTables(IDbConnection pConnection, string pDatabaseSchema)
    {
      return Cysaren.Data.Utils.GetAllTablesMsSQL(pConnection);
    }

    /// <summary>
    /// Get all the foreign key constraints in the database.
    /// </summary>
    /// <param name="pConnection">The current database connection.</param>
    /// <param name="pDatabaseSchema">The current database schema.</param>
    /// <returns>Returns all the foreign key constraints.</returns>
    public override Dictionary<string, string> GetAllForeignKeys(IDbConnection pConnection, string pDatabaseSchema)
    {
      return Cysaren.Data.Utils.GetAllForeignKeysMsSQL(pConnection);
    }
  }
}
