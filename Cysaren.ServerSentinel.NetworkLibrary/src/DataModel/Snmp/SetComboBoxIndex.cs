namespace Cysaren.DataModel.Snmp
{
    /// <summary>
    /// Asynchronous delegate to set index on combo box.
    /// </summary>
    public delegate void SetComboBoxDelegate(int pIndex);
}
