using Cysaren.ServerSentinel.Model;

namespace Cysaren.ServerSentinel.GUI.UserControls
{
    /// <summary>
    /// Names of the filter properties of <see cref="ConfiguredObjects"/> whose change the filter controls follow.
    /// </summary>
    internal static class SensorControlRegistry
    {
        internal const string ChangedIsFilterActive = ConfiguredObjects.cPropertyIsFilterActive;
        internal const string ChangedFilterProperty = ConfiguredObjects.cPropertyFilterProperty;
        internal const string ChangedFilterOperator = ConfiguredObjects.cPropertyFilterOperator;
        internal const string ChangedFilterValue = ConfiguredObjects.cPropertyFilterValue;
    }
}
