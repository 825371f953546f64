/*
 * The core's performance counter sensor (ServerSentinelCore) on this machine's counters, under the host name its editor proposes
 * (the machine name), and on a host that cannot be reached.
 */
using System;
using Cysaren.DataModel.Sensors;
using Cysaren.ServerSentinel.Core.Sensors;
using Xunit;

namespace Cysaren.Tests.CoreSensors
{
    public class PerformanceCounterSensorTests
    {
        [Fact]
        public void PerformanceCounterSensorReadsThisMachineByNameAndWarnsOfAnUnreachableHost()
        {
            var lSensor = new PerformanceSensor { MachineName = Environment.MachineName, CategoryName = "Mono Memory", CounterName = "Available Physical Memory", InstanceName = string.Empty };
            Assert.Equal(SensorStatus.OK, lSensor.Check().Status);
            Assert.True(lSensor.PerformanceCounterSensorData.Result > 0);

            lSensor.MachineName = "unreachable.invalid";
            Assert.Equal(SensorStatus.WARNING, lSensor.Check().Status);
        }
    }
}
