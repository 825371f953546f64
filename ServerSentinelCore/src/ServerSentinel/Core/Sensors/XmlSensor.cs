/*
 * Checks an XML file by evaluating named XPath expressions against it and turning the selected
 * values into a generated sensor-data object. Check loads the document, registers every prefixed
 * namespace it declares, and collects one GeneratedValue per XPath that matches. The value list is
 * hashed by CreateClassSpecifier into a type name that depends only on keys and types. The code
 * generator then creates an instance of that type and fills it with the values. The first
 * non-empty value list seen is kept in ClassSpecification, which the ClassSpecifier property later
 * rebuilds from.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using Cysaren.DataModel;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.CodeGeneration;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.Sensors;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Core.Actions;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Core.Logging;
using Cysaren.ServerSentinel.Core.Properties;
using Cysaren.ServerSentinel.Core.Sensorcontrols;
using NHibernate.Mapping.Attributes;
using JamUtils = Cysaren.DataModel.Utils;
using AppResources = Cysaren.ServerSentinel.Core.Properties.Resources;
using System.Xml.XPath;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

#endregion

namespace Cysaren.ServerSentinel.Core.Sensors
{
  /// <summary>
  /// Sensor to check an XML file.
  /// </summary>
  [SensorEditor(typeof(EditSensorXml))]
  [JoinedSubclass(0, ExtendsType = typeof(Sensor))]
  [Key(1, Column = "Sensor_Id")]
  [SentinelObject(HelpUrl = "Sensors_XmlSensor.html")]
  public class XmlSensor : Sensor, IUseCodeGeneration
  {
    #region Public Members

    #region Public Properties

    /// <summary>
    ///   Path-name of the XML file to check
    /// </summary>
    [ImportantProperty]
    [Property(Length = cPathLength)]
    public virtual string XmlPath
    {
      get { return m_XmlPath; }
      set
      {
        // Null or empty paths are stored as null, and paths longer than cPathLength (1024)
        // characters are rejected with an ArgumentException.
        if (value.IsNotNullOrEmpty())
          {
            if (value.Length > cPathLength) 
              throw new ArgumentException(String.Format(CultureInfo.CurrentCulture, AppResources.ErrorMessage_MaximumValue, cPathLength), "value");
            m_XmlPath = value;
          }
        else
          m_XmlPath = null;
      }
    }

    /// <summary>
    ///   XPath expressions.
    /// </summary>
    [XmlIgnore]
    [Set(Table = "XmlSensor_XPaths", Access = "nosetter.pascalcase-m-underscore", Lazy = CollectionLazy.Extra)]
    [Key(1)]
    [CompositeElement(2, ClassType = typeof(XPath))]
    [Property(4, Name = "Expression")]
    [Property(3, Name = "Name")]
    public virtual ICollection<XPath> XPaths
    {
      get { return m_XPaths; }
    }

    /// <summary>
    ///   XPath expressions. Needed for DataBinding.
    /// </summary>
    [XmlArray("XPaths")]
    public virtual XPath[] XPathsDoNotUse
    {
      // Returns a snapshot array, so editing the array does not change the stored set.
      get { return m_XPaths.ToArray(); }
      set
      {
        // A null assignment leaves the current expressions untouched; any other array replaces
        // them all.
        if (value == null)
          return;
        m_XPaths.Clear();
        foreach (var xPath in value)
          m_XPaths.Add(xPath);
      }
    }

    #endregion Public Properties

    #region Public Methods

    /// <summary>
    /// Factory method to create a default <see cref="Condition"/>.
    /// </summary>
    /// <returns>a new instance of <see cref="Condition"/>.</returns>
    public override Condition CreateDefaultCondition()
    {
      // The default condition triggers whenever the sensor status is anything other than OK, and
      // it is wired to the configuration's default mail action.
      var cond = new ConditionRelation
        {
          Name = Condition.DefaultConditionName,
          Description = string.Format(
            CultureInfo.CurrentCulture, Condition.DefaultConditionDescription, Name, GetType().Name),
          PropertyName = SensorData.PROPERTYNAME_CHECK_SENSORSTATUS,
          Operator = ConditionOperator.NOT_EQUAL,
          Value = SensorStatus.OK.ToString()
        };

      cond.AssociatedActions.Add(Configuration.DefaultConfiguration.DefaultMailAction);
      return cond;
    }

    /// <summary>
    /// Executes the check and processes the result.
    /// </summary>
    /// <returns>
    /// The <see cref="CheckResult" />.
    /// </returns>
    /// <exception cref="SensorCheckException">
    /// </exception>
    public override CheckResult Check()
    {
      XPathNavigator working;
      XmlSensorData result = null;
      GeneratedValueList generated = null;
      var status = SensorStatus.OK;

      // A missing file ends the check at once with ERROR, before any parsing is attempted.
      if (!File.Exists(XmlPath))
        return new CheckResult(Cysaren.ServerSentinel.Core.Resources.XmlSensor.ErrorMessage_FileDoesNotExist, SensorStatus.ERROR);
      try
      {
          var document = new XPathDocument(XmlPath);
          working = document.CreateNavigator();
          result = new XmlSensorData();
          generated = new GeneratedValueList();
          status = SensorStatus.OK;

        var ns = new XmlNamespaceManager(working.NameTable);

        // collect the namespaces declared on the elements
        working.MoveToRoot();
        // Walks every element in document order and registers each prefix declared on it, so XPath
        // expressions can use those prefixes.
        while (working.MoveToFollowing(XPathNodeType.Element))
          {
            foreach (var item in working.GetNamespacesInScope(XmlNamespaceScope.Local))
              {
                // A local declaration with an empty prefix (a default namespace) throws
                // SensorCheckException; only XmlException is caught below, so this exception
                // reaches the caller instead of becoming an ERROR result.
                if (item.Key.IsNotNullOrEmpty())
                  ns.AddNamespace(item.Key, item.Value);
                else
                  throw new SensorCheckException(AppResources.XmlSensor_AlternativeDefaultNamespace);
              }
          }

        foreach (var xPath in XPaths)
          {
            var node = working.SelectSingleNode(xPath.Expression, ns);
            // An expression that matches nothing downgrades the status to WARNING, but the
            // remaining expressions are still evaluated.
            if (node == null)
              {
                status = SensorStatus.WARNING;
                continue;
              }

            // InnerXml is used when the node has inner markup; nodes without it, such as
            // attributes, fall back to their string Value.
            var result1 =
              (node.InnerXml.IsNullOrEmpty() ? node.Value : node.InnerXml);

            generated.Add(new GeneratedValue(xPath.Name, result1, Parser.GetTypeOfValue(result1).ToString()));
          }

        // Only the first non-empty result is recorded as the class specification, so later checks
        // reuse the type shape that was stored first.
        if (string.IsNullOrEmpty(ClassSpecification))
          ClassSpecification = generated.ToString();

        var classSpecifier = CreateClassSpecifier(generated);

        if (classSpecifier != null)
        {
          result = CodeGenerator.Instance.CreateSensorDataInstance(classSpecifier, this) as XmlSensorData;
          classSpecifier.ApplyData(result, classSpecifier.PropertyDefinitionData);
        }

          result.Result = generated.ToString();
          SensorData = result;

        return new CheckResult(status);

      }
      catch (XmlException ex)
      {
        return new CheckResult(AppResources.XmlSensor_GeneralException, ex, SensorStatus.ERROR);
      }
    }

    /// <summary>
    /// Creates the result object as an instance of <see cref="SensorData" />.
    /// </summary>
    public override SensorData CreateSensorData()
    {
      return new XmlSensorData();
    }

    /// <summary>
    /// Stored class specification used for code generation.
    /// </summary>
    [Property(Length = cPathLength)]
    [Visibility(Visibility.None)]
    [Browsable(false)]
    public virtual string ClassSpecification
    {
      get { return m_ClassSpecification; }
      // Values longer than 1024 characters are cut to that length instead of being rejected.
      set { m_ClassSpecification = value.Truncate(cPathLength); }
    }

    /// <summary>
    /// Gets the class specifier used for code generation.
    /// </summary>
    public virtual IClassSpecifier ClassSpecifier
    {
      get
      {
        var generated = new GeneratedValueList();
        // With no stored specification the specifier is built from an empty list, so its type name
        // comes from hashing an empty string.
        if (!string.IsNullOrEmpty(ClassSpecification))
          generated = new GeneratedValueList(ClassSpecification);

        return CreateClassSpecifier(generated);
      }
    }

    public static ClassSpecifierXml CreateClassSpecifier(GeneratedValueList pValueList)
    {
      // Builds "key=type;" for each value in list order, so values A (type T1) and B (type T2)
      // give "A=T1;B=T2;". The values themselves are left out, so results with the same keys and
      // types map to the same type name.
      string stringToHash = string.Empty;
      foreach (var gen in pValueList)
        {
          stringToHash += gen.Key + "=" + gen.Type + ";";
        }

      using (var md5 = MD5.Create())
        {
          md5.Initialize();
          // ASCIIEncoding writes any non-ASCII character as '?' before the MD5 hash is computed.
          byte[] hash = md5.ComputeHash(
            new ASCIIEncoding().GetBytes(stringToHash));

          // MD5 HashSize is 128 bits, and 128 >> 3 gives 16 hash bytes; this only sets the
          // builder's starting capacity.
          var sb = new StringBuilder(AppResources.ClassspecifierXmlPrefix.Length + 1 + (md5.HashSize >> 3));

          sb.Append(AppResources.ClassspecifierXmlPrefix);
          foreach (var b in hash)
              sb.Append(string.Format(CultureInfo.CurrentCulture, AppResources.ActionExecute_ShellCodeFormat, b));

          // The prefixed hash becomes the type name, and the full serialized list is passed on so
          // the specifier can rebuild property values from it.
          return new ClassSpecifierXml(sb.ToString(), pValueList.ToString());
        }
    }

    /// <summary>
    /// Rebuilds a sensor-data object from an already serialized result string, following the same
    /// specifier and generator steps that Check uses.
    /// </summary>
    public virtual XmlSensorData StartClassSpecification(string pResult)
    {
      XmlSensorData result;
      if (string.IsNullOrEmpty(ClassSpecification))
        ClassSpecification = pResult;
      ClassSpecifierXml classSpecifier =
        CreateClassSpecifier(new GeneratedValueList(pResult));
      if (classSpecifier != null)
        {
          result = CodeGenerator.Instance.CreateSensorDataInstance(classSpecifier, this) as XmlSensorData;
          classSpecifier.ApplyData(result, classSpecifier.PropertyDefinitionData);
        }
      else
        {
          // When no specifier is available, a plain XmlSensorData still carries the raw result
          // string.
          result = new XmlSensorData();
        }

      result.Result = pResult;
      return result;
    }
    #endregion Public Methods

    #endregion Public Members

    #region Private Members

    /// <summary>
    /// A HashSet, so expressions that are equal under XPath's own equality are stored only once.
    /// </summary>
    private readonly ICollection<XPath> m_XPaths = new HashSet<XPath>();

    private const int cPathLength = 1024;

    private string m_XmlPath;

    private string m_ClassSpecification;

    #endregion Private Members
  }
}
