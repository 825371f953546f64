using System;
using System.Reflection;

namespace Cysaren.DataModel.Attributes
{
	/// <summary>
	/// This attribute describes the visibility of a class or a property.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, Inherited = false, AllowMultiple = false)]
	public sealed class VisibilityAttribute : Attribute
	{
		/// <summary>
		/// This is the visibility.
		/// </summary>
		public Visibility Visibility
		{
			get
			{
				return m_Visibility;
			}

			private set
			{
				m_Visibility = value;
			}
		}


		/// <summary>
		/// Returns the attribute instance found on pCustomAttributeProvider or else gives back null.
		/// </summary>
		/// <param name="pCustomAttributeProvider">The provider to search for attributes on.</param>
		/// <returns>The attribute or null.</returns>
		public static VisibilityAttribute FindAttribute(ICustomAttributeProvider pCustomAttributeProvider)
		{
			VisibilityAttribute myVisibilityAttribute = null;

			object[] myAttributes;
			myAttributes = pCustomAttributeProvider.GetCustomAttributes(typeof(VisibilityAttribute), false);

			for (int i = 0; i < myAttributes.Length; i++)
			{
				object myAttribute = myAttributes[i];

				myVisibilityAttribute = myAttribute as VisibilityAttribute;

				if (myVisibilityAttribute != null)
				{
					return myVisibilityAttribute;
				}
			}

			return null;
		}



		/// <summary>
		/// Returns true if pJamVisibility is the same visibility of this
		/// custom attribute on pCustomAttributeProvider.
		/// </summary>
		/// <param name="pCustomAttributeProvider">The custom attribute provider can be a property on a data class.</param>
		/// <param name="pJamVisibility">The visibility to compare to the visibility attribute in the 
		/// attribute provider.</param>
		/// <returns>True if pJamVisibility is the same as the attribute's Visibility.</returns>
		public static bool CheckForVisibility(ICustomAttributeProvider pCustomAttributeProvider, Visibility pJamVisibility)
		{
			VisibilityAttribute myVisibilityAttribute;

			if (pCustomAttributeProvider == null)
			{
				throw new ArgumentNullException("pCustomAttributeProvider");
			}

			myVisibilityAttribute = FindAttribute(pCustomAttributeProvider);

			if (myVisibilityAttribute != null)
			{
				return (myVisibilityAttribute.Visibility == pJamVisibility);
			}

			return (pJamVisibility == Visibility.Always);
		}

		private Visibility m_Visibility = Visibility.Always;

		public VisibilityAttribute(Visibility Visibility)
		{
			this.Visibility = Visibility;
		}
	}
}
