/*
 * Copies a monitoring database from a source NHibernate configuration to a target one, stage by
 * stage. StartMigration stops the service if it is installed and running, then calls
 * Configuration.Initialize, which provides the source and target session factories that every
 * stage reads from. It then copies settings, actions, action logs, sensors, sensor groups and
 * sensor data in that fixed order, with extra SQL scripts before and after when the target is MS
 * SQL Server. Each stage reports row progress through ProgressChanged and its outcome through
 * MigrationStageChanged; a failing stage raises Failed with the exception and rethrows, so no
 * later stage runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.ServiceProcess;
using System.Windows.Forms;
using Cysaren.Data;
using Cysaren.DataModel.CodeGeneration;
using Cysaren.DataModel.DbSettings;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Logging;
using Cysaren.DataModel.Management;
using Cysaren.DataModel.Service;
using Cysaren.ServerSentinel.Core.Actions;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.DatabaseMigration.Controls;
using Cysaren.ServiceProcess;
using log4net;
using NHibernate;
using NHibernate.Linq;

namespace Cysaren.ServerSentinel.DatabaseMigration
{
    /// <summary>
    /// Holds no state of its own apart from the event subscriptions; sessions are opened and
    /// disposed inside each step, from the factories Configuration set up.
    /// </summary>
    internal static class Migration
    {
        private static readonly log4net.ILog cLogger = LogManager.GetLogger(typeof(Migration));

        /// <summary>
        /// Raised with a null sender once per stage, with either Successful or Failed and, on
        /// failure, the exception that stopped the stage.
        /// </summary>
        public static event EventHandler<MigrationEventArgs> MigrationStageChanged;

        private static void OnStageChanged(MigrationStage pStage, ProgressListItemStates pResult)
        {
            // Copying the delegate first means a handler removed between the null check and the
            // call cannot cause a NullReferenceException.
            EventHandler<MigrationEventArgs> localMigrationStageChangedHandler = MigrationStageChanged;
            if(localMigrationStageChangedHandler != null)
                localMigrationStageChangedHandler(null, new MigrationEventArgs(pStage, pResult));
        }

        /// <summary>
        /// Failure overload: the exception travels inside the event args, and the caller still
        /// rethrows it afterwards.
        /// </summary>
        private static void OnStageChanged(MigrationStage pStage, ProgressListItemStates pResult, Exception pException)
        {
            EventHandler<MigrationEventArgs> localMigrationStageChangedHandler = MigrationStageChanged;
            if(localMigrationStageChangedHandler != null)
                localMigrationStageChangedHandler(null, new MigrationEventArgs(pStage, pResult, pException));
        }

        /// <summary>
        /// Raised at the start of each stage with the current value 0, and again as rows are
        /// written.
        /// </summary>
        public static event EventHandler<ProgressEventArgs> ProgressChanged;

        private static void OnProgressChanged(int pMax, int pValue)
        {
            EventHandler<ProgressEventArgs> localProgressChangedHandler = ProgressChanged;
            if(localProgressChangedHandler != null)
                localProgressChangedHandler(null, new ProgressEventArgs(pMax, (pValue > pMax) ? pMax : pValue));
        }

        /// <summary>
        /// pMigrateFromJoinToUnion selects Save instead of Replicate for sensor data and skips the
        /// sensor id update at the end.
        /// </summary>
        public static void StartMigration(IConfigureNHibernate pOldConfig, IConfigureNHibernate pNewConfig, bool pMigrateFromJoinToUnion)
        {
            cLogger.Info(Properties.Resources.Log_MigrationStarting);
            if (pMigrateFromJoinToUnion)
                cLogger.Info(Properties.Resources.Log_MigrationFromJoinToUnion);

            // Remembers whether this call stopped the service, so only a service that was running
            // before gets restarted.
            bool weStoppedTheService = false;
            
            if(Service.IsServiceInstalled(Constants.cServiceName))
            {
                // An installed service that is already stopped is left alone and
                // weStoppedTheService stays false.
                if(Service.GetServiceStatus(Constants.cServiceName, Constants.cServiceTimeout) != ServiceControllerStatus.Stopped)
                {
                    Service.SimpleStopService(Constants.cServiceName, Constants.cServiceTimeout);
                    weStoppedTheService = true;
                }
            }

            try
            {
                // Resets the progress display to 0 of 0 before any counts are known.
                OnProgressChanged(0, 0);
                // Must succeed before any stage, because every stage opens its sessions through
                // Configuration.SessionFactorySource and SessionFactoryTarget.
                Configuration.Initialize(pOldConfig, pNewConfig, pMigrateFromJoinToUnion);
                OnStageChanged(MigrationStage.CreateConfiguration, ProgressListItemStates.Successful);
            }
            catch(Exception exeption)
            {
                OnStageChanged(MigrationStage.CreateConfiguration, ProgressListItemStates.Failed, exeption);   // pass exception to avoid thread deadlock issues!
                throw;
            }

            // The MS SQL decision depends only on the type of the target configuration, not on the
            // source.
            bool isMsSQLServer = pNewConfig is ConfigurationMsSQL;
            if(isMsSQLServer)
            {
				cLogger.Info(Properties.Resources.Log_PrepareAcquisitionApiSchema);

				// The pre-script is run as a plain ADO.NET command on the session's connection,
				// without a transaction.
				using(ISession session = Configuration.SessionFactoryTarget.OpenSession())
				{
					using(IDbCommand preEventedAcquisitionApiSchemaSQL = session.Connection.CreateCommand())
					{
						preEventedAcquisitionApiSchemaSQL.CommandText = Properties.Resources.PreEventedAcquisitionApiSchemaSQL;
						preEventedAcquisitionApiSchemaSQL.ExecuteNonQuery();
				    }
				}
            }

            // The order matters: sensor rules refer to actions through AssociatedActions, and
            // sensor data points to its sensor through DataOrigin, so those rows are copied first.
            MigrateSettings();
            MigrateActions();
            MigrateActionLogs();
            MigrateSensors();
            MigrateSensorGroups();
            MigrateSensorData(pMigrateFromJoinToUnion);
            
            // The post-script runs only after all sensor data has been written.
            if (isMsSQLServer)
            {
                cLogger.Info(Properties.Resources.Log_PostPrepareAcquisitionApiSchema);

	            using(ISession session = Configuration.SessionFactoryTarget.OpenSession())
	            {
    	            using(IDbCommand postEventedAcquisitionApiSchemaSQL = session.Connection.CreateCommand())
        	        {
            	        postEventedAcquisitionApiSchemaSQL.CommandText = Properties.Resources.PostEventedAcquisitionApiSchemaSQL;
                    	postEventedAcquisitionApiSchemaSQL.ExecuteNonQuery();
	                }
				}
            }

            // Only when ids are carried over unchanged: the highest sensor id from the old
            // database is read and passed as positional parameter 0 to the target's auto-increment
            // update.
            if(pMigrateFromJoinToUnion == false)
            {
                long sensorIdMax;
                using(ISession session = Configuration.SessionFactorySource.OpenSession())
                {
                    // UniqueResult expects the query to return a single value.
                    sensorIdMax = session.CreateSQLQuery(Properties.Resources.SensorIdOfOldDB).UniqueResult<long>();
                }

                using(ISession session = Configuration.SessionFactoryTarget.OpenSession())
                {
                    session.CreateSQLQuery(Properties.Resources.UpdateSensorAutoIncrementValueSQL).SetInt64(0, sensorIdMax).ExecuteUpdate();
                }
            }

            // Restart the service if it was running before.
            if (weStoppedTheService)
            {
                // Reached only when every stage succeeded; an exception leaves this method before
                // this point.
                Service.SimpleStartService(Constants.cServiceName, Constants.cServiceTimeout);
            }

            cLogger.Info(Properties.Resources.Log_MigrationFinished);
        }

        /// <summary>
        /// Reads every setting in one source session, then writes them all in one target
        /// transaction, so the stage is committed as a whole or not at all.
        /// </summary>
        private static void MigrateSettings()     // from Settings to Settings
        {
            cLogger.Info(Properties.Resources.Log_MigratingSettings);

            try
            {
                int current = 0;

                // The count comes from a separate session opened only for counting.
                int max;
                using(ISession session = Configuration.SessionFactorySource.OpenSession())
                    max = session.GetCount<ApplicationSettings>();

                OnProgressChanged(max, current);

                IList<ApplicationSettings> settingsSource;

                using(ISession session = Configuration.SessionFactorySource.OpenSession())
                    settingsSource = session.Query<ApplicationSettings>().ToList();

                using(ISession session = Configuration.SessionFactoryTarget.OpenSession())
                using(ITransaction transaction = session.BeginTransaction(IsolationLevel.ReadCommitted))
                {
                    foreach(var currentSetting in settingsSource)
                    {
                        // The schema version row is skipped so the target keeps its own value;
                        // because max still counts it, progress then ends one short of max.
                        if(currentSetting.Name == "Database_Schema_Version")
                            continue;

                        // Replicate keeps the source identifier, and ReplicationMode.Exception
                        // throws if a row with that id already exists in the target.
                        session.Replicate(currentSetting, ReplicationMode.Exception);
                        OnProgressChanged(max, ++current);
                    }

                    // session.Transaction is the same transaction opened in the using block; if
                    // Commit is not reached, disposing the transaction rolls it back.
                    session.Transaction.Commit();
                }

                OnStageChanged(MigrationStage.MigrateSettings, ProgressListItemStates.Successful);
            }
            catch(Exception exception)
            {
                OnStageChanged(MigrationStage.MigrateSettings, ProgressListItemStates.Failed, exception);   // pass exception to avoid thread deadlock issues!
                throw;
            }

            cLogger.Info(Properties.Resources.Log_MigratedSettings);
        }
        
        /// <summary>
        /// Same pattern as the settings: count, load all, then replicate everything inside a single
        /// target transaction that keeps the source ids.
        /// </summary>
        private static void MigrateActions()        // from Action to Action
        {
            cLogger.Info(Properties.Resources.Log_MigratingActions);

            try
            {
                int current = 0;

                int max;
                using (ISession session = Configuration.SessionFactorySource.OpenSession())
                    max = session.GetCount<Cysaren.ServerSentinel.Core.Actions.Action>();

                OnProgressChanged(max, current);

                IList<Cysaren.ServerSentinel.Core.Actions.Action> actions;

                // GetActions loads the whole list while the source session is open; the session is
                // closed before anything is written.
                using (ISession session = Configuration.SessionFactorySource.OpenSession())
                    actions = session.GetActions();

                using (ISession session = Configuration.SessionFactoryTarget.OpenSession())
                using (ITransaction transaction = session.BeginTransaction(IsolationLevel.ReadCommitted))
                {
                    foreach(var currentAction in actions)
                    {
                        session.Replicate(currentAction, ReplicationMode.Exception);
                        OnProgressChanged(max, ++current);
                    }

                    session.Transaction.Commit();
                }

                OnStageChanged(MigrationStage.MigrateActions, ProgressListItemStates.Successful);
            }
            catch(Exception exception)
            {
                OnStageChanged(MigrationStage.MigrateActions, ProgressListItemStates.Failed, exception);   // pass exception to avoid thread deadlock issues!
                throw;
            }

            cLogger.Info(Properties.Resources.Log_MigratedActions);
        }

        /// <summary>
        /// Copies all action logs with their source ids; an existing id in the target makes the
        /// whole stage fail and roll back.
        /// </summary>
        private static void MigrateActionLogs()     // from ActionLog to ActionLog
        {
            cLogger.Info(Properties.Resources.Log_MigratingActionLogs);

            try
            {
                int current = 0;

                int max;
                using(ISession session = Configuration.SessionFactorySource.OpenSession())
                    max = session.GetCount<ActionLog>();

                OnProgressChanged(max, current);

                IList<ActionLog> actionLogs;

                using(ISession session = Configuration.SessionFactorySource.OpenSession())
                    actionLogs = session.GetActionLogs();

                using(ISession session = Configuration.SessionFactoryTarget.OpenSession())
                using(ITransaction transaction = session.BeginTransaction(IsolationLevel.ReadCommitted))
                {
                    foreach(var currentActionLog in actionLogs)
                    {
                        session.Replicate(currentActionLog, ReplicationMode.Exception);
                        OnProgressChanged(max, ++current);
                    }

                    session.Transaction.Commit();
                }

                OnStageChanged(MigrationStage.MigrateActionLogs, ProgressListItemStates.Successful);
            }
            catch(Exception exception)
            {
                OnStageChanged(MigrationStage.MigrateActionLogs, ProgressListItemStates.Failed, exception);   // pass exception to avoid thread deadlock issues!
                throw;
            }

            cLogger.Info(Properties.Resources.Log_MigratedActionLogs);
        }

        /// <summary>
        /// Sensors are loaded together with their rules and each rule's associated actions, and are
        /// then replicated in a single target transaction.
        /// </summary>
        private static void MigrateSensors()     // from Sensor to Sensor
        {
            cLogger.Info(Properties.Resources.Log_MigratingSensors);

            try
            {
                int current = 0;

                int max;
                using(ISession session = Configuration.SessionFactorySource.OpenSession())
                    max = session.GetCount<Sensor>();

                OnProgressChanged(max, current);

                List<Sensor> sensors;

                // The lazy collections have to be loaded before this session closes; once it is
                // disposed they can no longer be initialized.
                using(ISession session = Configuration.SessionFactorySource.OpenSession())
                {
                    sensors = session.GetSensors();
                    foreach(var currentRule in sensors.SelectMany(x => x.Rules))   // load the conditions and their actions: the replication cascades only over loaded collections
                        NHibernateUtil.Initialize(currentRule.AssociatedActions);
                }

                using(ISession session = Configuration.SessionFactoryTarget.OpenSession())
                using(ITransaction transaction = session.BeginTransaction(IsolationLevel.ReadCommitted))
                {
                    foreach(var currentSensor in sensors)
                    {
                        session.Replicate(currentSensor, ReplicationMode.Ignore);   // Connection/Sensor may be deleted if they are unused. Therefore all connections must be migrated up-front.
                        OnProgressChanged(max, ++current);
                    }

                    session.Transaction.Commit();
                }

                OnStageChanged(MigrationStage.MigrateSensors, ProgressListItemStates.Successful);
            }
            catch(Exception exception)
            {
                OnStageChanged(MigrationStage.MigrateSensors, ProgressListItemStates.Failed, exception);   // pass exception to avoid thread deadlock issues!
                throw;
            }

            cLogger.Info(Properties.Resources.Log_MigratedSensors);
        }

        /// <summary>
        /// Uses ReplicationMode.Ignore like the sensors, so groups whose id is already in the
        /// target are skipped rather than failing the stage.
        /// </summary>
        private static void MigrateSensorGroups()   // from Jam.DataModel.Management.SensorGroup to Jam.DataModel.Management
        {
            cLogger.Info(Properties.Resources.Log_MigratingSensorGroups);

            try
            {
                int current = 0;

                int max;
                using(ISession session = Configuration.SessionFactorySource.OpenSession())
                    max = session.GetCount<Cysaren.DataModel.Management.SensorGroup>();

                OnProgressChanged(max, current);

                IList<Cysaren.DataModel.Management.SensorGroup> groups;

                using (ISession session = Configuration.SessionFactorySource.OpenSession())
                    groups = session.GetGroups();

                using(ISession session = Configuration.SessionFactoryTarget.OpenSession())
                using (ITransaction transaction = session.BeginTransaction(IsolationLevel.ReadCommitted))
                {
                    foreach(var currentGroup in groups)
                    {
                        session.Replicate(currentGroup, ReplicationMode.Ignore);
                        OnProgressChanged(max, ++current);
                    }

                    session.Transaction.Commit();
                }

                OnStageChanged(MigrationStage.MigrateSensorGroup, ProgressListItemStates.Successful);
            }
            catch(Exception exception)
            {
                OnStageChanged(MigrationStage.MigrateSensorGroup, ProgressListItemStates.Failed, exception);   // pass exception to avoid thread deadlock issues!
                throw;
            }

            cLogger.Info(Properties.Resources.Log_MigratedSensorGroups);
        }

        /// <summary>
        /// Copies sensor data one sensor at a time, in pages of cSensorDataPageSize rows, with a
        /// separate source session and target transaction for each page, so each committed page
        /// stays in the target even if a later page fails.
        /// </summary>
        private static void MigrateSensorData(bool pMigrateFromJoinToUnion)        // from SensorData/TaskResult to SensorData/TaskResult
        {
            cLogger.Info(Properties.Resources.Log_MigratingSensorData);

            try
            {
                int current = 0;
                
                int max;
                using(ISession session = Configuration.SessionFactorySource.OpenSession())
                    max = session.GetCount<SensorData>();

                OnProgressChanged(max, current);

                IList<Sensor> sensors;
                using(ISession session = Configuration.SessionFactorySource.OpenSession())
                    sensors = session.GetSensors();
                
                foreach(Sensor currentSensorFromDatabase in sensors)
                {
                    int dataRecordCount;
                    using(ISession session = Configuration.SessionFactorySource.OpenSession())
                    {
                        // The row count for this sensor decides how many pages the loop below
                        // requests.
                        dataRecordCount = session.QueryOver<SensorData>().Where(x => x.DataOrigin.Id == currentSensorFromDatabase.Id).RowCount();
                    }

                    int page = 0;
                    // The do-while always runs at least one page. For 1200 rows, 1200 / 500 = 2,
                    // so pages 0, 1 and 2 give 500, 500 and 200 rows; for 1000 rows page 2 comes
                    // back empty; for 0 rows a single empty page is read.
                    do     // For each sensor: Get the sensor data in smaller portions.
                    {
                        IList<SensorData> dataEntries;
                        string dataType;

                        using(ISession sourceSession = Configuration.SessionFactorySource.OpenSession())
                        {
                            // The entity name comes from the runtime type of the sensor's
                            // SensorData: when its base type implements IGenerateSubClassInterface
                            // the base type's full name is used, otherwise the runtime type's own
                            // full name. The same name is used for the query and for the writes.
                            if (typeof(IGenerateSubClassInterface).IsAssignableFrom(currentSensorFromDatabase.SensorData.GetType().BaseType))
                                dataType = currentSensorFromDatabase.SensorData.GetType().BaseType.FullName;
                            else
                                dataType = currentSensorFromDatabase.SensorData.GetType().FullName;

                            // Ordering by CheckTime gives each Skip/Take a stable position, so
                            // consecutive pages neither overlap nor skip rows.
                            dataEntries = sourceSession.QueryOver<SensorData>(dataType).Where(x => x.DataOrigin.Id == currentSensorFromDatabase.Id).OrderBy(x => x.CheckTime).Asc.Skip(page * cSensorDataPageSize).Take(cSensorDataPageSize).List();

                            // Whether a fresh data object from the sensor implements IUseLaziness
                            // decides whether every entry is fully fetched with FetchAll while the
                            // source session is still open; the Cast expects each entry on the
                            // page to implement it.
                            if((currentSensorFromDatabase.CreateSensorData() is IUseLaziness) == true)
                                dataEntries = dataEntries.Cast<IUseLaziness>().Select(x => x.FetchAll(sourceSession)).ToList();
                        }

                        using(ISession targetSession = Configuration.SessionFactoryTarget.OpenSession())
                        using(ITransaction transaction = targetSession.BeginTransaction(IsolationLevel.ReadCommitted))
                        {
                            foreach(SensorData item in dataEntries)
                            {
                                IUseLaziness lazyItem = item as IUseLaziness;

                                // Join-to-union: each item is cleaned up and passed to Save, which
                                // leaves the identifier to the target mapping, instead of
                                // Replicate, which copies the source id and throws on an existing
                                // id.
                                if(pMigrateFromJoinToUnion == true)
                                {
                                    item.CleanUp();

                                    // For lazy items the object from Downcast is written in place
                                    // of the item itself.
                                    if(lazyItem != null)
                                        targetSession.Save(dataType, lazyItem.Downcast);
                                    else
                                        targetSession.Save(dataType, item);
                                }
                                else
                                {
                                    if(lazyItem != null)
                                        targetSession.Replicate(dataType, lazyItem.Downcast, ReplicationMode.Exception);
                                    else
                                        targetSession.Replicate(dataType, item, ReplicationMode.Exception);
                                }
                            }

                            targetSession.Transaction.Commit();
                        }

                        // Progress moves forward by the number of rows actually read, so an empty
                        // last page adds nothing.
                        current += dataEntries.Count;
                        page++;
                        OnProgressChanged(max, current);
                    }
                    while(page <= dataRecordCount / cSensorDataPageSize);
                }

                OnStageChanged(MigrationStage.MigrateSensorData, ProgressListItemStates.Successful);
            }
            catch(Exception exception)
            {
                OnStageChanged(MigrationStage.MigrateSensorData, ProgressListItemStates.Failed, exception);   // pass exception to avoid thread deadlock issues!
                throw;
            }

            cLogger.Info(Properties.Resources.Log_MigratedSensorData);
        }

        /// <summary>
        /// Page size for the sensor data stage; it affects both the query size and how many
        /// transactions a sensor's data is split into.
        /// </summary>
        private const int cSensorDataPageSize = 500;
    }
}
