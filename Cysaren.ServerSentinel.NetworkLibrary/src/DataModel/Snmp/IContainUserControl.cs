namespace Cysaren.DataModel.Snmp
{
    /// <summary>
    /// Interface for Snmp controls to map and handle wizard pages. Specifies a function to
    /// return the user control.
    /// </summary>
    /// <typeparam name="T">Generic type of user control</typeparam>
    public interface IContainUserControl<T>
    {
        /// <summary>
        /// Function returns the user control which is hold by implementing class. Type of
        /// user control is generic.
        /// </summary>
        /// <returns>User control of type generic <see cref="T"/></returns>
        T GetUserControl();
    }
}
