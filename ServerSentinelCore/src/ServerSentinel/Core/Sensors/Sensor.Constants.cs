// Static values of Sensor that its subclasses and the actions use.
using System;

namespace Cysaren.ServerSentinel.Core.Sensors
{
    public partial class Sensor
    {
        /// <summary>The table of the conditions, which the schema migration extends.</summary>
        public const string cPropertyAssociatedConditions = "Conditions";
        

        /// <summary>The name of this computer, the default target of messages to the local machine.</summary>
        public static readonly string sm_ComputerName = Environment.MachineName;
    }
}
