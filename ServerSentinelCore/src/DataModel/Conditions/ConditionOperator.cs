namespace Cysaren.DataModel.Conditions
{
    /// <summary>
    /// The relation operators of a condition (persisted by name through <see cref="ConditionOperatorType"/>).
    /// The other spellings used by the libraries are aliases of the same values.
    /// </summary>
    public enum ConditionOperator
    {
        EQUAL,
        NOT_EQUAL,
        CONTAINS,
        NOT_CONTAINS,
        GREATER,
        GREATER_EQUAL,
        LESSER,
        LESSER_EQUAL,
        MATCHES_REGEX,
        YOUNGER,
        OLDER,
        CHANGED,
        NOT_CHANGED,

        Equal = EQUAL,
        EqualValue = EQUAL,
        NotEqual = NOT_EQUAL,
        Different = NOT_EQUAL,
        Like = CONTAINS,
        NotLike = NOT_CONTAINS,
        Greater = GREATER,
        GreaterThan = GREATER,
        LargerThan = GREATER,
        GreaterEqual = GREATER_EQUAL,
        GreaterThanOrEqualSign = GREATER_EQUAL,
        Less = LESSER,
        SmallerThan = LESSER,
        LessEqualThan = LESSER_EQUAL,
    }
}
