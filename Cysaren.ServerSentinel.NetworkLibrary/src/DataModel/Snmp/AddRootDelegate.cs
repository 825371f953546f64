using CommonTools;

namespace Cysaren.DataModel.Snmp
{
    /// <summary>
    /// Delegate used to work asynchronous.
    /// </summary>
    /// <param name="pNode">Root node to add.</param>
    public delegate void AddRootDelegate(Node pNode);
}
