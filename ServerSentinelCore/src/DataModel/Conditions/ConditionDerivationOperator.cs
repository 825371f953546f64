namespace Cysaren.DataModel.Conditions
{
    /// <summary>
    /// The direction of change a <see cref="ConditionDerivation"/> looks for.
    /// </summary>
    public enum ConditionDerivationOperator
    {
        RISING,
        FALLING,
        CHANGING,
    }
}
