namespace Cysaren.DataModel.ListView
{
    /// <summary>
    /// Where a column stands among the columns of a list view: columns are ordered from <see cref="Highest"/> to <see cref="Lowest"/>.
    /// </summary>
    public enum ColumnOrder
    {
        Highest = 0,
        High = 1,
        Normal = 2,
        Low = 3,
        Lowest = 4,
    }
}
