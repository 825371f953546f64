namespace Cysaren.DataModel.Snmp
{
    /// <summary>
    /// Identifier for generic trap V1. Used to set GenericTrap field.
    /// </summary>
    public enum GenericTrap
    {
        /// <summary>No generic trap.</summary>
        None,
        /// <summary>Generic trap: Peer has initialize.</summary>
        ColdStart,
        /// <summary>Generic trap: Peer re-initialize.</summary>
        WarmStart,
        /// <summary>Generic trap: Interface is down.</summary>
        LinkDown,
        /// <summary>Generic trap: Interface back up.</summary>
        LinkUp,
        /// <summary>Generic trap: Authentication failure occured in SNMP protocol.</summary>
        AuthenticationFailure,
        /// <summary>Generic trap: EGP neighbor lost</summary>
        EgpNeighborLoss,
        /// <summary>Generic trap: Enterprice specific event occured.</summary>
        EnterpriseSpecific
    }
}
