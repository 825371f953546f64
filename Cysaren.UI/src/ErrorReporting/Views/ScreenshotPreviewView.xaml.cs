/*
 * Lets the screenshot preview grow to three quarters of the primary screen's maximized area and
 * shrink back, toggled by a button or a double-click. The size before enlarging is saved in fields
 * and put back on the next toggle. The button's content switches between two path resources.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cysaren.UI.ErrorReporting.Views
{
	/// <summary>
	/// Interaction logic for ScreenshotPreviewView.xaml
	/// </summary>
	public partial class ScreenshotPreviewView : UserControl
    {
		#region Constructors

		/// <summary>
		/// Initializes a new instance.
		/// </summary>
		public ScreenshotPreviewView()
		{
			this.InitializeComponent();
		}

		#endregion Constructors

		#region Events

        private const string cMaximizePathResourceKey = "MaximizePath";
        private const string cRestorePathResourceKey = "RestorePath";
        private bool m_IsMaximized;
        private double m_OldHeight;
        private double m_OldWidth;

        /// <summary>
        /// m_IsMaximized flips after every toggle, so clicks alternate between enlarging and
        /// restoring.
        /// </summary>
        private void MaxRestoreButtonClicked(object pSender, RoutedEventArgs pEvent)
        {
            if (!m_IsMaximized)
            {
                MaximizeSize();
            }
            else
            {
                RestoreSize();
            }

            m_IsMaximized = !m_IsMaximized;
        }

        private void MaximizeSize()
        {
            // ActualHeight and ActualWidth are saved, so restoring sets explicit sizes even if the
            // view was sized automatically before.
            m_OldHeight = this.ActualHeight;
            m_OldWidth = this.ActualWidth;

            // For example, a maximized area of 1040 by 1920 gives 780 by 1440.
            this.Height = SystemParameters.MaximizedPrimaryScreenHeight*0.75;
            this.Width = SystemParameters.MaximizedPrimaryScreenWidth*0.75;

            // TryFindResource returns null if the key is missing, which leaves the button empty.
            MaxRestoreButton.Content = this.TryFindResource(cRestorePathResourceKey);
        }

        private void RestoreSize()
        {
            this.Height = m_OldHeight;
            this.Width = m_OldWidth;

            MaxRestoreButton.Content = this.TryFindResource(cMaximizePathResourceKey);
        }

        /// <summary>
        /// The double-click uses the same toggle, so it shares the saved size and state with the
        /// button.
        /// </summary>
        private void ScreenshotPreviewView_OnMouseDoubleClick(object pSender, MouseButtonEventArgs pEvent)
        {
            this.MaxRestoreButtonClicked(pSender, pEvent);
        }

		#endregion Events
	}
}
