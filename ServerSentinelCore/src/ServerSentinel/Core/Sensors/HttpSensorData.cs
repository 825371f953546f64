using System;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;

using Cysaren.DataModel;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.CodeGeneration;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.ListView;
using Cysaren.DataModel.Utils;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Core.Resources;
using Cysaren.ServerSentinel.Core.Utils;
using Cysaren.TemplateEngine;
using Cysaren.Utils;
using NHibernate.Linq;
using NHibernate.Mapping.Attributes;

namespace Cysaren.ServerSentinel.Core.Sensors
{
  /// <summary>
  /// Instance of a watch sensor instance.
  /// This class represents the base class which stores the results of
  /// http based sensor checks.
  /// </summary>
  [UnionSubclass(0, ExtendsType = typeof(NetworkSensorData))]
  [Key(1, Column = "NetworkSensorData_Id")]
  public class HttpSensorData : NetworkSensorData, IUseLaziness, IGenerateSubClassInterface
  {
    #region Properties

    #region Public

    #region HttpStatusCode

    /// <summary>
    /// Property name.
    /// </summary>
    internal const string cPropertyHttpStatusCode = "HttpStatusCode";

    /// <summary>
    /// Http status code.
    /// </summary>
    [Property]
    [ListViewDisplay(typeof(DefaultDefinition))]
    [SentinelProperty(TranslationContainer = typeof(HttpSensorData))]
    [ReadOnly(true)]
    [ImportantProperty]
    [LocalizedDescription(typeof(HttpSensorData), cPropertyHttpStatusCode + "_Description")]
    [LocalizedDisplayName(typeof(HttpSensorData), cPropertyHttpStatusCode)]
    [TypeConverter(typeof(EnumLocalizationConverter))]
    [Category("3 HttpSensorData")]
    [TemplateEngineSource(typeof(HttpSensorData), cPropertyHttpStatusCode, "SensorData")]
    [TemplateEngineToolStripIcon("book16")]
    public virtual System.Net.HttpStatusCode HttpStatusCode
    {
      get;
      set;
    }

    #endregion HttpStatusCode

    #region HttpStatusDescription

    /// <summary>
    /// Property name
    /// </summary>
    private const string cPropertyHttpStatusDescription = "HttpStatusDescription";

    /// <summary>
    /// Member for http status description.
    /// </summary>
    private string m_HttpStatusDescription;

    /// <summary>
    /// Http status description.
    /// </summary>
    [Property(Length = 255)]
    [Visibility(Visibility.None)]
    [ListViewDisplay(typeof(DefaultDefinition))]
    [Browsable(false)]
    [LocalizedDescription(typeof(HttpSensorData), cPropertyHttpStatusDescription + "_Description")]
    [LocalizedDisplayName(typeof(HttpSensorData), cPropertyHttpStatusDescription)]
    [Category("3 HttpSensorData")]
    [TemplateEngineSource(typeof(HttpSensorData), cPropertyHttpStatusDescription, "SensorData")]
    [TemplateEngineToolStripIcon("book16")]
    public virtual string HttpStatusDescription
    {
      get
      {
        return m_HttpStatusDescription;
      }
      set
      {
        m_HttpStatusDescription = value.Truncate(255);
      }
    }

    #endregion HttpStatusDescription

    #region ContentType

    /// <summary>
    /// Property name
    /// </summary>
    private const string cPropertyContentType = "ContentType";

    /// <summary>
    /// Member for content type.
    /// </summary>
    private string m_ContentType;

    /// <summary>
    /// Content type of the response.
    /// </summary>
    [Property(Length = 30)]
    [LocalizedDescription(typeof(HttpSensorData), cPropertyContentType + "_Description")]
    [LocalizedDisplayName(typeof(HttpSensorData), cPropertyContentType)]
    [ListViewDisplay(typeof(DefaultDefinition))]
    [Category("3 HttpSensorData")]
    [ReadOnly(true)]
    [TemplateEngineSource(typeof(HttpSensorData), cPropertyContentType, "SensorData")]
    [TemplateEngineToolStripIcon("book16")]
    public virtual string ContentType
    {
      get
      {
        return m_ContentType;
      }
      set
      {
        m_ContentType = value.Truncate(30);
      }
    }

    #endregion ContentType

    #region ContentEncoding

    /// <summary>
    /// Property name
    /// </summary>
    private const string cPropertyContentEncoding = "ContentEncoding";

    #endregion ContentEncoding

    #region ContentLength

    /// <summary>
    /// Property name
    /// </summary>
    private const string cPropertyContentLength = "ContentLength";

    /// <summary>
    /// Content length.
    /// </summary>
    [Property(Type = "Int64")]
    [LocalizedDescription(typeof(HttpSensorData), cPropertyContentLength + "_Description")]
    [LocalizedDisplayName(typeof(HttpSensorData), cPropertyContentLength)]
    [ListViewDisplay(typeof(ContentLengthDefinition))]
    [TypeConverter(typeof(FormattedCounterTypeConverter))]
    [Category("3 HttpSensorData")]
    [ReadOnly(true)]
    [TemplateEngineSource(typeof(HttpSensorData), cPropertyContentLength, "SensorData")]
    [TemplateEngineToolStripIcon("book16")]
    [Validation(Minimum = "0")]
    public virtual long ContentLength
    {
      get;
      set;
    }

    #endregion ContentLength

    #region Result

    /// <summary>
    /// Property name.
    /// </summary>
    private const string cPropertyResult = "Result";

    /// <summary>
    /// Actual result of the operation.
    /// Binary content of the website requested.
    /// </summary>
    [Visibility(Visibility.None)]
    [ImportantProperty]
    [LocalizedDescription(typeof(HttpSensorData), cPropertyResult)]
    [LocalizedDisplayName(typeof(HttpSensorData), cPropertyResult)]
    [ReadOnly(true)]
    [Browsable(false)]
    [TemplateEngineSource(typeof(HttpSensorData), cPropertyResult, "SensorData")]
    [TemplateEngineToolStripIcon("book16")]
    public virtual string Result
    {
      get
      {
        var lValue = ResultBytes;
        if (lValue == null)
        {
          return null;
        }
        return System.Text.Encoding.Unicode.GetString(lValue);
      }
      set
      {
        ResultBytes = value == null ? null : System.Text.Encoding.Unicode.GetBytes(value);
      }
    }

    /// <summary>
    /// Actual result of the operation in bytes.
    /// Binary content of the website requested.
    /// </summary>
    [Property(Type = "BinaryBlob")]
    [Visibility(Visibility.None)]
    [ReadOnly(true)]
    [Browsable(false)]
    public virtual byte[] ResultBytes
    {
      get;
      set;
    }

    #endregion Result

    #region ResponseCharacterSet

    /// <summary>
    /// Property name.
    /// </summary>
    private const string cPropertyResponseCharacterSet = "ResponseCharacterSet";

    /// <summary>
    /// Member for response character set.
    /// </summary>
    private string m_ResponseCharacterSet;

    /// <summary>
    /// Character set used for content.
    /// </summary>
    [Property(Length = 10)]
    [LocalizedDescription(typeof(HttpSensorData), cPropertyResponseCharacterSet + "_Description")]
    [LocalizedDisplayName(typeof(HttpSensorData), cPropertyResponseCharacterSet)]
    [ListViewDisplay(typeof(DefaultDefinition))]
    [Category("3 HttpSensorData")]
    [ReadOnly(true)]
    [TemplateEngineSource(typeof(HttpSensorData), cPropertyResponseCharacterSet, "SensorData")]
    [TemplateEngineToolStripIcon("book16")]
    public virtual string ResponseCharacterSet
    {
      get
      {
        return m_ResponseCharacterSet;
      }
      set
      {
        m_ResponseCharacterSet = value.Truncate(10);
      }
    }

    #endregion ResponseCharacterSet

    #region Checksum

    /// <summary>
    /// Property name
    /// </summary>
    private const string cPropertyChecksum = "Checksum";

    /// <summary>
    /// Member for checksum.
    /// </summary>
    private byte[] m_Checksum;

    /// <summary>
    /// Checksum of the content.
    /// </summary>
    [Property(Length = 256, Type = "BinaryBlob")]
    [Visibility(Visibility.None)]
    [ReadOnly(true)]
    [Browsable(false)]
    [LocalizedDescription(typeof(HttpSensorData), cPropertyChecksum + "_Description")]
    [LocalizedDisplayName(typeof(HttpSensorData), cPropertyChecksum)]
    [Category("3 HttpSensorData")]
    public virtual byte[] Checksum
    {
      get
      {
        return m_Checksum;
      }
      set
      {
        m_Checksum = value;
      }
    }

    #endregion Checksum

    #region ChecksumAsString

    /// <summary>
    /// Property name
    /// </summary>
    private const string cPropertyChecksumAsString = "ChecksumAsString";

    /// <summary>
    /// Checksum as string.
    /// </summary>
    [ListViewDisplay(typeof(DefaultNoneGroupingDefinition))]
    [ReadOnly(true)]
    [LocalizedDescription(typeof(HttpSensorData), cPropertyChecksumAsString + "_Description")]
    [LocalizedDisplayName(typeof(HttpSensorData), cPropertyChecksumAsString)]
    [Category("3 HttpSensorData")]
    [TemplateEngineSource(typeof(HttpSensorData), cPropertyChecksumAsString, "SensorData")]
    [TemplateEngineToolStripIcon("book16")]
    public virtual string ChecksumAsString
    {
      get
      {
        if (Checksum == null)
          return null;

        var lReturn = new System.Text.StringBuilder();

        var lChecksum = Checksum;
        for (var i = 0; i < lChecksum.Length; i++)
        {
          var lByte = lChecksum[i];
          lReturn.Append(string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0:X2}", lByte));
        }

        return lReturn.ToString();
      }
    }

    #endregion ChecksumAsString

    #region Content

    /// <summary>
    /// Property name
    /// </summary>
    private const string cPropertyContent = "Content";

    /// <summary>
    /// Contents of http request if the content is searched (optional).
    /// </summary>
    [Property(Length = cContentLength, Lazy = true, Type = "BinaryBlob")]
    [Visibility(Visibility.None)]
    [Category("3 HttpSensorData")]
    [Browsable(false)]
    public virtual byte[] ContentBytes
    {
      get;
      set;
    }

    /// <summary>
    /// Length of the member "Content".
    /// </summary>
    private const int cContentLength = 1048576; // 1 MB

    /// <summary>
    /// Contents of http request if the content is searched (optional).
    /// The addressing via a string makes the string encoding problem go away
    /// </summary>
    [Visibility(Visibility.ConditionOnly)]
    [ReadOnly(true)]
    [Category("3 HttpSensorData")]
    [LocalizedDescription(typeof(HttpSensorData), cPropertyContent + "_Description")]
    [LocalizedDisplayName(typeof(HttpSensorData), cPropertyContent)]
    [ListViewDisplay(typeof(ContentDefinition))]
    [TemplateEngineSource(typeof(HttpSensorData), cPropertyContent, "SensorData")]
    [TemplateEngineToolStripIcon("book16")]
    public virtual string Content
    {
      get
      {
        try
        {
          if (ContentBytes == null)
            return null;

          return new System.Text.UTF8Encoding().GetString(ContentBytes);
        }
        catch (NHibernate.LazyInitializationException)
        {
          var lHelpHttpSensorData =
            FetchAll() as Sensors.HttpSensorData;
          ContentBytes = lHelpHttpSensorData.ContentBytes;
          if (ContentBytes == null)
            return null;
        }
        var lUtf8Encoding = new System.Text.UTF8Encoding();
        return lUtf8Encoding.GetString(ContentBytes);
      }
      set
      {
        var lUtf8Encoding = new System.Text.UTF8Encoding();
        if (value == null)
        {
          ContentBytes = null;
        }
        else
        {
          var lContentBytes = lUtf8Encoding.GetBytes(value);
          if (lContentBytes.Length <= cContentLength)
          {
            ContentBytes = lContentBytes;
          }
          else
          {
            ContentBytes = new byte[cContentLength];
            Array.Copy(lContentBytes, ContentBytes, cContentLength);
          }
        }
      }
    }

    #endregion Content

    #endregion Public

    #region Internal

    /// <summary>
    /// Specifies the object instance who should perform the code generation.
    /// </summary>
    private string m_CodeGeneratorSpecification;

    /// <summary>
    /// Specifies the object instance who should perform the code generation.
    /// </summary>
    [Visibility(Visibility.None)]
    [Browsable(false)]
    [Property(Length = 1024)]
    public virtual string CodeGeneratorSpecification
    {
      get
      {
        return m_CodeGeneratorSpecification;
      }
      set
      {
        m_CodeGeneratorSpecification = value.Truncate(1024);
      }
    }

    #endregion Internal

    #endregion Properties

    #region Methods

    #region Public

    #region LastModified

    /// <summary>
    /// Property name
    /// </summary>
    private const string cPropertyLastModified = "HttpSensorDataLastModified";

    #region CodeGenerator

    /// <summary>
    /// Member for last modified.
    /// </summary>
    private DateTime? m_LastModified = null;

    /// <summary>
    /// Last modifcation time of the webpage.
    /// </summary>
    [ReadOnly(true)]
    [Property]
    [LocalizedDescription(typeof(HttpSensorData), cPropertyLastModified + "_Description")]
    [LocalizedDisplayName(typeof(HttpSensorData), cPropertyLastModified)]
    [ListViewDisplay(typeof(NullableDateTimeDefiniton))]
    [TemplateEngineSource(typeof(HttpSensorData), cPropertyLastModified, "SensorData")]
    [TemplateEngineToolStripIcon("book16")]
    public virtual DateTime? LastModified
    {
      get
      {
        return m_LastModified;
      }
      set
      {
        m_LastModified = value;
      }
    }

    #endregion
    #endregion LastModified

    #region CodeGeneration

    /// <summary>
    /// Last read result.
    /// </summary>
    /// <returns>Returns a new instance with the generated members set correctly.</returns>
    public virtual SensorData GenerateInterface()
    {
      return GenerateInterface(Result);
    }

    /// <summary>
    /// Generates an interface to access all generated properties of
    /// a non generate class.
    /// </summary>
    /// <returns>An interface which provides access to newly generated properties.</returns>
    public virtual SensorData GenerateInterface(string pResult)
    {
      if (string.IsNullOrEmpty(pResult))
      {
        return this;
      }

      var lHelpDefinition = HttpSensor.CreateClassSpecifier(new GeneratedValueList(pResult));
      var lLocalInstance = CodeGenerator.Instance.CreateSensorDataInstance(lHelpDefinition, DataOrigin) as HttpSensorData;

      {
        DataOperation.ShallowCopyObject(this, GetType().BaseType, lLocalInstance);
      }

      lHelpDefinition.ApplyData(lLocalInstance, lHelpDefinition.PropertyDefinitionData);

      return lLocalInstance;
    }

    /// <summary>
    /// Genereates an interface based on the cached result.
    /// </summary>
    /// <param name="pResult">Data from the last read result.</param>
    /// <param name="pSensorData">Already existing interface.</param>
    /// <returns>Returns a new instance with the generated members set correctly.</returns>
    public virtual SensorData GenerateInterface(GeneratedValueList pResult, SensorData pSensorData)
    {
      if (pResult == null)
      {
        return this;
      }

      var lHelpDefinition = HttpSensor.CreateClassSpecifier(pResult);
      var lLocalInstance = CodeGenerator.Instance.CreateSensorDataInstance(lHelpDefinition, DataOrigin) as HttpSensorData;
      lHelpDefinition.ApplyData(lLocalInstance, ClassSpecifierParsedHttp.GetPropertyDefinitionData(pResult));

      // can be used to copy values from non generated properties to generated ones
      var lPropertyInfos = pSensorData.GetType().GetProperties();
      for (var i = 0; i < lPropertyInfos.Length; i++)
      {
        var lPropertyInfo = lPropertyInfos[i];
        var lValue = lPropertyInfo.GetValue(pSensorData, null);
        var lPropertyInfoNew = lLocalInstance.GetType().GetProperty(lPropertyInfo.Name);
        if (lPropertyInfoNew != null)
        {
          if (lPropertyInfoNew.CanWrite)
          {
            lPropertyInfoNew.SetValue(lLocalInstance, lValue, null);
          }
        }
      }

      return lLocalInstance;
    }

    #endregion CodeGeneration

    #region ToString

    /// <summary>
    /// Returns a text presentation of the sensor data.
    /// </summary>
    /// <returns>Text with one property per line.</returns>
    public override string ToString()
    {
      var lReturn = string.Empty;

      foreach (var lPropertyInfo in GetType().GetProperties().OrderBy(x => x.Name))
      {
        var lValue = string.Empty;
        // needs to be a visible attribute
        if (!VisibilityAttribute.CheckForVisibility(lPropertyInfo, Visibility.Always))
        {
          continue;
        }

        // not interessted ...
        if (lPropertyInfo.Name.Equals("CodeGeneratorSpecification"))
        {
          continue;
        }

        lValue = ResourceHelper.GetDisplayName(lPropertyInfo) + " = " + lPropertyInfo.GetValue(this, null);
        lReturn += lValue + Environment.NewLine;
      }

      if (CheckExceptionMessage != null)
      {
        lReturn += "Last Exception = " + CheckExceptionMessage.Message + Environment.NewLine;
      }

      return lReturn;
    }

    /// <summary>
    /// Returns a html presentation of the sensor data.
    /// </summary>
    /// <returns>Html string.</returns>
    public override string ToHtml()
    {
      var lReturn = string.Empty;

      foreach (var lPropertyInfo in GetType().GetProperties().OrderBy(x => x.Name))
      {
        var lValue = string.Empty;
        // needs to be a visible attribute
        if (!VisibilityAttribute.CheckForVisibility(lPropertyInfo, Visibility.Always))
        {
          continue;
        }

        // not interessted ...
        if (lPropertyInfo.Name.Equals("CodeGeneratorSpecification"))
        {
          continue;
        }

        lValue = TemplateEngineWrapper.GetFormattedValue(lPropertyInfo, this).ToString();
        if (string.IsNullOrEmpty(lValue))
        {
          // property not set
          continue;
        }

        var lLocalValue = new string[] { @"<li>", ResourceHelper.GetDisplayName(lPropertyInfo), @": <b>", System.Net.WebUtility.HtmlEncode(lValue), @"</b></li>" };
        lReturn += string.Concat(lLocalValue) + System.Environment.NewLine;
      }

      if (DataOrigin != null)
      {
        if (!string.IsNullOrEmpty(DataOrigin.CommentAsString))
        {
          lReturn += @"<li>" + System.Net.WebUtility.HtmlEncode(DataOrigin.CommentAsString) + "</li>";
        }
      }

      if (CheckExceptionMessage != null)
      {
        lReturn += @"<li>" + System.Net.WebUtility.HtmlEncode(CheckExceptionMessage.Message) + "</li>";
      }
      lReturn += ResourceExecute.cHtmlCloseUpperCase;

      return lReturn;
    }

    #endregion ToString

    #endregion Public

    #endregion Methods

    #region Membervariables

    #region Protected

    /// <summary>
    /// Amount of tries to fetch the result from the http server.
    /// </summary>
    protected const int cFetchTries = 10;

    #endregion

    #endregion /// Membervariables

    #region HttpSensorData
    /// <summary>
    /// Default constructor.
    /// </summary>
    public HttpSensorData()
    {
    }
    #endregion HttpSensorData

    #region Fetch

    #region FetchAll

    /// <summary>
    /// Fetches the instance.
    /// </summary>
    /// <returns>SensorData instance with referenced values.</returns>
    public virtual SensorData FetchAll()
    {
      NHibernate.ISession lSession = Cysaren.DataModel.Service.WatchConfig.Instance.SessionFactory.OpenSession();
      SensorData lSensorData;
      try
      {

        lSensorData = FetchAll(lSession);
      }
      finally
      {
        if (lSession != null)
          lSession.Dispose();
      }

      return lSensorData;
    }

    /// <summary>
    /// Fetches the instance.
    /// </summary>
    /// <param name="pSession">Current session.</param>
    /// <returns>SensorData instance with referenced values.</returns>
    public virtual SensorData FetchAll(NHibernate.ISession pSession)
    {
      IQueryable<HttpSensorData> lQuery;
      HttpSensorData lReturn;

      using (var lTransaction = pSession.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
      {
        lQuery = pSession.Query<Sensors.HttpSensorData>().Where(x => x.Id == Id);

        lReturn = lQuery.First();
        var lVal = lReturn.ContentBytes;
        return lReturn;
      }
    }
    #endregion FetchAll

    #endregion Fetch

    #region Downcast
    /// <summary>
    /// Returns the sensor data itself.
    /// </summary>
    /// <returns>Reference to itself.</returns>
    [Visibility(Visibility.None)]
    [Browsable(false)]
    [XmlIgnore]
    public virtual SensorData Downcast { get { return this; } }
    #endregion
  }
}
