namespace Cysaren.DataModel.Conditions
{
    /// <summary>
    /// The outcome of evaluating a condition against a sensor data value.
    /// </summary>
    public enum ConditionEvaluateState
    {
        Success,
        Fail,
    }
}
