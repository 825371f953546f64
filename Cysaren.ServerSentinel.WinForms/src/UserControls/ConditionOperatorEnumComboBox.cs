namespace Cysaren.DataModel.UserControls
{
    /// <summary>
    /// Operator combo box of a condition relation: the core's operator combo box, limited by its <see cref="ConditionFilter"/>.
    /// </summary>
    public class ConditionOperatorEnumComboBox : ConditionOperatorExcludedEnumComboBox
    {
    }
}
