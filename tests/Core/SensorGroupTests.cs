/*
 * Checks that a group's shown last check time follows the static comparer option (latest, average
 * or earliest of its sensors' times) and that LastCheckTime follows it too.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using Cysaren.DataModel.Management;
using Cysaren.DataModel.Sensors;
using Cysaren.ServerSentinel.Core.Sensors;
using Xunit;

namespace Cysaren.Tests.Core
{
    public class SensorGroupTests
    {
        [Fact]
        public void LastCheckTimeShowsTheLatestAverageOrEarliestCheckOfTheGroup()
        {
            // The two times are two hours apart, so their average falls on the hour between them.
            DateTime lEarly = new DateTime(2024, 5, 1, 10, 0, 0), lLate = new DateTime(2024, 5, 1, 12, 0, 0);
            var lGroup = new SensorGroup
            {
                Sensors = new ObservableCollection<Sensor> { new FileSensor { LastCheckTime = lEarly }, new FileSensor { LastCheckTime = lLate } },
                SensorGroups = new ObservableCollection<SensorGroup>()
            };
            // The comparer is a static option; it is saved here and restored in finally so later
            // tests see its earlier value.
            LastCheckTimeComparer lSaved = SensorGroupOptions.LastCheckTimeComparer;
            try
            {
                SensorGroupOptions.LastCheckTimeComparer = LastCheckTimeComparer.Latest;
                Assert.Equal(lLate.ToString(DateTimeFormatInfo.CurrentInfo), lGroup.LastCheckTimeString);
                SensorGroupOptions.LastCheckTimeComparer = LastCheckTimeComparer.Average;
                Assert.Equal(new DateTime(2024, 5, 1, 11, 0, 0).ToString(DateTimeFormatInfo.CurrentInfo), lGroup.LastCheckTimeString);
                SensorGroupOptions.LastCheckTimeComparer = LastCheckTimeComparer.Earliest;
                Assert.Equal(lEarly.ToString(DateTimeFormatInfo.CurrentInfo), lGroup.LastCheckTimeString);
                Assert.Equal(lEarly, lGroup.LastCheckTime);
            }
            finally
            {
                SensorGroupOptions.LastCheckTimeComparer = lSaved;
            }
        }
    }
}
