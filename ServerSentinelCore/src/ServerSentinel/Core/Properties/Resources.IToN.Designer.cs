namespace Cysaren.ServerSentinel.Core.Properties {
    using System;
    
    
    internal sealed partial class Resources {
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap icon_32 {
            get {
                object obj = ResourceManager.GetObject("icon_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import was successfull.
        /// </summary>
        internal static string ImportWasSuccessfull {
            get {
                return ResourceManager.GetString("ImportWasSuccessfull", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Information.
        /// </summary>
        internal static string Information {
            get {
                return ResourceManager.GetString("Information", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Information about the received notification messages.
        /// </summary>
        internal static string Information_Description {
            get {
                return ResourceManager.GetString("Information_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inner Exception.
        /// </summary>
        internal static string InnerException {
            get {
                return ResourceManager.GetString("InnerException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to If an exception is raised the inner exception object that was raised.
        /// </summary>
        internal static string InnerException_Description {
            get {
                return ResourceManager.GetString("InnerException_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap insert16 {
            get {
                object obj = ResourceManager.GetObject("insert16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The insert operation cannot be completed because the inserted string is too large for the database..
        /// </summary>
        internal static string InsertIsTooLargeForTheDatabase {
            get {
                return ResourceManager.GetString("InsertIsTooLargeForTheDatabase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap inserttime16 {
            get {
                object obj = ResourceManager.GetObject("inserttime16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap insertvariable16 {
            get {
                object obj = ResourceManager.GetObject("insertvariable16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to load .
        /// </summary>
        internal static string InstanceFactoryUnableToLoadFile {
            get {
                return ResourceManager.GetString("InstanceFactoryUnableToLoadFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The file could not be found.
        /// </summary>
        internal static string InstanceFactoryUnableToLoadFileFileNotFound {
            get {
                return ResourceManager.GetString("InstanceFactoryUnableToLoadFileFileNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This user has insufficient privileges..
        /// </summary>
        internal static string InsufficientPrivilege {
            get {
                return ResourceManager.GetString("InsufficientPrivilege", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Timespan/Period between the sensor activation and an action execution.
        /// </summary>
        internal static string IntermediateTime {
            get {
                return ResourceManager.GetString("IntermediateTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Time span between sensor activation to this action execute.
        /// </summary>
        internal static string IntermediateTime_Description {
            get {
                return ResourceManager.GetString("IntermediateTime_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Interrupt Check Delay.
        /// </summary>
        internal static string InterruptDelay {
            get {
                return ResourceManager.GetString("InterruptDelay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Time in seconds for waiting for a response before the client connection is closed..
        /// </summary>
        internal static string InterruptDelay_Description {
            get {
                return ResourceManager.GetString("InterruptDelay_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid Authentication.
        /// </summary>
        internal static string InvalidAuthentication {
            get {
                return ResourceManager.GetString("InvalidAuthentication", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid machine name: {0}.
        /// </summary>
        internal static string InvalidMachineName {
            get {
                return ResourceManager.GetString("InvalidMachineName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid Parameter.
        /// </summary>
        internal static string InvalidParameter {
            get {
                return ResourceManager.GetString("InvalidParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid Performance Counter Category: {0}.
        /// </summary>
        internal static string InvalidPerformanceCounterCategory {
            get {
                return ResourceManager.GetString("InvalidPerformanceCounterCategory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid Performance Counter Counter: {0}.
        /// </summary>
        internal static string InvalidPerformanceCounterCounter {
            get {
                return ResourceManager.GetString("InvalidPerformanceCounterCounter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid Performance Counter Instance: {0}.
        /// </summary>
        internal static string InvalidPerformanceCounterInstance {
            get {
                return ResourceManager.GetString("InvalidPerformanceCounterInstance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid Port Number.
        /// </summary>
        internal static string InvalidPort {
            get {
                return ResourceManager.GetString("InvalidPort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Is not unique. Please ensure uniqueness..
        /// </summary>
        internal static string IsNotUniquePleaseDefineTheNamesUnique {
            get {
                return ResourceManager.GetString("IsNotUniquePleaseDefineTheNamesUnique", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Item import has failed..
        /// </summary>
        internal static string ItemImportFailed {
            get {
                return ResourceManager.GetString("ItemImportFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to It will be executed in the context of the current logged in user..
        /// </summary>
        internal static string ItWillBeExecutedInTheContextOfTheCurrentLoggedInUser {
            get {
                return ResourceManager.GetString("ItWillBeExecutedInTheContextOfTheCurrentLoggedInUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Actions.
        /// </summary>
        internal static string Jam_DataModel_Actions_Action_Description {
            get {
                return ResourceManager.GetString("Jam.DataModel.Actions.Action.Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contains all defined actions..
        /// </summary>
        internal static string Jam_DataModel_Actions_Action_Description_Description {
            get {
                return ResourceManager.GetString("Jam.DataModel.Actions.Action.Description_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to open the connection string dialog.
        /// </summary>
        internal static string Jam_DataModel_Sensors_Database_DatabaseSensor_UnableToOpenConnectionStringDialog {
            get {
                return ResourceManager.GetString("Jam.DataModel.Sensors.Database.DatabaseSensor.UnableToOpenConnectionStringDial" +
                        "og", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last Access.
        /// </summary>
        internal static string LastAccess {
            get {
                return ResourceManager.GetString("LastAccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Timestamp when the object was accessed last time.
        /// </summary>
        internal static string LastAccess_Description {
            get {
                return ResourceManager.GetString("LastAccess_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last Modification.
        /// </summary>
        internal static string LastModification {
            get {
                return ResourceManager.GetString("LastModification", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Timestamp when the object was updated last time.
        /// </summary>
        internal static string LastModification_Description {
            get {
                return ResourceManager.GetString("LastModification_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last Write.
        /// </summary>
        internal static string LastWrite {
            get {
                return ResourceManager.GetString("LastWrite", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Timestamp when the object was written last time.
        /// </summary>
        internal static string LastWrite_Description {
            get {
                return ResourceManager.GetString("LastWrite_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap lesser16 {
            get {
                object obj = ResourceManager.GetObject("lesser16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Equals.
        /// </summary>
        internal static string ListViewComparerEquals {
            get {
                return ResourceManager.GetString("ListViewComparerEquals", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Less than.
        /// </summary>
        internal static string ListViewComparerLess {
            get {
                return ResourceManager.GetString("ListViewComparerLess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to More than.
        /// </summary>
        internal static string ListViewComparerMore {
            get {
                return ResourceManager.GetString("ListViewComparerMore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load User Profile.
        /// </summary>
        internal static string LoadUserProfile {
            get {
                return ResourceManager.GetString("LoadUserProfile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load User Profile before starting the monitoring process..
        /// </summary>
        internal static string LoadUserProfile_Description {
            get {
                return ResourceManager.GetString("LoadUserProfile_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to IP Address.
        /// </summary>
        internal static string LocalIP {
            get {
                return ResourceManager.GetString("LocalIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The local IP address to listen on..
        /// </summary>
        internal static string LocalIP_Description {
            get {
                return ResourceManager.GetString("LocalIP_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Service Port.
        /// </summary>
        internal static string LocalPort {
            get {
                return ResourceManager.GetString("LocalPort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The local port to listen to for requests..
        /// </summary>
        internal static string LocalPort_Description {
            get {
                return ResourceManager.GetString("LocalPort_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All.
        /// </summary>
        internal static string LogLevelAll {
            get {
                return ResourceManager.GetString("LogLevelAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Debug (1).
        /// </summary>
        internal static string LogLevelDebug {
            get {
                return ResourceManager.GetString("LogLevelDebug", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error (4).
        /// </summary>
        internal static string LogLevelError {
            get {
                return ResourceManager.GetString("LogLevelError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fatal (5).
        /// </summary>
        internal static string LogLevelFatal {
            get {
                return ResourceManager.GetString("LogLevelFatal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Info (2).
        /// </summary>
        internal static string LogLevelInfo {
            get {
                return ResourceManager.GetString("LogLevelInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Off.
        /// </summary>
        internal static string LogLevelOff {
            get {
                return ResourceManager.GetString("LogLevelOff", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Warn (3).
        /// </summary>
        internal static string LogLevelWarn {
            get {
                return ResourceManager.GetString("LogLevelWarn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lost Packages.
        /// </summary>
        internal static string LostPackages {
            get {
                return ResourceManager.GetString("LostPackages", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lost Packages..
        /// </summary>
        internal static string LostPackages_Description {
            get {
                return ResourceManager.GetString("LostPackages_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lost Packages Percentage.
        /// </summary>
        internal static string LostPackagesPercentage {
            get {
                return ResourceManager.GetString("LostPackagesPercentage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lost Packages in percentage..
        /// </summary>
        internal static string LostPackagesPercentage_Description {
            get {
                return ResourceManager.GetString("LostPackagesPercentage_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap mail_32 {
            get {
                object obj = ResourceManager.GetObject("mail_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap mail_cancel_32 {
            get {
                object obj = ResourceManager.GetObject("mail_cancel_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap mail_ok_32 {
            get {
                object obj = ResourceManager.GetObject("mail_ok_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mail Sensor Monitoring Client - Testmail.
        /// </summary>
        internal static string MailConfigurationTestmail {
            get {
                return ResourceManager.GetString("MailConfigurationTestmail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mail Sensor - Mail Could Not Be Send.
        /// </summary>
        internal static string MailCouldNotBeSend {
            get {
                return ResourceManager.GetString("MailCouldNotBeSend", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to From/Sender.
        /// </summary>
        internal static string MailFrom {
            get {
                return ResourceManager.GetString("MailFrom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sender e-mail address..
        /// </summary>
        internal static string MailFrom_Description {
            get {
                return ResourceManager.GetString("MailFrom_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Send on whose behalf.
        /// </summary>
        internal static string MailSender {
            get {
                return ResourceManager.GetString("MailSender", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name of person sending this email on whose behalf..
        /// </summary>
        internal static string MailSender_Description {
            get {
                return ResourceManager.GetString("MailSender_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mail Sensor - Mail Sending Was Successful.
        /// </summary>
        internal static string MailSendingWasSuccessful {
            get {
                return ResourceManager.GetString("MailSendingWasSuccessful", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid Email Address.
        /// </summary>
        internal static string MailSettingsControl_InvalidEmailAddressCaption {
            get {
                return ResourceManager.GetString("MailSettingsControl_InvalidEmailAddressCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to At least one mail is in an invalid format..
        /// </summary>
        internal static string MailSettingsControl_InvalidEmailAddressRecipients {
            get {
                return ResourceManager.GetString("MailSettingsControl_InvalidEmailAddressRecipients", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An email address has an invalid format..
        /// </summary>
        internal static string MailSettingsControl_InvalidEmailAddressSender {
            get {
                return ResourceManager.GetString("MailSettingsControl_InvalidEmailAddressSender", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to To Admin.
        /// </summary>
        internal static string MailToAdmin {
            get {
                return ResourceManager.GetString("MailToAdmin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DeviceMonitor - Export Password Reminder.
        /// </summary>
        internal static string MainForm_ExportPasswordReminder {
            get {
                return ResourceManager.GetString("MainForm_ExportPasswordReminder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Don&apos;t show this again.
        /// </summary>
        internal static string MainForm_ExportPasswordReminder_DontShowThisAgain {
            get {
                return ResourceManager.GetString("MainForm_ExportPasswordReminder_DontShowThisAgain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you really want to export your sensor objects as plain text?.
        /// </summary>
        internal static string MainForm_ExportPasswordReminder_Question {
            get {
                return ResourceManager.GetString("MainForm_ExportPasswordReminder_Question", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to XML Files (*.xml)|*.xml|All Files (*.*)|*.*.
        /// </summary>
        internal static string MainFormExportXmlFiletypes {
            get {
                return ResourceManager.GetString("MainFormExportXmlFiletypes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DeviceMonitor - Export All Sensors As Xml.
        /// </summary>
        internal static string MainFormExportXmlSensorsAll {
            get {
                return ResourceManager.GetString("MainFormExportXmlSensorsAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DeviceMonitor - Export Failed Sensors As Xml.
        /// </summary>
        internal static string MainFormExportXmlSensorsFailed {
            get {
                return ResourceManager.GetString("MainFormExportXmlSensorsFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DeviceMonitor - Export Selected Sensors As Xml.
        /// </summary>
        internal static string MainFormExportXmlSensorsSelected {
            get {
                return ResourceManager.GetString("MainFormExportXmlSensorsSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please Select A File To Export Your Sensors To.
        /// </summary>
        internal static string MainFormExportXmlSensorsTitle {
            get {
                return ResourceManager.GetString("MainFormExportXmlSensorsTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sensorlist (*.gmsl)|*.gmsl| All Files (*.*)|*.*.
        /// </summary>
        internal static string MainFormImportXmlSensors {
            get {
                return ResourceManager.GetString("MainFormImportXmlSensors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to load.
        /// </summary>
        internal static string MainFormImportXmlSensorsFailedToLoad {
            get {
                return ResourceManager.GetString("MainFormImportXmlSensorsFailedToLoad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DeviceMonitor - Import Xml Sensors (.gmsl).
        /// </summary>
        internal static string MainFormImportXmlSensorsTitle {
            get {
                return ResourceManager.GetString("MainFormImportXmlSensorsTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Matched consecutively.
        /// </summary>
        internal static string MatchedConsecutively {
            get {
                return ResourceManager.GetString("MatchedConsecutively", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maximum Response Timeout.
        /// </summary>
        internal static string MaximumTime {
            get {
                return ResourceManager.GetString("MaximumTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Timeout when the response should be complete..
        /// </summary>
        internal static string MaximumTime_Description {
            get {
                return ResourceManager.GetString("MaximumTime_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MD5 Checksum.
        /// </summary>
        internal static string MD5Checksum {
            get {
                return ResourceManager.GetString("MD5Checksum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Defines an MD5 hash checksum that will be checked against the .
        /// </summary>
        internal static string MD5Checksum_Description {
            get {
                return ResourceManager.GetString("MD5Checksum_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Message.
        /// </summary>
        internal static string Message {
            get {
                return ResourceManager.GetString("Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Message text typed by utilizing this action..
        /// </summary>
        internal static string Message_Description {
            get {
                return ResourceManager.GetString("Message_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you certain you want to delete the selected sensor?.
        /// </summary>
        internal static string MessageBoxDeleteSensor {
            get {
                return ResourceManager.GetString("MessageBoxDeleteSensor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure that you want to stop monitoring and delete all monitoring data of the sensor?.
        /// </summary>
        internal static string MessageBoxDeleteSensorData {
            get {
                return ResourceManager.GetString("MessageBoxDeleteSensorData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error Communicating with Help service (error: {0}), HelpFile:  {1}, Keyword:  {2}.
        /// </summary>
        internal static string MessageHelpFileNotFound {
            get {
                return ResourceManager.GetString("MessageHelpFileNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error initializing help: {0}.
        /// </summary>
        internal static string MessageHelpNotAvailable {
            get {
                return ResourceManager.GetString("MessageHelpNotAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Message Template.
        /// </summary>
        internal static string MessageTemplate {
            get {
                return ResourceManager.GetString("MessageTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Template string to override the notification message default string..
        /// </summary>
        internal static string MessageTemplate_Description {
            get {
                return ResourceManager.GetString("MessageTemplate_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Minimum Response Timeout.
        /// </summary>
        internal static string MinimumTime {
            get {
                return ResourceManager.GetString("MinimumTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Timeout when the response should be complete (for keep-alive connections)..
        /// </summary>
        internal static string MinimumTime_Description {
            get {
                return ResourceManager.GetString("MinimumTime_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap MissingIconLarge {
            get {
                object obj = ResourceManager.GetObject("MissingIconLarge", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap MissingIconSmall {
            get {
                object obj = ResourceManager.GetObject("MissingIconSmall", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Monitors the System Partition.
        /// </summary>
        internal static string MonitorsTheSystemPartition {
            get {
                return ResourceManager.GetString("MonitorsTheSystemPartition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Month.
        /// </summary>
        internal static string Month {
            get {
                return ResourceManager.GetString("Month", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MS SQL-Server Authentication.
        /// </summary>
        internal static string MsSQLServerAuthentication {
            get {
                return ResourceManager.GetString("MsSQLServerAuthentication", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MS SQL-Server Windows Authentication.
        /// </summary>
        internal static string MsSQLWindowsAuthentication {
            get {
                return ResourceManager.GetString("MsSQLWindowsAuthentication", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        internal static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name of sensor..
        /// </summary>
        internal static string Name_Description {
            get {
                return ResourceManager.GetString("Name_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The specified e-Business information server computer identified is not available on the network or inappropriate user rights.
        /// </summary>
        internal static string NetComputerIsntAvailableOrNoRights {
            get {
                return ResourceManager.GetString("NetComputerIsntAvailableOrNoRights", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This sensor uses a network resource that is shared and that has the specified credentials. Additionally it points  the specified network resource that is a unc path like \\server\share in the file path. It also converts any unc path defined in the file path to a local drive letter if the path was available. .
        /// </summary>
        internal static string NetworkAuthenticateSensorInformation {
            get {
                return ResourceManager.GetString("NetworkAuthenticateSensorInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Network credentials assigned to the network resource..
        /// </summary>
        internal static string NetworkCredentialsAssigned {
            get {
                return ResourceManager.GetString("NetworkCredentialsAssigned", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This information shows whether the session has already been running another assumably harmless network connection with the same ip and server name. In this case it&apos;s mostly another session established to a server in the same network. Using this information could cause a problem for an administrator wheter the server is it&apos;s own workstation, another workstation or another server in the same network. The authentication could be recognized as invalid credentials that leads to connection issues in a server environment..
        /// </summary>
        internal static string NetworkCredentialsAssigned_Description {
            get {
                return ResourceManager.GetString("NetworkCredentialsAssigned_Description", resourceCulture);
            }
        }
    }
}
