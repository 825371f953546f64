/*
 * Holds the outcome of a sensor that runs a database query: the result text, a parse result, the
 * number of selected rows and a code generator specification, mapped with NHibernate as a union
 * subclass of SensorData keyed on SensorData_Id. The string setters pass each value through
 * Truncate with the same length as the property's mapping attribute. The GenerateInterface
 * overloads build a generated DatabaseSensorData subclass instance. They do this either from a
 * specification string, where they copy this object's data across, or from an already parsed
 * GeneratedValueList, where they copy property values from a given sensor data by reflection. When
 * there is nothing to generate from, they return this instance unchanged.
 */
namespace Cysaren.ServerSentinel.Core.Sensors
{
  using System;
  using System.ComponentModel;
  using System.Data;
  using System.Windows.Threading;

  using NHibernate.Mapping.Attributes;

  using Cysaren.DataModel.Attributes;
  using Cysaren.DataModel.CodeGeneration;
  using Cysaren.DataModel.ListView;
  using Cysaren.DataModel.Utils;
  using Cysaren.ExtensionMethods;
  using Cysaren.ServerSentinel.Core.Properties;
  using Cysaren.TemplateEngine;
  using Cysaren.Utils;

  /// <summary>
  /// Describes the result of a sensor based on a database query
  /// </summary>
  [UnionSubclass]
  [Key( Column = "SensorData_Id" )]
  public class DatabaseSensorData : SensorData, IGenerateSubClassInterface //                                          !!{CodeGenerator}!!
  {
  /// <summary>
  /// Backing fields for the properties below; the string fields are only written through setters
  /// that truncate to 2048, 2048 and 1024 characters.
  /// </summary>
  private string m_Result;
  private string m_ParseResult;
  private int m_RowsSelected;
  private string m_CodeGeneratorSpecification;

  #region attribute constants //                                                                                         C#
  /// <summary>
  /// These constants serve as the localization keys for display names and as the template engine
  /// source names, so renaming one changes both lookups.
  /// </summary>
  private const string cPropertyResult = "Result"; //                                                                      ###
  private const string cPropertyRecordsAffected = "RecordsAffected"; //                                                    ###
  private const string cPropertyRowsSelected    = "RowsSelected"; //                                                       ###
  #endregion //////////////////////////////////////////////////////////////////////////////////////////////////////////////

  #region properties //////////////////////////////////////////////////////////////////////////////////////////////////
    //                                                                                                Non-SDD code
    [PropertyAttribute( Length = 2048 )]
    [ReadOnly( true )]
    [LocalizedDescriptionAttribute( typeof( DatabaseSensorData ), "Result_Description" )]
    [LocalizedDisplayNameAttribute( typeof( DatabaseSensorData ), cPropertyResult )]
    [ListViewDisplay( typeof( ResultDefinition ) )]
    [TemplateEngineSourceAttribute( cPropertyResult, "SensorData" )]
    [TemplateEngineToolStripIcon( "book16" )]
    public virtual string Result
    {
      get
      {
      return m_Result;
      } // get
      set
      {
      // The length 2048 matches the mapped column length, so a longer result is cut before it is
      // persisted.
      m_Result = value.Truncate( 2048 );
      } // set
    } // Result
  
    //                                                                                              Non-SDD code: End

    //                                                                                                Non-SDD code
    [PropertyAttribute( Length = 2048 )]
    [ImportantProperty]
    [Visibility( Visibility.None )]
    [Browsable( false )]
    [ReadOnly( true )]
    public virtual string ParseResult
    {
      get
      {
      return m_ParseResult;
      } // get
      set
      {
      // Same limit as Result, matching this property's mapped Length of 2048.
      m_ParseResult = value.Truncate( 2048 );
      } // set
    } // ParseResult
  
    //                                                                                              Non-SDD code: End

    //                                                                                                Non-SDD code
    [PropertyAttribute]
    [ImportantProperty]
    [ReadOnly( true )]
    [ListViewDisplay( typeof( RowsSelectedDefinition ) )]
    [Validation( Minimum = "0" )]
    [LocalizedDescriptionAttribute( typeof( DatabaseSensorData ), "RowsSelected_Description" )]
    [LocalizedDisplayNameAttribute( typeof( DatabaseSensorData ), cPropertyRowsSelected )]
    [TemplateEngineSourceAttribute( cPropertyRowsSelected, "SensorData" )]
    [TemplateEngineToolStripIcon( "book16" )]
    public virtual int RowsSelected
    {
      get
      {
      return m_RowsSelected;
      } // get
      set
      {
      // The setter does no range check; the non-negative rule comes only from the Validation
      // attribute's Minimum of "0".
      m_RowsSelected = value;
      } // set
    } // RowsSelected
  
    //                                                                                              Non-SDD code: End

    [PropertyAttribute( Length = 1024 )]
    [Visibility( Visibility.None )]
    [Browsable( false )]
    public virtual string CodeGeneratorSpecification
    {
      get
      {
      return m_CodeGeneratorSpecification;
      } // get
      set
      {
      // A specification longer than 1024 characters is cut here, and GenerateInterface() later
      // parses the cut text.
      m_CodeGeneratorSpecification = value.Truncate( 1024 );
      } // set
    } // CodeGeneratorSpecification
  #endregion properties ///////////////////////////////////////////////////////////////////////////////////////////////

    /// <summary>
    /// This overload delegates to the string overload with the stored specification, so it returns
    /// this when CodeGeneratorSpecification is null or empty.
    /// </summary>
    public virtual SensorData GenerateInterface()
    {
    return GenerateInterface( CodeGeneratorSpecification );
    }

    public virtual SensorData GenerateInterface( string pResult )
    {
    // A null or empty specification means there is no generated type to build, and the caller gets
    // the same instance back.
    if ( !String.IsNullOrEmpty( pResult ) )
      {
      // The text is wrapped in a GeneratedValueList and turned into a class specifier describing
      // the generated subclass.
      ClassSpecifierDatabase lClassSpecifier = DatabaseSensor.CreateClassSpecifier( new GeneratedValueList( pResult ));
      // Because of the as cast, lSensorData is null if the created instance is not a
      // DatabaseSensorData, and the calls below then receive null.
      DatabaseSensorData lSensorData = CodeGenerator.Instance.CreateSensorDataInstance( lClassSpecifier, DataOrigin ) as DatabaseSensorData;
      // The base data of this object is copied before ApplyData, so the generated property data is
      // applied to an instance that already carries this sensor data's values.
      DataOperation.ShallowCopyObject<SensorData>( this, GetType(), lSensorData, null );
      // The string overload applies the specifier's own PropertyDefinitionData, while the list
      // overload below derives it from the list.
      lClassSpecifier.ApplyData( lSensorData, /* pProperties */ lClassSpecifier.PropertyDefinitionData);
      return lSensorData;
      }
    return this;
    }

    public virtual SensorData GenerateInterface( GeneratedValueList pResult, SensorData pSensorData )
    {
    if ( pResult != null )
      {
      ClassSpecifierDatabase lClassSpecifier = DatabaseSensor.CreateClassSpecifier( pResult );
      DatabaseSensorData lSensorData = CodeGenerator.Instance.CreateSensorDataInstance( lClassSpecifier, DataOrigin ) as DatabaseSensorData;
      // The definition data is taken from pResult through
      // ClassSpecifierDatabase.GetPropertyDefinitionData rather than from the specifier instance.
      lClassSpecifier.ApplyData( lSensorData, ClassSpecifierDatabase.GetPropertyDefinitionData( pResult ) );
      // Objects already loaded are not in the list. Therefore we have to change the attributes manually:
      System.Reflection.PropertyInfo[] lPropertyInfos =  pSensorData.GetType().GetProperties();
      // Every public property of pSensorData's runtime type is read and written to the new
      // instance's property of the same name when that property exists and is writable. Because
      // this runs after ApplyData, copied values replace any that ApplyData set under the same
      // names. For example, RowsSelected = 3 on pSensorData becomes RowsSelected = 3 on the result
      // through its own setter.
      for ( int i = 0; i < lPropertyInfos.Length; i ++ )
        {
        System.Reflection.PropertyInfo lPropertyInfo = lPropertyInfos[ i ];
        Object lValue = lPropertyInfo.GetValue( pSensorData, null );
        // The match is by name only; names with no counterpart, or read-only counterparts, are
        // skipped by the check below.
        System.Reflection.PropertyInfo lTargetPropertyInfo = lSensorData.GetType().GetProperty( lPropertyInfo.Name );
        if ( ( lTargetPropertyInfo != null ) && lTargetPropertyInfo.CanWrite )
          lTargetPropertyInfo.SetValue( lSensorData, lValue, null );
        }
      return lSensorData;
      }
    // A null list means no generation, so this instance is returned and pSensorData is not read.
    return this;
    }
  } // DatabaseSensorData
} // Jam.ServerSentinel.Core.Sensors
