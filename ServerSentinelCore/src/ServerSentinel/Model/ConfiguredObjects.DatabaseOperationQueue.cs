using Cysaren.DataModel.Database;
using Cysaren.DataModel.Service;
using Cysaren.ServerSentinel.Core.Sensors;
using log4net;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Windows.Threading;
using Cysaren.ServerSentinel.Core.Actions;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Utils;
using Cysaren.DataModel.CodeGeneration;

namespace Cysaren.ServerSentinel.Model
{
    public sealed partial class ConfiguredObjects : IDisposable, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Deletes the specified sensor data objects. These are deleted using the
        /// NHibernates deletion mechanism in order to address lazy objects correctly.
        /// </summary>
        /// <param name="pSession"></param>
        /// <param name="pSensorDataObjects"></param>
        /// <returns></returns>
        public static int SensorDataDeleteObjects(NHibernate.IStatelessSession pSession, List<SensorData> pSensorDataObjects)
        {
            int deletedObjects = 0;
            using (NHibernate.ITransaction transaction = pSession.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
            {
                foreach (SensorData sd in pSensorDataObjects)
                {
                    if (sd.Id == -1)
                    {
                        throw new NHibernate.StaleObjectStateException(sd.GetType().ToString(), sd);
                    }

                    // First delete active records ..
                    IMergeGenerator ima = sd as IMergeGenerator;
                    if (ima != null)
                    {
                        ima.DeleteEntries(pSession);
                    }

                    if (sd is ICompilerServiceGenerated)
                    {
                        // For this descendant we delete the object via its super class
                        var sdSuperClass = DataOperation.InstantiateType<SensorData>(sd.GetType().BaseType);

                        sdSuperClass.Id = sd.Id;
                        pSession.Delete(sdSuperClass);
                    }
                    else
                    {
                        IUseLaziness usesLazyness = sd as IUseLaziness;
                        if (usesLazyness != null)
                        {
                            // Lazyness hides the actual type. We thus use the underlying real type to 
                            // persist correctly.
                            pSession.Delete(usesLazyness.Downcast);
                        }
                        else
                        {
                            pSession.Delete(sd);
                        }
                    }

                    deletedObjects++;
                }

                try
                {
                    pSession.Transaction.Commit();
                }
                catch (NHibernate.StaleStateException e)
                {
                    logger.Error("SensorDataDeleteObjects: ", e);
                    pSession.Transaction.Rollback();
                    deletedObjects = 0;
                }
            }

            return deletedObjects;
        }

        public void AsyncDetermineAvailability(Sensor pSensor)
        {
            QueueDatabaseOperation(new DatabaseOperationDetermineSensorAvailability(pSensor, UiDispatcher));
        }

        public void AsyncDetermineLastCheckTimeAndStatus(Sensor pSensor)
        {
            QueueDatabaseOperation(new DatabaseOperationDetermineSensorLastCheckTimeAndStatus(pSensor, UiDispatcher));
        }

        public void QueueDatabaseOperation(DatabaseOperation pOperation)
        {
            QueueDatabaseOperation (pOperation, -1);
        }
      
        private void QueueDatabaseOperation(DatabaseOperation pOperation,int pQueuePosition)
        {
            if (pOperation == null) { throw new ArgumentNullException("Parameter 'pOperation' of method 'ConfiguredObjects.QueueDatabaseOperation' must not be NULL."); }

            bool lockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(DatabaseOperationsToBePerformed, ref lockTaken);
                if (pQueuePosition <= 0)
                {
                    DatabaseOperationsToBePerformed.Add(pOperation);
                }
                else
                {
                    if (pQueuePosition < DatabaseOperationsToBePerformed.Count)
                    {
                        DatabaseOperationsToBePerformed.Insert(pQueuePosition, pOperation);
                    }
                    else
                    {
                        DatabaseOperationsToBePerformed.Add(pOperation);    
                    }
                }
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(DatabaseOperationsToBePerformed);
                }
            }
            this.WakeupThread();
        }

        #region Observer Methods 
        private void OnSensorCollectionChanged(Object pSender, NotifyCollectionChangedEventArgs pArgs)
        {
            if (m_IgnoreCollectionChangeEvents)
            {
                return;
            }

            bool lockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(m_LockSensorCollectionChange, ref lockTaken);

                switch (pArgs.Action)
                {
                    case NotifyCollectionChangedAction.Add:
                        if (SuppresChangeEvent)
                        {
                            break;
                        }

                        logger.InfoFormat("# OnSensorCollectionChanged(): has been executed on the UI with '{0}' newly created objects", pArgs.NewItems.Count);
                        foreach (Sensor sensor in pArgs.NewItems)
                        {
                            DatabaseOperationSaveSensor operation = new DatabaseOperationSaveSensor(sensor, SensorsDictionary);
                            operation.OperationCompleted = delegate
                            {
                            };

                            // When the task here finishes then the object still might not be
                            // updated. Since the serve thread is responsible for all database access
                            // we schedule that here as well
                            lock (DatabaseOperationsToBePerformed)
                            {
                                DatabaseOperationsToBePerformed.Add(operation);
                            }
                        }
                        break;
                    case NotifyCollectionChangedAction.Remove:
                    {
                        // Delete all objects that should be deleted - we inform the server about
                        // the deleted objects by adding a delete operation to the database operation
                        // queue. The serve is responsible for performing these delete operations.
                        DatabaseOperationDeleteSensor operation;
                        lock (DatabaseOperationsToBePerformed)
                        {
                            foreach (Sensor remoteObject in pArgs.OldItems)
                            {
                                remoteObject.PropertyChanged -= SensorPropertyChangedHandler;

                                operation = new DatabaseOperationDeleteSensor(remoteObject, SensorsDictionary);
                                DatabaseOperationsToBePerformed.Add(operation);
                            }
                        }
                        this.WakeupThread();
                        break;
                    }

                    case NotifyCollectionChangedAction.Replace:
                    {
                        logger.Error("No support for replace yet.....");
                        break;
                    }
                    case NotifyCollectionChangedAction.Reset:
                    {
                        logger.Error("No support for collection reset.");
                        break;
                    }
                }
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(m_LockSensorCollectionChange);
                }
            }
        }

        private void OnConditionCollectionChanged(Object pSender, NotifyCollectionChangedEventArgs pArgs)
        {
            logger.Debug("## OnConditionCollectionChanged: I have been executed on the UI ");
        }

        private void OnActionCollectionChanged(Object pSender, NotifyCollectionChangedEventArgs pArgs)
        {
            if (m_IgnoreActionCollectionChangeEvents)
            {
                return;
            }

            switch (pArgs.Action)
            {
                case NotifyCollectionChangedAction.Add:
                {
                    foreach(Core.Actions.Action action in pArgs.NewItems)
                    {    
                        lock (DatabaseOperationsToBePerformed) 
                        {
                            DatabaseOperationsToBePerformed.Add (new DatabaseOperationSaveAction (action, true));
                        }
                    }
                    
                    this.WakeupThread();
                    break;
                }
                case NotifyCollectionChangedAction.Remove:
                {
                    // Delete all objects that should be deleted - we inform the server about
                    // the deleted objects by adding a delete operation to the database operation
                    // queue. The serve is responsible for performing these delete operations.
                    lock (DatabaseOperationsToBePerformed)
                    {
                        foreach (Core.Actions.Action remoteObject in pArgs.OldItems)
                        {
                            DatabaseOperationDeleteAction operation = new DatabaseOperationDeleteAction (remoteObject,ActionsDictionary);
                            DatabaseOperationsToBePerformed.Add (operation);
                        }
                    }
                    this.WakeupThread();
                    break;
                }
                case NotifyCollectionChangedAction.Replace:
                {
                    logger.Error ("No support for replace yet.");
                    break;
                }
                case NotifyCollectionChangedAction.Reset:
                {
                    logger.Error ("No support for collection reset.");	
                    break;
                }
            }
        }

    #endregion 

        #region "Event Handlers"

		/// <summary>
		/// When the server database is updated, the update is also sent to the consumers of this class.
		/// So the consumers also have up to date information. When the database access thread updates the data
		/// then the updated objects are actualized here.
		/// </summary>
		/// <param name="pSender">The server thread which provides new or updated objects</param>
		/// <param name="pArgs">The payload . here the client data and the updated list of objects</param>
        private void OnPerformDatabaseOperation(object pSender, DataEventArgs<DatabaseOperation> pArgs)
        {
            lock (DatabaseOperationsToBePerformed)
            {
                DatabaseOperationsToBePerformed.Add(pArgs.Data);

            }

            manualResetEvent.Set();
        }

        #endregion
    }
}
