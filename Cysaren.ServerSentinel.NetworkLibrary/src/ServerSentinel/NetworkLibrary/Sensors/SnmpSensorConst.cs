using System.Drawing;

namespace Cysaren.ServerSentinel.NetworkLibrary.Sensors
{
    public static class SnmpSensorConst
    {
        public const string cPropertyResult = "Result";
        public const string cPropertyErrorIndex = "ErrorIndex";
        /// <summary>Start of the value of an OID the agent does not hold (noSuchObject, noSuchInstance).</summary>
        public const string Oid_Snmp_ErrorPatern = "noSuch";
        ///<summary>
        /// Default Send and Report interval in milliseconds
        ///</summary>
        public const int cDefaultReportInterval = 500 + 250;

        ///<summary>
        /// Default Background colour of the snmp data display
        ///</summary>
        public static readonly Color cDefaultBackgroundColours = Color.FromArgb(175, 200, 250);

        ///<summary>
        /// Default forground colour of the snmp data display
        ///</summary>
        public static readonly Color cDefaultControlColours = Color.FromArgb(100, 150, 250);
    }
}
