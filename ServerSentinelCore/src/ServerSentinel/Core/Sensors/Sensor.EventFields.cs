// The backing fields of the events that Sensor.CheckSettingsAndEvents.cs and Sensor.LifetimeAndAvailability.cs declare with explicit accessors.
using System;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.Editors;
using Cysaren.DataModel.Sensors;

namespace Cysaren.ServerSentinel.Core.Sensors
{
    public partial class Sensor
    {
        /// <summary>BeforeCheck.</summary>
        private EventHandler m_BeforeCheck;

        /// <summary>AfterCheck.</summary>
        private EventHandler<CheckEventArgs> m_AfterCheck;

        /// <summary>BeforePersist.</summary>
        private EventHandler<CheckEventArgs> m_BeforePersist;

        /// <summary>AfterPersistCheck.</summary>
        private EventHandler<CheckEventArgs> m_AfterPersistCheck;

        /// <summary>BeforeCondition.</summary>
        private EventHandler<ConditionEventArgs> m_BeforeCondition;

        /// <summary>AfterCondition.</summary>
        private EventHandler<ConditionEventArgs> m_AfterCondition;

        /// <summary>CreatedNewSensorData.</summary>
        private EventHandler m_CreatedNewSensorData;

        /// <summary>PropertyAvailabilityChanged.</summary>
        private EventHandler m_PropertyAvailabilityChanged;

        /// <summary>PropertySensorDataChanged.</summary>
        private EventHandler m_PropertySensorDataChanged;

        /// <summary>SettingsChanged.</summary>
        private SettingsChangedEventHandler m_SettingsChanged;
    }
}
