/*
 * Provides a XAML markup extension that looks up a resource key in the application's resources
 * when the markup is evaluated.
 */
using System;
using System.Windows;
using System.Windows.Markup;

namespace Cysaren.UI.MarkupExtensions
{
	[MarkupExtensionReturnType(typeof(object))]
	public class StaticApplicationResource : MarkupExtension
	{
		#region Constructors

		public StaticApplicationResource(object pResourceKey)
		{
			ResourceKey = pResourceKey;
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		/// Tells XAML serialization that this property maps to the constructor argument.
		/// </summary>
		[ConstructorArgument("pResourceKey")]
		public object ResourceKey { get; set; }

		#endregion Properties

		#region Public Methods

		public override object ProvideValue(IServiceProvider pServiceProvider)
		{
			// A null key returns null without a lookup, and a key that is not found also gives
			// null from TryFindResource.
			if (ResourceKey == null)
			{
				return null;
			}
			//ProvideValue is called BEFORE InitializeComponent has completed.
			//So the resources might not be loaded yet. We must do the application resource lookup at runtime.
			return Application.Current.TryFindResource(ResourceKey);
		}

		#endregion Public Methods
	}
}
