namespace Cysaren.DataModel.CodeGeneration
{
  using Cysaren.Utils;

  public sealed class GeneratedValue : IGenerateValues
  {
    /// <summary>
    /// Separator used within the valuestring
    /// </summary>
    public const string cSeparator = "|VALUE|";

    public string Key { get; set; }
    public string Value { get; set; }
    public string Type { get; set; }

    /// <summary>
    /// Serialize the value to a string.
    /// </summary>
    /// <returns>String that could be used for recreation</returns>
    public override string ToString()
    {
      StringCollectionEx sc;

      sc = new StringCollectionEx();

      sc.TextStringSplitOptions = System.StringSplitOptions.None;

      sc.Add(this.Key);
      sc.Add(this.Value);
      sc.Add(this.Type);

      return sc.ToString(cSeparator);
    }

    /// <summary>
    /// Check for equality
    /// </summary>
    /// <param name="pValueA">First value to check</param>
    /// <param name="pValueB">Second value to check</param>
    /// <returns>Vaue indicating whether equal or not</returns>
    public static bool Equals(GeneratedValue pValueA, GeneratedValue pValueB)
    {
      if (pValueA.Key.Equals(pValueB.Key))
      {
        return true;
      }

      return false;
    }

    /// <summary>
    /// default contstructor
    /// </summary>
    public GeneratedValue()
    {
      this.Key = string.Empty;
      this.Value = string.Empty;
      this.Type = string.Empty;
    }

    /// <summary>
    /// Alternative constructor
    /// </summary>
    /// <param name="pOID">Value to assign to Key</param>
    /// <param name="pValue">Value to assign to Value</param>
    /// <param name="pType">Value to assign to Type</param>
    public GeneratedValue(string pOID, string pValue, string pType)
      : this()
    {
      this.Key = pOID;
      this.Value = pValue;
      this.Type = pType;
    }

    /// <summary>
    /// Deserialize a string to a class
    /// </summary>
    /// <param name="pValue">Value to assign toward</param>
    public void AssignValue(string pValue)
    {
      StringCollectionEx sc = new StringCollectionEx(pValue, new string[] { cSeparator }, System.StringSplitOptions.None);

      try
      {
        if (sc.Count >= 1)
        {
          this.Key = sc[0].ToString();
        }

        if (sc.Count >= 2)
        {
          this.Value = sc[1].ToString();
        }

        if (sc.Count >= 3)
        {
          this.Type = sc[2].ToString();
        }
      }
      catch (System.Exception)
      {
      }
    }

    /// <summary>
    /// Alternative constructor
    /// </summary>
    /// <param name="pValue">Value to assign to object</param>
    public GeneratedValue(string pValue)
      : this()
    {
      this.AssignValue(pValue);
    }
  }
}
