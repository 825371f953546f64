using System;

namespace Cysaren.DataModel.Time
{
    /// <summary>
    /// An object with times in which it is not in effect.
    /// </summary>
    public interface IExcludeTime
    {
        bool IsWithinExcludedTime(DateTime pDateTime);
    }
}
