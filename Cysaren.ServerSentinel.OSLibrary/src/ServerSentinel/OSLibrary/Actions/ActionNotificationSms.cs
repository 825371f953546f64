/*
 * Sends a notification as an SMS through a GSM modem on a serial port, and keeps its settings in
 * the database through NHibernate mapping attributes. Execute takes a lock shared by the whole
 * process and opens a connection with OpenGsmConnection. If the configured port fails,
 * OpenGsmConnection scans every serial port and baud rate through TestConnection. Execute then
 * builds one message per recipient, trims it to 160 characters, and appends a low-credit warning
 * when the stored credit covers ten or fewer messages. The send-complete handler charges each
 * delivered message against ApplicationSettings, and RefreshObject reloads the persisted state
 * from the database.
 */
using System;
using System.IO.Ports;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using log4net;
using NHibernate.Mapping.Attributes;
using GsmComm.GsmCommunication;
using GsmComm.PduConverter;
using Cysaren.DataModel.Actions.Sms;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Conditions;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.DataModel.Configuration;
using Cysaren.DataModel.DbSettings;
using Cysaren.DataModel.Interfaces;
using Cysaren.ServerSentinel.Core.Actions;
using Cysaren.DataModel.Service;
using Cysaren.Net;
using Cysaren.Utils;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ExtensionMethods;
using ActionResult = Cysaren.DataModel.Actions.ActionResult;
using SettingsStatus = Cysaren.DataModel.Sensors.SettingsStatus;

namespace Cysaren.ServerSentinel.OSLibrary.Actions
{
    #region SMS mapping
    /// <summary>
    /// Notification action that sends SMS messages through a GSM device attached
    /// to a serial port.<br/>
    /// Primary key: NotificationAction_Id
    /// </summary>
    [SentinelObject(HelpUrl = "Actions_SmsNotification.html")]
    [SentinelSince(Version = "1.6.0.7")]
    [JoinedSubclass(0, ExtendsType = typeof(ActionNotification))]
    [Key(1, Column = "NotificationAction_Id")]
    #endregion
    public class ActionNotificationSms : ActionNotification, IProvideAssistance, IPerformDatabaseRefresh
    {
        #region Constants
        /// <summary>
        /// The minimal timeout and the number of messages left from which a credit
        /// warning is added to the message.
        /// </summary>
        private const int cLimitToWarn = 10;
        private const int cDefaultComPort = 3;
        private const int cDefaultBaudrate = 19200;
        private const int cDefaultTimeout = 300;
        private const int cDefaultRetries = 3;
        /// <summary>
        /// These names serve as resource keys for the localized display names; the description key
        /// is the same name with "_Description" appended.
        /// </summary>
        private const string cPropertyCredtit = "Credit";
        private const string cPropertyPrice = "Price";
        private const string cPropertyBaudRate = "BaudRate";
        private const string cPropertyComPort = "ComPort";
        private const string cPropertyTimeout = "Timeout";
        private const string cPropertyRetries = "Retries";
        private const string cPropertyRecipients = "Recipients";
        private const string cPropertyTimesLeft = "TimesLeft";
        #endregion
        #region Member variables
        private int m_ComPort = cDefaultComPort;
        private int m_BaudRate = cDefaultBaudrate;
        /// <summary>
        /// A price of zero or less makes Execute skip all credit checks and warnings. Execute
        /// itself reads price and credit from ApplicationSettings, not from these fields.
        /// </summary>
        private decimal m_Price = 0.01M;
        private decimal m_Credit;
        private int m_Timeout = cDefaultTimeout;
        private int m_Retries = cDefaultRetries;
        /// <summary>
        /// Empty by default, which leaves the SMS center number to whatever the SIM card supplies.
        /// </summary>
        private string m_SmsC = string.Empty;
        private string m_Recipients;
        #endregion
        #region Static variables
        private static readonly ILog logger = LogManager.GetLogger(typeof(ActionNotificationSms));
        /// <summary>
        /// Recipient lists are split only on semicolons; spaces and line feeds are stripped
        /// separately in RecipientsArray.
        /// </summary>
        internal static char[] cSplitChars = new char[] { ';' };
        /// <summary>
        /// Static, so every instance in the process shares the same lock, and only one SMS action
        /// can talk to a modem at a time.
        /// </summary>
        private static readonly object m_MessagingLock = new object();
        #endregion
        #region Properties
        /// <summary>
        /// Virtual so a subclass can supply a different lock object; Execute always locks through
        /// this property, never the field directly.
        /// </summary>
        protected virtual object MessagingLock
        {
            get
            {
                return m_MessagingLock;
            }
        }
        /// <summary>
        /// The serial port provious which the GSM will beaccessed. Default is
        /// <see cref="cDefaultComPort"/>.
        /// </summary>
        [PropertyAttribute]
        [DefaultValue(cDefaultComPort)]
        [LocalizedDisplayName(typeof(ActionNotificationSms), cPropertyComPort)]
        [LocalizedDescription(typeof(ActionNotificationSms), cPropertyComPort + "_Description")]
        [TypeConverter(typeof(ComPortOptionConverter))]
        public virtual int ComPort
        {
            get
            {
                return m_ComPort;
            }

            set
            {
                // Port numbers start at 1, so zero or a negative value is stored as 1; for
                // example, setting 0 gives port 1.
                if (value < 1)
                {
                    m_ComPort = 1;
                }
                else
                {
                    m_ComPort = value;
                }
            }
        }

        /// <summary>
        /// Specifies the serial port baud rate.
        /// </summary>
        [PropertyAttribute]
        [DefaultValue(cDefaultBaudrate)]
        [LocalizedDisplayName(typeof(ActionNotificationSms), cPropertyBaudRate)]
        [LocalizedDescription(typeof(ActionNotificationSms), cPropertyBaudRate + "_Description")]
        [TypeConverter(typeof(BaudRateOptionConverter))]
        public virtual int BaudRate
        {
            get
            {
                return m_BaudRate;
            }

            set
            {
                m_BaudRate = value;
            }
        }

        /// <summary>
        /// The credit left on this account. This will be decreased with <see cref="Price"/>
        /// for each sent SMS.
        /// </summary>
        [PropertyAttribute]
        [Browsable(false)]
        [LocalizedDisplayName(typeof(ActionNotificationSms), cPropertyCredtit)]
        [LocalizedDescription(typeof(ActionNotificationSms), cPropertyCredtit + "_Description")]
        public virtual decimal Credit
        {
            get
            {
                return m_Credit;
            }

            set
            {
                m_Credit = value;
            }
        }

        public override string ExecuteDescription
        {
            get
            {
                return Properties.Resources.ActionSmsNotification_ExecuteDescription.FormatString(Message,
                    m_Recipients);
            }
        }

        /// <summary>
        /// The price to pay per sent message. Do not use any delimiting characters.
        /// </summary>
        [PropertyAttribute]
        [Browsable(false)]
        [LocalizedDisplayName(typeof(ActionNotificationSms), cPropertyPrice)]
        [LocalizedDescription(typeof(ActionNotificationSms), cPropertyPrice + "_Description")]
        public virtual decimal Price
        {
            get
            {
                return m_Price;
            }

            set
            {
                m_Price = value;
            }
        }

        /// <summary>
        /// The time in milliseconds to wait for the GSM device until it returns a
        /// positive response on a request. Default is <see cref="cDefaultTimeout"/>.
        /// </summary>
        [PropertyAttribute]
        [DefaultValue(cDefaultTimeout)]
        [LocalizedDisplayName(typeof(ActionNotificationSms), cPropertyTimeout)]
        [LocalizedDescription(typeof(ActionNotificationSms), cPropertyTimeout + "_Description")]
        public virtual int Timeout
        {
            get
            {
                return m_Timeout;
            }

            set
            {
                // The timeout is floored at cLimitToWarn milliseconds, so setting 5 stores 10.
                if (value < cLimitToWarn)
                {
                    m_Timeout = cLimitToWarn;
                }
                else
                {
                    m_Timeout = value;
                }
            }
        }

        /// <summary>
        /// The number of retries attempting to detecting the GSM device or post SMS
        /// when the GSM device returns a non positive reponse. Set to value greater
        /// then zero. Default is <see cref="cDefaultRetries"/>.
        /// </summary>
        [PropertyAttribute]
        [DefaultValue(cDefaultRetries)]
        [LocalizedDisplayName(typeof(ActionNotificationSms), cPropertyRetries)]
        [LocalizedDescription(typeof(ActionNotificationSms), cPropertyRetries + "_Description")]
        public virtual int Retries
        {
            get
            {
                return m_Retries;
            }

            set
            {
                // At least one retry is kept, so 0 or a negative value becomes 1.
                if (value < 1)
                {
                    m_Retries = 1;
                }
                else
                {
                    m_Retries = value;
                }
            }
        }

        /// <summary>
        /// This is the telephone number of the SMS center. You may leave this empty
        /// when the SIM card contains the SMS number.
        /// </summary>
        [PropertyAttribute(Length = 255)]
        [Browsable(false)]
        public virtual string SmsC
        {
            get
            {
                return m_SmsC;
            }

            set
            {
                // Truncates to 255, the same as the mapped column length, so persisting never
                // exceeds the column.
                m_SmsC = value.Truncate(255);
            }
        }

        /// <summary>
        /// The telephone numbers of the recipients. Use semicolon as delimiter.
        /// </summary>
        [PropertyAttribute(Length = 1024)]
        [LocalizedDisplayName(typeof(ActionNotificationSms), cPropertyRecipients)]
        [LocalizedDescription(typeof(ActionNotificationSms), cPropertyRecipients + "_Description")]
        public virtual string Recipients
        {
            get
            {
                return m_Recipients;
            }

            set
            {
                m_Recipients = value.Truncate(1024);
            }
        }

        /// <summary>
        /// Utility to return the recipients as array instead of semi colon separated list.
        /// </summary>
        [Browsable(false)]
        public virtual string[] RecipientsArray
        {
            get
            {
                // Spaces and line feeds are removed before splitting, so "070 111;\n070 222"
                // yields "070111" and "070222". A trailing or doubled semicolon produces an empty
                // entry.
                return Recipients == null
                    ? new string[0]
                    : m_Recipients.Replace(" ", string.Empty).Replace("\n", string.Empty).Split(cSplitChars);
            }
        }

        private bool CheckRecipientsField
        {
            get
            {
                // A missing or empty recipient list counts as invalid, which turns SettingsInvalid
                // into Error.
                if (Recipients == null || Recipients.Length == 0)
                {
                    return false;
                }

                // Accepts numbers starting with 0, 0046 or +46, optionally followed by 7 and one
                // digit, then one or more digit groups that may be separated by hyphens;
                // "+46701234567" and "070-1234567" both match.
                Regex logRegEx = new Regex(@"^(0|0046|\+46)(\s)?(7[0-9])?((-)?([0-9]+))+$", RegexOptions.Compiled);
                string[] recipients = RecipientsArray;
                foreach (string toMatch in recipients)
                {
                    // Empty entries come from stray semicolons; a single one makes the whole list
                    // invalid.
                    if (string.IsNullOrEmpty(toMatch))
                    {
                        return false;
                    }

                    if (!logRegEx.IsMatch(toMatch))
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        [Browsable(false)]
        public override SettingsStatus SettingsInvalid
        {
            get
            {
                // The base status is kept unless the recipient check fails, in which case Error
                // overrides it.
                SettingsStatus retval = base.SettingsInvalid;
                if (!CheckRecipientsField)
                {
                    retval = SettingsStatus.Error;
                }

                return retval;
            }
        }

        [Browsable(false)]
        public override System.Collections.Generic.IEnumerable<string> SettingsHints
        {
            get
            {
                // The list holds at most one entry, the mandatory-recipients hint, and is empty
                // when the recipients pass the check.
                List<string> retval = new List<string>();
                if (!CheckRecipientsField)
                {
                    retval.Add(Properties.Resources.ActionNotificationSmsRecipientsFieldIsMandatory);
                }

                return retval;
            }
        }
        #endregion
        #region Visible methods
        /// <summary>
        /// Tries up to three times, always using the constant and not the Retries property, to open
        /// and confirm a modem on the given port. It returns the opened object, or null if opening
        /// throws CommException.
        /// </summary>
        private static GsmCommMain TestConnection(int pComPort, int pBaudRate,
            int pTimeout)
        {
            GsmCommMain retval = null;
            GsmCommMain testedGsmCommMain = new GsmCommMain(pComPort, pBaudRate,
                pTimeout);
            int retries = cDefaultRetries;
            try
            {
                while (retries-- > 0)
                {
                    // A connected attempt breaks out before the Close below, so the returned
                    // object stays open.
                    testedGsmCommMain.Open();
                    if (testedGsmCommMain.IsConnected())
                    {
                        retval = testedGsmCommMain;
                        break;
                    }
                    else
                    {
                        // Each failed attempt waits 100 ms, closes, then waits 150 ms. Three
                        // failures add 750 ms on top of the device timeouts.
                        System.Threading.Thread.Sleep(100);
                    }

                    testedGsmCommMain.Close();
                    System.Threading.Thread.Sleep(150);
                }

                // After the loop the tested object is returned whether or not an attempt
                // connected, so callers check IsConnected themselves.
                retval = testedGsmCommMain;
            }
            catch (CommException)
            {
                try
                {
                    // Close errors are swallowed so that the original failure yields null instead
                    // of a second exception.
                    testedGsmCommMain.Close();
                }
                catch (Exception)
                {
                }

                retval = null;
            }

            return retval;
        }
        /// <summary>
        /// Opens the connection to the GSM device. When the configured port and baud
        /// rate fail, all serial ports and baud rates are tried.
        /// </summary>
        private GsmCommMain OpenGsmConnection()
        {
            // Configured settings are tried first; only when they do not connect does the scan
            // over all ports and rates run.
            GsmCommMain retval = null;
            int comPort = 0;
            try
            {
                //Check if set ComPort and Baudrate succeeds...
                retval = TestConnection(ComPort, BaudRate, Timeout);
                //...if not retry..
                if (retval == null || !retval.IsConnected())
                {
                    //...with all com-ports...
                    string[] comports = SerialPort.GetPortNames();
                    for (int i = 0; i < comports.Length; i++)
                    {
                        //Get rid of all non-digits...
                        string cleanUpNumber = comports[i];
                        // Strips every non-digit, so "COM12" becomes "12". Port names without any
                        // digit fail TryParse and are skipped.
                        Regex removeAllLetters = new Regex(@"[^\d]");
                        //Give atempt only for serial ports and ignore other devices.
                        if (int.TryParse(removeAllLetters.Replace(cleanUpNumber, string.Empty), out comPort))
                        {
                            BaudRates[] possibleBaudRates = (BaudRates[])Enum.GetValues(typeof(BaudRates));
                            if (possibleBaudRates != null && possibleBaudRates.Length > 0)
                            {
                                // Enum.GetValues returns values in ascending order, so reversing
                                // them tries the highest baud rate first.
                                Array.Reverse(possibleBaudRates);
                                //...and all bauds...
                                foreach (BaudRates possibleBaudRate in possibleBaudRates)
                                {
                                    retval = TestConnection(comPort, (int)possibleBaudRate, Timeout);
                                    //...and stop on first successful configuration.
                                    if (retval != null && retval.IsConnected())
                                    {
                                        // The working combination is written back to the
                                        // properties, so the next call connects on the first try.
                                        // The ComPort setter still applies its minimum of 1.
                                        BaudRate = (int)possibleBaudRate;
                                        ComPort = comPort;
                                        // The resource string is formatted with an empty argument
                                        // list.
                                        logger.Info(string.Format(System.Globalization.CultureInfo.CurrentCulture,
                                            Properties.Resources.LastSelectedComPortAndBaudRate, new object[] { }));
                                        return retval;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (CommException exc)
            {
                logger.Error(string.Format(System.Globalization.CultureInfo.CurrentCulture,
                    GsmCommunicationCustomException.GeneratedExceptionMessageFormatString, new object[] { exc }));
            }

            // Can be null, or an unconnected object left over from the last test. Execute rejects
            // both before sending.
            return retval;
        }
        /// <summary>
        /// Sends SMS error messages.
        /// </summary>
        public override ActionResult Execute(Sensor pSensor, Condition pCondition)
        {
            // The base action runs first, before any modem work.
            base.Execute(pSensor, pCondition);
            GsmCommMain gsmCommMain = null;
            // Price and credit are read once, before the recipient loop. The send-complete handler
            // lowers ApplicationSettings.Credit, but the local copy used for the warning does not
            // change between recipients.
            decimal price = ApplicationSettings.Price;
            decimal credit = ApplicationSettings.Credit;
            if (logger.IsDebugEnabled)
            {
                logger.Debug(Properties.Resources.ActionSmsNotification_ParallelRuns);
            }
            //this is file local, prevents running this action parallel.
            //There can be only one.
            bool parallelAccessLocked = false;
            try
            {
                // Blocks until no other SMS action holds the lock. The ref flag becomes true only
                // if the lock was taken, so the outer finally releases it only in that case.
                Monitor.Enter(MessagingLock, ref parallelAccessLocked);
                try
                {
                    gsmCommMain = OpenGsmConnection();
                    if (gsmCommMain == null)
                    {
                        // Both null and unconnected results give the same connect-failure result,
                        // and no recipient is attempted.
                        return ActionResult.Failed(Properties.Resources.ActionNotificationSms_ExceptionUnableToConnect);
                    }

                    if (!gsmCommMain.IsConnected())
                    {
                        return ActionResult.Failed(Properties.Resources.ActionNotificationSms_ExceptionUnableToConnect);
                    }

                    // Handlers are attached only after the connection is confirmed; each completed
                    // message then charges credit through OnMessageSendComplete.
                    gsmCommMain.MessageSendComplete += OnMessageSendComplete;
                    gsmCommMain.MessageSendFailed += OnMessageSendFailed;
                }
                catch (CommException exc)
                {
                    try
                    {
                        // Errors while closing are swallowed so that the original CommException is
                        // the one logged and returned.
                        gsmCommMain.Close();
                    }
                    catch (Exception)
                    {
                    }

                    logger.Error(string.Format(System.Globalization.CultureInfo.CurrentCulture,
                        GsmCommunicationCustomException.GeneratedExceptionMessageFormatString, new object[] { exc }));

                    return ActionResult.Failed(Properties.Resources.ActionNotificationSms_ExceptionUnableToConnect,
                        exc);
                }

                try
                {
                    bool charsetConverted;
                    // The message is converted to the GSM 7-bit form once and reused as the base
                    // text for every recipient.
                    string coded = TextDataConverter.StringTo7Bit(Message, false, out charsetConverted);
                    string smsCenter = SmsC;
                    string[] recipients = RecipientsArray;
                    foreach (string recipient in recipients)
                    {
                        string forUnsendMessages = string.Empty;
                        string forSendMessages = coded;
                        // When not running as a service, a fixed prefix is added to the 7-bit
                        // text, so the length checks below include it.
                        if (!WatchConfig.IsService)
                        {
                            forSendMessages = TextDataConverter.StringTo7Bit("WatchService - ") + forSendMessages;
                        }

                        if (price > 0)
                        {
                            // Decimal division truncated to int; for example, credit 0.95 at price
                            // 0.10 gives 9 messages left, which is within the warning limit.
                            int messagesLeft = (int)(credit / price);
                            if (messagesLeft == 0)
                            {
                                // With no credit left, an error is written to the registry, but
                                // sending still continues.
                                Cysaren.DataModel.ErrorReport.WriteErrorToRegistry(
                                    string.Format(System.Globalization.CultureInfo.CurrentCulture,
                                    Properties.Resources.NotEnoughCreditToSendSMS, new object[] { }));
                            }

                            // Cut to 157 characters plus "...", exactly 160, before the warning
                            // length is considered.
                            if (forSendMessages.Length > 160)
                            {
                                forSendMessages = forSendMessages.Substring(0, 157);
                                forSendMessages += "...";
                            }

                            // With ten or fewer messages left, a formatted warning is built and
                            // also written to the Windows event log under the application's
                            // product name.
                            if (messagesLeft <= cLimitToWarn)
                            {
                                forUnsendMessages = string.Format(System.Globalization.CultureInfo.CurrentCulture,
                                    Properties.Resources.SMSWarning, new object[] { messagesLeft });
                                EventLog.WriteEntry(Application.ProductName, forUnsendMessages,
                                    EventLogEntryType.Warning);
                            }

                            // The warning goes through the same 7-bit conversion so the lengths
                            // below compare like with like; with no warning it stays empty.
                            forUnsendMessages = TextDataConverter.StringTo7Bit(forUnsendMessages, false,
                                out charsetConverted);
                            // Makes room for the warning and its separator. For example, a
                            // 160-character text with a 40-character warning is cut to 116, then
                            // ";" plus 40 characters gives 157.
                            if (forSendMessages.Length + forUnsendMessages.Length > 160)
                            {
                                forSendMessages = forSendMessages.Substring(0,
                                    157 - forUnsendMessages.Length - 1);
                            }

                            // The separator is added only when a warning exists, so messages
                            // without a warning keep their full text.
                            if (forUnsendMessages.Length > 0)
                            {
                                forSendMessages = forSendMessages + ";" + forUnsendMessages;
                            }
                        }

                        // A final guard that also covers the path with no price set, where no
                        // truncation has happened yet.
                        if (forSendMessages.Length > 160)
                        {
                            forSendMessages = forSendMessages.Substring(0, 157);
                            forSendMessages += "...";
                        }

                        SmsSubmitPdu[] pdus = new SmsSubmitPdu[1];
                        // The 7-bit text is converted back to a normal string, because the PDU
                        // takes plain text plus the recipient and the SMS center number.
                        pdus[0] = new SmsSubmitPdu(TextDataConverter.SevenBitToString(forSendMessages),
                             recipient, smsCenter);

                        // Each recipient is sent separately. A MessageServiceErrorException stops
                        // the loop, so later recipients in the list are not sent.
                        gsmCommMain.SendMessage(pdus[0]);
                        if (logger.IsInfoEnabled)
                        {
                            logger.Info("SMS was sent to " + recipient);
                        }
                    }
                }
                catch (GsmComm.GsmCommunication.MessageServiceErrorException exc)
                {
                    // The failure message combines localized text for the device's error code with
                    // the numeric code itself.
                    string errorMsg = string.Format(System.Globalization.CultureInfo.CurrentCulture,
                        Properties.Resources.ActionNotificationSms_ExceptionUnableToSend,
                        new object[] { GetMessageForErrorCode(exc.ErrorCode), exc.ErrorCode });
                    logger.Error(errorMsg);
                    return ActionResult.Failed(errorMsg, exc);
                }
                finally
                {
                    // The connection is closed on every path once it is open, including the
                    // failure return in the catch above.
                    gsmCommMain.Close();
                }
            }
            finally
            {
                // The lock is released only if it was acquired, even when an exception escapes.
                if (parallelAccessLocked)
                {
                    Monitor.Exit(MessagingLock);
                }
            }

            // Reached only after all recipients are sent; the failure returns above skip this log
            // line.
            if (logger.IsDebugEnabled)
            {
                logger.Debug(Properties.Resources.ActionSmsNotification_ParallelAccessUnlocked);
            }

            return ActionResult.Successful();
        }

        private void OnMessageSendFailed(object pSender, MessageErrorEventArgs pArgs)
        {
            // Logs only the exception message from the event arguments; credit is not charged for
            // failed messages.
            logger.ErrorFormat(Properties.Resources.ActionSmsNotification_LogResultFailed, pArgs.Exception.Message);
        }

        private void OnMessageSendComplete(object pSender, MessageEventArgs pArgs)
        {
            // Each completed message costs one price unit, and credit is floored at zero. For
            // example, credit 0.05 at price 0.10 becomes -0.05 and is then set to 0.
            ApplicationSettings.Credit -= ApplicationSettings.Price;
            if (ApplicationSettings.Credit < 0)
            {
                ApplicationSettings.Credit = 0;
            }
        }

        /// <summary>
        /// Migrates the database schema to the most actual version.
        /// </summary>
        [Description("Migrates the database schema to the most actual version")]
        static public new void MigrateSchema(IConfigureNHibernate pIConfigureNHibernate,
            NHibernate.ISession pSession)
        {
            // Adds the decimal Credit and Price columns to the NotificationAction table if they
            // are missing. Because it is declared with new, it hides the base class's static
            // method instead of overriding it.
            pIConfigureNHibernate.CreateIfNotExists(pSession, "Credit", "NotificationAction",
                  new NHibernate.SqlTypes.SqlType(System.Data.DbType.Decimal));

            pIConfigureNHibernate.CreateIfNotExists(pSession, "Price", "NotificationAction",
                 new NHibernate.SqlTypes.SqlType(System.Data.DbType.Decimal));
        }

        /// <summary>
        /// Utility to update SMS namely the last credit amount from database.
        /// </summary>
        public virtual void RefreshObject()
        {
            try
            {
                // A separate session is opened for each call, so the refresh does not depend on
                // any session that loaded this object.
                using (NHibernate.ISession session = WatchConfig.Instance.SessionFactory.OpenSession())
                {
                    using (NHibernate.ITransaction tr = session.BeginTransaction())
                    {
                        // Refresh overwrites the in-memory values with the stored row, which
                        // brings the current credit back into this object.
                        session.Refresh(this);
                        session.Transaction.Commit();
                    }

                    // Evicting detaches the object, so the disposed session no longer tracks it.
                    session.Evict(this);
                }
            }
            catch (Exception exc)
            {
                // Failures are logged and not rethrown, so the object keeps whatever values it had
                // before.
                logger.ErrorFormat(Properties.Resources.RefreshObjectExceptionMessage, exc.Message);
            }
        }
        #endregion
        #region Assistant methods
        public virtual DialogResult ShowAssistant(IWin32Window pOwner)
        {
            // The assistant form is shown modally for this action and disposed when the dialog
            // closes.
            using (Cysaren.SensorLibrary.ActionControls.AssistanceFormActionSmsNotification frm
                = new Cysaren.SensorLibrary.ActionControls.AssistanceFormActionSmsNotification())
            {
                return frm.ShowDialog(pOwner, this);
            }
        }
        #endregion
        #region CMSE Errors
        public static string GetMessageForErrorCode(int pErrorCode)
        {
            // Maps numeric CMS error codes reported by the modem to localized text; only the
            // listed codes have their own message.
            switch (pErrorCode)
            {
                case 1:
                    return Properties.Resources.CMSERROR_1;
                case 8:
                    return Properties.Resources.CMSERROR_8;
                case 10:
                    return Properties.Resources.CMSERROR_10;
                case 21:
                    return Properties.Resources.CMSERROR_21;
                case 27:
                    return Properties.Resources.CMSERROR_27;
                case 28:
                    return Properties.Resources.CMSERROR_28;
                case 29:
                    return Properties.Resources.CMSERROR_29;
                case 30:
                    return Properties.Resources.CMSERROR_30;
                case 38:
                    return Properties.Resources.CMSERROR_38;
                case 41:
                    return Properties.Resources.CMSERROR_41;
                case 42:
                    return Properties.Resources.CMSERROR_42;
                case 47:
                    return Properties.Resources.CMSERROR_47;
                case 50:
                    return Properties.Resources.CMSERROR_50;
                case 69:
                    return Properties.Resources.CMSERROR_69;
                case 81:
                    return Properties.Resources.CMSERROR_81;
                case 95:
                    return Properties.Resources.CMSERROR_95;
                case 96:
                    return Properties.Resources.CMSERROR_96;
                case 97:
                    return Properties.Resources.CMSERROR_97;
                case 98:
                    return Properties.Resources.CMSERROR_98;
                case 99:
                    return Properties.Resources.CMSERROR_99;
                case 111:
                    return Properties.Resources.CMSERROR_111;
                case 127:
                    return Properties.Resources.CMSERROR_127;
                case 128:
                    return Properties.Resources.CMSERROR_128;
                case 129:
                    return Properties.Resources.CMSERROR_129;
                case 130:
                    return Properties.Resources.CMSERROR_130;
                case 143:
                    return Properties.Resources.CMSERROR_143;
                case 144:
                    return Properties.Resources.CMSERROR_144;
                case 145:
                    return Properties.Resources.CMSERROR_145;
                case 159:
                    return Properties.Resources.CMSERROR_159;
                case 160:
                    return Properties.Resources.CMSERROR_160;
                case 161:
                    return Properties.Resources.CMSERROR_161;
                case 175:
                    return Properties.Resources.CMSERROR_175;
                case 176:
                    return Properties.Resources.CMSERROR_176;
                case 192:
                    return Properties.Resources.CMSERROR_192;
                case 193:
                    return Properties.Resources.CMSERROR_193;
                case 194:
                    return Properties.Resources.CMSERROR_194;
                case 195:
                    return Properties.Resources.CMSERROR_195;
                case 196:
                    return Properties.Resources.CMSERROR_196;
                case 197:
                    return Properties.Resources.CMSERROR_197;
                case 198:
                    return Properties.Resources.CMSERROR_198;
                case 199:
                    return Properties.Resources.CMSERROR_199;
                case 208:
                    return Properties.Resources.CMSERROR_208;
                case 209:
                    return Properties.Resources.CMSERROR_209;
                case 210:
                    return Properties.Resources.CMSERROR_210;
                case 211:
                    return Properties.Resources.CMSERROR_211;
                case 212:
                    return Properties.Resources.CMSERROR_212;
                case 213:
                    return Properties.Resources.CMSERROR_213;
                case 255:
                    return Properties.Resources.CMSERROR_255;
                case 300:
                    return Properties.Resources.CMSERROR_300;
                case 301:
                    return Properties.Resources.CMSERROR_301;
                case 302:
                    return Properties.Resources.CMSERROR_302;
                case 303:
                    return Properties.Resources.CMSERROR_303;
                case 304:
                    return Properties.Resources.CMSERROR_304;
                case 305:
                    return Properties.Resources.CMSERROR_305;
                case 310:
                    return Properties.Resources.CMSERROR_310;
                case 311:
                    return Properties.Resources.CMSERROR_311;
                case 312:
                    return Properties.Resources.CMSERROR_312;
                case 313:
                    return Properties.Resources.CMSERROR_313;
                case 314:
                    return Properties.Resources.CMSERROR_314;
                case 315:
                    return Properties.Resources.CMSERROR_315;
                case 316:
                    return Properties.Resources.CMSERROR_316;
                case 317:
                    return Properties.Resources.CMSERROR_317;
                case 318:
                    return Properties.Resources.CMSERROR_318;
                case 320:
                    return Properties.Resources.CMSERROR_320;
                case 321:
                    return Properties.Resources.CMSERROR_321;
                case 322:
                    return Properties.Resources.CMSERROR_322;
                case 330:
                    return Properties.Resources.CMSERROR_330;
                case 331:
                    return Properties.Resources.CMSERROR_331;
                case 332:
                    return Properties.Resources.CMSERROR_332;
                case 340:
                    return Properties.Resources.CMSERROR_340;
                case 500:
                    return Properties.Resources.CMSERROR_500;
                case 512:
                    return Properties.Resources.CMSERROR_512;
                case 513:
                    return Properties.Resources.CMSERROR_513;
                case 514:
                    return Properties.Resources.CMSERROR_514;
                case 515:
                    return Properties.Resources.CMSERROR_515;
                case 516:
                    return Properties.Resources.CMSERROR_516;
                case 517:
                    return Properties.Resources.CMSERROR_517;
                case 518:
                    return Properties.Resources.CMSERROR_518;
                case 519:
                    return Properties.Resources.CMSERROR_519;
                case 520:
                    return Properties.Resources.CMSERROR_520;
                case 521:
                    return Properties.Resources.CMSERROR_521;
                case 522:
                    return Properties.Resources.CMSERROR_522;
                case 532:
                    return Properties.Resources.CMSERROR_532;
                case 534:
                    return Properties.Resources.CMSERROR_534;
                case 535:
                    return Properties.Resources.CMSERROR_535;
                case 538:
                    return Properties.Resources.CMSERROR_538;
                default:
                    // Any code not listed, including zero and negative values, falls back to the
                    // generic unknown-error text.
                    return Properties.Resources.CMSERROR_UNKNOWN;
            }
        }
        #endregion
    }
}
