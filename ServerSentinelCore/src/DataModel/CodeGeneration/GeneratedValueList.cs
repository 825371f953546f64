namespace Cysaren.DataModel.CodeGeneration
{
  using System.Collections.Generic;
  using Cysaren.Utils;

  /// <summary>A list of <see cref="GeneratedValue"/> objects</summary>
  public sealed class GeneratedValueList
  {
      /// <summary>A type the hidden-string calls name (typeof); it holds nothing.</summary>
      internal sealed class f { }

    public const string cSeparator = "|NEWVALUE|";

    // default constructor...
    public GeneratedValueList()
    {
      this.m_List = new Dictionary<string, GeneratedValue>();
    }

    // deserializing constructor
    public GeneratedValueList(string pValue)
    {
      StringCollectionEx sc = new StringCollectionEx(pValue, new string[] { cSeparator });

      foreach (string p in sc)
      {
        GeneratedValue gv = new GeneratedValue();

        gv.AssignValue(p);

        this.Add(gv);
      }
    }

    #region Private variables

    private Dictionary<string, GeneratedValue> m_List;

    #endregion //#region Private variables

    #region Private Properties

    private Dictionary<string, GeneratedValue> List
    {
      get
      {
        if (this.m_List == null)
        {
          this.m_List = new Dictionary<string, GeneratedValue>();
        }

        return this.m_List;
      }
    }
    #endregion //#region Private Properties

    #region enumeration...

    /// <summary>
    /// Ge reference to enumerator for access to all entries in the list
    /// </summary>
    /// <returns>Reference to enumerator</returns>
    public IEnumerator<GeneratedValue> GetEnumerator()
    {
      foreach (GeneratedValue value in this.List.Values)
      {
        yield return value;
      }
    }
    #endregion //enumeration...

    #region public members...

    /// <summary>
    /// Convert the list to a string
    /// </summary>
    /// <returns>String that could be used for recreation</returns>
    public override string ToString()
    {
      string value = string.Empty;

      foreach (GeneratedValue gv in this.List.Values)
      {
        value = value + gv.ToString() + cSeparator;
      }

      while (value.EndsWith(cSeparator, System.StringComparison.OrdinalIgnoreCase))
      {
        value = value.Substring(0, value.Length - cSeparator.Length);
      }

      return value;
    }

    /// <summary>
    /// Add an object to the list.
    /// </summary>
    /// <param name="pNewItem">The value to add</param>
    public void Add(GeneratedValue pNewItem)
    {
      if (this.List.ContainsKey(pNewItem.Key.Replace('_', '.')))
      {
        return;
      }

      this.List.Add(pNewItem.Key.Replace('_', '.'), pNewItem);
    }

    /// <summary>
    /// Add a list of items
    /// </summary>
    /// <param name="pList">List of items</param>
    public void AddRange(GeneratedValueList pList)
    {
      foreach (GeneratedValue gv in pList)
      {
        this.Add(gv);
      }
    }
  }
    #endregion //#region public members...
}
