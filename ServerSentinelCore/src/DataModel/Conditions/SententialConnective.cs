namespace Cysaren.DataModel.Conditions
{
    /// <summary>
    /// The connective that joins the conditions of a <see cref="ConditionList"/>.
    /// </summary>
    public enum SententialConnective
    {
        AND,
        OR,
        XOR,
    }
}
