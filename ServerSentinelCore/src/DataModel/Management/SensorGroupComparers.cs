// How a sensor group sums up a value of its sensors (see SensorGroupOptions).
namespace Cysaren.DataModel.Management
{
    /// <summary>How the availability of a group is built from its sensors.</summary>
    public enum AvailabilityComparer
    {
        Average,
        Greatest,
        Smallest,
    }

    /// <summary>How a text value (type, target) of a group is built from its sensors.</summary>
    public enum TypeComparer
    {
        Common,
        Concat,
        OnlyIfSingleton,
    }

    /// <summary>How the check interval of a group is built from its sensors.</summary>
    public enum CheckIntervalComparer
    {
        Average,
        Greatest,
        Smallest,
        Common,
        OnlyIfUnique,
    }

    /// <summary>How the last check time of a group is built from its sensors.</summary>
    public enum LastCheckTimeComparer
    {
        Average,
        Latest,
        Earliest,
    }
}
