namespace Cysaren.DataModel.Conditions
{
    /// <summary>
    /// The readable values of <see cref="Condition.ConsecutiveMatches"/> that are not a count of matches.
    /// </summary>
    public enum ConditionEvaluationEnum
    {
        /// <summary>The actions run on every check the condition is met (<see cref="Condition.cPerformAlways"/>).</summary>
        PerformAlways = Condition.cPerformAlways,

        /// <summary>The actions run once, when the condition is met for the first time (<see cref="Condition.cPerformOnce"/>).</summary>
        PerformOnce = Condition.cPerformOnce,

        /// <summary>The actions run once, when the condition is no longer met.</summary>
        PerformNegotiateCondition = 1,
    }
}
