namespace Cysaren.DataModel.Actions.Snmp
{
    /// <summary>
    /// Constants for SNMP action.
    /// </summary>
    public static class ActionSnmpConst
    {
        #region Organizer Property Key
        /// <summary>
        /// Key for IP property
        /// </summary>
        public const string cPropertyIP = "IP";
        /// <summary>
        /// Key for Port property.
        /// </summary>
        public const string cPropertyPort = "Port";
        /// <summary>
        /// Key for SNMP V1/V2 Community property.
        /// </summary>
        public const string cPropertyCommunity = "Community";
        /// <summary>Key for version property</summary>
        public const string cPropertyVersion = "Version";
        /// <summary>Key for encryption method property</summary>
        public const string cPropertyEncryptionMethod = "Encryption Method";
        /// <summary>Key for encryption password property</summary>
        public const string cPropertyEncryptionPassword = "Encryption Passwort";
        /// <summary>Key for authentication password property</summary>
        public const string cPropertyAuthPassword = "Authentication Passwort";
        /// <summary>Key for authentication method property</summary>
        public const string cPropertyAuthMethod = "Authentication Method";
        /// <summary>Key for security level property</summary>
        public const string cPropertySecurityLevel = "Security Level";
        /// <summary>Key for context name property</summary>
        public const string cPropertyContextName = "Contetxt Name";
        /// <summary>Key for context/user name property</summary>
        public const string cPropertyUserName = "Username";
        /// <summary>Key for oid property</summary>
        public const string cPropertyOid = "Oid";
        /// <summary>Key for status to set property</summary>
        public const string cPropertyStatusToSet = "StatusToSet";
        #endregion
        #region ActionSnmpUserControl
        /// <summary>User control to set version three values</summary>
        public const int cUserControlActionSnmpVersionForThirdVersion = 1;
        /// <summary>User control to select OIDs from tree</summary>
        public const int cUserControlActionSnmpOidOverviewForThirdVersion = 2;
        /// <summary>User control to set OID new value</summary>
        public const int cUserControlActionSnmpOidValueForThirdVersion = 3;
        /// <summary>User control to set general device info</summary>
        public const int cUserControlActionSnmpConfig = 0;
        /// <summary>User control to select OIDs from tree</summary>
        public const int cUserControlActionSnmpOidOverview = 1;
        /// <summary>User control to set OID new value</summary>
        public const int cUserControlActionSnmpOidValue = 2;
        #endregion
        #region OID tree columns
        /// <summary>Minimum state column width in OID tree in EditSensorSnmp</summary>
        public const int cMinTreeColumnState = 90;
        /// <summary>Minimum path column width in OID tree in EditSensorSnmp</summary>
        public const int cMinTreeColumnPath = 115;
        /// <summary>Minimum OID column width in OID tree in EditSensorSnmp</summary>
        public const int cMinTreeColumnOid = 360;
        #endregion
        /// <summary>Default report interval is 400ms.</summary>
        public const int cDefaultReportInterval = 400;
    }
}
