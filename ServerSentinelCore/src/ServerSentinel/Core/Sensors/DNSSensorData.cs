/*
 * Stores the outcome of one DNS check as a persisted sensor data row: whether the server answered,
 * its response code, and a text rendering of the answer records. AssignValues takes a
 * DnsServerResponse and copies the connection flag and response code. It then picks a status from
 * those and from the QueryType of the DNSSensor held in DataOrigin. For a good answer,
 * ResponseRecordsToString formats each answer record through a localized resource string for its
 * record type, and the result is stored in Records, which is capped at the 3999-character column
 * length.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using System.ComponentModel;

using NHibernate.Mapping.Attributes;

using LumiSoft.Net.DNS;
using LumiSoft.Net.DNS.Client;

using Cysaren.DataModel.Attributes;
using Cysaren.DataModel;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.Utils;
using Cysaren.DataModel.ListView;
using Cysaren.TemplateEngine;
using Cysaren.ExtensionMethods;
using Cysaren.Utils;
using Cysaren.ServerSentinel.Core.Logging;

using Cysaren.ServerSentinel.Core.Properties;

namespace Cysaren.ServerSentinel.Core.Sensors
{
    /// <summary>
    /// PseudoSource for DNSSensor
    /// </summary>
    [UnionSubclass(0, ExtendsType = typeof(NetworkSensorData))]
    [Key(1, Column = "NetworkSensorData_Id")]    
    public class DNSSensorData : NetworkSensorData
    {
        #region Property names
        /// <summary>
        /// Names of the persisted properties kept as string constants; each one matches the
        /// property of the same name below.
        /// </summary>
        internal const string cPropertyConnectionOk = "ConnectionOk";
        internal const string cPropertyDnsResponseCode = "DnsResponseCode";
        internal const string cPropertyRecords = "Records";
        #endregion

        #region Fields: Members
        // Records
        private string m_Records;
        #endregion Fields: Members

        #region Properties: Database
        /// <summary>
        /// Copied from the response in AssignValues; when it is false, AssignValues replaces
        /// DnsResponseCode with SERVER_FAILURE.
        /// </summary>
        [TemplateEngineSource("ConnectionOk", "SensorData")]
        [ImportantProperty]
        [PropertyAttribute]
        [LocalizedDescription(typeof(DNSSensorData), "ConnectionOk_Description")]
        [TemplateEngineToolStripIcon("book16")]
        [ListViewDisplay(typeof(DefaultDefinition))]
        [ReadOnly(true)]
        [LocalizedDisplayName(typeof(DNSSensorData), "ConnectionOk")]
        public virtual bool ConnectionOk
        {
            get;
            set;
        }

        /// <summary>
        /// The enum is displayed through EnumLocalizationConverter, and PropertyAttribute names
        /// RCODEType as the type used to map the DNS_RCode value.
        /// </summary>
        [TemplateEngineSource("DnsResponseCode", "SensorData")]
        [LocalizedDisplayName(typeof(DNSSensorData), "DnsResponseCode")]
        [ListViewDisplay(typeof(DefaultDefinition))]
        [TemplateEngineToolStripIcon("book16")]
        [TypeConverter(typeof(Cysaren.DataModel.Attributes.EnumLocalizationConverter))]
        [ReadOnly(true)]
        [LocalizedDescription(typeof(DNSSensorData), "DnsResponseCode_Description")]
        [SentinelProperty(TranslationContainer = typeof(DNSSensorData))]
        [PropertyAttribute(TypeType = typeof(RCODEType))]
        public virtual DNS_RCode DnsResponseCode
        {
            get;
            set;
        }

        // Records
        [TemplateEngineSource("Records", "SensorData")]
        [LocalizedDisplayName(typeof(DNSSensorData), "Records")]
        [LocalizedDescription(typeof(DNSSensor), "Records_Description")]
        [ListViewDisplay(typeof(RecordsDefinition))]
        [TemplateEngineToolStripIcon("book16")]
        [ReadOnly(true)]
        [ImportantProperty]
        [PropertyAttribute(Length = 3999)]
        public virtual string Records
        {
            get { return m_Records; }
            // Text is cut to 3999 characters, the column length declared above, so a long answer
            // list loses its tail instead of exceeding it.
            set { m_Records = value.Truncate(3999); }
        }
        #endregion Properties: Database

        #region Member functions: Assignment
        /// <summary>
        /// DataOrigin must already be a DNSSensor, because the success branch casts it to read
        /// QueryType.
        /// </summary>
        public virtual void AssignValues(DnsServerResponse pDnsServerResponse)
        {
            ConnectionOk = pDnsServerResponse.ConnectionOk;
            DnsResponseCode = pDnsServerResponse.ResponseCode;

            // Three outcomes: no connection gives WARNING with the code forced to SERVER_FAILURE;
            // a connection with any code other than NO_ERROR, such as NAME_ERROR, gives ERROR;
            // NO_ERROR goes on to check the answer records. Records is set only in the last case,
            // so both failure branches leave its earlier value in place.
            if (!ConnectionOk)
            {
                // The code the response object carried is overwritten, so a failed connection
                // always reads as a server failure.
                DnsResponseCode = DNS_RCode.SERVER_FAILURE;
                StatusFlag = SensorStatus.WARNING;
                Status = "";
            }
            else if (DnsResponseCode != DNS_RCode.NO_ERROR)
            {
                StatusFlag = SensorStatus.ERROR;
                Status = "";
            }
            else
            {
                // QTYPE.ANY accepts whatever came back, including an empty answer list, which
                // leads to OK with no records. Any other type needs at least one answer of that
                // exact type. For example, an MX query that returns only a CNAME answer gives
                // WARNING.
                if (((DNSSensor)DataOrigin).QueryType != QTYPE.ANY && !pDnsServerResponse.AllAnswers.Any(rr => ((DNSSensor)DataOrigin).QueryType == rr.RecordType))
                {
                    StatusFlag = SensorStatus.WARNING;
                    // Records then holds the localized message naming the query type instead of
                    // any record text.
                    Records = string.Format(System.Globalization.CultureInfo.CurrentCulture, Properties.Resources.DNSSensor_NoInformationFoundForQueryType0, ((DNSSensor)this.DataOrigin).QueryType);
                }
                else
                {
                    StatusFlag = SensorStatus.OK;
                    // All answers are formatted, not only those of the queried type, and the
                    // per-record strings are combined by Shrink using Environment.NewLine.
                    Records = ResponseRecordsToString(pDnsServerResponse.AllAnswers).Shrink(Environment.NewLine);
                }
            }
        }

        /// <summary>
        /// Returns an array the same length as the input, with one formatted string per record at
        /// the same index. A record of a type that none of the blocks handle keeps a null slot. An
        /// empty input gives an empty array, and a null input throws.
        /// </summary>
        private static string[] ResponseRecordsToString(DNS_rr[] pResponseRecords)
        {
            if (pResponseRecords == null) throw new ArgumentNullException();

            string[] ret = new string[pResponseRecords.Length];
            // The index starts at -1 and is raised at the top of each pass, so it stays aligned
            // with rr even though every match leaves the pass through continue.
            int i = -1;
            foreach (DNS_rr rr in pResponseRecords)
            {
                i++;
                {
                    // Each block tries one record class with an "as" cast. The first match formats
                    // its record and skips the rest, so the block order matters only for a record
                    // that is an instance of more than one of these classes.
                    var specificRecord = rr as DNS_rr_A;
                    if (specificRecord != null)
                    {
                        ret[i] = string.Format(System.Globalization.CultureInfo.CurrentCulture, Properties.Resources.DNSSensor_DataARecord, rr.TTL, specificRecord.IP);
                        continue;
                    }
                }
                {
                    var specificRecord = rr as DNS_rr_AAAA;
                    if (specificRecord != null)
                    {
                        ret[i] = string.Format(System.Globalization.CultureInfo.CurrentCulture, Properties.Resources.DNSSensor_DataQuadRecord, rr.TTL, specificRecord.IP);
                        continue;
                    }
                }
                {
                    var specificRecord = rr as DNS_rr_CNAME;
                    if (specificRecord != null)
                    {
                        ret[i] = string.Format(System.Globalization.CultureInfo.CurrentCulture, Properties.Resources.DNSSensor_DataCNAMERecord, rr.TTL, specificRecord.Alias);
                        continue;
                    }
                }
                {
                    var specificRecord = rr as DNS_rr_HINFO;
                    if (specificRecord != null)
                    {
                        ret[i] = string.Format(System.Globalization.CultureInfo.CurrentCulture, Properties.Resources.DNSSensor_DataHINFORecord, rr.TTL, specificRecord.OS, specificRecord.CPU);
                        continue;
                    }
                }
                {
                    var specificRecord = rr as DNS_rr_MX;
                    if (specificRecord != null)
                    {
                        ret[i] = string.Format(System.Globalization.CultureInfo.CurrentCulture, Properties.Resources.DNSSensor_DataMXRecord, rr.TTL, specificRecord.Host, specificRecord.Preference);
                        continue;
                    }
                }
                {
                    var specificRecord = rr as DNS_rr_NAPTR;
                    if (specificRecord != null)
                    {
                        // Argument positions are the placeholder numbers in the resource string:
                        // {0} TTL, {1} Services, {2} Preference, {3} Order, {4} Regexp, {5}
                        // Replacement, {6} Flags. Reordering either side changes the output.
                        ret[i] = string.Format(System.Globalization.CultureInfo.CurrentCulture, Properties.Resources.DNSSensor_DataNAPTRRecord, rr.TTL, specificRecord.Services, specificRecord.Preference, specificRecord.Order, specificRecord.Regexp, specificRecord.Replacement, specificRecord.Flags);
                        continue;
                    }
                }
                {
                    var specificRecord = rr as DNS_rr_NS;
                    if (specificRecord != null)
                    {
                        ret[i] = string.Format(System.Globalization.CultureInfo.CurrentCulture, Properties.Resources.DNSSensor_DataNSRecord, rr.TTL, specificRecord.NameServer);
                        continue;
                    }
                }
                {
                    var specificRecord = rr as DNS_rr_PTR;
                    if (specificRecord != null)
                    {
                        ret[i] = string.Format(System.Globalization.CultureInfo.CurrentCulture, Properties.Resources.DNSSensor_DataPTRRecord, rr.TTL, specificRecord.DomainName);
                        continue;
                    }
                }
                {
                    var specificRecord = rr as DNS_rr_SOA;
                    if (specificRecord != null)
                    {
                        // Here {0} is TTL, {1} through {6} are NameServer, Serial, Refresh, Retry,
                        // Expire and Minimum, and {7} is AdminEmail.
                        ret[i] = string.Format(System.Globalization.CultureInfo.CurrentCulture, Properties.Resources.DNSSensor_DataSOARecord, rr.TTL, specificRecord.NameServer, specificRecord.Serial, specificRecord.Refresh, specificRecord.Retry, specificRecord.Expire, specificRecord.Minimum, specificRecord.AdminEmail);
                        continue;
                    }
                }
                {
                    var specificRecord = rr as DNS_rr_SRV;
                    if (specificRecord != null)
                    {
                        ret[i] = string.Format(System.Globalization.CultureInfo.CurrentCulture, Properties.Resources.DNSSensor_DataSRVRecord, rr.TTL, specificRecord.Target, specificRecord.Port, specificRecord.Priority, specificRecord.Weight);
                        continue;
                    }
                }
                {
                    var specificRecord = rr as DNS_rr_TXT;
                    if (specificRecord != null)
                    {
                        ret[i] = string.Format(System.Globalization.CultureInfo.CurrentCulture, Properties.Resources.DNSSensor_DataTXTRecord, rr.TTL, specificRecord.Text);
                        continue;
                    }
                }
            }
            return ret;
        }
        #endregion Member functions: Assignment
    }
}
