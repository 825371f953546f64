/*
 * Declares an attribute for classes only, neither repeatable nor inherited, that stores the
 * namespace string passed to its constructor.
 */
using System;

namespace Cysaren.ServerSentinel.Core.Management
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class NamespaceAttribute : Attribute
    {
        public string Namespace { get; private set; }

        public NamespaceAttribute(string pNamespace)
        {
            Namespace = pNamespace;
        }
    }
}
