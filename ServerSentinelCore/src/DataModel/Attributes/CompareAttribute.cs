using System;

namespace Cysaren.DataModel
{
    /// <summary>
    /// Marks a sentinel class, or a property, whose values are compared when two instances are compared.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public sealed class CompareAttribute : Attribute
    {
    }
}
