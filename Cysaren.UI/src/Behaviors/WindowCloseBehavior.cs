/*
 * Lets a window be closed by a button given through the CloseButton property: each button that is
 * assigned gets a Click handler that closes the window this behavior is attached to.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace Cysaren.UI.Behaviors {
    public class WindowCloseBehavior : Behavior<Window> {
        public static readonly DependencyProperty CloseButtonProperty =
            DependencyProperty.Register(
                                        "CloseButton",
                                        typeof(Button),
                                        typeof(WindowCloseBehavior),
                                        new FrameworkPropertyMetadata(null, OnButtonChanged));

        public Button CloseButton {
            get { return (Button)GetValue(CloseButtonProperty); }
            set { SetValue(CloseButtonProperty, value); }
        }

        private static void OnButtonChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            WindowCloseBehavior behavior = (WindowCloseBehavior)d;
            Button button = e.NewValue as Button;
            if (button == null) {
                return;
            }

            // The window is read when the click happens, so the handler works whether the button
            // is set before or after attaching, and a click while detached does nothing.
            button.Click += (s, e1) => {
                Window window = behavior.AssociatedObject;
                if (window != null) {
                    window.Close();
                }
            };
        }
    }
}
