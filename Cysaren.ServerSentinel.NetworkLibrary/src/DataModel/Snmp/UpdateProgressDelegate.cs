namespace Cysaren.DataModel.Snmp
{
    /// <summary>
    /// Asynchronous delegate to update progress during Mib loading
    /// </summary>
    /// <param name="pProgress">Progress value int</param>
    /// <param name="pValue">The value as a progress string</param>
    public delegate void UpdateProgressDelegate(int pProgress, string pValue);
}
