/*
 * Texts and markers the SNMP classes read from resource classes the first commit does not hold
 * (Strings, MessageStrings, GlobalRes, SnmpMetaManager), written from their callers.
 */
namespace Cysaren.DataModel
{
    internal static class Strings
    {
        /// <summary>Log line when a walk is asked for while the walk worker is busy; {0} is the reason.</summary>
        internal const string LogDobackgroundworkerisBusy = "The SNMP walk is still running: {0}";
    }

    internal static class MessageStrings
    {
        internal const string BUILDERR_ADDTREENODE_NULL = "A tree node cannot be added to or taken from no node.";
    }

    internal static class GlobalRes
    {
        /// <summary>Prefix of the generated property of an OID without MIB name (OID1_3_6_...).</summary>
        internal const string OID = "OID";
    }

    internal static class SnmpMetaManager
    {
        /// <summary>End of the OID of a scalar's value (its instance .0).</summary>
        internal const string CollectorDatabaseConfigurationEnd = ".0";
    }
}
