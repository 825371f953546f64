namespace Cysaren.ServerSentinel.GUI.Components
{
    /// <summary>
    /// Fixed texts of the sensor tree: group header formats ({0} group name, {1} item count) and messages.
    /// </summary>
    internal static class StringResources
    {
        internal const string cGroupWithItemCountFormat = "{0} [{1} ";
        internal const string cGroupWithItemCountFormat2 = "s]";
        internal const string cGroupWithItemCountSingularFormat = "{0} [{1} ";
        internal const string cGroupWithItemCountSingularFormat2 = "]";
        internal const string TypeCastInvalidNode = "The node is not of the type the tree holds.";
    }

    /// <summary>
    /// Fixed names of the object lists: checked aspect, control name, default sort aspect and the singular group format end.
    /// </summary>
    internal static class ExceptionResourceKeys
    {
        internal const string MainFormException = "State";
        internal const string TActionProcedureListView = "BaseListView";
        internal const string DataModelException = "CheckTime";
        internal const string GroupCount = "]";
    }

    /// <summary>
    /// Labels of the object lists' header and filter menus.
    /// </summary>
    internal static class OlvResources
    {
        internal const string GroupBy = "Group by '{0}'";
        internal const string LockGroupingOn = "Lock grouping on '{0}'";
        internal const string UnlockGroupingOn = "Unlock grouping from '{0}'";
        internal const string TurnOffGroups = "Turn off groups";
        internal const string Unsort = "Unsort";
        internal const string Columns = "Columns";
        internal const string SelectColumns = "Select columns...";
        internal const string SortAscending = "Sort ascending by '{0}'";
        internal const string SortDescending = "Sort descending by '{0}'";
        internal const string Apply = "Apply";
        internal const string ClearAllFilters = "Clear all filters";
        internal const string Filtering = "Filtering";
        internal const string SelectAll = "Select all";
    }
}
