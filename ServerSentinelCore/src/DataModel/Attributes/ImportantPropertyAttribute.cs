using System;
using Cysaren.Utils;
using System.Reflection;

namespace Cysaren.DataModel.Attributes
{
    /// <summary>
    /// Vorläufig verwendet zur Identifizierung/Kennzeichnung von Eigenschaften, die in der Detailansicht hervorgehoben werden sollen (fetter font)..
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = false, AllowMultiple = false)]
    public sealed class ImportantPropertyAttribute : Attribute
    {
        #region construction functionality

        /// <summary>
        /// Creates a new instance of the ImportantPropertyAttribute class.
        /// </summary>
        public ImportantPropertyAttribute()
            : base()
        {
        }

        #endregion

        #region internal functionality

        /// <summary>
        /// Sucht das ImportantAttribute eines PropertyInfos
        /// </summary>
        /// <param name="pCustomAttributeProvider">The object implementing the ICustomAttributeProvider interface, in this case it must be a <see cref="PropertyInfo"/> object.</param>
        /// <returns>Returns the ImportantAttribute if defined, otherwise null.</returns>
        public static ImportantPropertyAttribute FindAttribute(ICustomAttributeProvider pCustomAttributeProvider)
        {
            return ReflectionUtils.GetAttribute<ImportantPropertyAttribute>(pCustomAttributeProvider);
        }

        #endregion
    }
}
