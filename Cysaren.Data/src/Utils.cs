extern alias OleDbStandIn;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using OleDbStandIn::System.Data.OleDb;
using System.Diagnostics;
using System.IO;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Cysaren.Data
{
	/// <summary>
	/// Summary description for Utils.
	/// </summary>
	public static class Utils
	{
		public const string AccessOleDbConnectionStringFormat = "Data Source={0};Provider=Microsoft.Jet.OLEDB.4.0;";

      #region Jet 4.0 Specific

      public static void CreateMdbDatabaseFile(String p_FileName)
      {
         if(File.Exists(p_FileName))
            return;

         ADOX.Catalog catalog = new ADOX.Catalog();
         catalog.Create("Provider = Microsoft.Jet.OLEDB.4.0;Data Source = " + p_FileName + "; Jet OLEDB:Engine Type = 5");

         Marshal.FinalReleaseComObject(catalog.ActiveConnection);
         Marshal.FinalReleaseComObject(catalog);
      }

      #endregion

      /// <summary>
      /// Get the database server version. Only actually done at this time for Microsoft SQL Databases.
      /// </summary>
      /// <param name="dbConnection">The database connection you wish to discover the version on.</param>
      /// <returns>For Microsoft SQL Server 7.0, the returned value will be "7.00.8138.00"</returns>
      public static String GetDatabaseServerVersionMsSql(DbConnection dbConnection)
      {
         if(dbConnection == null)
            throw new ArgumentNullException(@"Null dbConnection");

         String strRetVal = String.Empty;
         using(DbCommand dbCommand = dbConnection.CreateCommand())
         {
            dbCommand.CommandText = "SELECT @@VERSION";
            using(DbDataReader dataReader = dbCommand.ExecuteReader())
            {
               if(dataReader.HasRows)
               {
                  while(dataReader.Read())
                  {
                     strRetVal = dataReader.GetString(0);
                  }
               }
            }
         }

         return strRetVal;
      }

      #region DATABASE CONNECTIONS

      private static readonly Dictionary<String, Assembly> m_AssemblyCache = new Dictionary<String, Assembly>();

      /// <summary>
      /// Locate an Assembly.
      /// </summary>
      /// <param name="assemblyName">The file path and name of the assembly to lookup.</param>
      static Assembly LookupAssembly(String assemblyName)
      {
         if(assemblyName == null)
            throw new ArgumentNullException("Null assemblyName");

         Assembly retAssy;

         if (m_AssemblyCache.ContainsKey(assemblyName))
            return m_AssemblyCache[assemblyName];

         retAssy = Assembly.LoadFile(Path.GetFullPath(assemblyName));
         m_AssemblyCache.Add(assemblyName, retAssy);

         return retAssy;
      }

      /// <summary>
		/// Get the list of user databases on the server.
		/// </summary>
		/// <param name="pDbConnection">DbConnection to MS SQL.</param>
		public static List<String> GetDatabaseCatalogsMsSQL(DbConnection pDbConnection)
		{
			List<String> sRetVal = new List<String>();
			using(DbCommand cmd = pDbConnection.CreateCommand())
			{
				cmd.CommandText = "select dbid, name from master.dbo.sysdatabases order by name";
				using(DbDataReader dr = cmd.ExecuteReader())
				{
					while (dr.Read())
					{
						sRetVal.Add(dr.GetString(1));
					}
				}
			}

		    for(Int32 i = 0; i < sRetVal.Count; i++)
		    {
                if(sRetVal[i].Equals("master", StringComparison.OrdinalIgnoreCase))
                {
                } else if(sRetVal[i].Equals("model", StringComparison.OrdinalIgnoreCase))
                {
                } else if(sRetVal[i].Equals("msdb", StringComparison.OrdinalIgnoreCase))
                {
                } else if(sRetVal[i].Equals("tempdb", StringComparison.OrdinalIgnoreCase))
                {
                } else if(sRetVal[i].Equals("pubs", StringComparison.OrdinalIgnoreCase))
                {
                } else
					continue;
				sRetVal.RemoveAt(i--);
		    }

		    return sRetVal;
		}

   	public static List<String> GetDatabaseCatalogsMySQL(DbConnection pDbConnection)
		{
			List<String> sRetVal = new List<String>();
			using(DbCommand cmd = pDbConnection.CreateCommand())
			{
				cmd.CommandText = "SHOW DATABASES";
				using(DbDataReader dr = cmd.ExecuteReader())
				{
					while (dr.Read())
					{
						sRetVal.Add(dr.GetString(0));
					}
				}
			}

		    for(Int32 i = 0; i < sRetVal.Count; i++)
		    {
                if(sRetVal[i].Equals("mysql", StringComparison.OrdinalIgnoreCase))
                {
                } else if(sRetVal[i].Equals("test", StringComparison.OrdinalIgnoreCase))
                {
                } else
					continue;
				sRetVal.RemoveAt(i--);
		    }

		    return sRetVal;
		}

		public static List<String> GetAllTablesMySQL(IDbConnection pConnection, String pDatabaseSchema)
		{
         if(pDatabaseSchema == null)
            throw new ArgumentNullException(@"Null DatabaseSchema");

			List<String> sRetVal = new List<String>();
			using(IDbCommand cmd = pConnection.CreateCommand())
			{
				IDbDataParameter param = cmd.CreateParameter();
				param.ParameterName = @"SCHEMA";
				param.Value = pDatabaseSchema;
				param.DbType = DbType.String;
				cmd.CommandText = @"SELECT table_name FROM information_schema.tables WHERE table_schema = @SCHEMA";
				cmd.Parameters.Add(param);
				using(IDataReader dr = cmd.ExecuteReader())
				{
					while (dr.Read())
					{
						sRetVal.Add(dr.GetString(0));
					}
				}
			}
			return sRetVal;
		}

		public static List<String> GetAllTablesMsSQL(IDbConnection pConnection)
		{
			List<String> sRetVal = new List<String>();
			using(IDbCommand cmd = pConnection.CreateCommand())
			{
				cmd.CommandText = "Select sysobjects.name from sysobjects where sysobjects.type = 'U'";
				using (IDataReader dr = cmd.ExecuteReader())
				{
					while (dr.Read())
					{
						sRetVal.Add(dr.GetString(0));
					}
				}
			}
			return sRetVal;
		}

         public static List<String> GetAllTablesFirebird(IDbConnection pConnection)
         {
            List<String> sRetVal = new List<String>();
            using(IDbCommand cmd = pConnection.CreateCommand())
            {
               cmd.CommandText = "SELECT t.RDB$RELATION_NAME FROM RDB$RELATIONS t WHERE t.RDB$SYSTEM_FLAG = 0";
               using(IDataReader dr = cmd.ExecuteReader())
               {
                  while(dr.Read())
                  {
                     sRetVal.Add(dr.GetString(0));
                  }
               }
            }
            return sRetVal;
         }

         public static Dictionary<String, String> GetAllForeignKeysMySQL(IDbConnection pConnection, String pDatabaseSchema)
         {
         if(pDatabaseSchema == null)
            throw new ArgumentNullException(@"Null DatabaseSchema");

            Dictionary<String, String> sRetVal = new Dictionary<string, string>();
            using(IDbCommand cmd = pConnection.CreateCommand())
            {
               IDbDataParameter param = cmd.CreateParameter();
               param.ParameterName = @"SCHEMA";
               param.Value = pDatabaseSchema;
               param.DbType = DbType.String;
               cmd.CommandText =
                   @"SELECT REFERENCED_TABLE_NAME, TABLE_NAME FROM information_schema.KEY_COLUMN_USAGE WHERE REFERENCED_TABLE_SCHEMA = @SCHEMA";
               cmd.Parameters.Add(param);
               using(IDataReader dr = cmd.ExecuteReader())
               {
                  while(dr.Read())
                  {
                     sRetVal[dr.GetString(0)] = dr.GetString(1);
                  }
               }
            }
            return sRetVal;
         }

         public static Dictionary<String, String> GetAllForeignKeysMsSQL(IDbConnection pConnection)
         {
            Dictionary<String, String> sRetVal = new Dictionary<string, string>();
            using(IDbCommand cmd = pConnection.CreateCommand())
            {
               cmd.CommandText =
                   @"select o1.name, o2.name from sysreferences inner join sysobjects as o1 on sysreferences.rkeyid = o1.id inner join sysobjects as o2 on sysreferences.fkeyid = o2.id";
               using(IDataReader dr = cmd.ExecuteReader())
               {
                  while(dr.Read())
                  {
                     sRetVal[dr.GetString(0)] = dr.GetString(1);
                  }
               }
            }
            return sRetVal;
         }

         public static Dictionary<String, String> GetAllForeignKeysFirebird(IDbConnection pConnection)
         {
            Dictionary<String, String> sRetVal = new Dictionary<string, string>();
            using(IDbCommand cmd = pConnection.CreateCommand())
            {
               cmd.CommandText = @"SELECT constr.rdb$relation_name as PK_TABLENAME, ref_constr.rdb$relation_name as FK_TABLENAME FROM rdb$relation_constraints constr LEFT JOIN rdb$ref_constraints refc ON constr.rdb$constraint_name = refc.rdb$constraint_name  LEFT JOIN rdb$relation_constraints ref_constr ON refc.rdb$const_name_uq = ref_constr.rdb$constraint_name WHERE constr.rdb$constraint_type = 'PRIMARY KEY' AND ref_constr.rdb$relation_name IS NOT NULL";
               using(IDataReader dr = cmd.ExecuteReader())
               {
                  while(dr.Read())
                  {
                     sRetVal[dr.GetString(0)] = dr.GetString(1);
                  }
               }
            }
            return sRetVal;
         }

         /// <summary>
        /// Given ASP.Net's connection string, returns the default Microsoft .Net DB Connection.
        /// </summary>
        /// <param name="connectionString">ASP.Net connection string which has 2 ; and a <![CDATA[System.Data.Xxx.XxxConnection]]>.</param>
        /// <returns>DbConnection which is the default .Net object of its type.</returns>
        public static DbConnection GetDatabaseConnection(String connectionString)
        {
            DbConnection retObj = null;
        bool connectionCreated = false;
        char semicolon = ';';
        Int32 firstSemi = connectionString.IndexOf(semicolon);
        if(firstSemi > 0)
        {
            String firstValue = connectionString.Substring(0, firstSemi);
            String etc = connectionString.Substring(firstSemi + 1);
            Int32 secToLastSemi = etc.IndexOf(semicolon);
            if(secToLastSemi > 0)
            {
                String assyName = firstValue;
                String className = etc.Substring(0, secToLastSemi), connectionOptions = etc.Substring(secToLastSemi + 1);
                if(firstValue.ToUpperInvariant().Contains("System.Data.systemName.DllName.systemName.typeInfo".ToUpperInvariant()))
                {
                    Assembly dataAssy = LookupAssembly(assyName);
                    retObj = dataAssy.CreateInstance(className, false) as DbConnection;
                    if(retObj != null) // if not null, then go ahead and alter the connection string
                    {
                        connectionCreated = true;
                        retObj.ConnectionString = connectionOptions;
                    }
                }
            }
        }
        if(!connectionCreated) // if no connection was created, then default to System.Data.OleDb.OleDbConnection.
        {
            retObj = new OleDbStandIn::System.Data.OleDb.OleDbConnection();
            retObj.ConnectionString = connectionString;
        }

            return retObj;
        }

      #endregion

      #region System Table Utilities

      /// <summary>
      /// Keep a reference to this so a developer can find out what went wrong with the last command.
      /// </summary>
      public static DbException LastDbException
      {
         get { return myLastDbException; }
         set { myLastDbException = value; }
      }
      private static DbException myLastDbException = null;

      #region Table Enumeration

      /// <summary>
      /// Return an array of String for a given column on a given table.
      /// </summary>
      /// <param name="pTable"><see cref="DataTable"/> to parse on a per <see cref="DataRow"/> basis.</param>
      /// <param name="pColumn">Return this column from each row.</param>
      public static String[] getColumn(DataTable pTable, String pColumn)
      {
         List<String> array = new List<String>();
         foreach(DataRow row in pTable.Rows)
         {
            array.Add(row[pColumn].ToString());
         }
         return array.ToArray();
      }

      /// <summary>
      /// Get and use the values in a string column of a given table.
      /// </summary>
      /// <param name="pTable"><see cref="DataTable"/> containins rows with 0th column being TKey, 1st cpolumn being TName, and 2nd column being TDescription.</param>
      public static Cysaren.Data.IdNameDescriptionListElement<TKey, TName, TDescription>[] getColumn<TKey, TName, TDescription>(DataTable pTable)
      {
         List<Cysaren.Data.IdNameDescriptionListElement<TKey, TName, TDescription>> array = new List<Cysaren.Data.IdNameDescriptionListElement<TKey, TName, TDescription>>();
         foreach(DataRow row in pTable.Rows)
         {
            TKey id;
            try {
               id = (TKey)row[0];
            } catch(InvalidCastException) {
               id = default(TKey);
            }
            TName name;
            try {
               name = (TName)row[1];
            } catch(InvalidCastException) {
               name = default(TName);
            }
            TDescription descr;
            try {
               descr = (TDescription)row[2];
            } catch(InvalidCastException) {
               descr = default(TDescription);
            }
            array.Add(new IdNameDescriptionListElement<TKey, TName, TDescription>(id, name, descr));
         }
         return array.ToArray();
      }

      /// <summary>
      /// Return an array of Int32 for a given column on a given table.
      /// </summary>
      /// <param name="pTable"><see cref="DataTable"/> to parse on a per <see cref="DataRow"/> basis.</param>
      /// <param name="pColumn">Return this column from each row.</param>
      public static Int32[] getIntColumn(DataTable pTable, String pColumn)
      {
         List<Int32> array = new List<Int32>();
         foreach(DataRow row in pTable.Rows)
         {
            array.Add(((Int32)row[pColumn]));
         }
         return array.ToArray();
      }

      /// <summary>
      /// Get the list of table names from the given database connection.
      /// </summary>
      /// <param name="pConnection">The connection to use to lookup the table names.</param>
      /// <param name="pWithSystemTables">If true, then the system tables are included in the returned list.</param>
      public static String[] getTables(DbConnection pConnection, bool pWithSystemTables)
      {
         try
         {
            DataTable table = pConnection.GetSchema(SchemaIds.Table);
            List<String> arrayTables = new List<String>();
            foreach(DataRow row in table.Rows)
            {
               if(pWithSystemTables)
               {
               } else if(row[SchemaIds.Table_Type].ToString().Equals(SchemaIds.Table_Type_Key))
               {
               } else
                  continue;
               arrayTables.Add(row[SchemaIds.Table_Name].ToString());
            }
            return arrayTables.ToArray();
         } catch(DbException db)
         {
            myLastDbException = db;
         }
         return null;
      }

      #endregion

      #region Table Management

		/// <summary>
		/// Checks if a table is there and accessible.
		/// </summary>
		public static bool TableExistsSql(DbConnection pConnection, String pTable)
		{
         try
         {
				using(IDbCommand cmd = pConnection.CreateCommand())
				{
					cmd.CommandText = String.Format(CultureInfo.InvariantCulture, SimpleSelectTable, pTable);
					cmd.ExecuteNonQuery();
				}
				return true;
			} catch(DbException db)
			{
				myLastDbException = db;
        }
        return false;
		}

		/// <summary>
		/// Attempt to execute a Select statement on each table in the list.
		/// </summary>
		/// <param name="pConnection">The connection to attempt on each table.</param>
		/// <param name="pTables">The list of tables to attempt a simple select on.</param>
		public static bool TablesExistSql(DbConnection pConnection, params String[] pTables)
		{
         try
         {
				using(IDbCommand cmd = pConnection.CreateCommand())
				{
               foreach(String table in pTables)
               {
                  cmd.CommandText = String.Format(CultureInfo.InvariantCulture, SimpleSelectTable, table);
                  try {
                     cmd.ExecuteNonQuery();
                  } catch(DbException db)
                  {
                     myLastDbException = db;
                     return false;
                  }
               }
				}
			} catch(DbException db)
			{
				myLastDbException = db;
				return false;
        }
        return true;
		}

      /// <summary>
      /// Get the list of columns from the given database <paramref name="pConnection"/> from the specified <paramref name="pTablename"/>.
      /// </summary>
      /// <param name="pConnection">The connection to use to lookup the table names.</param>
      /// <param name="pTablename">The table whice contains the columns.</param>
      public static String[] GetTableColumns(DbConnection pConnection, String pTablename)
      {
         try
         {
            DataTable table = pConnection.GetSchema(@"Columns");
            List<String> arrayColumns = new List<String>();
            foreach(DataRow row in table.Rows)
            {
               if(row[@"Table_Name"].ToString() != pTablename)
               { } else
                  arrayColumns.Add(row["Column_Name"].ToString());
            }
            return arrayColumns.ToArray();
         } catch(DbException db)
         {
            myLastDbException = db;
         }
         return null;
      }

      #endregion

      /// <summary>
      /// Execute the given table definition on the connection.
      /// </summary>
      public static bool CreateTable(DbConnection pConnection, String pTableSqlDefinition)
      {
         using (IDbCommand cmd = pConnection.CreateCommand())
         {
            try {
               cmd.CommandText = pTableSqlDefinition;
               cmd.ExecuteNonQuery();
               return true;
            } catch(DbException db)
            {
            LastDbException = db;
            return false;
         }
      }
      }

      /// <summary>
		/// Checks if a table is there and accessible, but if Exception occurs then it tries to create it with pDdl.
		/// </summary>
		/// <param name="pTableNameAndCreateStatementCollection">Key is the table name, and Value is the DDL statement necessary to create that table.</param>
		public static bool CheckCreateTables(DbConnection pConnection, Dictionary<String, String> pTableNameAndCreateStatementCollection)
		{
         LastDbException = null;
         using (IDbCommand cmd = pConnection.CreateCommand())
         {
         try
         {
            foreach(KeyValuePair<String, String> kv in pTableNameAndCreateStatementCollection)
            {
               try {
                  cmd.CommandText = String.Format(CultureInfo.InvariantCulture, SimpleSelectTable, kv.Key);
                  cmd.ExecuteNonQuery();
               } catch(DbException) // create the table
               {
                  cmd.CommandText = kv.Value;
                  cmd.ExecuteNonQuery();
               }
            }
            } catch(DbException db)
            {
               LastDbException = db;
               return false;
         }
         return true;
      }
      }

      public static DataTable SelectTable(DbConnection pConnection, String pSelectCommand)
      {
         LastDbException = null;
         using(IDbCommand cmd = pConnection.CreateCommand())
         {
            try
            {
               cmd.CommandText = pSelectCommand;
               DataTable retValue = new DataTable();
               retValue.Locale = CultureInfo.InvariantCulture;
               retValue.BeginLoadData();
               try
               {
                  using(IDataReader reader = cmd.ExecuteReader())
                  {
                     retValue.Load(reader);
                  }
               } finally
               {
                  retValue.EndLoadData();
               }
               return retValue;
            } catch(DbException db)
            {
               LastDbException = db;
               return null;
            }
         }
      }

      #endregion

      #region Database Entries

      #region Parameterization

      public static IDbDataParameter CreateParameter(IDbCommand pCommand, String pParamName, DbType pDataType, Object pValue)
      {
         IDbDataParameter retVal = null;
         retVal = pCommand.CreateParameter();
         retVal.ParameterName = pParamName;
         retVal.DbType = pDataType;
         retVal.Value = pValue;
         return retVal;
      }

      /// <summary>
      /// Given a string, escape any escape characters so it will be executed entirely. Use the out parameter
      /// pEscapeChar when building your SqlStatement.
      /// </summary>
      /// <param name="p_StringToEscape">The string to be escaped.</param>
      /// <param name="p_EscapeChar">The escape character that was used to escape the string.</param>
      /// <returns>The escaped string.</returns>
      public static String ExcapeSqlString(String p_StringToEscape, out Char p_EscapeChar)
      {
         p_EscapeChar = '\0';
         if(p_StringToEscape.IndexOfAny(c_CharactersToEscape) < 0)
            return p_StringToEscape;

         char[] escapeChars = c_EscapeCharacters;
         for(Int32 i = 0; (i < escapeChars.Length); i++)
         {
            Char poss = escapeChars[i];
            if(p_StringToEscape.Contains(poss.ToString()))
            {
               continue;
            } else
            {
               p_EscapeChar = poss;
               break;
            }
         }
         if(p_EscapeChar == '\0')
            throw new InvalidOperationException("Could not determin an EscapeCharacter to use to escape this string. [" + p_StringToEscape + "]");

         String retVal = p_StringToEscape;
         foreach(Char c in c_CharactersToEscape)
         {
            retVal = Cysaren.Utils.StringUtils.Replace(retVal, c.ToString(), p_EscapeChar + c.ToString());
         }
         return retVal;
      }

      /// <summary>
		/// This method will attempt to return quotes around a string. The default quote character is single quote (&#39)
      /// assuming you are wanting to query a database.
		/// </summary>
		/// <param name="p_StringToQuote">This is the string you wish to quote. This method will simply leave the quote character before and after
		/// the given string, nothing more.</param>
		/// <returns>A copy of the string specified in p_StringToQuote except that it has the quote character before and after it.</returns>
		public static String QuoteSqlString(String p_StringToQuote) { return QuoteSqlString(p_StringToQuote, '\''); }
      public static String QuoteSqlString(String pStringToQuote, Char pQuoteChar)
		{
         const String quoted = @"[\u000d\u0022\u005c\u000a]";
         const String replaceWith = @"\$0";
         Char quoteBegin = pQuoteChar, quoteEnd = pQuoteChar;
         String retVal = pStringToQuote;
         if(0 < retVal.Length)
         {
            // since we have data in the string...
            if(1 < retVal.Length && retVal[0] == quoteBegin && retVal[retVal.Length - 1] == quoteEnd)
            {
               // do nothing
            } else
            {
               // Replace all carriage returns, double quotes, backslashes and line feeds so that they are escaped as following: \$0
               retVal = System.Text.RegularExpressions.Regex.Replace(retVal, quoted, replaceWith);
               if(!System.Text.RegularExpressions.Regex.IsMatch(quoteBegin.ToString(), quoted))
                  retVal = retVal.Replace(quoteBegin.ToString(), new String(quoteBegin, 2));
               retVal = quoteBegin + retVal + quoteEnd;
            }
         }
         return retVal;
		}

      #endregion

      /// <summary>
      /// This method will attempt to create a new entry in the given database table, and, if successful, will return the id of the new entry, otherwise will return 0.
      /// </summary>
      /// <param name="pConnection">The connection to use when creating the entry.</param>
      /// <param name="pPk">The primary key column of the table in question.</param>
      /// <param name="pFieldToInsertNull">The column to use when creating the initial (null) entry.</param>
      /// <param name="pTable">The table to insert the null entry.</param>
      /// <returns>0 if new entry was not created, otherwise the non-zero number, which is the primary key of the new entry all are dependent upon.</returns>
      public static Int32 CreateNewEntry(IDbConnection pConnection, String pPk, String pFieldToInsertNull, String pTable)
      {
         LastDbException = null;
         if(pConnection == null)
            throw new ArgumentNullException("Null pConnection");
         if(String.IsNullOrEmpty(pPk))
            throw new ArgumentNullException("Null pPk");
         if(String.IsNullOrEmpty(pFieldToInsertNull))
            throw new ArgumentNullException("Null pFieldToInsertNull");
         if(String.IsNullOrEmpty(pTable))
            throw new ArgumentNullException("Null pTable");
         Int32 retVal;
         using(IDbCommand cmd = pConnection.CreateCommand())
         {
            cmd.CommandType = CommandType.Text;
            cmd.CommandText =
                "INSERT INTO " +
                pTable +
                "(" +
                pFieldToInsertNull +
                ") VALUES ( NULL )";
            try
            {
               cmd.ExecuteNonQuery();
               retVal = GetMax(pConnection, pTable, pPk);
            } catch(DbException db)
            {
               LastDbException = db;
               retVal = 0;
            }
         }
         return retVal;
      }

      /// <summary>
      /// This method will get the highest value of the given field.
      /// </summary>
      /// <param name="pConnection">The connection to use to perform the query.</param>
      /// <param name="pTable">The table that is queried.</param>
      /// <param name="pIdField">The field you wish to check the max value for.</param>
      /// <returns>The max value of the given field.</returns>
      public static Int32 GetMax(IDbConnection pConnection, String pTable, String pIdField)
      {
         LastDbException = null;
         if(pConnection == null)
            throw new ArgumentNullException("Null pConnection");
         if(String.IsNullOrEmpty(pTable))
            throw new ArgumentNullException("Null pTable");
         if(String.IsNullOrEmpty(pIdField))
            throw new ArgumentNullException("Null pIdField");
         Int32 retVal;
         using(IDbCommand cmd = pConnection.CreateCommand())
         {
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = "SELECT MAX(" + pIdField + ") FROM " + pTable;
            try
            {
               Object scalar = cmd.ExecuteScalar();
               retVal = scalar is DBNull ? 0 : (Int32)scalar;
            } catch(DbException db)
            {
               LastDbException = db;
               retVal = 0;
            }
         }
         return retVal;
      }

      /// <summary>
      /// This method will get the lowest value of the given field.
      /// </summary>
      /// <param name="pConnection">The connection to use to perform the query.</param>
      /// <param name="pTable">The table that is queried.</param>
      /// <param name="pIdField">The field you wish to check the min value for.</param>
      /// <returns>The min value of the given field.</returns>
      public static Int32 GetMin(IDbConnection pConnection, String pTable, String pIdField)
      {
         LastDbException = null;
         if(pConnection == null)
            throw new ArgumentNullException("Null pConnection");
         if(String.IsNullOrEmpty(pTable))
            throw new ArgumentNullException("Null pTable");
         if(String.IsNullOrEmpty(pIdField))
            throw new ArgumentNullException("Null pIdField");
         Int32 retVal;
         using(IDbCommand cmd = pConnection.CreateCommand())
         {
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = "SELECT MIN(" + pIdField + ") FROM " + pTable;
            try
            {
               Object minValue = cmd.ExecuteScalar();
               retVal = minValue is DBNull ? 0 : (Int32)minValue;
            } catch(DbException db)
            {
               LastDbException = db;
               retVal = 0;
            }
         }
         return retVal;
      }

      /// <summary>
      /// Get the specified field value from the given table using the specified where clause.
      /// </summary>
      /// <param name="pConnection">The connection to use to perform this query.</param>
      /// <param name="pTable">The table to query.</param>
      /// <param name="pField">The field whos value you wish to return.</param>
      /// <param name="pWhereClause">Continue on the select command after the table has been given to us. If null or blank, then no added params are added to the command.</param>
      /// <returns>The first cell value within the given query, otherwise null.</returns>
      public static Object GetValue(IDbConnection pConnection, String pTable, String pField, String pWhereClause)
      {
         LastDbException = null;
         Object retVal;
         if(pConnection == null)
            throw new ArgumentNullException("Null pConnection");
         if(String.IsNullOrEmpty(pTable))
            throw new ArgumentNullException("Null pTable");

         using(IDbCommand cmd = pConnection.CreateCommand())
         {
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = @"SELECT " + pField + @" FROM " + pTable;
            if(!String.IsNullOrEmpty(pWhereClause))
            {
               cmd.CommandText += @" " + pWhereClause;
            }
            try
            {
               retVal = cmd.ExecuteScalar();
            } catch(DbException db)
            {
               LastDbException = db;
               retVal = null;
            }
         }

         return retVal;
      }

      /// <summary>
      /// Given the idField in a table, this method will return the value from column searchField in the given table.
      /// </summary>
      /// <param name="pConnection">The connection to use to perform the query.</param>
      /// <param name="pTable">The table to perform the query on.</param>
      /// <param name="pIdField">The field whose value is returned for the first matching entry.</param>
      /// <param name="pSearchField">The field to search for data within.</param>
      /// <param name="pSearchString">The string to search for in the searchField. Only the first 250 characters are compared.</param>
      /// <returns>The id of the entry found using the given parameters, otherwise null.</returns>
      public static Object Locate(IDbConnection pConnection, String pTable, String pIdField, String pSearchField, String pSearchString)
      {
         Object theValue;
         using(IDbCommand cmd = pConnection.CreateCommand())
         {
            cmd.CommandText = @"SELECT {0} FROM {1} WHERE {2} = @COMPARE_VALUE";
            IDbDataParameter param;
            if(pSearchString.Length > 250)
            {
               String quoteString = pSearchString.Substring(0, 250);
               cmd.CommandText = String.Format(CultureInfo.InvariantCulture, cmd.CommandText, pIdField, pTable, String.Format(CultureInfo.InvariantCulture, @"LEFT({0}, {1})", pSearchField, 250));

               param = cmd.CreateParameter();
               param.ParameterName = @"COMPARE_VALUE";
               param.DbType = DbType.String;
               param.Value = quoteString;
            } else
            {
               cmd.CommandText = String.Format(CultureInfo.InvariantCulture, cmd.CommandText, pIdField, pTable, pSearchField);

               param = cmd.CreateParameter();
               param.ParameterName = @"COMPARE_VALUE";
               param.DbType = DbType.String;
               param.Value = pSearchString;
            }
            cmd.Parameters.Insert(0, param);
            
            try
            {
               using(IDataReader reader = cmd.ExecuteReader())
               {
                  if(reader.Read())
                     theValue = reader[0];
                  else
                     theValue = null;
               }
            } catch(Exception exception)
            {
               Trace.WriteLine(@"Exception: " + exception);
               throw;
            }
         }
         return theValue;
      }

      #endregion

      #region Sub Schema definitions

      private static class SchemaIds
      {
         public const String Table = "Tables";
         public const String Table_Name = "Table_Name";
         public const String Table_Type = "Table_Type";
         public const String Table_Type_Key = "TABLE";
         public const String Columns = "Columns";
         public const String Columns_Name = "Column_Name";
         public const String Columns_Type = "Column_Type";
      }

      #endregion

		private static readonly Char[] c_EscapeCharacters = new Char[] { '\\', '#', '§', '$', '!', '&', '=', 'µ', '+', '^', '°', '|' };
		private static readonly Char[] c_CharactersToEscape = new Char[] { '%', '_' };
		private static readonly String SimpleSelectTable = @"SELECT COUNT(*) FROM {0} WHERE 0=1";
	}
}
