/*
 * Describes one generated property: a name forced into identifier form, a type name kept as a
 * string for XML serialization, and a runtime-only value and tag.
 */
namespace Cysaren.DataModel.CodeGeneration
{
  using System;
  using System.Xml.Serialization;

  public sealed class PropDef
  {
    #region private...

    public PropDef()
    {
    }
    private string m_Name;

    #endregion

    #region public

    public string Name
    {
      get { return this.m_Name; }
      // A null name throws, and "1 cpu-load" is stored as "ID1cpuload".
      set { this.m_Name = ClassSpecifierBase.CleanupTypeString(value); }
    }

    public string Type { get; set; }

    #endregion //public

    #region properties...

    [XmlIgnore]
    public Type Datatype
    {
      get
      {
        if (string.IsNullOrEmpty(this.Type))
        {
          return typeof(object);
        }

        // A name not found here is looked up in each loaded assembly in turn, and null is returned
        // if none has it.
        var t = System.Type.GetType(this.Type);
        if (t == null)
        {
          foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
          {
            t = asm.GetType(this.Type);
            if (t != null)
            {
              break;
            }
          }
        }

        return t;
      }

      set { this.Type = value.FullName; }
    }

    [XmlIgnore]
    public object Value { get; set; }

    [XmlIgnore]
    public object Tag { get; set; }

    #endregion
  }
}
