namespace Cysaren.DataModel.Snmp
{
    /// <summary>
    /// Possible node types.
    /// </summary>
    public enum NodeType
    {
        /// <summary>Node is sibling node.</summary>
        Sibling,
        /// <summary>Node is parent or more over.</summary>
        High,
        /// <summary>Node is child or more under.</summary>
        Low,
        Child = Low,
        Parent = High
    }
}
