/*
 * Code-behind for the details view. Its layout and bindings come from the XAML that the
 * constructor loads.
 */
using System.Windows.Controls;

namespace Cysaren.UI.ErrorReporting.Views
{
	/// <summary>
	/// Interaction logic for DetailsView.xaml
	/// </summary>
	public partial class DetailsView : UserControl
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public DetailsView()
        {
            // Named elements from the XAML exist only after InitializeComponent has run.
            this.InitializeComponent();
        }

        #endregion Constructors
    }
}
