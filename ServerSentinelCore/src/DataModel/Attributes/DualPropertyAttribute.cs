using System;

namespace Cysaren.DataModel.Attributes
{
    /// <summary>
    /// This attribute must be set on a string property to flag it for numeric editing
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple=false)]
    public sealed class DualPropertyAttribute : Attribute
    {

        #region properties

        /// <summary>
        /// Name of the numeric property.
        /// </summary>
        public string NumericProperty { get; set; }

        /// <summary>
        /// Name of the string property.
        /// </summary>
        public string StringProperty { get; set; }

        /// <summary>
        /// True to show the string property if editing is invalid.
        /// </summary>
        public bool StringVisible { get; set; }

        #endregion

    }
}
