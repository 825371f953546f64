/*
 * Answers per-sensor questions from stored sensor data through NHibernate and formats sensor
 * values for display. The three Determine methods first resolve the entity name of the sensor's
 * data class. They cache it per sensor type in a shared concurrent dictionary, then query only
 * rows whose DataOrigin is the given sensor, inside a read-committed transaction. A second cache
 * holds, per type, the properties marked with ImportantPropertyAttribute. The other members build
 * template variable markers, save the notification item for an action, and turn a millisecond
 * check interval into localized text.
 */
using Iesi.Collections.Generic;
using Cysaren.DataModel.CodeGeneration;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.Management;
using Cysaren.DataModel.Service;
using Cysaren.DataModel.UserControls;
using Cysaren.DataModel.Utils;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Core.Actions;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.Model;
using log4net;
using NHibernate;
using NHibernate.Criterion;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Linq.Expressions;
using Cysaren.DataModel.Attributes;

namespace Cysaren.DataModel.Sensors
{
    public static class SensorHelper
    {
        /// <summary>
        /// Internal, so other classes in the assembly can log through it too; here it records query
        /// durations and failed notification saves.
        /// </summary>
        internal static readonly ILog logger = LogManager.GetLogger(typeof(SensorHelper));
        /// <summary>
        /// Per-type cache for GetShortSensorProperties, created on first access through
        /// ShortSensorDictionary.
        /// </summary>
        private static ConcurrentDictionary<Type, IList<PropertyInfo>> m_ShortSensorDictionary;
        /// <summary>
        /// Maps a concrete sensor type to the NHibernate entity name of its sensor data class; it
        /// is filled by whichever Determine method first sees that sensor type and read by all
        /// three.
        /// </summary>
        private static ConcurrentDictionary<Type, string> m_SensorDataDictionary;

        public static IList<PropertyInfo> GetShortSensorProperties(Type pType)
        {
            // GetOrAdd runs the reflection only for types not yet cached, though
            // ConcurrentDictionary may run the factory more than once under contention. Sorting by
            // Name gives callers a stable order, since GetProperties guarantees none.
            return ShortSensorDictionary.GetOrAdd(pType, (type) =>
                type.GetProperties()
                    .Where(x => null != x.GetAttribute<ImportantPropertyAttribute>())
                    .OrderBy(x => x.Name)
                    .ToList());
        }

        private static ConcurrentDictionary<Type, IList<PropertyInfo>> ShortSensorDictionary
        {
            get
            {
                if (m_ShortSensorDictionary == null)
                    m_ShortSensorDictionary = new ConcurrentDictionary<Type, IList<PropertyInfo>>();
                return m_ShortSensorDictionary;
            }
        }

        public static string SensorShortHTMLVariableName
        {
            get
            {
                // Wraps the configured overview label in the template engine's begin and end
                // markers so it can be placed into a template as a variable.
                return TemplateEngineWrapper.TemplateEngine.VariableMarkerBegin + RegistrySettings.SensorOverviewLabel
                    + TemplateEngineWrapper.TemplateEngine.VariableMarkerEnd;
            }
        }

        public static string HTMLVariableName
        {
            get
            {
                // Same marker wrapping as SensorShortHTMLVariableName, but around the fixed name
                // "sensor".
                return TemplateEngineWrapper.TemplateEngine.VariableMarkerBegin + "sensor" +
                    TemplateEngineWrapper.TemplateEngine.VariableMarkerEnd;
            }
        }

        private static ConcurrentDictionary<Type, string> SensorDataDictionary
        {
            get
            {
                if (m_SensorDataDictionary == null)
                    m_SensorDataDictionary = new ConcurrentDictionary<Type, string>();
                return m_SensorDataDictionary;
            }
        }

        /// <summary>
        /// Returns the share of the sensor's stored data rows whose status is OK, a value from 0 to
        /// 1. It yields 0 when there is no session, no rows or no OK rows.
        /// </summary>
        public static double DetermineAvailability(ISession pSession, Sensor pSensor)
        {
            if (null == pSession)
                return 0.0D;
            // Inactive sensors are not queried; their stored Availability is returned, or 0 when
            // none is set.
            if (!pSensor.Active)
            {
                if (!pSensor.Availability.HasValue)
                    return 0.0D;
                return pSensor.Availability.GetValueOrDefault();
            }

            var lSensor = pSensor;
            var lType = lSensor.GetType();
            // Requires pSensor.SensorData to be non-null here. If the data object's base type
            // implements IGenerateSubClassInterface, the mapping is looked up for that base type;
            // otherwise it is looked up for the runtime type itself.
            if (!SensorDataDictionary.ContainsKey(lType))
            {
                if (typeof(IGenerateSubClassInterface).IsAssignableFrom(lSensor.SensorData.GetType().BaseType))
                    SensorDataDictionary.TryAdd(lType, WatchConfig.Instance.CurrentConfiguration.GetClassMapping(lSensor.SensorData.GetType().BaseType).EntityName);
                else
                    SensorDataDictionary.TryAdd(lType, WatchConfig.Instance.CurrentConfiguration.GetClassMapping(lSensor.SensorData.GetType()).EntityName);
            }

            var lStartTime = Environment.TickCount;

            Dictionary<SensorStatus, int> lStatusCounts;
            using (var lTransaction = pSession.BeginTransaction(IsolationLevel.ReadCommitted))
            {
                // Groups the sensor's rows by StatusFlag and counts each group, so each entry maps
                // a status to its row count.
                lStatusCounts = pSession.QueryOver<SensorData>(SensorDataDictionary[lType])
                    .Where(sa => sa.DataOrigin.Id == lSensor.Id).SelectList(list => list
                        .SelectGroup(sa => sa.StatusFlag)
                        .SelectCount(sa => sa.StatusFlag))
                    .List<object[]>()
                    .ToDictionary(x => (SensorStatus)x[0], x => (int)x[1]);
            }
            logger.DebugFormat("Availability of '{0}' determined in {1}ms", lSensor.Name, (Environment.TickCount - lStartTime));

            if (lStatusCounts.Count == 0)
                return 0.0D;
            if (!lStatusCounts.ContainsKey(SensorStatus.OK))
                return 0.0D;

            // The double cast avoids integer division. For example, OK 90, Warning 5 and Error 5
            // give 90 / 100 = 0.9.
            return (double)lStatusCounts[SensorStatus.OK] / lStatusCounts.Sum(x => x.Value);
        }

        #region Last Check Time

        /// <summary>
        /// Sets the sensor's LastCheckTime to the newest stored CheckTime and returns true. It
        /// returns false, leaving the sensor unchanged, when the sensor is inactive or has no data.
        /// </summary>
        public static bool DetermineLastCheckTime(ISession pSession, Sensor pSensor)
        {
            if (!pSensor.Active)
                return false;

            var lSensor = pSensor;
            var lType = lSensor.GetType();
            if (!SensorDataDictionary.ContainsKey(lType))
            {
                if (typeof(IGenerateSubClassInterface).IsAssignableFrom(lSensor.SensorData.GetType().BaseType))
                    SensorDataDictionary.TryAdd(lType, WatchConfig.Instance.CurrentConfiguration.GetClassMapping(lSensor.SensorData.GetType().BaseType).EntityName);
                else
                    SensorDataDictionary.TryAdd(lType, WatchConfig.Instance.CurrentConfiguration.GetClassMapping(lSensor.SensorData.GetType()).EntityName);
            }

            var lStartTime = Environment.TickCount;
            DateTime lDateTime;

            using (var lTransaction = pSession.BeginTransaction(IsolationLevel.ReadCommitted))
            {
                // Sorting descending and taking one row fetches only the newest CheckTime. With no
                // rows, SingleOrDefault<DateTime> yields DateTime.MinValue.
                lDateTime = pSession.QueryOver<SensorData>(SensorDataDictionary[lType])
                    .Where(sa => sa.DataOrigin.Id == lSensor.Id)
                    .OrderBy(sa => sa.CheckTime).Desc()
                    .Select(sa => sa.CheckTime)
                    .Take(1)
                    .SingleOrDefault<DateTime>();
            }
            logger.DebugFormat("Last Check Time of '{0}' determined in {1}ms", lSensor.Name, (Environment.TickCount - lStartTime));

            // DateTime.MinValue is read as having no data, so a row that really stored that value
            // is treated the same way.
            if (lDateTime == DateTime.MinValue)
                return false;
            lSensor.LastCheckTime = lDateTime;
            return true;
        }

        #endregion

        /// <summary>
        /// Determines the check time and the status of the last sensor data stored for the sensor.
        /// </summary>
        /// <returns><c>true</c> if the sensor has stored sensor data; otherwise, <c>false</c> and the arguments are left as they are.</returns>
        public static bool DetermineLastCheckTimeAndStatus(ISession pSession, Sensor pSensor, ref DateTime pCheckTime, ref SensorStatus? pStatus)
        {
            // Unlike the other Determine methods, this one does not check Active. When SensorData
            // is null, it resolves the entity name from a freshly created sensor data object
            // instead.
            var lSensor = pSensor;
            var lType = lSensor.GetType();
            if (!SensorDataDictionary.ContainsKey(lType))
            {
                var lSensorDataType = (lSensor.SensorData ?? lSensor.CreateSensorData()).GetType();
                if (typeof(IGenerateSubClassInterface).IsAssignableFrom(lSensorDataType.BaseType))
                    SensorDataDictionary.TryAdd(lType, WatchConfig.Instance.CurrentConfiguration.GetClassMapping(lSensorDataType.BaseType).EntityName);
                else
                    SensorDataDictionary.TryAdd(lType, WatchConfig.Instance.CurrentConfiguration.GetClassMapping(lSensorDataType).EntityName);
            }

            object[] lRow;

            using (var lTransaction = pSession.BeginTransaction(IsolationLevel.ReadCommitted))
            {
                // Projects the newest row's CheckTime and StatusFlag into an object array.
                // SingleOrDefault gives null when the sensor has no rows.
                lRow = pSession.QueryOver<SensorData>(SensorDataDictionary[lType])
                    .Where(sa => sa.DataOrigin.Id == lSensor.Id)
                    .OrderBy(sa => sa.CheckTime).Desc()
                    .Select(sa => sa.CheckTime, sa => sa.StatusFlag)
                    .Take(1)
                    .SingleOrDefault<object[]>();
            }

            if (lRow == null)
                return false;

            // The positions follow the Select order: index 0 is the check time and index 1 is the
            // status.
            pCheckTime = (DateTime)lRow[0];
            pStatus = (SensorStatus)lRow[1];
            return true;
        }

        /// <summary>
        /// Saves the action's existing NotificationItem if it has one. Otherwise it builds a
        /// NotificationItemAction whose message is the ActionNotification message, or the action
        /// name for other actions. Its subject is the email subject, or empty for non-email
        /// actions.
        /// </summary>
        public static void HandleActionNotificationItem(Cysaren.ServerSentinel.Core.Actions.Action pAction,
            Sensor pSensor, Condition pCondition)
        {
            NotificationItem lNotificationItem;
            if (pAction.NotificationItem == null)
            {
                var lActionNotification = pAction as ActionNotification;
                var lActionMail = pAction as ActionNotificationEmail;

                var lNotificationMessage = lActionNotification == null
                    ? pAction.Name
                    : lActionNotification.Message;
                var lNotificationSubject = lActionMail == null
                    ? string.Empty
                    : lActionMail.Subject;
                lNotificationItem = new NotificationItemAction(
                    lNotificationMessage,
                    lNotificationSubject,
                    pSensor,
                    pCondition,
                    pAction);
            }
            else
                lNotificationItem = pAction.NotificationItem;
            
            // Only HibernateException is caught and logged; the method then returns normally. Any
            // other exception from Save reaches the caller.
            try
            {
                lNotificationItem.Save();
            }
            catch (HibernateException lEx)
            {
                logger.ErrorFormat("Failed to save NotificationItem '{0}' '{1}' because '{2}'",
                    lNotificationItem.NotificationMessage,
                    lNotificationItem.Id,
                    lEx.Message);
                logger.Debug(lEx.StackTrace);
            }
        }

        /// <summary>
        /// Formats a CheckInterval for displaying
        /// </summary>
        /// <param name="pValue">the CheckInterval in milliseconds</param>
        /// <returns>A formatted string</returns>
        public static string FormatCheckInterval(object pValue)
        {
            var lOut = string.Empty;
            // Only a boxed long converts here; a boxed int or any other type gives null, just as a
            // null argument does, and returns an empty string.
            var lCheckInterval = pValue as long?;

            if (lCheckInterval == null)
                return string.Empty;
            // A negative interval is shown as the resource text for an undefined value.
            if (lCheckInterval < 0)
                return Cysaren.ServerSentinel.Core.Properties.Resources.CommonUndefinedValue;

            var lTimeSpan = TimeSpan.FromMilliseconds(lCheckInterval.Value);
            // The largest nonzero unit picks the format. For example, 90,061,000 ms is 1 day 1 h 1
            // min 1 s, so the Days format gets 1, 1, 1, 1. 5,400,000 ms gives the Hours format
            // with 1, 30, 0. Values under one second, zero included, such as 500, fall through to
            // the milliseconds format with the raw number.
            if (lTimeSpan.Days > 0)
                lOut = string.Format(CultureInfo.CurrentCulture, Cysaren.ServerSentinel.Core.Properties.Resources.ActionNotificationNetSend_SensorCheckIntervalValue_Days,
                    lTimeSpan.Days, lTimeSpan.Hours, lTimeSpan.Minutes, lTimeSpan.Seconds);
            else if (lTimeSpan.Hours > 0)
                lOut = string.Format(CultureInfo.CurrentCulture, Cysaren.ServerSentinel.Core.Properties.Resources.ActionNotificationNetSend_SensorCheckIntervalValue_Hours,
                    lTimeSpan.Hours, lTimeSpan.Minutes, lTimeSpan.Seconds);
            else if (lTimeSpan.Minutes > 0)
                lOut = string.Format(CultureInfo.CurrentCulture, Cysaren.ServerSentinel.Core.Properties.Resources.ActionNotificationNetSend_SensorCheckIntervalValue_Minutes,
                    lTimeSpan.Minutes, lTimeSpan.Seconds);
            else if (lTimeSpan.Seconds > 0)
                lOut = string.Format(CultureInfo.CurrentCulture, Cysaren.ServerSentinel.Core.Properties.Resources.ActionNotificationNetSend_SensorCheckIntervalValue_Seconds,
                    lTimeSpan.Seconds);
            else
                lOut = string.Format(CultureInfo.CurrentCulture, Cysaren.ServerSentinel.Core.Properties.Resources.Sensor_CheckInterval_ValueMilliseconds, lCheckInterval);

            return lOut;
        }
    }
}
