/*
 * Runs a configured SQL statement against a database and turns the outcome into sensor data: how
 * many rows were read and the values of the first row. Check drives each cycle:
 * InitDatabaseConnection builds an unopened connection from ConnectionString, PerformChecks opens
 * it, runs SqlStatement inside a transaction at IsolationLevel and stores a new DatabaseSensorData
 * in SensorData, and CloseDatabaseConnection runs whatever the outcome. The first row's column
 * names and types are hashed into a class name so the code generator can build one sensor data
 * type per result shape. SettingsInvalid checks the two string settings and fills the hints that
 * SettingsHints later returns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Security.Cryptography;
using System.Text;
using log4net;
using Cysaren.DataModel;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.CodeGeneration;
using Cysaren.DataModel.Sensors;
using Cysaren.Data;
using Cysaren.ExtensionMethods;
using NHibernate.Mapping.Attributes;

namespace Cysaren.ServerSentinel.Core.Sensors
{
	[KeyAttribute(1, Column = "Sensor_Id")]
	[JoinedSubclassAttribute(0, ExtendsType = typeof(Sensor))]
	[SensorEditor(typeof(Cysaren.DataModel.Editors.EditSensorDatabase))]
	[SentinelObject(HelpUrl = "Sensors_DatabaseSensor.html")]
	public class DatabaseSensor : Cysaren.ServerSentinel.Core.Sensors.Sensor, IDisposable
	{
		private static readonly ILog logger = LogManager.GetLogger(typeof(DatabaseSensor));
		private const string cConnectionString = "ConnectionString";
		private const string cHost = "Host";
		private const string cSqlStatement = "SqlStatement";
		private System.Data.Common.DbConnection m_DatabaseConnection;
		/// <summary>
		/// Stays empty until set; an empty value makes SettingsInvalid report Invalid.
		/// </summary>
		private string m_ConnectionString = "";
		private string cConnectionStringServer = "Server";
		
		private string cConnectionStringDataSource = "Data Source";
		private string m_SqlStatement = "";
		/// <summary>
		/// Matches the DefaultValue attribute on IsolationLevel, so a new sensor reads at
		/// ReadCommitted.
		/// </summary>
		private IsolationLevel m_IsolationLevel = System.Data.IsolationLevel.ReadCommitted;
		/// <summary>
		/// Starts empty, so SettingsHints yields nothing until SettingsInvalid has been read once.
		/// </summary>
		private string[] m_SettingsHints = new string[0];
		
		public DatabaseSensor()
		{
		}
		
		[PropertyAttribute(Length = 1024)]
		[TemplateEngine.TemplateEngineSourceAttribute("ConnectionString", "Sensor")]
		[ImportantPropertyAttribute]
		public virtual string ConnectionString
		{
			get { return m_ConnectionString; }
			// The 1024 passed to Truncate matches the mapped column Length above.
			set { m_ConnectionString = value.Truncate(1024); }
		}
		
		/// <summary>
		/// Starts from the whole connection string, replaces it with the value after "Server=" if
		/// present, then with the value after "Data Source=" if present, so Data Source wins when
		/// both appear. A trailing instance name after a backslash is then cut off, e.g. "Data
		/// Source=db01\SQLEXPRESS;User Id=x" gives "db01". If neither key is found, the whole
		/// connection string comes back, cut at its first backslash.
		/// </summary>
		private string ExtractHost(string pConnectionString)
		{
			string host = pConnectionString;
			string pattern = string.Format(System.Globalization.CultureInfo.InvariantCulture, "(?<={0}=)([^;]*)", new object[]{cConnectionStringServer});
			
			string attributeString = "";
			System.Text.RegularExpressions.RegexOptions options = 
			System.Text.RegularExpressions.RegexOptions.Multiline | System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Compiled;
			// attributeString is empty, so the pattern matches the value up to the next semicolon;
			// IgnoreCase also accepts "server=" or "data source=".
			string regExPattern = pattern + "[^;]*" + attributeString;
			System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(regExPattern, options);
			System.Text.RegularExpressions.Match m = r.Match(pConnectionString);
			if (m.Length > 0) {
				host = m.Value;
			}
			
			pattern = string.Format(System.Globalization.CultureInfo.InvariantCulture, "(?<={0}=)([^;]*)", new object[]{cConnectionStringDataSource});
			
			regExPattern = pattern + "[^;]*" + attributeString;
			r = new System.Text.RegularExpressions.Regex(regExPattern, options);
			m = r.Match(pConnectionString);
			if (m.Length > 0) {
				host = m.Value;
			}
			
			if (host.Contains("\\")) {
				host = host.Split('\\')[0];
			}			
			
			return host;
		}

		[TemplateEngine.TemplateEngineSourceAttribute("Host", "Sensor")]
		private string Host
		{
			get { return ExtractHost(ConnectionString); }
		}
		
		[PropertyAttribute(Length = 1024)]
		[TemplateEngine.TemplateEngineSourceAttribute("SqlStatement", "Sensor")]
		public virtual string SqlStatement
		{
			get { return m_SqlStatement; }
			set { m_SqlStatement = value.Truncate(1024); }
		}
		
		[PropertyAttribute(TypeType = typeof(IsolationLevelType))]
		[System.ComponentModel.DefaultValue(System.Data.IsolationLevel.ReadCommitted)]
		public virtual System.Data.IsolationLevel IsolationLevel
		{
			get { return m_IsolationLevel; }
			set	{ m_IsolationLevel = value; }
		}
		
		/// <summary>
		/// For accessing database in derived classes from DatabaseSensor
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public virtual System.Data.Common.DbConnection DatabaseConnection
		{
			get { return m_DatabaseConnection; }
		}
		
		public override SettingsStatus SettingsInvalid
		{
			get
			{
				// The base status is kept and returned only when this class finds nothing wrong;
				// its own Invalid overrides it.
				SettingsStatus mySettingsStatus = base.SettingsInvalid;
				
				List<string> l = new List<string>();
				// The base hints are copied first so the stored list holds both the base messages
				// and this class's messages.
				foreach (string s in base.SettingsHints)
					l.Add(s);

				SettingsStatus e = SettingsStatus.Valid;
				
				// The null case is checked on its own because calling Length on a null setting
				// would throw.
				if (this.ConnectionString == null || this.SqlStatement == null)
				{
					if (this.ConnectionString == null)
					{
						l.Add(Core.Properties.Resources.DatabaseSensorSettingsInvalidConnectionString);
					}
					
					if (this.SqlStatement == null)
					{
						l.Add(Core.Properties.Resources.DatabaseSensorSettingsInvalidSqlStatement);
					}
					
					e = SettingsStatus.Invalid;
				}
				else
				{
					if (this.ConnectionString.Length == 0)
					{
						e = SettingsStatus.Invalid;
						l.Add(Core.Properties.Resources.DatabaseSensorSettingsInvalidConnectionString);
					}
					
					if (SqlStatement.Length == 0)
					{
						e = SettingsStatus.Invalid;
						l.Add(Core.Properties.Resources.DatabaseSensorSettingsInvalidSqlStatement);
					}
				}
				
				// SettingsHints returns this array, so its content reflects the most recent read
				// of SettingsInvalid.
				m_SettingsHints = l.ToArray();
				
				if (e == SettingsStatus.Valid)
				{
					return mySettingsStatus;
				}
				else
				{
					return e;
				}
			}
		}
		
		[System.ComponentModel.Browsable(false)]
		public override System.Collections.Generic.IEnumerable<string> SettingsHints
		{
			get	{ return m_SettingsHints; }
		}
		
		[TemplateEngine.TemplateEngineSourceAttribute("Information", "Sensor")]
		public override string Information
		{
			get { return string.Format(System.Globalization.CultureInfo.CurrentCulture, Core.Properties.Resources.DatabaseSensorInformation, new object[]{this.SqlStatement ?? Core.Properties.Resources.CommonUnspecifiedValue}); }
		}
		
		public override SensorData CreateSensorData()
		{
			return new DatabaseSensorData();
		}
		
		public override DataModel.Conditions.Condition CreateDefaultCondition()
		{
			// The default condition compares RowsSelected with EQUAL against "20", so the default
			// mail action fires only when exactly 20 rows were read.
			DataModel.Conditions.ConditionRelation c = new DataModel.Conditions.ConditionRelation();
			c.Name = DataModel.Conditions.Condition.DefaultConditionName;
			c.Description = string.Format(System.Globalization.CultureInfo.CurrentCulture, DataModel.Conditions.Condition.DefaultConditionDescription, new object[]{this.Name, GetType().Name});
			c.PropertyName = "RowsSelected";
			c.Operator = DataModel.Conditions.ConditionOperator.EQUAL;
			c.Value = "20";
			c.AssociatedActions.Add(Core.Configuration.DefaultConfiguration.DefaultMailAction);
			return c;
		}
		
		public override CheckResult Check()
		{
			try
			{
				// A connection failure is reported apart from a query failure, each with its own
				// resource message and an ERROR status.
				InitDatabaseConnection();
			}
			catch (Exception e)
			{
				logger.Error(e.Message);
				// Closes whatever InitDatabaseConnection may have assigned before it threw.
				CloseDatabaseConnection();
				return new CheckResult(Core.Properties.Resources.DatabaseSensorErrorConnectingToDatabase, e, SensorStatus.ERROR);
			}
			
			try
			{
				PerformChecks();
				return new CheckResult(SensorStatus.OK);
			}
			catch (Exception e)
			{
				logger.Error(e.Message, e);
				return new CheckResult(Core.Properties.Resources.DatabaseSensorErrorQueryingDatabase, e, SensorStatus.ERROR);
			}
			finally
			{
				// Runs after both a successful and a failed query, so the connection is closed in
				// every path past InitDatabaseConnection.
				CloseDatabaseConnection();
			}
		}
		
		protected virtual void InitDatabaseConnection()
		{
			logger.DebugFormat("open connection for sensor {0}", this.Name);
			
			try
			{
				// Only builds the connection object; it is opened later in PerformChecks.
				m_DatabaseConnection = Cysaren.Data.Utils.GetDatabaseConnection(this.ConnectionString);
			}
			catch (Exception)
			{
				// If the factory throws and the connection string contains "DBQ", an ODBC
				// connection is used with the same string; any other failure is rethrown to Check.
				if (!ConnectionString.Contains("DBQ"))
				{
					throw;
				}
				
				m_DatabaseConnection = new OdbcConnection();
				m_DatabaseConnection.ConnectionString = ConnectionString;
			}
		}
		
		protected virtual void CloseDatabaseConnection()
		{
			if (m_DatabaseConnection != null)
			{
				// Called after PerformChecks has already disposed the same connection through its
				// using block.
				m_DatabaseConnection.Close();
				m_DatabaseConnection.Dispose();
			}
		}
		
		/// <summary>
		/// So you can access DatabaseSensorData in deriving classes
		/// (They must not know what instance they are executed on)
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[System.Xml.Serialization.XmlIgnore]
		public virtual DatabaseSensorData DatabaseSensorData
		{
			// The cast throws if SensorData holds an object that is not a DatabaseSensorData.
			get { return (DatabaseSensorData)this.SensorData; }
		}
		
		public virtual void PerformChecks()
		{
			bool execReaderFirstTime = false;
			bool firstLoop = false;
			int id = 0;
			string value = null;
			string name = null;
			ClassSpecifierDatabase cs = null;
			// This instance serves only as the reference for property names that column names must
			// not reuse; the stored result is created later.
			DatabaseSensorData d = new DatabaseSensorData();
			StringBuilder message = new StringBuilder();
			GeneratedValueList codeGeneratorSpecification = new GeneratedValueList();
			int RowsSelected = 0;
			
			// Disposing con at the end of the block disposes the object still held in
			// m_DatabaseConnection.
			using (DbConnection con = this.DatabaseConnection)
			{
                con.Open();
				
                using (System.Data.Common.DbCommand cmd = this.DatabaseConnection.CreateCommand())
                {
					using (DbTransaction tr = this.DatabaseConnection.BeginTransaction(this.IsolationLevel))
					{
						cmd.Transaction = tr;
						cmd.CommandText = this.SqlStatement;
						
						using (System.Data.Common.DbDataReader dbDataReader = cmd.ExecuteReader())
	                   	{
	                        if (dbDataReader.HasRows)
	                        {
								// only the first record is written to the message and the CodeGenerator
								execReaderFirstTime = true;
								
								// Every row read is counted, but only the first row fills the
								// message and the generated value list.
								while (dbDataReader.Read()) {
									RowsSelected++;
									
									if (execReaderFirstTime) {
										execReaderFirstTime = false;
										
										// set flag to know that the first value of the record is written
										firstLoop = true;
										id = 0;
										
										while (id < dbDataReader.FieldCount) {
											value = dbDataReader.GetValue(id).ToString();
											name = dbDataReader.GetName(id);
											
											if (string.IsNullOrEmpty(name)) {
												// Column numbers are 1-based, so an unnamed second
												// column becomes "Column2".
												name = "Column" + (id + 1);
											}
											
											// prefix names that are already taken by a property of the sensor data
											if (d.GetType().GetProperty(name) != null) {
												// A column named "RowsSelected" becomes
												// "aRowsSelected", so the generated class keeps the
												// existing property intact.
												name = "a" + name;
											}
											
											// add a value to the list which will be used to generate the ValueObject by CodeGenerator
											codeGeneratorSpecification.Add(new GeneratedValue(name, value, Cysaren.DataModel.Parser.GetTypeOfValue(value).ToString()));
											
											// separate the values in the message
											if (firstLoop) {
												firstLoop = false;
											} else {
												// Values are joined by semicolons with none before
												// the first, e.g. "5;abc".
												message.Append(';');
											}
											
											//append value to message
											message.Append(dbDataReader.GetValue(id).ToString());
											
											id += 1;
										}
									}
									
									// A handler can end the read early; RowsSelected then counts
									// rows up to and including the one where reading stopped.
									if (OnNextDataRecord(dbDataReader).StopReading) break;
								}
							}
	                    }
					}
                }
            }
			
			// Set Result and CodeGeneratorSpecification
			cs = CreateClassSpecifier(codeGeneratorSpecification);
			if (cs != null) {
				// Builds an instance of the generated class for this column shape and fills it
				// with the first row's values; zero rows give an empty value list.
				d = CodeGenerator.Instance.CreateSensorDataInstance(cs, this) as DatabaseSensorData;
				cs.ApplyData(d, cs.PropertyDefinitionData);
			} else {
				d = new DatabaseSensorData();
			}
			d.CodeGeneratorSpecification = codeGeneratorSpecification.ToString();
			d.ParseResult = codeGeneratorSpecification.ToString();
			
			// The message holds only the first row, or is empty when the query returned no rows.
			d.Result = message.ToString();
			d.RowsSelected = RowsSelected;
			
			this.SensorData = d;
		}
		
		#region NextDataRecord event
		/// <summary>
		///  Invokes the NextDataRecord event. Reading stops iff StopReading is true
		/// </summary>
		protected virtual NextDataRecordEventArgs OnNextDataRecord(System.Data.Common.DbDataReader pDbDataReader)
		{
			// The args wrap the live reader, so handlers see the current record and can set
			// StopReading.
			NextDataRecordEventArgs e = new NextDataRecordEventArgs(pDbDataReader);
			if (NextDataRecord != null)
			{
				NextDataRecord(this, e);
			}
			// Returned even without subscribers so PerformChecks can always read StopReading.
			return e;
		}
		
		public virtual event EventHandler<NextDataRecordEventArgs> NextDataRecord;
		#endregion
		
		/// <summary>
		/// The class name depends only on column names and types, not on values, so queries
		/// returning the same shape share one generated class.
		/// </summary>
		public static ClassSpecifierDatabase CreateClassSpecifier(DataModel.CodeGeneration.GeneratedValueList pMessage)
		{
			string key = string.Empty;
			
			using (MD5 md5 = MD5.Create()) {
				md5.Initialize();
				
				//create string with dyn class information
				foreach(GeneratedValue tempGv in pMessage){
					// Each value adds "name (type) ," to the key, e.g. "Column1 (T) ,Column2 (U)
					// ,".
					key = key + tempGv.Key + " (" + tempGv.Type + ") ,";
				}
				
				//get md5 hash
				byte[] tempHash = md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(key));
				
				//Convert from byte[] to string
				StringBuilder hash = new StringBuilder(Core.Properties.Resources.ClassspecifierDatabasePrefix.Length + 1 + (md5.HashSize >> 3));
				hash.Append(Core.Properties.Resources.ClassspecifierDatabasePrefix);
				foreach (byte b in tempHash) {
					// Each hash byte becomes two lower-case hex digits, so the 16-byte MD5 adds 32
					// characters after the prefix.
					hash.Append(string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0:x2}", new object[]{b}));
				}
				
				// create a new ClassSpecifierDatabase
				ClassSpecifierDatabase newCs = new ClassSpecifierDatabase(hash.ToString() , pMessage.ToString());

				return newCs;
			}
		}
		
		public override string Target
		{
			// The target shown for this sensor is the host taken from the connection string by
			// ExtractHost.
			get { return Host; }
		}
		
		[System.ComponentModel.Description("Migrates the database schema to the most current version")]
		public static void MigrateSchema(Cysaren.DataModel.DbSettings.IConfigureNHibernate pIConfigureNHibernate, NHibernate.ISession pSession)
		{
			// Adds the SqlStatement column as a 2048-length string to the DatabaseSensor table
			// only if it is not there yet.
			pIConfigureNHibernate.CreateIfNotExists(pSession, "SqlStatement", "DatabaseSensor", new NHibernate.SqlTypes.SqlType(System.Data.DbType.String, 2048));
		}
		

		private bool m_Disposed = false;
		
		public virtual bool IsDisposed {
			get { return this.m_Disposed; }
		}
		
		~DatabaseSensor()
		{
			// On the finalizer path only the flag is set; the managed connection is not touched.
			Dispose(false);
		}
		
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		
		protected virtual void Dispose(bool pDisposing)
		{
			// If the object is already disposed, return silently.
			if (this.m_Disposed)
			{
				// Makes repeated Dispose calls harmless; the connection is disposed at most once
				// here.
				return;
			}
			
			if (pDisposing)
			{
				if (m_DatabaseConnection != null)
				{
					m_DatabaseConnection.Dispose();
				}
				
				// Cleared so DatabaseConnection returns null after disposal.
				m_DatabaseConnection = null;
			}
			
			this.m_Disposed = true;
		}
	}
}
