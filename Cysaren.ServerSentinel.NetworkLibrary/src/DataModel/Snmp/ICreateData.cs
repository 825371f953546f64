using SnmpSource;

namespace Cysaren.DataModel.Snmp
{
    /// <summary>
    /// Interface to tell Snmp GetNext function how to handle nodes.
    /// </summary>
    /// <typeparam name="T">Generic type. Declared depending on needs.</typeparam>
    public interface ICreateData<T>
    {
        /// <summary>
        /// Property to hold last oid.
        /// </summary>
        string Oid { get; }

        /// <summary>
        /// Function called to create the item of type <see cref="T"/>.
        /// </summary>
        /// <param name="pItem">Data source for creating the item.</param>
        /// <returns>Item of type <see cref="T"/></returns>
        T CreateData(SnmpVariable pItem);

        /// <summary>
        /// Function checks if walk stopped. If walk is not stopped <see cref="Oid"/> will be 
        /// set synchronize.
        /// </summary>
        /// <returns>Walk stopped false/ Walk finish true.</returns>
        bool WalkStopped();
    }
}
