namespace Cysaren.DataModel.CodeGeneration
{
  using System;
  using System.Collections.Generic;
  using System.Globalization;
  using System.IO;
  using System.Reflection;
  using System.Text;
  using System.Text.RegularExpressions;
  using System.Xml;
  using System.Xml.Serialization;
  using Cysaren.ServerSentinel.Core.Sensors;
  using log4net;

  /// <summary>
  /// <see cref="IClassSpecifier"/> implementation that's specifically useful for code generation.
  /// </summary>
  public abstract class ClassSpecifierBase : IClassSpecifier
  {
    /// <summary>
    /// Variable is used in case local variables are not supplied
    /// </summary>
    private const string cDefaultTypeNamespace = "Jam.DataModel.Management.GeneratedSensorData";

    private static readonly ILog logger = LogManager.GetLogger(typeof(ClassSpecifierBase));

    private static readonly Type[] cTypes = new Type[]
    {
      typeof(string), typeof(Type)
    };

    #region private variables...

    private readonly string m_TypeName;

    private string m_TypeNamespace = cDefaultTypeNamespace;

    private Assembly m_Assembly;

    private Type m_BaseType;

    private IFormatProvider m_FormatProvider;

    #endregion //private variables...

    #region properties...

    /// <summary/>
    public abstract IEnumerable<PropDef> PropertyDefinitionData { get; }

    /// <summary>
    /// Get the type string
    /// </summary>
    public string TypeName
    {
      get { return this.m_TypeName; }
    }

    /// <summary>
    /// Get the type namespace
    /// </summary>
    public string TypeNamespace
    {
      get { return this.m_TypeNamespace; }
    }

    /// <summary>
    /// Get the type namespace and type appended
    /// </summary>
    public string TypeNameFull
    {
      get { return this.TypeNamespace + "." + this.TypeName; }
    }

    /// <summary>
    /// Get or set the assembly
    /// </summary>
    public Assembly Assembly
    {
      get { return this.m_Assembly; }

      set { this.m_Assembly = value; }
    }

    /// <summary>
    /// Get or set the base type
    /// </summary>
    public Type BaseType
    {
      get { return this.m_BaseType; }

      set { this.m_BaseType = value; }
    }

    /// <summary>
    /// Get the current format provider
    /// </summary>
    protected virtual IFormatProvider FormatProvider
    {
      get
      {
        if (this.m_FormatProvider == null)
        {
          this.m_FormatProvider = CultureInfo.InvariantCulture.NumberFormat;
        }

        return this.m_FormatProvider;
      }
    }
    #endregion //properties...

    /// <summary>
    /// Default constructor that assigns default namespace
    /// </summary>
    /// <param name="pTypeName">value to assign to TypeName</param>
    protected ClassSpecifierBase(string pTypeName)
    {
      this.m_TypeName = CleanupTypeString(pTypeName);
    }

    #region IClassSpecifier implementation...

    /// <summary>
    /// Clean up type string
    /// </summary>
    /// <param name="pValue">Value to clean up</param>
    /// <returns>Cleaned up string</returns>
    public static string CleanupTypeString(string pValue)
    {
      if (pValue == null)
      {
        throw new ArgumentNullException("pValue");
      }

      Regex r = new Regex(@"[^a-zA-Z0-9_]", RegexOptions.Compiled);
      Regex p = new Regex(@"\d", RegexOptions.Compiled);   // Cannot start with a number

      pValue = r.Replace(pValue, string.Empty);

      if (pValue.Length > 0 && p.IsMatch(pValue[0].ToString()))
      {
        pValue = "ID" + pValue;
      }

      if (pValue.Length == 0)
      {
        logger.Error("CleanupTypeString - Empty Type name string found");

        pValue = "EmptyTypeName";
      }

      return pValue;
    }

    /// <summary>
    /// From a string xml to a PropDef-List
    /// </summary>
    /// <param name="pXml">Xml definition of PropDef-List</param>
    /// <returns>Value parsed</returns>
    public static List<PropDef> XmlParse(string pXml)
    {
      List<PropDef> value;

      XmlSerializer deSerializer = new XmlSerializer(typeof(List<PropDef>), cTypes);
      using (StringReader sr = new StringReader(pXml))
        using (XmlTextReader xtr = new XmlTextReader(sr))
      {
        xtr.DtdProcessing = DtdProcessing.Prohibit;
        value = deSerializer.Deserialize(xtr) as List<PropDef>;
      }

      return value;
    }

    /// <summary>
    /// From a PropDef-List to a Xml-String
    /// </summary>
    /// <param name="pList">List to serialize</param>
    /// <returns>Xml-String</returns>
    public static string XmlCreate(List<PropDef> pList)
    {
      if (pList == null)
      {
        throw new ArgumentNullException("pList");
      }

      XmlSerializer serializer = new XmlSerializer(pList.GetType(), cTypes);
      StringBuilder sb = new StringBuilder();
      using (StringWriter sw = new StringWriter(sb, CultureInfo.CurrentCulture.NumberFormat))
        using (XmlTextWriter xtw = new XmlTextWriter(sw))
      {
        xtw.Formatting = Formatting.None;
        serializer.Serialize(xtw, pList);
      }

      return sb.ToString();
    }

    public virtual string DisplayNameOf(PropDef pPropertyDefinition)
    {
      return null;
    }

    public virtual string DescriptionOf(PropDef pPropertyDefinition)
    {
      return null;
    }

    /// <summary>
    /// Creates a type instance (a new passive object) from the assigned type
    /// </summary>
    /// <returns>The instance created</returns>
    public static SensorData CreateInstance()
    {
      return null;
    }

    /// <summary>
    /// Create specialized object tree and a passive object
    /// </summary>
    /// <param name="pDestination">Destination to apply the data to</param>
    /// <param name="pPropertyValues">List of name/value-pair to set on the SensorDataObject-object</param>
    public void ApplyData(SensorData pDestination, IEnumerable<PropDef> pPropertyValues)
    {
      if (pDestination == null)
      {
        throw new ArgumentNullException("pDestination");
      }

      Type type = pDestination.GetType();

      foreach (PropDef propertyDef in pPropertyValues)
      {
        PropertyInfo info = type.GetProperty(propertyDef.Name);

        if (info == null)
        {
          logger.ErrorFormat("PropertyInfo for name: '{0}' NOT FOUND on type: '{1}'", propertyDef.Name, type.FullName);
          continue;
        }

        Parser.SetValue(info, pDestination, propertyDef.Datatype, propertyDef.Value as string);
      } //foreach (PropDef propertyDef in pPropertyValues)
    }
    #endregion //IClassSpecifier implementation...
  }
}
