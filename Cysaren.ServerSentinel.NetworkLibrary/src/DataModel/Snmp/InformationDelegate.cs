namespace Cysaren.DataModel.Snmp
{
    /// <summary>
    /// Asynchronous delegate called to show information to user.
    /// </summary>
    /// <param name="pPath">Path of node send by thread</param>
    /// <param name="pNode">Node type send by thread</param>
    /// <param name="pState">State of node send by thread</param>
    /// <param name="pMessage">Message send by thread</param>
    public delegate void InformationDelegate(string pPath, TreeNodeType pNode, DisplayState pState, string pMessage);
}
