/*
 * Provides a folder path text field with a browse button and Tab-key completion of folder names.
 * Its error flag is cleared whenever anything inside the control gets focus. Paths from the dialog
 * or from Tab completion go through the FilePath setter, which raises change notices and moves the
 * dialog's starting folder to the new path. The Tab handler keeps its candidate list and position
 * between key presses, so repeated Tabs cycle through matching folders and then step into the
 * chosen one.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cysaren.UI.Controls
{
	using Forms = System.Windows.Forms;
	/// <summary>
	/// FolderPath control.
	/// </summary>
	public partial class FolderPathControl : INotifyPropertyChanged
	{
		/// <summary>
		/// File path attribute dependency property
		/// </summary>
		public static readonly DependencyProperty cFilePathLabelProperty =
			DependencyProperty.Register("FilePathLabel", typeof (string), typeof (FolderPathControl));

		/// <summary>
		/// File path attribute dependency property
		/// </summary>
		public static readonly DependencyProperty cFilePathProperty =
			DependencyProperty.Register("FilePath", typeof (string), typeof (FolderPathControl));

		/// <summary>
		/// Label of the folder dialog
		/// </summary>
		public static readonly DependencyProperty cFolderDialogLabelProperty =
			DependencyProperty.Register("FolderDialogLabel", typeof (string), typeof (FolderPathControl));

		/// <summary>
		/// Description of the folder browser dialog
		/// </summary>
		public static readonly DependencyProperty cFolderDialogDescriptionProperty =
			DependencyProperty.Register("FolderDialogDescription", typeof (string), typeof (FolderPathControl));

		/// <summary>
		/// Root folder of the folder browser dialog
		/// </summary>
		public static readonly DependencyProperty cFolderDialogRootProperty =
			DependencyProperty.Register("FolderDialogRoot", typeof (string), typeof (FolderPathControl));

		/// <summary>
		/// HasError property
		/// </summary>
		public static readonly DependencyProperty cHasErrorProperty =
			DependencyProperty.Register("HasError", typeof (bool), typeof (FolderPathControl));


		/// <summary>
		/// Full paths of the folders offered by Tab completion, kept between key presses.
		/// </summary>
		private string[] m_DirCandidates;
		/// <summary>
		/// Index of the next candidate. It wraps to 0 after the last one.
		/// </summary>
		private int m_DirCandidatesCounter;

		/// <summary>
        /// True when the file path is set
        /// </summary>
        public bool IsNotNullOrEmpty
        {
            get { return !String.IsNullOrEmpty(FilePath); }
        }

		/// <summary>
		/// File path attribute dependency property
		/// </summary>
		public string FilePathLabel
		{
			get { return (string) GetValue(cFilePathLabelProperty); }
			set { SetValue(cFilePathLabelProperty, value); }
		}

		/// <summary>
		/// File path attribute dependency property
		/// </summary>
		public string FilePath
		{
			get { return (string) GetValue(cFilePathProperty); }
			set
			{
				SetValue(cFilePathProperty, value);
				if (PropertyChanged != null)
				{
					PropertyChanged(this, new PropertyChangedEventArgs("FilePath"));
					PropertyChanged(this, new PropertyChangedEventArgs("IsNotNullOrEmpty"));
				}
				// Makes the next browse start at the current path.
				FolderDialogRoot = value;
			}
		}

		/// <summary>
		/// Label of the folder dialog
		/// </summary>
		public string FolderDialogLabel
		{
			get { return (string) GetValue(cFolderDialogLabelProperty); }
			set { SetValue(cFolderDialogLabelProperty, value); }
		}

		/// <summary>
		/// Description of the folder browser dialog
		/// </summary>
		public string FolderDialogDescription
		{
			get { return (string) GetValue(cFolderDialogDescriptionProperty); }
			set { SetValue(cFolderDialogDescriptionProperty, value); }
		}

		/// <summary>
		/// Root folder of the folder browser dialog
		/// </summary>
		public string FolderDialogRoot
		{
			get { return (string) GetValue(cFolderDialogRootProperty); }
			set { SetValue(cFolderDialogRootProperty, value); }
		}

		/// <summary>
		/// Raises when has errors are placed
		/// </summary>
		public bool HasError
		{
			get { return (bool) GetValue(cHasErrorProperty); }
			set
			{
				SetValue(cHasErrorProperty, value);
				if (PropertyChanged != null)
				{
					PropertyChanged(this, new PropertyChangedEventArgs("HasError"));
				}
			}
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public FolderPathControl()
		{
			InitializeComponent();
			FolderDialogLabel = "...";
			// Binds the XAML to this control's own properties without replacing the DataContext
			// that the parent gives the control.
			LayoutRoot.DataContext = this;
		}

		public void OpenFolderDialogButtonClick(object pSender, RoutedEventArgs pEvent)
		{
			using (var dialog = new Forms.FolderBrowserDialog
			             	{
			             		Description = FolderDialogDescription,
			             		SelectedPath = FolderDialogRoot,
			             		ShowNewFolderButton = false
			             	})
			{
				Forms.DialogResult result = dialog.ShowDialog();

				if (result == Forms.DialogResult.OK)
				{
					// On Cancel nothing changes. On OK, the setter also moves the dialog root to the
					// chosen folder.
					FilePath = dialog.SelectedPath;
				}
			}
		}

		/// <summary>
		/// Property has beeen changed.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		private void FilePathPreviewKeyDown(object pSender, KeyEventArgs pEvent)
		{
			if (pEvent.Key == Key.Tab)
			{
				// An empty path returns before Handled is set, so Tab moves focus as usual.
				if (!IsNotNullOrEmpty)
				{
					return;
				}

				var box = pSender as TextBox;
				if (box == null)
				{
					return;
				}

				// Index just past the last separator. When it is 0 there is no separator, so no
				// completion is tried, but Tab is still swallowed below.
				int previousDirSepIndex =
					FilePath.LastIndexOf(Path.DirectorySeparatorChar.ToString(CultureInfo.CurrentCulture), StringComparison.OrdinalIgnoreCase) + 1;

				if (previousDirSepIndex > 0)
				{
					var pre = FilePath.Substring(0, previousDirSepIndex);
					string post = FilePath.Substring(previousDirSepIndex);
					if (Directory.Exists(pre))
					{
						// A path ending in a separator lists all its subfolders only when no cycle
						// is running. Otherwise the earlier list is kept and Tab moves to the next
						// match.
						if (String.IsNullOrEmpty(post) && (m_DirCandidatesCounter == 0))
						{
							m_DirCandidatesCounter = 0;
							m_DirCandidates = ListDirectories(pre, "*");
						}
						// Any text after the last separator restarts the list with the folders
						// whose names start with that text.
						if (pre != FilePath)
						{
							m_DirCandidatesCounter = 0;
							m_DirCandidates = ListDirectories(pre, post + "*");
						}
						if (m_DirCandidatesCounter < m_DirCandidates.Length)
						{
							// Each Tab writes the next candidate plus a trailing separator; for
							// example, "D:\Da" becomes "D:\Data\".
							FilePath = m_DirCandidates[m_DirCandidatesCounter++] + Path.DirectorySeparatorChar;
						}
						// Wrapping to 0 makes the next Tab on a completed path list that folder's
						// own subfolders. An empty list also leaves the counter at 0 and the path
						// unchanged.
						if (m_DirCandidatesCounter == m_DirCandidates.Length)
						{
							m_DirCandidatesCounter = 0;
						}
					}
				}
				pEvent.Handled = true;
				if (box != null)
				{
					// The caret moves to the end so that typing continues after the completed
					// name.
					box.CaretIndex = FilePath.Length;
				}
			}
		}

		private void GridGotFocus(object pSender, RoutedEventArgs pEvent)
		{
			// GotFocus bubbles up from the text box and the button, so focusing either one clears
			// the error flag.
			HasError = false;
		}

		internal static string[] ListDirectories(string pPath, string pPattern)
		{
			try
			{
				return Directory.GetDirectories(pPath, pPattern);
			}
			catch (UnauthorizedAccessException)
			{
				return new string[0];
			}
			catch (IOException)
			{
				return new string[0];
			}
			catch (ArgumentException)
			{
				return new string[0];
			}
		}
	}
}
