/*
 * Lets the user drag a popup with the left mouse button. A press records the pointer's screen
 * position and captures the mouse, each move shifts the popup's offsets by how far the pointer
 * travelled, and a release ends the drag. The three handlers share the pressed flag and the last
 * position, so moves count only between a press and a release.
 */
namespace Cysaren.UI.AttachedProperties
{
    using System.Windows;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Interactivity;

    public class MouseDragPopupBehavior : Behavior<Popup>
    {
        bool m_MouseDown;
        Point m_OldMousePosition;

        protected override void OnAttached()
        {
            this.AssociatedObject.MouseLeftButtonDown += (s, e) =>
                {
                    this.m_MouseDown = true;
                    // Screen coordinates stay fixed while the popup moves, unlike positions
                    // measured relative to the popup itself.
                    this.m_OldMousePosition = this.AssociatedObject.PointToScreen(e.GetPosition(this.AssociatedObject));
                    this.AssociatedObject.Child.CaptureMouse();
                    Mouse.OverrideCursor = Cursors.SizeAll;
                };

            this.AssociatedObject.MouseMove += (s, e) =>
                {
                    if (this.m_MouseDown == false)
                    {
                        return;
                    }

                    Point newMousePos = this.AssociatedObject.PointToScreen(e.GetPosition(this.AssociatedObject));
                    // For example, a last position of (100,100) and a new one of (105,98) give an
                    // offset of (5,-2).
                    Vector mouseOffset = newMousePos - this.m_OldMousePosition;
                    this.m_OldMousePosition = newMousePos;

                    this.AssociatedObject.HorizontalOffset += mouseOffset.X;
                    this.AssociatedObject.VerticalOffset += mouseOffset.Y;
                };

            this.AssociatedObject.MouseLeftButtonUp += (s, e) =>
                {
                    this.m_MouseDown = false;

                    this.AssociatedObject.Child.ReleaseMouseCapture();
                    Mouse.OverrideCursor = null;
                };
        }
    }
}
