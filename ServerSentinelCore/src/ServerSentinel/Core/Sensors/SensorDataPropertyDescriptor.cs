/*
 * Presents one property of a SensorData object to the ComponentModel property system as a
 * read-only value shown as text. Each descriptor binds a PropertyInfo to a SensorData instance and
 * registers itself as that instance's current descriptor, so the one built last wins. Values are
 * read from the bound data rather than the component argument. They are turned into strings,
 * through the property's TypeConverter when one is declared. Display names and descriptions come
 * from ResourceHelper, keyed by the property.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using Cysaren.ServerSentinel.Core.Utils;
using Cysaren.Utils;

namespace Cysaren.ServerSentinel.Core.Sensors
{
  public class SensorDataPropertyDescriptor
    : PropertyDescriptor
  {

    private PropertyInfo m_Property;

    public PropertyInfo Property
    {
      get { return m_Property; }
      set { m_Property = value; }
    }

    private SensorData m_Data;

    /// <summary>
    /// The descriptor name is PropertyInfo.ToString(), the type and property name, for example
    /// "Int32 Count". Both arguments are used at once, so neither may be null.
    /// </summary>
    public SensorDataPropertyDescriptor(PropertyInfo myProperty, SensorData pData)
      : base(myProperty.ToString(), null)
    {
      m_Data = pData;
      m_Data.CurrentPropertyDescriptor = this;
      m_Property = myProperty;
    }

    #region PropertyDescriptor specific

    public override bool CanResetValue(object component)
    {
      return false;
    }

    public override Type ComponentType
    {
      get { return m_Property.DeclaringType; }
    }

    public override object GetValue(object component)
    {
      // The component argument is ignored; the value always comes from the SensorData given to the
      // constructor, and null shows as an empty string.
      var myValue = m_Property.GetValue(m_Data, null);
      if (myValue == null) return string.Empty;

      var myConverterAtr = ReflectionUtils.GetAttribute<TypeConverterAttribute>(m_Property);
      if (myConverterAtr != null)
      {
        // The converter type is resolved from its name on every call, and the SensorData is passed
        // to ConvertTo as its context.
        var myConverter = Activator.CreateInstance(Type.GetType(myConverterAtr.ConverterTypeName)) as TypeConverter;
        if (myConverter != null)
        {
          if (myConverter.CanConvertTo(typeof(string)))
          {
            var myResult = myConverter.ConvertTo(m_Data, System.Globalization.CultureInfo.CurrentCulture, myValue, typeof(String));
            return myResult == null ? string.Empty : myResult.ToString();
          }
        }
        
        // If a converter is declared but can't be created or can't produce a string, the result is
        // empty; there is no fallback to ToString.
        return string.Empty;
      }


      return myValue.ToString();
    }

    public override bool IsReadOnly
    {
      get { return true; }
    }

    public override Type PropertyType
    {
      get { return m_Property.PropertyType; }
    }

    public override void ResetValue(object component)
    {
    }

    public override void SetValue(object component, object value)
    {
      m_Property = (PropertyInfo)value;
    }

    public override bool ShouldSerializeValue(object component)
    {
      return false;
    }


    #endregion

    #region MemberDescriptor override

    public override string DisplayName
    {
      get
      {

        // Display names and descriptions are looked up by property, not taken from the descriptor
        // name.
        return ResourceHelper.GetDisplayName(m_Property);
      }
    }

    public override string Description
    {
      get
      {
        return ResourceHelper.GetDescription(m_Property);
      }
    }

    #endregion

  }
}
