using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using Cysaren.DataModel;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.CodeGeneration;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.Database;
using Cysaren.DataModel.DbSettings;
using Cysaren.DataModel.Editors;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Management;
using Cysaren.DataModel.Net;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.Service;
using Cysaren.DataModel.Utils;
using Cysaren.DataModel.Utils.Enums;
using Cysaren.ExtensionMethods;
using Cysaren.Net;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Core.Converter;
using Cysaren.ServerSentinel.Core.Group;
using Cysaren.ServerSentinel.Core.Logging;
using Cysaren.ServerSentinel.Core.Properties;
using Cysaren.TemplateEngine;
using log4net;
using LumiSoft.Net;
using NHibernate;
using NHibernate.Linq;
using NHibernate.Mapping.Attributes;
using NHibernate.SqlTypes;

namespace Cysaren.ServerSentinel.Core.Sensors
{
    using Resources = Cysaren.ServerSentinel.Core.Properties.Resources;

    #region Metadata descriptions
    /// <summary>
    /// This sensor allows you to name check HTTP/WEB server services. The HTTP/WEB server check status is determined by connecting to a http server and retrieving status information with http statuscodes.
    /// <para>This sensor can determine server errors like Internal server errors (HTTP 5xx), client errors like Page not found (HTTP 4xx), timeouts, misconfigured Apache servers, expired IIS licenses
    /// and much more. You are able to parse information for conditions out of the received response. This makes this sensor very powerfull and flexible.</para>
    /// </summary>
    [JoinedSubclass(ExtendsType = typeof(NetworkSensor))]
    [Key(1, Column = "NetworkSensor_Id")]
    [SensorEditor(typeof(EditSensorHttp))]
    [Cysaren.DataModel.Attributes.SentinelObject(Group = SensorGroupEnum.Network, HelpUrl = @"Sensors_HttpSensor.html")]
    #endregion
	public class HttpSensor: NetworkSensor, IAuthenticate, IProvideInitialSetup, IUseCodeGeneration
    {
        #region Constants
        public const string cPropertyURL = "URL";
        public const string cPropertyConnectionKeepAlive = "ConnectionKeepAlive";
        public const string cPropertyDownloadBytes = "DownloadBytes";
        public const string cPropertyDownloadKiloBytes = "DownloadKilobytes";
        public const string cPropertyHashFunction = "HashFunction";
        public const string cPropertyPersistContent = "PersistContent";
        public const string cPropertyParserList = "ParserList";
        #endregion

        #region Properties
        #region ParserList property
        /// <summary>
        /// The data extracted from the http response by regular expressions
        /// </summary>
        [Bag(0, Table = @"MM_HttpSensor_ParsingData", Cascade = @"save-update, replicate", Lazy = CollectionLazy.Extra, Access = @"nosetter.pascalcase-m-underscore")]
        [Key(1, Column = @"HttpSensor_Id")]
        [ManyToMany(2, Column = @"ParsingDataId", ClassType = typeof (HttpSensor_ParsingData))]
        [XmlIgnore]
        public virtual IList<HttpSensor_ParsingData> ParserList { get { return m_ParserList; } }
        private IList<HttpSensor_ParsingData> m_ParserList = new List<HttpSensor_ParsingData>();
        public virtual HttpSensor_ParsingData[] ParserListSerializable
        {
            get { return ParserList.ToArray(); }
            set
            {
                if (value == null)
                    return;

                var serializedList = (HttpSensor_ParsingData[])value;
                for (var index = 0; index < serializedList.Length; index++)
                {
                    var item = serializedList[index];
                    ParserList.Add(item);
                }
            }
        }
        #endregion

        /// <summary>
        /// The regex derived class specification
        /// </summary>
        [Cysaren.DataModel.Attributes.Visibility(Visibility.None)]
        [Browsable(false)]
        [Property(Length = 1024)]
        public virtual string ClassSpecification
        {
            get { return m_ClassSpecification; }
            set { m_ClassSpecification = value.Truncate(1024); }
        }
        private string m_ClassSpecification;

        /// <summary>
        /// Persist content in database
        /// </summary>
        [Property]
        [Cysaren.DataModel.Attributes.Visibility(Visibility.None)]
        [Browsable(false)]
        public virtual bool PersistContent
        {
            get { return m_PersistContent; }
            set { m_PersistContent = value; OnPropertyChanged("PersistContent"); }
        }
        private bool m_PersistContent;

        #region URL property
	    /// <summary>
	    /// The url the sensor will check and analyze. (max 2083 chars)
	    /// </summary>
	    [Property(Length = 2083)]
	    [Category("3 HttpSensor")]
        [ImportantProperty]
        [Description("The url the sensor will check and analyze. (max 2083 chars)")]
        [TemplateEngineSource(@"URL", @"Sensor")]
        [TemplateEngineToolStripIcon("sensor_http_16")]
        public virtual string URL
	    {
	        get { return m_URL; }
			set
			{
				m_URL = value.Truncate(2083);
				OnPropertyChanged("URL");
			}
	    }
		private string m_URL = string.Empty;
	    #endregion

        #region ConnectionKeepAlive

        /// <summary>
        /// Whether the connection should be opened in HTTP/keepalive
        /// </summary>
        [Category("3 HttpSensor")]
        [DefaultValue(false)]
        [Property]
        [Description("Whether the connection should be opened in HTTP/keepalive.")]
        public virtual bool ConnectionKeepAlive
        {
            get
            {
                return m_ConnectionKeepAlive;
            }
            set
            {
                if (value == m_ConnectionKeepAlive) { return; }
                m_ConnectionKeepAlive = value;
                OnPropertyChanged("ConnectionKeepAlive");
            }
        }
	    private bool m_ConnectionKeepAlive;
        #endregion

        #region Timeout property

        /// <summary>
        /// The send/receive timeout in seconds (default is 60 seconds)
        /// </summary>
        [DefaultValue(60)]
        [Property]
        public virtual int Timeout
        {
            get
            {
                if (m_Timeout <= 0)
                {
                    m_Timeout = 60;
                }
                return m_Timeout;
            }
            set
            {
                m_Timeout = value;
            }
        }
        private int m_Timeout = 60;
        #endregion

        [Visibility(Visibility.None)]
        [ManyToOne(0, Name = @"NetworkCredentials", ClassType = typeof(NetworkCredentials), Lazy = Laziness.Proxy, Cascade = @"all")]
        [Browsable(false)]
        /// <summary>
        /// The network credentials instance if the http site requests authentication
        /// </summary>
        protected virtual NetworkCredentials NetworkCredentials
        {
            get
            {
                return m_NetworkCredentials;
            }
            set
            {
                m_NetworkCredentials = value;
            }
        }
        private NetworkCredentials m_NetworkCredentials;

        /// <summary>
        /// Indicates whether the network credentials are assigned
        /// </summary>
        public virtual bool NetworkCredentialsAssigned
        {
            get
            {
                return ((m_NetworkCredentials != null) && (!string.IsNullOrEmpty(NetworkCredentials.Username)));
            }
        }

        /// <summary>
        /// The username to perform authentication. This property represents <see cref="NetworkCredentials.Username"/> if <see cref="NetworkCredentials"/> is set.
        /// Otherwise it returns string.Empty
        /// </summary>
        public virtual string Username
        {
            get { return (NetworkCredentials == null) ? string.Empty : NetworkCredentials.Username; }
            set { if (NetworkCredentials == null) { NetworkCredentials = new NetworkCredentials(); } NetworkCredentials.Username = value; }
        }

        /// <summary>
        /// The password to perform authentication. This property represents <see cref="NetworkCredentials.PasswordEncrypted"/> if <see cref="NetworkCredentials"/> is set.
        /// Otherwise it returns string.Empty
        /// </summary>
        public virtual string Password
        {
            get { return (NetworkCredentials == null) ? string.Empty : NetworkCredentials.PasswordEncrypted; }
            set { if (NetworkCredentials == null) { NetworkCredentials = new NetworkCredentials(); }NetworkCredentials.PasswordEncrypted = value; }
        }

        /// <summary>
        /// The password to perform authentication. This property represents <see cref="NetworkCredentials.Password"/> if <see cref="NetworkCredentials"/> is set.
        /// Otherwise it returns string.Empty
        /// </summary>
        [PasswordPropertyText(true)]
        [XmlIgnore]
        public virtual string PasswordPlain
        {
            get { return (NetworkCredentials == null) ? string.Empty : NetworkCredentials.Password; }
            set { if (NetworkCredentials == null) { NetworkCredentials = new NetworkCredentials(); }NetworkCredentials.Password = value; }
        }

        #region DownloadBytes property

        /// <summary>
        /// The number of bytes the sensor should download to analyse the response content. If this value is 0, the sensor will
        /// download the complete stream. If it is -1 nothing will be downloaded, otherwise this value specifies the number of 
        /// bytes the sensor will download
        /// </summary>
        [DefaultValue(0)]
        [Property]
        [Category("3 HttpSensor")]
        [Description("The number of bytes the sensor should download to analyse the response content. If this value is 0, the sensor will download the complete stream. If it is -1 nothing will be downloaded, otherwise this value specifies the number of bytes the sensor will download")]
        [TemplateEngineToolStripIcon("sensor_http_16")]
        [TemplateEngineSource(@"DownloadBytes", @"Sensor")]
        public virtual int DownloadBytes
        {
            get
            {
                return m_DownloadBytes;
            }
            set
            {
                if (value == m_DownloadBytes)
                    return;
                
                m_DownloadBytes = value;
                OnPropertyChanged(@"DownloadBytes");
                OnPropertyChanged(@"DownloadKilobytes");
            }
        }
        private int m_DownloadBytes;
        #endregion

        /// <summary>
        /// The number of kilobytes the sensor should download to analyse the response content. If this value is 0, the 
        /// sensor will download the complete stream. If it is -1 nothing will be downloaded, otherwise this value specifies
        /// the number of kilobytes the sensor will download
        /// </summary>
        [Category("3 HttpSensor")]
        [Description("The number of kilobytes the sensor should download to analyse the response content. If this value is 0, the sensor will download the complete stream. If it is -1 nothing will be downloaded, otherwise this value specifies the number of kilobytes the sensor will download")]
        public virtual int DownloadKiloBytes
        {
            get
            {
                return DownloadBytes <= 0 ? DownloadBytes : DownloadBytes >> 10;
            }
            set
            {
                DownloadBytes = value > 0 ? value << 10 : value;
            }
        }

	    /// <summary>
	    /// This property must be of the HttpSensorData type. It specifies the url the sensor will check.
	    /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public virtual HttpSensorData HttpSensorData
        {
            get { return (HttpSensorData)SensorData; }
        }

        #region Information property
        /// <summary>
        /// check information for the sensors overview mainwindow page. This property is read only and format is specified
        /// in culture specific resources
        /// </summary>
        [TemplateEngineSource(@"Information", @"Sensor")]
        public override string Information
        {
            get
            {
                return String.Format(CultureInfo.CurrentCulture, Resources.HttpSensorInformation, URL ?? Resources.CommonUnspecifiedValue);
            }
        }
        #endregion

        #region HashFunction property

        /// <summary>
        /// The hash function to use for checksum calculation, default is MD5
        /// </summary>
        [ReadOnly(true)]
        [Property(TypeType = typeof(HashFunctionType))]
        [Category("3 HttpSensor")]
        [Description("The hash function to use for checksum calculation, default is MD5")]
        public virtual HashFunction HashFunction
        {
            get { return m_HashFunction; }
            set
            {
                if (m_HashFunction == value) { return; }

                m_HashFunction = value;
                OnPropertyChanged("HashFunction");
            }
        }
        private HashFunction m_HashFunction;

        #endregion

        /// <summary>
        /// Validates the URL and the uniqueness of the parser names
        /// </summary>
        public override SettingsStatus SettingsInvalid
        {
            get
            {
                var status = base.SettingsInvalid;

                var messages = new List<string>();
                foreach (string hintMessage in base.SettingsHints)
                {
                    messages.Add(hintMessage);
                }

                var result = SettingsStatus.Valid;

                #region URL validation
                try
                {
                    if (string.IsNullOrEmpty(URL))
                    {
                        messages.Add(Resources.HttpSensorSettingsInvalidURL);
                        result = SettingsStatus.Invalid;
                    }

                    new Uri(URL);
                }
                catch (UriFormatException e)
                {
                    messages.Add(Resources.HttpSensorSettingsInvalidURL);
                    messages.Add(e.Message);
                    result = SettingsStatus.Invalid;
                }

                #endregion

                #region Parser-Validation

                var distinctNames = new Dictionary<string, string>();

                foreach (var item in ParserList)
                {
                    if (distinctNames.ContainsKey(item.Name))
                    {
                        messages.Add(Resources.IsNotUniquePleaseDefineTheNamesUnique.FormatString(item.Name));
                        result = SettingsStatus.Invalid;
                        continue;
                    }

                    distinctNames.Add(item.Name, string.Empty);
                }

                #endregion

                m_SettingsHints = messages.ToArray();
                return (result != SettingsStatus.Valid) ? result : status;
            }
        }

        /// <summary>
        /// Returns message indicating valid state
        /// </summary>
        [Browsable(false)]
        public override IEnumerable<string> SettingsHints
        {
            get
            {
                return m_SettingsHints;
            }
        }
        private string[] m_SettingsHints = new string[0];

        /// <summary>
        /// The maximum task timeout for background processing (120 seconds)
        /// </summary>
        public override int TaskTimeout
        {
            get {
                return 120000;
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Creates an instance, subscribes to after check and before persist events
        /// </summary>
        public HttpSensor()
        {
            AfterCheck += OnHttpSensorAfterCheck;
            BeforePersist += OnHttpSensorBeforePersist;
        }
        #endregion

        #region Methods

        public virtual void AddItemToList(HttpSensor_ParsingData pNewItem)
        {
            ParserList.Add(pNewItem);
            OnPropertyChanged(@"ParserListSerializable");
        }

        /// <summary>
        /// Copies the configuration of this sensor to a destination sensor
        /// </summary>
        /// <param name="pDestinationSensor">The destination sensor instance</param>
        public override void CopyTo(Sensor pDestinationSensor)
        {
            lock (this)
            lock (pDestinationSensor)
            {
                base.CopyTo(pDestinationSensor);
                var destinationSensor = (pDestinationSensor as HttpSensor);
                destinationSensor.NetworkCredentials = NetworkCredentialsAssigned
                                                           ? new NetworkCredentials(NetworkCredentials)
                                                           : null;
            }
        }

        /// <summary>
        /// Sets the persist result to true
        /// </summary>
        /// <param name="pSender">The event sender</param>
        /// <param name="pArgs">The event argument instance</param>
        private void OnHttpSensorAfterCheck(object pSender, CheckEventArgs pArgs)
        {
            bool persistResult = true;
            pArgs.PersistResult = persistResult;
        }

        /// <summary>
        /// Creates a condition that is met if the http status code is not OK
        /// </summary>
        /// <returns>The default condition</returns>
        public override Condition CreateDefaultCondition()
        {
            ConditionRelation result = new ConditionRelation();
            {
                result.Name = Resources.CommonDefaultConditionNameHTTPSensor;
                result.Description =
                    String.Format(
                        CultureInfo.CurrentCulture, Resources.CommonDefaultConditionFor, Name, GetType().Name);
                result.PropertyName = "HttpStatusCode";
                result.Operator = ConditionOperator.NOT_EQUAL;
                result.Value = HttpStatusCode.OK.ToString();
                result.AssociatedActions.Add(DefaultConfiguration.DefaultMailAction);
            }
            return result;
        }

        /// <summary>
        /// Creates the http web response from a synchronous request
        /// </summary>
        /// <returns>The http web response</returns>
        /// <exception cref="WebException">By underlying WebRequest generation (<see cref="HttpWebRequest.GetResponse"/>)</exception>
        private HttpWebResponse PerformHttpRequest()
        {
            HttpWebRequest httpWebRequest = CreateHttpWebRequest(URL, Timeout * 1000); //timeout to milliseconds
            httpWebRequest.KeepAlive = ConnectionKeepAlive;
            if (NetworkCredentialsAssigned)
            {
                HttpAuthenticationScheme httpAuthenticationScheme;
                if (URL.StartsWith(@"https", StringComparison.Ordinal))
                {
                    using (new CertificateValidationLock(CertificateValidationCallback.Invoke))
                    {
                        httpAuthenticationScheme = GetHttpAuthenticationScheme(URL);
                    }
                }
                else
                {
                    httpAuthenticationScheme = GetHttpAuthenticationScheme(URL);
                }
                if (httpAuthenticationScheme != HttpAuthenticationScheme.None)
                {
                    CredentialCache credentials = new CredentialCache();
                    credentials.Add(new Uri(URL), Enum.GetName(typeof(HttpAuthenticationScheme), httpAuthenticationScheme),
                                    new NetworkCredential(NetworkCredentials.Username, NetworkCredentials.Password, NetworkCredentials.Domain)
                                   );
                    httpWebRequest.Credentials = credentials;
                }
            }

            if (URL.StartsWith(@"https", StringComparison.Ordinal))
            {
                using (var validationLock =
                    new CertificateValidationLock(CertificateValidationCallback.Invoke))
                {
                    return (HttpWebResponse)httpWebRequest.GetResponse();
                }
            }
            else
            {
                return (HttpWebResponse)httpWebRequest.GetResponse();
            }
        }

        /// <summary>
        /// Performs the check, sets <see cref="Sensor.SensorData"/> property accordingly and finally sets conditions state
        /// </summary>
        /// <returns>
        /// The <see cref="CheckResult"/> indicating the result of a check. SensorStatus must be set either
        /// to <see cref="SensorStatus.ERROR"/> or <see cref="SensorStatus.WARNING"/> or <see cref="SensorStatus.OK"/>, depending
        /// on the result of the check
        /// </returns>
        public override CheckResult Check()
        {
            HttpWebResponse webResponse = null;
            try
            {
                webResponse = PerformHttpRequest();

                HttpSensorData.HttpStatusCode = webResponse.StatusCode;
                HttpSensorData.HttpStatusDescription = webResponse.StatusDescription;
                HttpSensorData.LastModified = webResponse.LastModified;
                HttpSensorData.ContentLength = webResponse.ContentLength;
                HttpSensorData.ContentType = webResponse.ContentType;
                HttpSensorData.ResponseCharacterSet = (webResponse.CharacterSet != null) ? webResponse.CharacterSet.Trim('\"') : string.Empty;
                HttpSensorData.Result = string.Empty;

                if(DownloadBytes >= 0)
                {
                    AnalyzeResponseStream(webResponse.GetResponseStream());
                }

                var parserResult = new GeneratedValueList();

                if (DownloadBytes >= 0)
                {
                    #region run parser
                    foreach (HttpSensor_ParsingData pd in ParserList)
                    {
                        // ReSharper disable AssignNullToNotNullAttribute
                        if (string.IsNullOrEmpty(pd.Value)) { continue; }
                        // ReSharper restore AssignNullToNotNullAttribute
                        var parserExpressionResult = string.Empty;
                        Regex myRegex;
                        try
                        {
                            myRegex = new Regex(pd.Value, RegexOptions.IgnoreCase | RegexOptions.Compiled);
                        }
                        catch (ArgumentException e)
                        {
                            return new CheckResult(Resources.Regex0IsNotCorrect, e, SensorStatus.WARNING);
                        }
                        Match regexMatchResult = myRegex.Match(HttpSensorData.Content);
                        System.Text.RegularExpressions.Group regexMatchResultGroup = regexMatchResult.Groups[Resources.RegexGroupName];
                        if (!regexMatchResultGroup.Success) regexMatchResultGroup = regexMatchResult.Groups[1];
                        if (!regexMatchResultGroup.Success) regexMatchResultGroup = regexMatchResult.Groups[0];
                        parserExpressionResult = regexMatchResultGroup.Value;
                        parserResult.Add(new GeneratedValue(pd.Name, parserExpressionResult, Parser.GetTypeOfValue(parserExpressionResult).ToString()));
                    }
                    #endregion
                }

                #region Create class specifier

                if (string.IsNullOrEmpty(ClassSpecification))
                {
                    ClassSpecification = parserResult.ToString();
                }

                var cs = CreateClassSpecifier(parserResult);

                HttpSensorData sensorData = new HttpSensorData();
                if (cs != null)
                {
                    sensorData = CodeGenerator.Instance.CreateSensorDataInstance(cs, this) as HttpSensorData;
                    cs.ApplyData(sensorData, cs.PropertyDefinitionData);
                }
                sensorData.HttpStatusCode = HttpSensorData.HttpStatusCode;
                sensorData.HttpStatusDescription = HttpSensorData.HttpStatusDescription;
                sensorData.LastModified = HttpSensorData.LastModified;
                sensorData.ContentLength = HttpSensorData.ContentLength;
                sensorData.ContentType = HttpSensorData.ContentType;
                sensorData.ResponseCharacterSet = HttpSensorData.ResponseCharacterSet;
                sensorData.Content = HttpSensorData.Content;
                sensorData.ContentLength = HttpSensorData.ContentLength;
                sensorData.Checksum = HttpSensorData.Checksum;
                sensorData.ContentBytes = HttpSensorData.ContentBytes;
                sensorData.Result = parserResult.ToString();
                #endregion
                SensorData = sensorData;

                return new CheckResult(SensorStatus.OK);
            }
            catch (WebException e)
            {
                HttpSensorData.Status = e.Status.ToString();
                webResponse = e.Response as HttpWebResponse;
                if (webResponse != null)
                {
                    HttpSensorData.HttpStatusCode = webResponse.StatusCode;
                    HttpSensorData.HttpStatusDescription = webResponse.StatusDescription;
                    HttpSensorData.ContentLength = webResponse.ContentLength;
                    HttpSensorData.ContentType = webResponse.ContentType;
                    HttpSensorData.ResponseCharacterSet = (webResponse.CharacterSet != null)
                                                              ? webResponse.CharacterSet.Trim('\"')
                                                              : string.Empty;
                    AnalyzeResponseStream(webResponse.GetResponseStream());
                }

                return new CheckResult(e.Message, e, SensorStatus.ERROR);
            }
            catch (UriFormatException e)
            {
                return new CheckResult(e.Message, e, SensorStatus.ERROR);
            }
            catch (InvalidOperationException e)
            {
                return new CheckResult(e.Message, e, SensorStatus.ERROR);
            }
            finally
            {
                if (webResponse != null)
                {
                    webResponse.Close();
                }
            }
        }

        /// <summary>
        /// Sets the url to the publisher url
        /// </summary>
        public virtual void SetupInitialValues()
        {
            URL = ApplicationSettings.PublisherUrl;
        }

        public override void CleanUp()
        {
            base.CleanUp();
            if (m_NetworkCredentials != null)
            {
                NetworkCredentials.Id = -1;
            }
            foreach (var item in ParserList)
            {
                item.Id = -1;
            }
        }

        /// <summary>
        /// Creates HttpSensorData instance
        /// </summary>
        /// <returns></returns>
        public override SensorData CreateSensorData()
        {
            return new HttpSensorData();
        }

        /// <summary>
        /// Analyzes the response stream and calculates the checksum
        /// </summary>
        /// <param name="pResponseStream">The input stream</param>
        protected void AnalyzeResponseStream(Stream pResponseStream)
        {
            var responseStream = new BufferedStream(pResponseStream);
            var hashFunction = HashFunctions.Factory(HashFunction);
            {
                long contentLength = 0;
                int readBytes = 0;
                var contentChunks = new List<byte[]>();
                byte[] bbuffer = new byte[16384];
                Encoding responseEncoding = null;
                bool isContentSizeExceeded = false;
                if (!string.IsNullOrEmpty(HttpSensorData.ResponseCharacterSet))
                {
                    try
                    {
                        responseEncoding = Encoding.GetEncoding(HttpSensorData.ResponseCharacterSet);
                    }
                    catch (ArgumentException)
                    {
                        logger.WarnFormat(@"The encoding {1} specified by {0} is not supported", URL, HttpSensorData.ResponseCharacterSet);
                    }
                }

                while (true)
                {
                    readBytes = responseStream.Read(bbuffer, 0, bbuffer.Length);
                    contentLength += readBytes;
                    isContentSizeExceeded = (DownloadBytes > 0) && (contentLength > DownloadBytes);
                    if(readBytes <= 0)
                        break;

                    var bbufferTmp = new byte[readBytes];
                    Array.Copy(bbuffer, bbufferTmp, readBytes);

                    contentChunks.Add(bbufferTmp);

                    if (responseEncoding == null && bbufferTmp.Length >= 4)
                    {
                        responseEncoding = GetEncodingFromBOM(bbufferTmp);
                    }
                    if (responseEncoding == null)
                    {
                        logger.DebugFormat(@"No encoding found in the response of {0}, using UTF-8", URL);
                        responseEncoding = Encoding.UTF8;
                    }
                    if (isContentSizeExceeded)
                    {
                        break;
                    }
                }
                responseStream.Close();

                #region Determine checksum

                byte[] buffer;
                {
                    buffer =
                        new byte[isContentSizeExceeded
                                     ? DownloadBytes
                                     : contentLength];

                    int index = 0;
                    foreach (byte[] chunkElement in contentChunks)
                    {
                        int chunkSize = chunkElement.Length;
                        if (index + chunkSize > buffer.Length)
                        {
                            chunkSize = buffer.Length - index;
                        }

                        // use native copy for performance
                        Array.Copy(chunkElement, 0, buffer, index, chunkSize);
                        index += chunkSize;
                    }

                    contentChunks.Clear();
                }

                byte[] checksum = hashFunction.ComputeHash(buffer);

                HttpSensorData.Checksum = checksum;
                HttpSensorData.ContentBytes = buffer;

                if (responseEncoding != null)
                {
                    HttpSensorData.Content = responseEncoding.GetString(buffer);
                }

                #endregion
            }
        }

        /// <summary>
        /// Removes content if not wanted
        /// </summary>
        /// <param name="pSender">The event sender</param>
        /// <param name="pArgs">The event argument</param>
        private void OnHttpSensorBeforePersist(object pSender, CheckEventArgs pArgs)
        {
            if (!WatchConfig.IsService)
            {
                return;
            }

            // remove content if not wanted
            if (!PersistContent)
            {
                HttpSensorData.Content = string.Empty;
            }
        }

        /// <summary>
        /// Executes the class specification and returns an instance
        /// </summary>
        /// <param name="pResult">Result to apply</param>
        /// <returns>The instance to use</returns>
        public virtual HttpSensorData StartClassSpecification(string pResult)
        {
            HttpSensorData result;

            if (string.IsNullOrEmpty(ClassSpecification))
            {
                ClassSpecification = pResult;
            }

            var cs = CreateClassSpecifier(new GeneratedValueList(pResult));
            if (cs != null)
            {
                result = CodeGenerator.Instance.CreateSensorDataInstance(cs, this) as HttpSensorData;
                cs.ApplyData(result, cs.PropertyDefinitionData);
            }
            else
            {
                result = new HttpSensorData();
            }

            result.Result = pResult;
            return result;
        }

        /// <summary>
        /// Creates the csharp class specification from the generated values and returns the class specifier
        /// </summary>
        /// <param name="pMessage">The generated values to build the class specification from</param>
        /// <returns><see cref="ClassSpecifierParsedHttp"/> instance for compilation</returns>
        public static ClassSpecifierParsedHttp CreateClassSpecifier(GeneratedValueList pMessage)
        {
            var classSpecification = string.Empty;
            using (MD5 cryptoServiceProvider = MD5.Create())
            {
                cryptoServiceProvider.Initialize();

                foreach (var item in pMessage)
                {
                    classSpecification += item.Key
                        + @" = "
                        + item.Type
                        + @";";
                }

                var byte_hash = cryptoServiceProvider.ComputeHash(new ASCIIEncoding().GetBytes(classSpecification));
                int capacity =
                    Resources.ClassspecifierParsedHTTPPrefix.Length
                                + 1
                                + cryptoServiceProvider.HashSize / 8;

                var stringHash = new StringBuilder(capacity);
                {
                    stringHash.Append(Resources.ClassspecifierParsedHTTPPrefix);

                    foreach (byte t in byte_hash)
                    {
                        stringHash.Append(string.Format(CultureInfo.CurrentCulture, @"{0:x2}", t));
                    }
                }

                return new ClassSpecifierParsedHttp(stringHash.ToString(), pMessage.ToString());
            }
        }

        /// <summary>
        /// The class specifier instance. It is created from HttpSensor.ClassSpecification or, if that is empty, from the names of HttpSensor.ParserList.
        /// </summary>
        public virtual IClassSpecifier ClassSpecifier
        {
            get
            {
                var generatedValues = new GeneratedValueList();
                if (string.IsNullOrEmpty(ClassSpecification))
                {
                    foreach (HttpSensor_ParsingData item in ParserList)
                    {
                        generatedValues.Add(new GeneratedValue(item.Name, string.Empty, typeof(string).ToString()));
                    }
                }
                else
                {
                    generatedValues = new GeneratedValueList(ClassSpecification);
                }

                return CreateClassSpecifier(generatedValues);
            }
        }


        /// <summary>
        /// Tries to determine the encoding type
        /// </summary>
        /// <param name="pHtmlBuffer">The pHtmlBuffer to analyze</param>
        /// <returns></returns>
        private Encoding DetermineEncoding(byte[] pHtmlBuffer)
        {
            Encoding result = null;
            {
                // Read the buffer into a string using ascii encoding
                string html = Encoding.ASCII.GetString(pHtmlBuffer, 0, pHtmlBuffer.Length);
                Regex findEncodingRegex = new Regex(@"charset\s*=\s*(?<quote>[\"" ])(?<encoding>[^\""]*)(\k<quote>)", RegexOptions.IgnoreCase);

                Match encodingMatch = findEncodingRegex.Match(html);

                if (encodingMatch.Success)
                {
                    // pull out the encoding string from the encoding match group
                    string encodingString = encodingMatch.Groups[3].Value;
                    try
                    {
                        result = Encoding.GetEncoding(encodingString);
                    }
                    catch (ArgumentException)
                    {
                        logger.WarnFormat(@"The encoding {1} specified by {0} is not supported", URL, encodingString);
                    }
                }
            }
            return result;
        }

        private static Encoding GetEncodingFromBOM(IList<byte> pBytes)
        {
            if (pBytes == null) { throw new ArgumentNullException(@"pBytes"); }
            if (pBytes.Count < 4) { throw new ArgumentException(@"Byte array must contain at least 4 bytes", @"pBytes"); }

            if (pBytes[0] == 0xef && pBytes[1] == 0xbb && pBytes[2] == 0xbf)
                return Encoding.UTF8;
            if (pBytes[0] == 0xfe && pBytes[1] == 0xff)
                return Encoding.BigEndianUnicode;
            if (pBytes[0] == 0xff && pBytes[1] == 0xfe)
                return Encoding.Unicode;
            if (pBytes[0] == 0 && pBytes[1] == 0 && pBytes[2] == 0xfe && pBytes[3] == 0xff)
                return new UTF32Encoding(true, true);
            if (pBytes[0] == 0xff && pBytes[1] == 0xfe && pBytes[2] == 0 && pBytes[3] == 0)
                return Encoding.UTF32;
            if (pBytes[0] == 0x2b && pBytes[1] == 0x2f && pBytes[2] == 0x76)
                return Encoding.UTF7;

            return null;
        }

        /// <summary>
        /// Returns the link to the url for saving links when adding a new sensor in the main windows form
        /// </summary>
        public override string Target
        {
            get { return URL; }
        }

        [Description(@"Migrates the database schema to the most current version")]
        public static void MigrateSchema(IConfigureNHibernate pIConfigureNHibernate, ISession pSession)
        {
            pIConfigureNHibernate.CreateIfNotExists(pSession, @"ConnectionKeepAlive", @"MM_HttpSensor", new SqlType(DbType.Boolean));
            pIConfigureNHibernate.CreateIfNotExists(pSession, @"DownloadBytes", @"MM_HttpSensor", new SqlType(DbType.Int32));

            pIConfigureNHibernate.CreateIfNotExists(pSession,
                                                    @"PublicKey", @"MM_HttpSensor",
                                                    new SqlType(DbType.Binary, 1048576));
        }

        #region GetAuthenticationScheme

        /// <summary>
        /// Checks whether authentication is required and returns the first authentication scheme specified by the server
        /// </summary>
        /// <param name="pWebsiteUrlString">Website to fetch the authentication scheme from.</param>
        /// <returns>The authentication scheme the remote host supports</returns>
        public static HttpAuthenticationScheme GetHttpAuthenticationScheme(string pWebsiteUrlString)
        {
            return GetHttpAuthenticationScheme(new Uri(pWebsiteUrlString));
        }

        /// <summary>
        /// Checks whether authentication is required and returns the first authentication scheme specified by the server
        /// </summary>
        /// <param name="pWebsiteUrl">Website to fetch the authentication scheme from.</param>
        /// <returns>The authentication scheme the remote host supports</returns>
        /// <exception cref="WebException">If the request fails with another error than HTTP 401</exception>
        public static HttpAuthenticationScheme GetHttpAuthenticationScheme(Uri pWebsiteUrl)
        {
            WebResponse webResp;
            HttpWebRequest checkWebReq = CreateHttpWebRequest(pWebsiteUrl, 60000);
            try
            {
                webResp = checkWebReq.GetResponse();
            }
            catch (WebException e)
            {
                while (true)
                {
                    if (e.Status == WebExceptionStatus.ProtocolError)
                    {
                        if (((HttpWebResponse) e.Response).StatusCode == HttpStatusCode.Unauthorized)
                        {
                            webResp = e.Response;
                            break;
                        }
                    }
                    throw;
                }
            }

            string authStub = webResp.Headers[HttpResponseHeader.WwwAuthenticate];
            webResp.Close();
            if (authStub == null) return HttpAuthenticationScheme.None;

            var authHeaders = new List<string>();
            {
                var reader = new LumiSoft.Net.StringReader(authStub);
                while (reader.Available > 0)
                {
                    string t = reader.QuotedReadToDelimiter(new[]
                                                                {
                                                                    ' ',
                                                                    ','
                                                                }, true);
                    if (string.IsNullOrEmpty(t))
                    {
                        continue;
                    }

                    if (t.Contains('='))
                    {
                        continue;
                    }
                    authHeaders.Add(t.ToUpperInvariant());
                }
            }

            foreach (string s in authHeaders)
            {
                if (s == null)
                {
                    continue;
                }
                if (s == Resources.EnumHttpWebRequestTypeBasicString)
                    return HttpAuthenticationScheme.Basic;
                if (s == Resources.EnumHttpWebRequestTypeDigestString)
                    return HttpAuthenticationScheme.Digest;
                if (s == Resources.EnumHttpWebRequestTypeNtlmString)
                    return HttpAuthenticationScheme.NTLM;
                if (s == @"狉吽")
                    return HttpAuthenticationScheme.Negotiate;
            }
            throw new InvalidOperationException(String.Format(CultureInfo.InvariantCulture,
                                                              Resources.UnknownAuthenticationScheme,
                                                              authHeaders.ToString(Resources.CommonStringDelimiter)));
        }

        /// <summary>
        /// Creates an instance of HttpWebRequest with proxy and automatic decompression registered and sets Timeout, ReadWriteTimeout and UserAgent Properties.
        /// </summary>
        /// <param name="pUrlString">The url for requesting response.</param>
        /// <param name="pTimeout">The send/receive timeout for this instance</param>
        /// <returns>Returns HttpWebRequest instance</returns>
        private static HttpWebRequest CreateHttpWebRequest(string pUrlString, int pTimeout)
        {
            return CreateHttpWebRequest(new Uri(pUrlString), pTimeout);
        }

        /// <summary>
        /// Creates an instance of HttpWebRequest with proxy and automatic decompression registered and sets Timeout, ReadWriteTimeout and UserAgent Properties.
        /// </summary>
        /// <param name="pUrl">The url for requesting response</param>
        /// <param name="pTimeout">The send/receive timeout for this instance</param>
        /// <returns>Returns HttpWebRequest instance</returns>
        private static HttpWebRequest CreateHttpWebRequest(Uri pUrl, int pTimeout)
        {
            HttpWebRequest result = (HttpWebRequest)WebRequest.Create(pUrl);
            {
                result.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;

                result.Proxy = InternetSettingsProxy.IsEnabled
                                   ? new WebProxy(
                                         InternetSettingsProxy.HttpProxyURL)
                                   : null;
                result.ReadWriteTimeout = pTimeout;
                result.Timeout = pTimeout;
                result.UserAgent = @"ServerSentinel";
            }
            return result;
        }

        #endregion

        private static readonly ILog logger = LogManager.GetLogger(typeof(HttpSensor));
        #endregion
    }
}
