namespace Cysaren.DataModel.Snmp
{
    /// <summary>
    /// Interface to hold parent settings step.
    /// </summary>
    /// <typeparam name="T">Generic type of parent settings step</typeparam>
    public interface IHaveParentStep<T>
    {
        /// <summary>
        /// Property to hold <see cref="T"/> for parent settings step.
        /// </summary>
        T ParentStep { get; }
    }
}
