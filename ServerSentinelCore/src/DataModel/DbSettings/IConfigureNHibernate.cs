/*
 * Lists what a kind of database configuration supplies: the dialect, driver and connection string
 * NHibernate opens with, a session access object, its settings control, and the schema and
 * metadata operations whose SQL differs by database. Each operation works on a session or
 * connection that the caller passes in.
 */
using System.Collections.Generic;
using System.Xml;
using Cysaren.DataModel.Database;
using Cysaren.ServerSentinel.Core.Sensors;
using NHibernate;
using NHibernate.SqlTypes;

namespace Cysaren.DataModel.DbSettings
{
    /// <summary>
    /// A database configuration: the NHibernate settings it produces and the schema operations of its database.
    /// </summary>
    public interface IConfigureNHibernate
    {
        /// <summary>
        /// In ConfigurationSQLite, the dialect and driver are constant class names and the
        /// connection string is built from the database file name.
        /// </summary>
        string Dialect { get; }

        string DriverClass { get; }

        string ConnectionString { get; }

        XmlTextReader XmlTextReader { get; }

        /// <summary>
        /// The SQLite implementation returns a new object on each read.
        /// </summary>
        ISynchronizeSession SessionAccess { get; }

        IConfigureDbSettings GetSettingsConfigurator();

        /// <summary>
        /// The SQLite implementation creates the missing folder of its database file.
        /// </summary>
        void CheckPreconditions(bool pCalledFromGui);

        void DropSchema(SentinelSchemaExport pSchemaExport, IStatelessSession pSession);

        void CreateSchema(SentinelSchemaExport pSchemaExport, IStatelessSession pSession, bool pIgnoreError);

        void PrepareRecreateSchema();

        void CompleteCreateSchema(ISessionFactory pSessionFactory);

        /// <summary>
        /// In the SQLite implementation, an index that already exists makes this call change
        /// nothing.
        /// </summary>
        void CreateIndexIfNotExists(System.Data.IDbConnection pConnection, IndexInfo pInfo);

        void AlterTable(ISession pSession, string pTable, string pColumn, SqlType pSqlType);

        bool CreateIfNotExists(ISession pSession, string pTable, string pColumn, SqlType pSqlType);

        bool CreateFKIfNotExists(ISession pSession, string pTable, string pColumn, string pRefTable, string[] pPrimaryKeys);

        bool DropIfExists(ISession pSession, string pTable, string pColumn);

        List<T> GetAllInstances<T>(ISession pSession);

        Dictionary<long, long> GetSensorsIdentifierAndVersion(ISession pSession, bool pActiveOnly);

        int GetVersionOfTaskObject(ISession pSession, long pTaskId);

        string GetInfoAffectedSensorsFor(Cysaren.ServerSentinel.Core.Actions.Action pAction);

        string GetInfoAffectedSensorsFor(Sensor pSensor, out long[] pSensorIds);

        bool TestExistingSchema(System.Data.Common.DbConnection pConnection);

        int GetMaxAllowedPacketLimit(System.Data.IDbConnection pConnection);

        bool SetMaxAllowedPacketLimit(System.Data.IDbConnection pConnection, long pNewSize);
    }
}
