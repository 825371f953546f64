namespace Cysaren.DataModel.Database
{
    /// <summary>
    /// The sort order of an index column (<see cref="IndexColumn"/>).
    /// </summary>
    public enum IndexSort
    {
        None,
        ASC,
    }
}
