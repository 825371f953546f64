/*
 * Checks that an SMTP server answers and records what it offers. Check connects plain or with
 * implicit SSL, greets, optionally upgrades with STARTTLS and authenticates, then copies the
 * session's ESMTP support, features, greeting, session id, size limit and SASL methods into
 * SmtpSensorData. The encryption choice is held in two flags, UseSSL and UseTLS, which the SslMode
 * property maps to and from one value. An unreachable server or an SMTP error reply gives a
 * WARNING result rather than an error. The default condition runs the default mail action when
 * StatusFlag equals OK.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Net.Sockets;
using System.Windows.Forms;

using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.ListView;
using Cysaren.DataModel.Sensors;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Core;
using Cysaren.ServerSentinel.Core.Group;
using Cysaren.ServerSentinel.MailLibrary.Properties;
using Cysaren.ServerSentinel.MailLibrary.SensorControls;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.TemplateEngine;
using Cysaren.Utils;
using NHibernate.Mapping.Attributes;
using LumiSoft.Net;
using LumiSoft.Net.MAIL;
using LumiSoft.Net.SMTP.Client;
using Cysaren.DataModel.Utils;
using Cysaren.ServerSentinel.Core.Actions;
using Cysaren.DataModel.Attributes;

namespace Cysaren.ServerSentinel.MailLibrary.Sensors
{
    /// <summary>
    /// Sensor to check if a smtp server is working.
    /// </summary>
    [SentinelObject(HelpUrl = "Sensors_SmtpSensor.html", Group = SensorGroupEnum.Email)]
    [KeyAttribute(1, Column = "NetworkAuthenticateSensor_Id")]
    [SensorEditor(typeof(EditSensorSmtp))]
    [JoinedSubclassAttribute(0, ExtendsType = typeof(NetworkAuthenticateSensor))]
    public class SmtpSensor : NetworkAuthenticateSensor
    {
        #region Property name constants

        private const string cRegisteredDnsHostname = "RegisteredDnsHostname";

        #endregion

        #region Private properties

        private string m_RegisteredDnsHostname;

        #endregion

        [LocalizedDescription(typeof(SmtpSensorData), "RegisteredDnsHostname_Description")]
        [TemplateEngineSource(typeof(SmtpSensorData), "RegisteredDnsHostname", "Sensor")]
        [Property(Length = 255)]
        [LocalizedDisplayName(typeof(SmtpSensorData), "RegisteredDnsHostname")]
        [DefaultValue(null)]
        public virtual string RegisteredDnsHostname
        {
            get
            { return m_RegisteredDnsHostname; }
            // The value is cut to 255 characters to fit the 255-length column declared for it.
            set
            { m_RegisteredDnsHostname = value.Truncate(255); }
        }

        [Property(Length = 255)]
        [DefaultValue(false)]
        public virtual bool UseAuthentication { get; set; }

        [Property(0)]
        public virtual bool UseTLS { get; set; }

        [DefaultValue(SslMode.None)]
        public virtual SslMode SslMode
        {
            // SSL wins if both flags are set. Otherwise UseTLS true reads as TLS, and both false
            // reads as None.
            get { return UseSSL ? SslMode.SSL : (UseTLS ? SslMode.TLS : SslMode.None); }
            set
            {
                // An unchanged value returns early without touching the flags. Any other value
                // rewrites both flags so that at most one stays true.
                if (SslMode == value)
                    return;

                UseSSL = value == SslMode.SSL;
                UseTLS = value == SslMode.TLS;
            }
        }

        /// <summary>Default constructor.</summary>
        public SmtpSensor()
        {
            // The default is the plain SMTP port, and choosing SSL later does not change it.
            RemotePort = WellKnownPorts.SMTP;
        }

        /// <summary>Class type for the sensor data.</summary>
        public override SensorData CreateSensorData()
        {
            return new SmtpSensorData();
        }

        /// <summary>
        /// Creates a default condition for the action.
        /// </summary>
        public override Condition CreateDefaultCondition()
        {
            var retValue = new ConditionRelation();

            retValue.Name = Condition.DefaultConditionName;
            retValue.Description = String.Format(CultureInfo.CurrentCulture, Condition.DefaultConditionDescription, Name, GetType().Name);

            // The condition matches when StatusFlag equals OK, and the default mail action below
            // is attached to it.
            retValue.PropertyName = nameof(SensorData.StatusFlag);
            retValue.Operator = ConditionOperator.EqualValue;
            retValue.Value = SensorStatus.OK.ToString();

            retValue.AssociatedActions.Add(Core.Configuration.DefaultConfiguration.DefaultMailAction);

            return retValue;
        }

        /// <summary>
        /// Connects to the smtp server and collects the information it provides.
        /// </summary>
        /// <returns>The result of the check.</returns>
        public override CheckResult Check()
        {
            SmtpSensorData sensorData = null;

            try
            {
                sensorData = (SmtpSensorData)SensorData;

                using (var smtpClient = new SMTP_Client())
                {
                    // The callback is set before Connect, so it applies both to the implicit SSL
                    // handshake and to a later STARTTLS.
                    smtpClient.ValidateCertificateCallback = CertificateValidationCallback;

                    try
                    {
                        smtpClient.Connect(RemoteHost, RemotePort, UseSSL);
                    }
                    catch (SocketException)
                    {
                        // A SocketException on connect gives a warning rather than an error and
                        // leaves StatusFlag unchanged.
                        return new CheckResult(String.Format(CultureInfo.CurrentCulture, Cysaren.ServerSentinel.MailLibrary.Properties.Resources.ServerIsNotReachable, ResourceStrings.ServerName), null,
                            SensorStatus.WARNING);
                    }

                    // The greeting uses RegisteredDnsHostname when it is not null, and otherwise
                    // this machine's host name.
                    smtpClient.EhloHelo(RegisteredDnsHostname ?? System.Net.Dns.GetHostName());

                    if (UseTLS)
                    {
                        smtpClient.StartTLS();
                        // STARTTLS discards what was negotiated before it, so the greeting is sent
                        // again to learn the features offered over the encrypted channel.
                        smtpClient.EhloHelo(RegisteredDnsHostname ?? System.Net.Dns.GetHostName());
                    }

                    if (UseAuthentication)
                        smtpClient.Auth(smtpClient.AuthGetStrongestMethod(Username, PasswordPlain));
                    sensorData.EsmtpSupported = smtpClient.IsEsmtpSupported;

                    // EsmtpFeatures is written only when ESMTP is supported; otherwise the sensor
                    // data keeps its earlier value.
                    if (smtpClient.IsEsmtpSupported)
                        sensorData.EsmtpFeatures = smtpClient.EsmtpFeatures.Shrink(Environment.NewLine);

                    sensorData.GreetingText = smtpClient.GreetingText;
                    sensorData.SessionId = smtpClient.ID;
                    sensorData.MaxAllowedMessageSize = (int)smtpClient.MaxAllowedMessageSize;
                    sensorData.SaslAuthMethods = smtpClient.SaslAuthMethods.Shrink(Environment.NewLine);

                    // Only the success path sets StatusFlag. The warning returns leave the
                    // previous value in place.
                    sensorData.StatusFlag = SensorStatus.OK;
                }

                return new CheckResult(SensorStatus.OK);
            }
            catch (SMTP_ClientException exc)
            {
                // Only the first reply line goes into the message. Exceptions of other types pass
                // to the caller.
                return new CheckResult(String.Format(CultureInfo.CurrentCulture, Cysaren.ServerSentinel.MailLibrary.Properties.Resources.UnableToCheck0ServerServerReturnsError, ResourceStrings.SmtpServerName, exc.ReplyLines[0]), exc, SensorStatus.WARNING);
            }
        }
    }
}
