namespace Cysaren.ServerSentinel.NetworkLibrary.Properties {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal sealed partial class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Jam.ServerSentinel.NetworkLibrary.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string Access {
            get {
                return ResourceManager.GetString("Access", resourceCulture);
            }
        }
        
        internal static string AccessNK {
            get {
                return ResourceManager.GetString("AccessNK", resourceCulture);
            }
        }
        
        internal static string AccessNRW {
            get {
                return ResourceManager.GetString("AccessNRW", resourceCulture);
            }
        }
        
        internal static string AccessRW {
            get {
                return ResourceManager.GetString("AccessRW", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap action_snmp_16 {
            get {
                object obj = ResourceManager.GetObject("action_snmp_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap action_snmp_32 {
            get {
                object obj = ResourceManager.GetObject("action_snmp_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string ActionFirstStep {
            get {
                return ResourceManager.GetString("ActionFirstStep", resourceCulture);
            }
        }
        
        internal static string ActionFourthStep {
            get {
                return ResourceManager.GetString("ActionFourthStep", resourceCulture);
            }
        }
        
        internal static string ActionHeader {
            get {
                return ResourceManager.GetString("ActionHeader", resourceCulture);
            }
        }
        
        internal static string ActionOIDList {
            get {
                return ResourceManager.GetString("ActionOIDList", resourceCulture);
            }
        }
        
        internal static string ActionOIDList_Description {
            get {
                return ResourceManager.GetString("ActionOIDList.Description", resourceCulture);
            }
        }
        
        internal static string ActionSecondStep {
            get {
                return ResourceManager.GetString("ActionSecondStep", resourceCulture);
            }
        }
        
        internal static string ActionSnmp_ExecuteDescription {
            get {
                return ResourceManager.GetString("ActionSnmp_ExecuteDescription", resourceCulture);
            }
        }
        
        internal static string ActionThirdStep {
            get {
                return ResourceManager.GetString("ActionThirdStep", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap Activity {
            get {
                object obj = ResourceManager.GetObject("Activity", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap add {
            get {
                object obj = ResourceManager.GetObject("add", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap AktionIcon {
            get {
                object obj = ResourceManager.GetObject("AktionIcon", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap apply_16x16 {
            get {
                object obj = ResourceManager.GetObject("apply_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ArrrowLeft {
            get {
                object obj = ResourceManager.GetObject("ArrrowLeft", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ArrrowRight {
            get {
                object obj = ResourceManager.GetObject("ArrrowRight", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string AuthenticationMD5 {
            get {
                return ResourceManager.GetString("AuthenticationMD5", resourceCulture);
            }
        }
        
        internal static string AuthenticationMethod {
            get {
                return ResourceManager.GetString("AuthenticationMethod", resourceCulture);
            }
        }
        
        internal static string AuthenticationMethod_Description {
            get {
                return ResourceManager.GetString("AuthenticationMethod.Description", resourceCulture);
            }
        }
        
        internal static string AuthenticationPassword {
            get {
                return ResourceManager.GetString("AuthenticationPassword", resourceCulture);
            }
        }
        
        internal static string AuthenticationPassword_Description {
            get {
                return ResourceManager.GetString("AuthenticationPassword.Description", resourceCulture);
            }
        }
        
        internal static string AuthenticationPasswort {
            get {
                return ResourceManager.GetString("AuthenticationPasswort", resourceCulture);
            }
        }
        
        internal static string AuthenticationPasswort_Description {
            get {
                return ResourceManager.GetString("AuthenticationPasswort.Description", resourceCulture);
            }
        }
        
        internal static string AuthenticationSHA {
            get {
                return ResourceManager.GetString("AuthenticationSHA", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap cancel_16x16 {
            get {
                object obj = ResourceManager.GetObject("cancel_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string CheckItem {
            get {
                return ResourceManager.GetString("CheckItem", resourceCulture);
            }
        }
        
        internal static string ChildFound {
            get {
                return ResourceManager.GetString("ChildFound", resourceCulture);
            }
        }
        
        internal static string ChildsFound {
            get {
                return ResourceManager.GetString("ChildsFound", resourceCulture);
            }
        }
        
        internal static string ClassspecifierPrefix {
            get {
                return ResourceManager.GetString("ClassspecifierPrefix", resourceCulture);
            }
        }
        
        internal static string CollapseAllChildren {
            get {
                return ResourceManager.GetString("CollapseAllChildren", resourceCulture);
            }
        }
        
        internal static string CollectedFilterline {
            get {
                return ResourceManager.GetString("CollectedFilterline", resourceCulture);
            }
        }
        
        internal static string Community {
            get {
                return ResourceManager.GetString("Community", resourceCulture);
            }
        }
        
        internal static string Community_Description {
            get {
                return ResourceManager.GetString("Community.Description", resourceCulture);
            }
        }
        
        internal static string Completed {
            get {
                return ResourceManager.GetString("Completed", resourceCulture);
            }
        }
        
        internal static string ContextName {
            get {
                return ResourceManager.GetString("ContextName", resourceCulture);
            }
        }
        
        internal static string ContextName_Description {
            get {
                return ResourceManager.GetString("ContextName.Description", resourceCulture);
            }
        }
        
        internal static string CouldNotSetTheFollowingOID0TheOIDMightBeNotWriteable {
            get {
                return ResourceManager.GetString("CouldNotSetTheFollowingOID0TheOIDMightBeNotWriteable", resourceCulture);
            }
        }
        
        internal static string CreateTree {
            get {
                return ResourceManager.GetString("CreateTree", resourceCulture);
            }
        }
        
        internal static string CurrentValue {
            get {
                return ResourceManager.GetString("CurrentValue", resourceCulture);
            }
        }
        
        internal static string DebugPath {
            get {
                return ResourceManager.GetString("DebugPath", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap delete {
            get {
                object obj = ResourceManager.GetObject("delete", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string Deselect {
            get {
                return ResourceManager.GetString("Deselect", resourceCulture);
            }
        }
        
        internal static string DestinationFail {
            get {
                return ResourceManager.GetString("DestinationFail", resourceCulture);
            }
        }
        
        internal static string DeviceConfiguration {
            get {
                return ResourceManager.GetString("DeviceConfiguration", resourceCulture);
            }
        }
        
        internal static string DeviceFound {
            get {
                return ResourceManager.GetString("DeviceFound", resourceCulture);
            }
        }
        
        internal static string DoActionWalk {
            get {
                return ResourceManager.GetString("DoActionWalk", resourceCulture);
            }
        }
        
        internal static string EmptyList {
            get {
                return ResourceManager.GetString("EmptyList", resourceCulture);
            }
        }
        
        internal static string EncryptionMethod {
            get {
                return ResourceManager.GetString("EncryptionMethod", resourceCulture);
            }
        }
        
        internal static string EncryptionMethod_Description {
            get {
                return ResourceManager.GetString("EncryptionMethod.Description", resourceCulture);
            }
        }
        
        internal static string EncryptionMethodAES {
            get {
                return ResourceManager.GetString("EncryptionMethodAES", resourceCulture);
            }
        }
        
        internal static string EncryptionMethodDES {
            get {
                return ResourceManager.GetString("EncryptionMethodDES", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap Error {
            get {
                object obj = ResourceManager.GetObject("Error", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string ErrorState {
            get {
                return ResourceManager.GetString("ErrorState", resourceCulture);
            }
        }
        
        internal static string ExceptionOccuredWhileStartingTrapListener {
            get {
                return ResourceManager.GetString("ExceptionOccuredWhileStartingTrapListener", resourceCulture);
            }
        }
        
        internal static string ExpandAllChildren {
            get {
                return ResourceManager.GetString("ExpandAllChildren", resourceCulture);
            }
        }
        
        internal static string ExtendedPanelSnmpDataConfiguredOids {
            get {
                return ResourceManager.GetString("ExtendedPanelSnmpDataConfiguredOids", resourceCulture);
            }
        }
        
        internal static string ExtendedPanelSnmpDataTrapCaptionText {
            get {
                return ResourceManager.GetString("ExtendedPanelSnmpDataTrapCaptionText", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap find {
            get {
                object obj = ResourceManager.GetObject("find", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Folder {
            get {
                object obj = ResourceManager.GetObject("Folder", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string FolderKey {
            get {
                return ResourceManager.GetString("FolderKey", resourceCulture);
            }
        }
        
        internal static string FoundOID {
            get {
                return ResourceManager.GetString("FoundOID", resourceCulture);
            }
        }
        
        internal static string GetDetailInformation {
            get {
                return ResourceManager.GetString("GetDetailInformation", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap Info {
            get {
                object obj = ResourceManager.GetObject("Info", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string IP {
            get {
                return ResourceManager.GetString("IP", resourceCulture);
            }
        }
        
        internal static string IP_Description {
            get {
                return ResourceManager.GetString("IP.Description", resourceCulture);
            }
        }
        
        internal static string IPFound {
            get {
                return ResourceManager.GetString("IPFound", resourceCulture);
            }
        }
        
        internal static string ItemNotCheckedYet {
            get {
                return ResourceManager.GetString("ItemNotCheckedYet", resourceCulture);
            }
        }
        
        internal static string ItemSelected {
            get {
                return ResourceManager.GetString("ItemSelected", resourceCulture);
            }
        }
        
        internal static string Jam_DataModel_Actions_Snmp_ActionSnmp {
            get {
                return ResourceManager.GetString("Jam.DataModel.Actions.Snmp.ActionSnmp", resourceCulture);
            }
        }
        
        internal static string Jam_DataModel_Actions_Snmp_ActionSnmp_Description {
            get {
                return ResourceManager.GetString("Jam.DataModel.Actions.Snmp.ActionSnmp.Description", resourceCulture);
            }
        }
        
        internal static string Jam_DataModel_Sensors_Snmp_SnmpSensor {
            get {
                return ResourceManager.GetString("Jam.DataModel.Sensors.Snmp.SnmpSensor", resourceCulture);
            }
        }
        
        internal static string Jam_DataModel_Sensors_Snmp_SnmpSensor_Description {
            get {
                return ResourceManager.GetString("Jam.DataModel.Sensors.Snmp.SnmpSensor.Description", resourceCulture);
            }
        }
        
        internal static string Jam_DataModel_Sensors_Snmp_SnmpSensorData_Result {
            get {
                return ResourceManager.GetString("Jam.DataModel.Sensors.Snmp.SnmpSensorData.Result", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap Left {
            get {
                object obj = ResourceManager.GetObject("Left", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string LeftKey {
            get {
                return ResourceManager.GetString("LeftKey", resourceCulture);
            }
        }
        
        internal static string LoadList {
            get {
                return ResourceManager.GetString("LoadList", resourceCulture);
            }
        }
        
        internal static string LocalHost {
            get {
                return ResourceManager.GetString("LocalHost", resourceCulture);
            }
        }
        
        internal static string MacAddress {
            get {
                return ResourceManager.GetString("MacAddress", resourceCulture);
            }
        }
        
        internal static string MacAddress_Description {
            get {
                return ResourceManager.GetString("MacAddress.Description", resourceCulture);
            }
        }
        
        internal static string MacPort {
            get {
                return ResourceManager.GetString("MacPort", resourceCulture);
            }
        }
        
        internal static string MacPort_Description {
            get {
                return ResourceManager.GetString("MacPort.Description", resourceCulture);
            }
        }
        
        internal static string MibDefaultPath {
            get {
                return ResourceManager.GetString("MibDefaultPath", resourceCulture);
            }
        }
        
        internal static string NewValue {
            get {
                return ResourceManager.GetString("NewValue", resourceCulture);
            }
        }
        
        internal static string NoChildFound {
            get {
                return ResourceManager.GetString("NoChildFound", resourceCulture);
            }
        }
        
        internal static string NoDeviceFound {
            get {
                return ResourceManager.GetString("NoDeviceFound", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap Notify {
            get {
                object obj = ResourceManager.GetObject("Notify", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string NotifyKey {
            get {
                return ResourceManager.GetString("NotifyKey", resourceCulture);
            }
        }
        
        internal static string NotPossibleToRewrite {
            get {
                return ResourceManager.GetString("NotPossibleToRewrite", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap Object {
            get {
                object obj = ResourceManager.GetObject("Object", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string ObjectIdentifier {
            get {
                return ResourceManager.GetString("ObjectIdentifier", resourceCulture);
            }
        }
        
        internal static string ObjectKey {
            get {
                return ResourceManager.GetString("ObjectKey", resourceCulture);
            }
        }
        
        internal static string OIDNotFound1 {
            get {
                return ResourceManager.GetString("OIDNotFound1", resourceCulture);
            }
        }
        
        internal static string OIDNotFound2 {
            get {
                return ResourceManager.GetString("OIDNotFound2", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap OK {
            get {
                object obj = ResourceManager.GetObject("OK", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap OK_Small {
            get {
                object obj = ResourceManager.GetObject("OK_Small", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string OneOfTheConditionIsAffected {
            get {
                return ResourceManager.GetString("OneOfTheConditionIsAffected", resourceCulture);
            }
        }
        
        internal static string Password {
            get {
                return ResourceManager.GetString("Password", resourceCulture);
            }
        }
        
        internal static string Password_Description {
            get {
                return ResourceManager.GetString("Password.Description", resourceCulture);
            }
        }
        
        internal static string Path {
            get {
                return ResourceManager.GetString("Path", resourceCulture);
            }
        }
        
        internal static string PingError {
            get {
                return ResourceManager.GetString("PingError", resourceCulture);
            }
        }
        
        internal static string Port {
            get {
                return ResourceManager.GetString("Port", resourceCulture);
            }
        }
        
        internal static string Port_Description {
            get {
                return ResourceManager.GetString("Port.Description", resourceCulture);
            }
        }
        
        internal static string PrivatePath {
            get {
                return ResourceManager.GetString("PrivatePath", resourceCulture);
            }
        }
        
        internal static string ProgressState {
            get {
                return ResourceManager.GetString("ProgressState", resourceCulture);
            }
        }
        
        internal static string ProgressStateTree {
            get {
                return ResourceManager.GetString("ProgressStateTree", resourceCulture);
            }
        }
        
        internal static string RemovedOID {
            get {
                return ResourceManager.GetString("RemovedOID", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap Request {
            get {
                object obj = ResourceManager.GetObject("Request", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string Result {
            get {
                return ResourceManager.GetString("Result", resourceCulture);
            }
        }
        
        internal static string Result_Description {
            get {
                return ResourceManager.GetString("Result.Description", resourceCulture);
            }
        }
        
        internal static string Search {
            get {
                return ResourceManager.GetString("Search", resourceCulture);
            }
        }
        
        internal static string SecurityLevel {
            get {
                return ResourceManager.GetString("SecurityLevel", resourceCulture);
            }
        }
        
        internal static string Select {
            get {
                return ResourceManager.GetString("Select", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap Selected {
            get {
                object obj = ResourceManager.GetObject("Selected", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string SelectedKey {
            get {
                return ResourceManager.GetString("SelectedKey", resourceCulture);
            }
        }
        
        internal static string SensorLibrarySNMP {
            get {
                return ResourceManager.GetString("SensorLibrarySNMP", resourceCulture);
            }
        }
        
        internal static string SensorListView_Column_OID {
            get {
                return ResourceManager.GetString("SensorListView.Column.OID", resourceCulture);
            }
        }
        
        internal static string SensorListView_Column_ReceivedOn {
            get {
                return ResourceManager.GetString("SensorListView.Column.ReceivedOn", resourceCulture);
            }
        }
        
        internal static string SensorListView_Column_TrapSource {
            get {
                return ResourceManager.GetString("SensorListView.Column.TrapSource", resourceCulture);
            }
        }
        
        internal static string SensorStatusERROR {
            get {
                return ResourceManager.GetString("SensorStatusERROR", resourceCulture);
            }
        }
        
        internal static string SensorStatusOK {
            get {
                return ResourceManager.GetString("SensorStatusOK", resourceCulture);
            }
        }
        
        internal static string SensorStatusWARNING {
            get {
                return ResourceManager.GetString("SensorStatusWARNING", resourceCulture);
            }
        }
        
        internal static string SerializeActionFile {
            get {
                return ResourceManager.GetString("SerializeActionFile", resourceCulture);
            }
        }
        
        internal static string SerializeSnmpFile {
            get {
                return ResourceManager.GetString("SerializeSnmpFile", resourceCulture);
            }
        }
        
        internal static string SetTestValue {
            get {
                return ResourceManager.GetString("SetTestValue", resourceCulture);
            }
        }
        
        internal static string SNMPConfiguration {
            get {
                return ResourceManager.GetString("SNMPConfiguration", resourceCulture);
            }
        }
        
        internal static string SNMPCounter {
            get {
                return ResourceManager.GetString("SNMPCounter", resourceCulture);
            }
        }
        
        internal static string SNMPCounter64 {
            get {
                return ResourceManager.GetString("SNMPCounter64", resourceCulture);
            }
        }
        
        internal static string SNMPDefaultAuthMethod {
            get {
                return ResourceManager.GetString("SNMPDefaultAuthMethod", resourceCulture);
            }
        }
        
        internal static string SNMPDefaultAuthPasswort {
            get {
                return ResourceManager.GetString("SNMPDefaultAuthPasswort", resourceCulture);
            }
        }
        
        internal static string SNMPDefaultCommunity {
            get {
                return ResourceManager.GetString("SNMPDefaultCommunity", resourceCulture);
            }
        }
        
        internal static string SNMPDefaultContextName {
            get {
                return ResourceManager.GetString("SNMPDefaultContextName", resourceCulture);
            }
        }
        
        internal static string SNMPDefaultEncMethod {
            get {
                return ResourceManager.GetString("SNMPDefaultEncMethod", resourceCulture);
            }
        }
        
        internal static string SNMPDefaultEncPasswort {
            get {
                return ResourceManager.GetString("SNMPDefaultEncPasswort", resourceCulture);
            }
        }
        
        internal static string SNMPDefaultMode {
            get {
                return ResourceManager.GetString("SNMPDefaultMode", resourceCulture);
            }
        }
        
        internal static string SNMPDefaultTrapPort {
            get {
                return ResourceManager.GetString("SNMPDefaultTrapPort", resourceCulture);
            }
        }
        
        internal static string SNMPDefaultTrapSource {
            get {
                return ResourceManager.GetString("SNMPDefaultTrapSource", resourceCulture);
            }
        }
        
        internal static string SNMPDefaultUser {
            get {
                return ResourceManager.GetString("SNMPDefaultUser", resourceCulture);
            }
        }
        
        internal static string SNMPDefaultVersion {
            get {
                return ResourceManager.GetString("SNMPDefaultVersion", resourceCulture);
            }
        }
        
        internal static string SNMPGauge {
            get {
                return ResourceManager.GetString("SNMPGauge", resourceCulture);
            }
        }
        
        internal static string SNMPInteger {
            get {
                return ResourceManager.GetString("SNMPInteger", resourceCulture);
            }
        }
        
        internal static string SNMPIP {
            get {
                return ResourceManager.GetString("SNMPIP", resourceCulture);
            }
        }
        
        internal static string SNMPNull {
            get {
                return ResourceManager.GetString("SNMPNull", resourceCulture);
            }
        }
        
        internal static string SNMPOctetString {
            get {
                return ResourceManager.GetString("SNMPOctetString", resourceCulture);
            }
        }
        
        internal static string SNMPOid {
            get {
                return ResourceManager.GetString("SNMPOid", resourceCulture);
            }
        }
        
        internal static string SNMPOpaque {
            get {
                return ResourceManager.GetString("SNMPOpaque", resourceCulture);
            }
        }
        
        internal static string SnmpRequest {
            get {
                return ResourceManager.GetString("SnmpRequest", resourceCulture);
            }
        }
        
        internal static string SNMPSensorSettingsInvalidIP {
            get {
                return ResourceManager.GetString("SNMPSensorSettingsInvalidIP", resourceCulture);
            }
        }
        
        internal static string SNMPSensorSettingsInvalidPort {
            get {
                return ResourceManager.GetString("SNMPSensorSettingsInvalidPort", resourceCulture);
            }
        }
        
        internal static string SNMPSensorSettingsInvalidTrapPort {
            get {
                return ResourceManager.GetString("SNMPSensorSettingsInvalidTrapPort", resourceCulture);
            }
        }
        
        internal static string SNMPSensorSettingsInvalidTrapSource {
            get {
                return ResourceManager.GetString("SNMPSensorSettingsInvalidTrapSource", resourceCulture);
            }
        }
        
        internal static string SNMPTimeTick {
            get {
                return ResourceManager.GetString("SNMPTimeTick", resourceCulture);
            }
        }
        
        internal static string SnmpTrap {
            get {
                return ResourceManager.GetString("SnmpTrap", resourceCulture);
            }
        }
        
        internal static string SNMPUInt {
            get {
                return ResourceManager.GetString("SNMPUInt", resourceCulture);
            }
        }
        
        internal static string SnmpV1 {
            get {
                return ResourceManager.GetString("SnmpV1", resourceCulture);
            }
        }
        
        internal static string SnmpV2 {
            get {
                return ResourceManager.GetString("SnmpV2", resourceCulture);
            }
        }
        
        internal static string SnmpV3 {
            get {
                return ResourceManager.GetString("SnmpV3", resourceCulture);
            }
        }
        
        internal static string SnmpVersion {
            get {
                return ResourceManager.GetString("SnmpVersion", resourceCulture);
            }
        }
        
        internal static string SnmpVersion_Description {
            get {
                return ResourceManager.GetString("SnmpVersion.Description", resourceCulture);
            }
        }
        
        internal static string SNNPDefaultPort {
            get {
                return ResourceManager.GetString("SNNPDefaultPort", resourceCulture);
            }
        }
        
        internal static string SourceDelimiter {
            get {
                return ResourceManager.GetString("SourceDelimiter", resourceCulture);
            }
        }
        
        internal static string StartActionWalk {
            get {
                return ResourceManager.GetString("StartActionWalk", resourceCulture);
            }
        }
        
        internal static string StartCreateTree {
            get {
                return ResourceManager.GetString("StartCreateTree", resourceCulture);
            }
        }
        
        internal static string State {
            get {
                return ResourceManager.GetString("State", resourceCulture);
            }
        }
        
        internal static string String1 {
            get {
                return ResourceManager.GetString("String1", resourceCulture);
            }
        }
        
        internal static string TestEnvironmnetPath {
            get {
                return ResourceManager.GetString("TestEnvironmnetPath", resourceCulture);
            }
        }
        
        internal static string TimeDelimiter {
            get {
                return ResourceManager.GetString("TimeDelimiter", resourceCulture);
            }
        }
        
        internal static string Trap {
            get {
                return ResourceManager.GetString("Trap", resourceCulture);
            }
        }
        
        internal static string TrapFilter {
            get {
                return ResourceManager.GetString("TrapFilter", resourceCulture);
            }
        }
        
        internal static string TrapFilter_Description {
            get {
                return ResourceManager.GetString("TrapFilter.Description", resourceCulture);
            }
        }
        
        internal static string TrapPort {
            get {
                return ResourceManager.GetString("TrapPort", resourceCulture);
            }
        }
        
        internal static string TrapPort_Description {
            get {
                return ResourceManager.GetString("TrapPort.Description", resourceCulture);
            }
        }
        
        internal static string Traps {
            get {
                return ResourceManager.GetString("Traps", resourceCulture);
            }
        }
        
        internal static string TrapSource {
            get {
                return ResourceManager.GetString("TrapSource", resourceCulture);
            }
        }
        
        internal static string TrapSource_Description {
            get {
                return ResourceManager.GetString("TrapSource.Description", resourceCulture);
            }
        }
        
        internal static string TreeNodePrefix {
            get {
                return ResourceManager.GetString("TreeNodePrefix", resourceCulture);
            }
        }
        
        internal static string UnableToOpenPort {
            get {
                return ResourceManager.GetString("UnableToOpenPort", resourceCulture);
            }
        }
        
        internal static string Username {
            get {
                return ResourceManager.GetString("Username", resourceCulture);
            }
        }
        
        internal static string Version {
            get {
                return ResourceManager.GetString("Version", resourceCulture);
            }
        }
        
        internal static string Version_Description {
            get {
                return ResourceManager.GetString("Version.Description", resourceCulture);
            }
        }
        
        internal static string Waiting {
            get {
                return ResourceManager.GetString("Waiting", resourceCulture);
            }
        }
        
        internal static string WalkCompleted {
            get {
                return ResourceManager.GetString("WalkCompleted", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap Warning {
            get {
                object obj = ResourceManager.GetObject("Warning", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
    }
}
