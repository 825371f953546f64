/*
 * Marks a property with the name of another size property and an integer multiplier, which are
 * read back through reflection. The static finder only forwards to ReflectionUtils.GetAttribute,
 * and both values are null and zero when unset.
 */
using System;
using System.Reflection;
using Cysaren.Utils;

namespace Cysaren.DataModel.Utils {

  [AttributeUsage(AttributeTargets.Property, Inherited = false, AllowMultiple = false)]
  public sealed class AutomaticFormattedSizeAttribute : Attribute {
    private string m_Name;
    public string SizeProperty { 
      get {
        return m_Name;
      } 
      set {
        m_Name = value;
      }
    }

    private int m_Multiplier;
    public int Multiplier { 
      get {
        return m_Multiplier;
      } 
      set {
        m_Multiplier = value;
      }
    }

    public static AutomaticFormattedSizeAttribute FindListViewCodeGenerationAttribute(ICustomAttributeProvider pCustomAttributeProvider) {
      return ReflectionUtils.GetAttribute<AutomaticFormattedSizeAttribute>(pCustomAttributeProvider);
    }

  }
}
