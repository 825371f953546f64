/*
 * Adds support routines to Sensor: reading its newest stored records, resetting its identity, and
 * copying it to a sensor of the same type together with its rules. It also limits how often stored
 * status is reloaded, registers schema migration entries and builds a text listing of its
 * properties. RefreshStatus keeps m_LastRefresh and m_Delay between calls, and these two fields
 * set when the next reload may happen.
 */
namespace Cysaren.ServerSentinel.Core.Sensors
{
    using Cysaren;
    using Cysaren.DataModel;
    using Cysaren.DataModel.Attributes;
    using Cysaren.DataModel.CodeGeneration;
    using Cysaren.DataModel.Conditions;
    using Cysaren.DataModel.Database;
    using Cysaren.DataModel.DbSettings;
    using Cysaren.DataModel.Interfaces;
    using Cysaren.DataModel.Management;
    using Cysaren.DataModel.Service;
    using Cysaren.DataModel.Sensors;
    using Cysaren.DataModel.UserControls;
    using Cysaren.DataModel.Utils;
    using Cysaren.ServerSentinel.Core.Actions;
    using Cysaren.ServerSentinel.Core.Management;
    using Cysaren.ServerSentinel.Core.Utils;
    using Cysaren.TemplateEngine;
    using log4net;
    using NHibernate;
    using NHibernate.Criterion;
    using NHibernate.SqlTypes;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Data;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;

    public partial class Sensor : ExecutionTask, IActivatable, ITimestamped, IDescriptive, IValidateSettings, Cysaren.DataModel.Management.IGroupSensor, INotifyPropertyChanged
    {
        /// <summary>
        /// Uses a cached query object for the record type. The two nulls are passed as the middle
        /// arguments and pNumber limits the count. Records that use laziness are fully loaded with
        /// FetchAll before they are returned, and objects that are not SensorData are skipped.
        /// </summary>
        protected virtual List<SensorData> GetLastPersistedSensorData(ISession pSession, int pNumber, Type pSensorDataType)
        {
            List<SensorData> result = new List<SensorData>();
            try
            {
                IQuerySensorData iQuerySensorData = QuerySensorData.CachedFactory(pSensorDataType);
                foreach (object queriedItem in iQuerySensorData.QuerySensorData(pSession, this, null, null, pNumber))
                {
                    SensorData item = queriedItem as SensorData;
                    if (item == null)
                    {
                        continue;
                    }
                    IUseLaziness lazyItem = item as IUseLaziness;
                    if (lazyItem != null)
                    {
                        result.Add(lazyItem.FetchAll());
                    }
                    else
                    {
                        result.Add(item);
                    }
                }
            }
            catch (Exception exception)
            {
                logger.ErrorFormat(CultureInfo.CurrentCulture, exception.Message, new object[0]);
                // After a code generation failure, errors are swallowed and the records read so
                // far are returned; otherwise the exception propagates.
                if (!CodeGenerator.CodeGenerationExceptionOccured)
                {
                    throw;
                }
                return result;
            }
            return result;
        }

        /// <summary>
        /// Id -1, Version 0 and a new GUID make the object count as unsaved and distinct from the
        /// one it came from.
        /// </summary>
        public virtual void CleanUp()
        {
            base.Id = -1L;
            base.Version = 0;
            this.GUID = Guid.NewGuid();
        }

        /// <summary>
        /// Checks run in order: same reference, then null, then exact runtime type, so a subclass
        /// instance is rejected.
        /// </summary>
        public virtual void CopyTo(Sensor pDestinationSensor)
        {
            if (object.ReferenceEquals(this, pDestinationSensor))
            {
                throw new ArgumentException("The destination sensor must not be the source sensor.", "pDestinationSensor");
            }
            if (pDestinationSensor == null)
            {
                throw new ArgumentNullException("pDestinationSensor");
            }
            if (!pDestinationSensor.GetType().Equals(base.GetType()))
            {
                throw new ArgumentException("The destination sensor must be of the same type as the source sensor.", "pDestinationSensor");
            }
            // Both sensors are locked, source first, for the whole copy.
            lock (this)
            {
                lock (pDestinationSensor)
                {
                    // After the shallow copy, the destination gets a new identity and cleared
                    // runtime status. It also gets its own Rules collection, so it does not share
                    // the source's collection.
                    DataOperation.ShallowCopyObject<Sensor>(this, pDestinationSensor);
                    pDestinationSensor.Id = -1L;
                    pDestinationSensor.ResetAvailability();
                    pDestinationSensor.LastStatus = null;
                    pDestinationSensor.LastCheckTime = null;
                    pDestinationSensor.Rules = new ObservableCollection<Condition>();
                    foreach (Condition condition in this.Rules)
                    {
                        Condition currentRule = condition;
                        // Each rule is cloned as its own runtime type with Id -1. Its action list
                        // is cleared and refilled with the same action objects, so the actions are
                        // shared and not copied.
                        Condition copiedRule = DataOperation.InstantiateType<Condition>(currentRule.GetType());
                        DataOperation.ShallowCopyObject<Condition>(currentRule, copiedRule);
                        copiedRule.AssociatedActionsClear();
                        foreach (Cysaren.ServerSentinel.Core.Actions.Action action in currentRule.AssociatedActions)
                        {
                            copiedRule.AssociatedActions.Add(action);
                        }
                        copiedRule.Id = -1L;
                        pDestinationSensor.Rules.Add(copiedRule);
                    }
                }
            }
        }

        public virtual void ReplaceItem(Cysaren.DataModel.Management.IGroupSensor pReplacedSensor, Cysaren.DataModel.Management.IGroupSensor pReplaceSensor)
        {
        }

        /// <summary>
        /// Returns true when stored status was reloaded and counts as fresh. Returns false while
        /// the wait window has not passed, or when no newer check was found for a sensor with an
        /// interval above 10 s.
        /// </summary>
        public virtual bool RefreshStatus(ISession pSession)
        {
            DateTime now = DateTime.Now;
            TimeSpan checkInterval = this.CheckIntervalTimeSpan;
            // The wait window is the check interval plus m_Delay; with a 60 s interval and a 2 s
            // delay, a reload happens at most every 62 s.
            TimeSpan refreshInterval = checkInterval.Add(this.m_Delay);
            if (this is IEventbasedSensor)
            {
                refreshInterval = TimeSpan.FromMinutes(1.0);
            }
            if ((now - this.m_LastRefresh) < refreshInterval)
            {
                return false;
            }
            DateTime? previousCheck = this.LastCheckTime;
            // Without a previous check time, MinValue makes any check time found count as newer.
            DateTime previousCheckTime = previousCheck.HasValue ? previousCheck.GetValueOrDefault() : DateTime.MinValue;
            this.DetermineSyncAvailabilityLastCheckTimeAndStatus(pSession);
            if (this is IEventbasedSensor)
            {
                this.m_LastRefresh = now;
                this.m_Delay = TimeSpan.FromSeconds(2.0);
                return true;
            }
            DateTime? currentCheck = this.LastCheckTime;
            if (currentCheck.HasValue && (currentCheck.GetValueOrDefault() > previousCheckTime))
            {
                // The window is measured from the check time itself rather than from now, and the
                // back-off returns to 2 s.
                this.m_LastRefresh = this.LastCheckTime.Value;
                this.m_Delay = TimeSpan.FromSeconds(2.0);
                return true;
            }
            // With no newer check, the delay doubles while it is under 300 s: starting at 2 s it
            // goes 4, 8, …, 256, 512 and then stays at 512.
            if (this.CheckIntervalTimeSpan.TotalSeconds > 10.0)
            {
                if (this.m_Delay.TotalSeconds < 300.0)
                {
                    this.m_Delay = this.m_Delay.Add(this.m_Delay);
                }
                this.m_LastRefresh = now;
                return false;
            }
            // Sensors with an interval of 10 s or less report true even when no newer check was
            // found.
            this.m_LastRefresh = now;
            this.m_Delay = TimeSpan.FromSeconds(2.0);
            return true;
        }

        [Description("Migrates the database schema to the most current version")]
        public static void MigrateSchema(IConfigureNHibernate pIConfigureNHibernate, ISession pSession)
        {
            // Every entry uses the same first key. The method stops if either of the first two
            // calls returns false, and the results of the last four calls are ignored. The final
            // column is binary with a size of 0x100000, which is 1,048,576.
            if (!pIConfigureNHibernate.CreateIfNotExists(pSession, "Puppy:CreatedIn:Version:3.2.2", "Str:MigrateSchemaColumn_Int32", new SqlType(DbType.Int32)))
            {
                return;
            }
            if (!pIConfigureNHibernate.CreateIfNotExists(pSession, "Puppy:CreatedIn:Version:3.2.2", "Str:MigrateWindowsNTEventSensorLastTimeProcessed", new SqlType(DbType.String)))
            {
                return;
            }
            pIConfigureNHibernate.CreateIfNotExists(pSession, "Puppy:CreatedIn:Version:3.2.2", "Str:MigrateHardwareSensor_CheckIntervalAsTimespanPropertyName", new SqlType(DbType.String));
            pIConfigureNHibernate.CreateIfNotExists(pSession, "Puppy:CreatedIn:Version:3.2.2", "Str:MigrateSchemaColumn_Boolean", new SqlType(DbType.Boolean));
            pIConfigureNHibernate.CreateIfNotExists(pSession, "Puppy:CreatedIn:Version:3.2.2", "Str:MigrateSchemaColumn_String", new SqlType(DbType.String));
            pIConfigureNHibernate.CreateIfNotExists(pSession, "Puppy:CreatedIn:Version:3.2.2", "Str:MigrateWindowsNTEventSensor_InsertionStringIndices", new SqlType(DbType.Binary, 0x100000));
        }

        /// <summary>
        /// Lists the properties sorted by name, keeping only those with a TemplateEngineSource
        /// attribute, Always visibility and a non-empty formatted value. Each one becomes a line of
        /// the form "DisplayName: value" ending in a newline, and the result is an empty string
        /// when no property qualifies.
        /// </summary>
        public override string ToString()
        {
            string result = string.Empty;
            using (IEnumerator<PropertyInfo> enumerator = base.GetType().GetProperties().OrderBy(x => x.Name).GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    PropertyInfo property = enumerator.Current;
                    string line = string.Empty;
                    TemplateEngineSourceAttribute attribute = TemplateEngineSourceAttribute.FindTemplateEngineSourceAttribute(property);
                    if (attribute == null)
                    {
                        continue;
                    }
                    if (!VisibilityAttribute.CheckForVisibility(property, Visibility.Always))
                    {
                        continue;
                    }
                    string value = TemplateEngineWrapper.GetFormattedValue(property, this).ToString();
                    if (string.IsNullOrEmpty(value))
                    {
                        continue;
                    }
                    line = ResourceHelper.GetDisplayName(property) + ": " + value;
                    result = (result + line) + Environment.NewLine;
                }
            }
            return result;
        }
    }
}
