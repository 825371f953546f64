using System;
using Cysaren.Utils;
using System.Reflection;

namespace Cysaren.DataModel.ListView
{
    /// <summary>
    ///  Attribute deciding whether code for data-binding should generated or not
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = false)]
    public sealed class ListViewCodeGenerationAttribute : System.Attribute
    {
        public static ListViewCodeGenerationAttribute FindListViewCodeGenerationAttribute(ICustomAttributeProvider pCustomAttributeProvider)
        {
          return ReflectionUtils.GetAttribute<ListViewCodeGenerationAttribute>(pCustomAttributeProvider);
        }
    }
}
