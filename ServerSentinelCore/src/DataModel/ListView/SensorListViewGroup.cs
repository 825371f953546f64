namespace Cysaren.DataModel.ListView
{
    /// <summary>
    /// How the rows of a list view column are grouped.
    /// The other spellings used by the libraries are aliases of the same values.
    /// </summary>
    public enum SensorListViewGroup
    {
        Default = 0,
        None = 1,
        Aspect = 2,
        DifferentValuesInAscendingOrder = 3,
        UseNumericRanges = 4,
        ByCount = 5,
        InitialLetter = 6,
        GroupByByteSize = 7,
        GroupByServerText = 8,
        All = 9,

        Always = Default,
        ByValue = DifferentValuesInAscendingOrder,
        Value = DifferentValuesInAscendingOrder,
        GroupByByteSize_Integer = GroupByByteSize,
    }
}
