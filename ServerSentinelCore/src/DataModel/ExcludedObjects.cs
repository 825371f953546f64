/*
 * Excludes a sensor and each of its rules from the shared ConfiguredObjects exclusion lists for as
 * long as an instance lives, and undoes this in Dispose. Because one condition can belong to
 * several sensors, a static count per condition id records how many live instances excluded it. A
 * condition leaves its list only when that count falls to zero, while the sensor is removed
 * straight away.
 */
using System;
using System.Collections.Generic;
using Cysaren.DataModel.Conditions;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.Model;

namespace Cysaren.DataModel
{
    /// <summary>
    /// 'RAII' for the exclusion of a sensor together with its applied rules
    /// The IDisposable Pattern: Since the Condition instances may be referenced by multiple sensors, the 
    /// exclusion should be instance-based.
    /// See https://msdn.microsoft.com/de-de/library/System.IDisposable(v=vs.110).aspx
    /// </summary>
    public sealed class ExcludedObjects : IDisposable
    {
        private readonly Sensor m_Sensor;
        private readonly IList<Condition> m_AddedConditions = new List<Condition>();
        /// <summary>
        /// Shared by all instances and guarded by locking on itself, so concurrent constructors and
        /// Dispose calls keep counts and the condition list consistent.
        /// </summary>
        private static readonly Dictionary<long, int> s_ConditionRefCounts = new Dictionary<long, int>();

        public ExcludedObjects(Sensor pSensor)
        {
            m_Sensor = pSensor;

            ConfiguredObjects.Instance.SensorsExclusion.AddToExclusionList(pSensor);

            foreach (var condition in pSensor.Rules)
            {
                lock (s_ConditionRefCounts)
                {
                    ConfiguredObjects.Instance.ConditionExclusion.AddToExclusionList(condition);
                    // For an unseen id TryGetValue leaves count at 0, so the first exclusion
                    // stores 1 and a second one stores 2.
                    int count;
                    s_ConditionRefCounts.TryGetValue(condition.Id, out count);
                    s_ConditionRefCounts[condition.Id] = count + 1;
                }
                // Records the conditions actually counted, so Dispose releases exactly these even
                // if the sensor's rules change later.
                m_AddedConditions.Add(condition);
            }
        }
        
        public void Dispose()
        {
            ConfiguredObjects.Instance.SensorsExclusion.RemoveFromExclusionList(m_Sensor);

            foreach (var condition in m_AddedConditions)
            {
                lock (s_ConditionRefCounts)
                {
                    // Example: two sensors share condition 7, giving a count of 2; the first
                    // Dispose stores 1 and keeps it excluded, and the second removes it.
                    int count = s_ConditionRefCounts[condition.Id] - 1;
                    if (count > 0)
                    {
                        s_ConditionRefCounts[condition.Id] = count;
                        continue;
                    }
                    s_ConditionRefCounts.Remove(condition.Id);
                    ConfiguredObjects.Instance.ConditionExclusion.RemoveFromExclusionList(condition);
                }
            }
        }
    }
}
