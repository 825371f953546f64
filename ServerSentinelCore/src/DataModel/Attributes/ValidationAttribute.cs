using System;
using System.Reflection;
using Cysaren.Utils;

namespace Cysaren.DataModel.Attributes
{
	/// <summary>
	/// This attribute describes the allowed minimum and maximum of a property.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, Inherited = false, AllowMultiple = false)]
	public sealed class ValidationAttribute : Attribute
	{
		private string m_Maximum;
		public string Maximum
		{
			get
			{
				return m_Maximum;
			}
			set
			{
				m_Maximum = value;
			}
		}

		private string m_Minimum;
		public string Minimum
		{
			get
			{
				return m_Minimum;
			}
			set
			{
				m_Minimum = value;
			}
		}


		public ValidationAttribute()
		{
		}

		/// <summary>
		/// Returns the attribute instance found on pCustomAttributeProvider or else gives back null.
		/// </summary>
		/// <param name="pCustomAttributeProvider">The provider to search for attributes on.</param>
		/// <returns>The attribute or null.</returns>
		public static ValidationAttribute FindAttribute(ICustomAttributeProvider pCustomAttributeProvider)
		{
			return ReflectionUtils.GetAttribute<ValidationAttribute>(pCustomAttributeProvider);
		}
	}
}
