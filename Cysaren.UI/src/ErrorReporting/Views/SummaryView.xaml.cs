/*
 * Code-behind for the summary view. Its layout and bindings come from the XAML that the
 * constructor loads.
 */
using System.Windows.Controls;


namespace Cysaren.UI.ErrorReporting.Views
{
	/// <summary>
	/// Interaction logic for SummaryView.xaml
	/// </summary>
	public partial class SummaryView : UserControl
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public SummaryView()
        {
            // Named elements from the XAML exist only after InitializeComponent has run.
            this.InitializeComponent();
        }

        #endregion Constructors
    }
}
