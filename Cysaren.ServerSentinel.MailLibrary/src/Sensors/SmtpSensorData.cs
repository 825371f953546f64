/*
 * Holds the results of an SMTP sensor check. NHibernate attributes map it as a union subclass of
 * NetworkSensorData, joined through the NetworkSensorData_Id key column. Each property is
 * read-only in property grids. Attributes tie each property to a list view column definition,
 * localized resource keys and a template engine source under "SensorData". The string setters pass
 * their value through Truncate with the same limit as the mapped column Length, so the stored text
 * matches the mapped column size.
 */
using System.ComponentModel;

using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.ListView;
using Cysaren.ExtensionMethods;
using Cysaren.TemplateEngine;
using Cysaren.Utils;

using NHibernate.Mapping.Attributes;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.DataModel;
using Cysaren.ServerSentinel.Core.Converter;

namespace Cysaren.ServerSentinel.MailLibrary.Sensors
{
    /// <summary>
    /// Data class for SmtpSensor.
    /// </summary>
    [KeyAttribute(1, Column = "NetworkSensorData_Id")]
    [UnionSubclassAttribute(0, ExtendsType = typeof(NetworkSensorData))]
    public class SmtpSensorData : NetworkSensorData
    {
        #region property names

        /// <summary>
        /// Property names as strings; all but one equal the C# property name. The one with the SMTP
        /// suffix matches the "MaxAllowedMessageSizeSMTP_Description" resource key rather than a
        /// property.
        /// </summary>
        private const string cPropertyGreetingText = "GreetingText";
        private const string cPropertyEsmtpSupported = "EsmtpSupported";
        private const string cPropertyEsmtpFeatures = "EsmtpFeatures";
        private const string cPropertySessionId = "SessionId";
        private const string cPropertyMaxAllowedMessageSize = "MaxAllowedMessageSize";
        private const string cPropertySMTPMaxAllowedMessageSize = "MaxAllowedMessageSizeSMTP";
        private const string cPropertySaslAuthMethods = "SaslAuthMethods";

        #endregion
        #region Private properties

        /// <summary>
        /// Backing fields exist only for the string properties, because their setters truncate.
        /// </summary>
        private string m_GreetingText;
        private string m_EsmtpFeatures;
        private string m_SessionId;
        private string m_SaslAuthMethods;

        #endregion

        /// <summary>
        /// Gets or sets the greeting text of the server.
        /// </summary>
        [Property(Length = 256)]
        [ReadOnly(true)]
        [ListViewDisplay(typeof(GreetingTextDefinition))]
        [LocalizedDescription(typeof(SmtpSensorData), "GreetingText_Description")]
        [TemplateEngineToolStripIcon("book16")]
        [LocalizedDisplayName(typeof(SmtpSensorData), "GreetingText")]
        [TemplateEngineSource(typeof(SmtpSensorData), "GreetingText", "SensorData")]
        public virtual string GreetingText
        {
            get { return m_GreetingText; }
            // 256 here matches Property(Length = 256); changing one without the other lets the two
            // limits differ.
            set { m_GreetingText = value.Truncate(256); }
        }

        /// <summary>
        /// Mapped with the default column settings and shown through DefaultDefinition, which,
        /// unlike GreetingTextDefinition, sets no grouping or fill behaviour of its own.
        /// </summary>
        [ReadOnly(true)]
        [Property]
        [TemplateEngineToolStripIcon("book16")]
        [ListViewDisplay(typeof(DefaultDefinition))]
        [LocalizedDescription(typeof(SmtpSensorData), "EsmtpSupported_Description")]
        [LocalizedDisplayName(typeof(SmtpSensorData), "EsmtpSupported")]
        [TemplateEngineSource(typeof(SmtpSensorData), "EsmtpSupported", "SensorData")]
        public virtual bool EsmtpSupported { get; set; }

        /// <summary>
        /// Gets or sets the ESMTP features supported by the server.
        /// </summary>
        [Property(Length = 2048)]
        [ReadOnly(true)]
        [TemplateEngineToolStripIcon("book16")]
        [ListViewDisplay(typeof(DefaultDefinition))]
        [LocalizedDescription(typeof(SmtpSensorData), "EsmtpFeatures_Description")]
        [LocalizedDisplayName(typeof(SmtpSensorData), "EsmtpFeatures")]
        [TemplateEngineSource(typeof(SmtpSensorData), "EsmtpFeatures", "SensorData")]
        public virtual string EsmtpFeatures
        {
            get { return m_EsmtpFeatures; }
            // Uses the larger 2048 limit, the same as SaslAuthMethods, matching its
            // Property(Length = 2048).
            set { m_EsmtpFeatures = value.Truncate(2048); }
        }

        /// <summary>
        /// Gets or sets the SessionID.
        /// </summary>
        [Property(Length = 256)]
        [ReadOnly(true)]
        [TemplateEngineToolStripIcon("book16")]
        [ListViewDisplay(typeof(DefaultNoneGroupingDefinition))]
        [LocalizedDescription(typeof(SmtpSensorData), "SessionId_Description")]
        [LocalizedDisplayName(typeof(SmtpSensorData), "SessionId")]
        [TemplateEngineSource(typeof(SmtpSensorData), "SessionId", "SensorData")]
        public virtual string SessionId
        {
            get { return m_SessionId; }
            set { m_SessionId = value.Truncate(256); }
        }

        /// <summary>
        /// Size in bytes as an int, so it cannot exceed int.MaxValue. Validation sets a minimum of
        /// 0, and ByteUnitConverter formats it for display. The list view groups it by byte size
        /// through MaxAllowedMessageSizeDefinition, which names SizeIntegerGroup as its grouping
        /// data type. Its description key carries the SMTP suffix, but its display name and
        /// template source key do not.
        /// </summary>
        [Property]
        [ImportantProperty]
        [Validation(Minimum = "0")]
        [ReadOnly(true)]
        [TypeConverter(typeof(ByteUnitConverter))]
        [TemplateEngineToolStripIcon("book16")]
        [ListViewDisplay(typeof(MaxAllowedMessageSizeDefinition))]
        [LocalizedDescription(typeof(SmtpSensorData), "MaxAllowedMessageSizeSMTP_Description")]
        [LocalizedDisplayName(typeof(SmtpSensorData), "MaxAllowedMessageSize")]
        [TemplateEngineSource(typeof(SmtpSensorData), "MaxAllowedMessageSize", "SensorData")]
        public virtual int MaxAllowedMessageSize { get; set; }

        /// <summary>
        /// Gets or sets the SASL authentication methods supported by the server.
        /// </summary>
        [Property(Length = 2048)]
        [ReadOnly(true)]
        [TemplateEngineToolStripIcon("book16")]
        [LocalizedDescription(typeof(SmtpSensorData), "SaslAuthMethods_Description")]
        [LocalizedDisplayName(typeof(SmtpSensorData), "SaslAuthMethods")]
        [ListViewDisplay(typeof(DefaultDefinition))]
        [TemplateEngineSource(typeof(SmtpSensorData), "SaslAuthMethods", "SensorData")]
        public virtual string SaslAuthMethods
        {
            get { return m_SaslAuthMethods; }
            // As with EsmtpFeatures, the 2048 limit follows the mapped column length.
            set { m_SaslAuthMethods = value.Truncate(2048); }
        }
    }



    /// <summary>
    /// Actual determines the type of the mail protocol.
    /// </summary>
    public enum InboxProtocol { IMAP, POP3 }
}
