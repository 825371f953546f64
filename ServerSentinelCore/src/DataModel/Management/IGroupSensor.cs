using System;
using System.Drawing;
using Cysaren.DataModel.Sensors;
using NHibernate;

namespace Cysaren.DataModel.Management
{
    /// <summary>
    /// An item of the sensor tree: a sensor or a sensor group.
    /// </summary>
    public interface IGroupSensor
    {
        long Id { get; set; }

        string Name { get; set; }

        SensorGroup ParentGroup { get; set; }

        string LastResultString { get; }

        ActiveStates ActiveState { get; set; }

        Image LastResultImage { get; }

        DateTime? LastCheckTime { get; }

        double? Availability { get; }

        CheckResult Check();

        bool RefreshStatus(ISession pSession);

        void ReplaceItem(IGroupSensor pReplacedSensor, IGroupSensor pReplaceSensor);
    }
}
