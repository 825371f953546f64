namespace Cysaren.DataModel
{
    /// <summary>
    /// The groups of a list view column: the values that bound each group and their descriptions.
    /// </summary>
    public interface IListViewGroup
    {
        string[] Descriptions();

        object[] Values();
    }
}
