using System;

namespace Cysaren.DataModel.Attributes
{
    /// <summary>
    /// Defines the Sentinel version in which a type was introduced
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public sealed class SentinelSinceAttribute : Attribute
    {
        public string Version { get; set; }
    }
}
