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
        private EventHandler fn;

        /// <summary>AfterCheck.</summary>
        private EventHandler<CheckEventArgs> fo;

        /// <summary>BeforePersist.</summary>
        private EventHandler<CheckEventArgs> fp;

        /// <summary>AfterPersistCheck.</summary>
        private EventHandler<CheckEventArgs> fq;

        /// <summary>BeforeCondition.</summary>
        private EventHandler<ConditionEventArgs> fr;

        /// <summary>AfterCondition.</summary>
        private EventHandler<ConditionEventArgs> fs;

        /// <summary>CreatedNewSensorData.</summary>
        private EventHandler ft;

        /// <summary>PropertyAvailabilityChanged.</summary>
        private EventHandler fu;

        /// <summary>PropertySensorDataChanged.</summary>
        private EventHandler fv;

        /// <summary>SettingsChanged.</summary>
        private SettingsChangedEventHandler fw;
    }
}
