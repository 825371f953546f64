/*
 * The node-name texts and the management node TreeUtils reads from the namespace
 * Cysaren.NetworkLibrary.Snmp, which the first commit does not hold. The resource names do not
 * tell their texts (one name serves several unrelated nodes), so the texts are not made up here:
 * each is empty and the tree shows the node's OID number or MIB name instead where the caller
 * falls back to them. The management node is the MIB-2 subtree the caller's first switch names.
 */
namespace Cysaren.NetworkLibrary.Snmp
{
    internal static class Resources
    {
        internal static string ButtonCancel { get { return string.Empty; } }
        internal static string ButtonConstrainedUser { get { return string.Empty; } }
        internal static string ButtonCopy { get { return string.Empty; } }
        internal static string ButtonCut { get { return string.Empty; } }
        internal static string ButtonH1 { get { return string.Empty; } }
        internal static string ButtonH2 { get { return string.Empty; } }
        internal static string ButtonH3 { get { return string.Empty; } }
        internal static string ButtonHelp { get { return string.Empty; } }
        internal static string ButtonLocalize { get { return string.Empty; } }
        internal static string ButtonPrintReport { get { return string.Empty; } }
        internal static string ButtonRename { get { return string.Empty; } }
        internal static string ButtonZIP { get { return string.Empty; } }
    }

    internal static class SnmpConfigurations
    {
        internal static class MibObject
        {
            internal const string ManagementNode = "1.3.6.1.2.1.";
        }
    }
}
