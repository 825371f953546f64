/*
 * Hosts the error report views in a window and binds them to an error report view model.
 */
using Elysium.Controls;
using Cysaren.ErrorReporting;
using System.Windows;
using System.Windows.Controls;

namespace Cysaren.UI.ErrorReporting
{
	/// <summary>
	/// Interaction logic for ErrorReportWindow.xaml
	/// </summary>
	public partial class ErrorReportWindow : Elysium.Controls.Window
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance.
		/// </summary>
		public ErrorReportWindow() : base() {
          this.InitializeComponent();
        }

        /// <summary>
        /// Chains to the parameterless constructor, so the XAML is loaded before the view model
        /// becomes the DataContext.
        /// </summary>
        public ErrorReportWindow(ErrorReportViewModel pViewModel)
            : this()
		{
			DataContext = pViewModel;
		}

		#endregion Constructors
	}
}
