/*
 * Code-behind for the email view. Its layout and bindings come from the XAML that the constructor
 * loads.
 */
using System.Windows.Controls;

namespace Cysaren.UI.ErrorReporting.Views
{
	/// <summary>
	/// Interaction logic for EmailView.xaml
	/// </summary>
	public partial class EmailView : UserControl
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public EmailView()
        {
            // Named elements from the XAML exist only after InitializeComponent has run.
            this.InitializeComponent();
        }

        #endregion Constructors

    }
}
