/*
 * Exposes an attached Command for any UIElement. Each change looks up the single
 * EnterKeyCommandBehavior in the element's Interactivity behavior collection and creates and adds
 * one if none exists. The new command is then handed to that behavior, so repeated sets reuse one
 * behavior.
 */
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace Cysaren.UI.AttachedProperties
{
	public static class EnterKey
	{
		public static readonly DependencyProperty cCommandProperty = DependencyProperty.RegisterAttached("Command", typeof(ICommand), typeof(EnterKey), new FrameworkPropertyMetadata(OnCommandChanged));
		public static readonly DependencyProperty cEnterKeyCommandBehavior = DependencyProperty.RegisterAttached("EnterKeyCommandBehavior", typeof(EnterKeyCommandBehavior), typeof(EnterKey));

		[AttachedPropertyBrowsableForType(typeof(UIElement))]
		public static ICommand GetCommand(UIElement pUIElement)
		{
			return pUIElement.GetValue(cCommandProperty) as ICommand;
		}

		[AttachedPropertyBrowsableForType(typeof(UIElement))]
		public static void SetCommand(UIElement pUIElement, ICommand pValue)
		{
			pUIElement.SetValue(cCommandProperty, pValue);
		}

		public static void OnCommandChanged(DependencyObject pDependencyObject, DependencyPropertyChangedEventArgs pEvent)
		{
			var lUIElement = pDependencyObject as UIElement;
			if (lUIElement != null)
			{
				var lBehaviors = Interaction.GetBehaviors(lUIElement);
				EnterKeyCommandBehavior lBehavior = null;

				// This path adds a behavior only when none is found, so it leaves at most one and
				// Single does not meet duplicates from here.
				if (lBehaviors.Any(b => b is EnterKeyCommandBehavior))
				{
					lBehavior = lBehaviors.Single(b => b is EnterKeyCommandBehavior) as EnterKeyCommandBehavior;
				}

				if (lBehavior == null)
				{
					// The constructor already subscribes to key events, so the element reacts
					// before the behavior is attached.
					lBehavior = new EnterKeyCommandBehavior(lUIElement);
					Interaction.GetBehaviors(lUIElement).Add(lBehavior);
				}

				// Clearing the property sets the command to null, but the behavior stays in the
				// collection.
				lBehavior.Command = pEvent.NewValue as ICommand;
			}

			return;
		}
	}
}
