/*
 * Runs Command with a null parameter when Return is pressed on the element. It subscribes to
 * PreviewKeyDown in its constructor, so it listens from the moment it is created.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace Cysaren.UI.AttachedProperties
{
	internal class EnterKeyCommandBehavior : Behavior<UIElement>
	{
		private readonly UIElement m_UIElement;

		public ICommand Command { get; set; }

		public EnterKeyCommandBehavior(UIElement pUIElement)
		{
			m_UIElement = pUIElement;
			m_UIElement.PreviewKeyDown += OnPreviewKeyDown;
		}

		private void OnPreviewKeyDown(object pSender, KeyEventArgs pKeyEventArgs)
		{
			// Key.Return and Key.Enter are the same value, so either name matches.
			if ((pKeyEventArgs.Key == Key.Return) &&
				(Command != null) &&
				(Command.CanExecute(null)))
			{
				Command.Execute(null);
			}
		}
	}
}
