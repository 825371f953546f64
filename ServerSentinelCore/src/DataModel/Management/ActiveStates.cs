namespace Cysaren.DataModel.Management
{
    /// <summary>
    /// The activation state of a sensor or of the sensors of a group.
    /// </summary>
    public enum ActiveStates
    {
        Unknown = 0,
        Activ = 1,
        Inactiv = 2,
        Mixed = 3,
        All = 4,
        ParentInactive = 5,

        Active = Activ,
        Inactive = Inactiv,
    }
}
