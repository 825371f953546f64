namespace Cysaren.DataModel.UserControls
{
    /// <summary>
    /// Which condition operators <see cref="ConditionOperatorExcludedEnumComboBox"/> offers for the type of the compared property.
    /// The other spellings used by the GUI are aliases of the same values.
    /// </summary>
    public enum ConditionFilter
    {
        None,
        Numeric,
        String,
        Enumeration,
        DateTime,

        All = None,
        Default = None,
        DualProperty = None,
        Text = String,
        Enum = Enumeration,
        OnlyBinaryEqual = Enumeration,
    }
}
