/*
 * Abstract base for all network sensors, where the abstract Check is left to subclasses. It
 * creates NetworkSensorData as the result container. Its default condition triggers on any status
 * other than OK. Each instance starts with a TLS certificate validation callback bound to itself,
 * which callers can replace.
 */
using System.Globalization;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Serialization;
using Cysaren.ServerSentinel.Core;
using Cysaren.ServerSentinel.Core.Converter;
using Cysaren.DataModel;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.Database;
using Cysaren.DataModel.Net;
using Cysaren.DataModel.Sensors;
using Cysaren.TemplateEngine;
using Cysaren.Utils;
using Cysaren.ExtensionMethods;
using NHibernate.Mapping.Attributes;

namespace Cysaren.ServerSentinel.Core.Sensors
{
    /// <summary>
    /// Base class of all network sensors.
    /// </summary>
    [JoinedSubclass(0, ExtendsType = typeof(Sensor))]
    [Key(1, Column = "Sensor_Id")]
    public abstract class NetworkSensor : Sensor
    {
        #region Constructors

        protected NetworkSensor()
        {
            // The callback starts bound to this instance's overridable ValidateRemoteCertificate,
            // and the property setter can replace it.
            m_CertificateValidationCallback = new RemoteCertificateValidationCallback(ValidateRemoteCertificate);
        }

        #endregion

        #region Methods

        /// <inheritdoc/>
        public override SensorData CreateSensorData()
        {
            return new NetworkSensorData();
        }

        /// <inheritdoc/>
        public override Condition CreateDefaultCondition()
        {
            // The condition compares the sensor status to the string "OK" with NOT_EQUAL, so every
            // non-OK status matches.
            ConditionRelation lCondition = new ConditionRelation();
            lCondition.Name = Properties.Resources.CommonDefaultConditionNameNetworkSensor;
            lCondition.Description = string.Format(CultureInfo.CurrentCulture, Properties.Resources.CommonDefaultConditionFor, Name, GetType().Name);
            lCondition.PropertyName = SensorData.cPropertySensorStatus;
            lCondition.Operator = ConditionOperator.NOT_EQUAL;
            lCondition.Value = SensorStatus.OK.ToString();

            return lCondition;
        }

        /// <see cref="X509Certificate"/>
        protected virtual bool ValidateRemoteCertificate(object pSender, X509Certificate pCertificate, X509Chain pChain, SslPolicyErrors pPolicyErrors)
        {
            // A certificate is accepted only when the TLS stack reports no policy errors, so an
            // untrusted chain or a name mismatch rejects it.
            return pPolicyErrors == SslPolicyErrors.None;
        }

        /// <inheritdoc/>
        public abstract override CheckResult Check();

        #endregion

        #region Attributes

        /// <summary>
        /// This icon key is used by the tool-strip attributes in subclasses such as
        /// NetworkAuthenticateSensor.
        /// </summary>
        protected const string cWebIcon = "sensor_http_16";

        /// <summary>
        /// The property exposing this callback is XmlIgnore, so it is rebuilt by the constructor
        /// rather than serialized.
        /// </summary>
        private RemoteCertificateValidationCallback m_CertificateValidationCallback;

        #endregion

        #region Properties

        /// <summary>
        /// Opltional call-back method, overriding the default validation mechanism for certificate verification.
        /// </summary>
        [XmlIgnore]
        public virtual RemoteCertificateValidationCallback CertificateValidationCallback
        {
            get { return m_CertificateValidationCallback; }
            set { m_CertificateValidationCallback = value; }
        }

        #endregion
    }
}
