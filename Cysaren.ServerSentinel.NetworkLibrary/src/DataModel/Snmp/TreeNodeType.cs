namespace Cysaren.DataModel.Snmp
{
    /// <summary>
    /// Possible types of tree nodes
    /// </summary>
    public enum TreeNodeType
    {
        /// <summary>Tree node is folder node.</summary>
        Folder,
        /// <summary>Tree node is scalar node. So having no children.</summary>
        Scalar,
        /// <summary>OID type set to notification.</summary>
        Notifications,
        /// <summary>OID type set to object group.</summary>
        Objects,
        /// <summary>Node used by tree which is checked.</summary>
        Selected,
        /// <summary>Tree node has no assigned type.</summary>
        Unknown,
        Data = Scalar
    }
}
