namespace Cysaren.DataModel.Management
{
    /// <summary>
    /// The choice made in the <see cref="Cysaren.DataModel.Group.DeleteGroupMessageBox"/>; closing the box cancels.
    /// </summary>
    public enum DeleteGroupOption
    {
        OptionCancel,
        OptionDeleteGroupAndSensors,
        OptionDeleteGroupOnly,
        Recursive = OptionDeleteGroupAndSensors,
        RootOnly = OptionDeleteGroupOnly,
    }
}
