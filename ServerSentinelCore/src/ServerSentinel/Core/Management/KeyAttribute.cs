using System;

namespace Cysaren.ServerSentinel.Core.Management
{
    /// <summary>
    /// Marks the key property of a WMI wrapper class (the property that identifies an instance).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public sealed class KeyAttribute : Attribute
    {
    }
}
