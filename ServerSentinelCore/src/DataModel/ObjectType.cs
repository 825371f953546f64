namespace Cysaren.DataModel
{
    /// <summary>
    /// The kinds of sentinel objects the help topics are named after.
    /// </summary>
    public enum ObjectType
    {
        Sensor,
        Action,
    }
}
