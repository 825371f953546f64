/*
 * Decides whether a sensor's chosen numeric property is changing fast enough to need action, by
 * measuring its rate of change per second. ActionRequired reads a batch of earlier readings from
 * the database under a shared session lock. It takes the last element of that batch as the
 * baseline and the sensor's current reading as the end point, then divides the value difference by
 * the time between their check times. The rate is compared with Value according to Operator.
 * Missing data, a zero interval or an unparseable number yields false rather than an exception.
 */
using System;
using System.Collections.Generic;
using log4net;
using Cysaren.ServerSentinel.Core.Resources;
using NHibernate;
using Cysaren.ServerSentinel.GUI.HelperForms;
using System.Globalization;
using NHibernate.Mapping.Attributes;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.DataModel.Service;
using Cysaren.DataModel.Utils;
using Cysaren.TemplateEngine;
using System.ComponentModel;
using Cysaren.ServerSentinel.Core.Logging;

namespace Cysaren.DataModel.Conditions
{
    [JoinedSubclass(ExtendsType = typeof(Condition))]
    [Key(1, Column = "Condition_Id")]
    public class ConditionDerivation : ConditionSensorData
    {
        internal static readonly ILog logger = LogManager.GetLogger(typeof(ConditionDerivation));

        private int m_CountDelta;
        private ConditionDerivationOperator m_Operator;

        /// <summary>
        /// Number of extra stored readings to fetch beyond one: ActionRequired asks for 1 +
        /// CountDelta, so 0 requests a single persisted reading as the baseline.
        /// </summary>
        [Property]
        public virtual int CountDelta
        {
            get { return m_CountDelta; }
            set { m_CountDelta = value; }
        }
        
        /// <summary>
        /// Selects how the computed rate is compared with Value, and is stored through the
        /// ConditionDerivationOperatorType mapping type.
        /// </summary>
        [Property(TypeType = typeof(ConditionDerivationOperatorType))]
        [Description("The operator that is used to compare PropertyName and Value.")]
        [Category("2 ConditionSensorData")]
        public virtual ConditionDerivationOperator Operator
        {
            get { return m_Operator; }
            set { m_Operator = value; }
        }

        public override bool ActionRequired(Sensor pSensor, ConditionEventArgs pConditionEventArgs)
        {
            List<SensorData> lSensorDataLockedList;

            if (pSensor == null)
            {
                throw new ArgumentNullException("pSensor");
            }

            // Without a property name there is nothing to read from the sensor data, so the
            // condition logs a warning and reports that no action is needed.
            if (PropertyName == null)
            {
                logger.WarnFormat(CultureInfo.CurrentCulture, ActionNotificationNetSend.NotificationSentWithProblems, this.Name, this.Id, pSensor.Name, pSensor.Id);
                return false;
            }

            // get the earliest entry we can get from the database


            lSensorDataLockedList = null;
            // The shared session-access lock is held for the whole read, and the using blocks
            // release transaction, session and lock in reverse order even if the query throws.
            using (ISynchronizeSession sessionLock = WatchConfig.Instance.SessionAccess.Lock)
            {
                using (ISession session = WatchConfig.Instance.SessionFactory.OpenSession())
                {
                    using (NHibernate.ITransaction transaction = session.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
                    {
                        lSensorDataLockedList = pSensor.GetLastPersistedSensorData(session, 1 + CountDelta);

                        session.Transaction.Commit();
                    }
                    session.Close();
                }
            }


            // A null or empty result means there is no baseline to measure against, so no action
            // is reported.
            if (lSensorDataLockedList == null)
            {
                return false;
            }
            if (lSensorDataLockedList.Count == 0)
            {
                return false;
            }
            logger.InfoFormat("Evaluating derivation with operator {0} on property {1} against value {2}", Operator, PropertyName, Value);
            // The baseline is the last element of the fetched list, and the end point is the
            // sensor's in-memory current reading rather than a persisted one.
            SensorData lFirstSensorData = lSensorDataLockedList[lSensorDataLockedList.Count - 1];
            SensorData lLastSensorData = pSensor.SensorData;
            // The tick difference is divided by 10,000 ticks per millisecond and truncated to
            // whole milliseconds, so a gap of 9,999 ticks becomes 0 ms.
            long lLastFirstDiffInMilliSeconds = (lLastSensorData.CheckTime.Ticks - lFirstSensorData.CheckTime.Ticks) / TimeSpan.TicksPerMillisecond;
            
            String lFirstSensorDataValue = ReflectiveAccess.GetProperty(lFirstSensorData, PropertyName);
            String lLastSensorDataValue = ReflectiveAccess.GetProperty(lLastSensorData, PropertyName);

            try
            {
                // All three numbers are parsed with the current culture, so stored values and
                // Value must use its decimal separator; a failure lands in the catch blocks below
                // and yields false.
                double lFirstSensorDataValueParsed = Double.Parse(lFirstSensorDataValue, CultureInfo.CurrentCulture);
                double lLastSensorDataValueParsed = Double.Parse(lLastSensorDataValue, CultureInfo.CurrentCulture);
                double lValueDouble = Double.Parse(Value, CultureInfo.CurrentCulture);

                // seconds
                double lLastFirstSensorDataDiffInSeconds = lLastFirstDiffInMilliSeconds / 1000.0d;

                // Because the interval is in whole milliseconds, this only rejects a zero gap,
                // which would otherwise give an infinite or NaN rate.
                if (Math.Abs(lLastFirstSensorDataDiffInSeconds) < 0.001)
                {
                    logger.InfoFormat(LogFileLogger.Watch_SensorData_SmallestInterval, lLastFirstSensorDataDiffInSeconds);
                    return false;
                }
                // This is the rate per second: for example, value 10 at the baseline and 40
                // fifteen seconds later gives (40 - 10) / 15 = 2.
                double lResult = (lLastSensorDataValueParsed - lFirstSensorDataValueParsed) / lLastFirstSensorDataDiffInSeconds;

                // With a rate of 2 and Value 1.5, RISING is true and FALLING is false; CHANGING
                // compares magnitudes, so Value -3 gives |2| > 3, which is false.
                switch (Operator)
                {
                    case ConditionDerivationOperator.RISING:
                        return lResult > lValueDouble;
                    case ConditionDerivationOperator.FALLING:
                        return lResult < lValueDouble;
                    case ConditionDerivationOperator.CHANGING:
                        return Math.Abs(lResult) > Math.Abs(lValueDouble);
                    // An unknown operator is logged and falls through to the final return false.
                    default:
                        logger.WarnFormat(Cysaren.ServerSentinel.Core.Resources.ActionExecute.LogicalEvaluationFailed, Operator);
                        break;
                }
            }
            catch (FormatException lException)
            {
                logger.ErrorFormat(CultureInfo.CurrentCulture, Cysaren.ServerSentinel.Core.Resources.SensorLoadFromXml.MissingCondition, this.Id, pSensor.Name, pSensor.Id, lException.Message);
                return false;            
            }
            catch (OverflowException lException)
            {
                logger.ErrorFormat(CultureInfo.CurrentCulture, SensorFileReference.MissingCondition, this.Id, pSensor.Name, pSensor.Id, lException.Message);
                return false;
            }
            return false;
        }


        /// <summary>
        /// Returns an empty description whatever the message or sensor data type.
        /// </summary>
        public override string GetHumanReadableDescription(string pMessage, Type sensorDataType)
        {
            return String.Empty;
        }
    }
}
