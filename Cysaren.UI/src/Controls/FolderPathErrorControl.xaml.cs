/*
 * Provides a folder path text field with a browse button, plus Tab-key completion of folder names
 * and bindable error, tooltip, progress and dialog-origin state. The XAML bindings resolve against
 * the control itself. Paths chosen in the dialog or completed by Tab go through the FilePath
 * setter, which raises change notices and moves the dialog's starting folder to the new path. The
 * Tab handler keeps a candidate list and a position between key presses, so repeated Tabs step
 * through matching folders and then into the chosen one.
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
	public partial class FolderPathErrorControl : INotifyPropertyChanged
	{
		/// <summary>
		/// File path attribute dependency property
		/// </summary>
		public static readonly DependencyProperty cFilePathLabelProperty =
			DependencyProperty.Register("FilePathLabel", typeof (string), typeof (FolderPathErrorControl));

		/// <summary>
		/// Every FilePath assignment clears this flag. It is set to true only after a path picked
		/// in the folder dialog has been stored, so it tells whether the current path came from the
		/// dialog.
		/// </summary>
		public static readonly DependencyProperty cPathChangedByDialog =
			DependencyProperty.Register("PathChangedByDialog", typeof (bool), typeof (FolderPathErrorControl));

		/// <summary>
		/// File path attribute dependency property
		/// </summary>
		public static readonly DependencyProperty cFilePathProperty =
			DependencyProperty.Register("FilePath", typeof (string), typeof (FolderPathErrorControl));

		/// <summary>
		/// Label of the folder dialog
		/// </summary>
		public static readonly DependencyProperty cFolderDialogLabelProperty =
			DependencyProperty.Register("FolderDialogLabel", typeof (string), typeof (FolderPathErrorControl));

		/// <summary>
		/// Description of the folder browser dialog
		/// </summary>
		public static readonly DependencyProperty cFolderDialogDescriptionProperty =
			DependencyProperty.Register("FolderDialogDescription", typeof (string), typeof (FolderPathErrorControl));

		/// <summary>
		/// Root folder of the folder browser dialog
		/// </summary>
		public static readonly DependencyProperty cFolderDialogRootProperty =
			DependencyProperty.Register("FolderDialogRoot", typeof (string), typeof (FolderPathErrorControl));

		/// <summary>
		/// HasError property
		/// </summary>
		public static readonly DependencyProperty cHasErrorProperty =
			DependencyProperty.Register("HasError", typeof (bool), typeof (FolderPathErrorControl));

		/// <summary>
		/// CheckStatus ToolTip property
		/// </summary>
		public static readonly DependencyProperty cErrorTooltip =
			DependencyProperty.Register("CheckStatusTooltip", typeof (string), typeof (FolderPathErrorControl));

        /// <summary>
        /// Defaults to false, so the dialog hides its New Folder button unless this is set.
        /// </summary>
        public static readonly DependencyProperty cShowNewFolderButton =
            DependencyProperty.Register("ShowNewFolderButton", typeof(bool), typeof(FolderPathErrorControl), (new UIPropertyMetadata(false)));

        public static readonly DependencyProperty cPathCheckIsRunning =
           DependencyProperty.Register("PathCheckIsRunning", typeof(bool), typeof(FolderPathErrorControl));

        /// <summary>
        /// Defaults to 100 and is bound to the browse button's MinWidth in the XAML.
        /// </summary>
        public static readonly DependencyProperty cButtonMinWidth =
            DependencyProperty.Register("ButtonMinWidth", typeof(int), typeof(FolderPathErrorControl), (new UIPropertyMetadata(100)));

		/// <summary>
		/// Full paths of the folders that the Tab key cycles through. The array is kept between key
		/// presses.
		/// </summary>
		private string[] m_DirCandidates;
		/// <summary>
		/// Index of the next candidate to show. It goes back to 0 after the last candidate, which
		/// lets the next Tab on a completed path list that folder's subfolders.
		/// </summary>
		private int m_DirCandidatesCounter;

        /// <summary>
        /// True when the file path is set
        /// </summary>
		public bool IsNotNullOrEmpty
		{
			// The Tab handler uses this to ignore Tab on an empty path, so focus moves on as
			// usual.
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

		public bool PathChangedByDialog
		{
			get { return (bool) GetValue(cPathChangedByDialog); }
			set
			{
				SetValue(cPathChangedByDialog, value);
				OnPropertyChanged("PathChangedByDialog");
			}
		}

		/// <summary>
		/// File path attribute dependency property
		/// </summary>
		public string FilePath
		{
			get { return (string) GetValue(cFilePathProperty); }
			set
			{
				// The flag is cleared before the new value is stored, so any assignment, including
				// one from Tab completion, marks the path as not coming from the dialog.
				PathChangedByDialog = false;
				SetValue(cFilePathProperty, value);
				if (PropertyChanged != null)
				{
					PropertyChanged(this, new PropertyChangedEventArgs("FilePath"));
					PropertyChanged(this, new PropertyChangedEventArgs("IsNotNullOrEmpty"));
					PropertyChanged(this, new PropertyChangedEventArgs("PathChangedByDialog"));
				}
				// Keeps the dialog's starting folder in step with the current path, so the next
				// browse opens where the path points.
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
				OnPropertyChanged("HasError");
			}
		}

		/// <summary>
		/// CheckStatus ToolTip property
		/// </summary>
		public string CheckStatusTooltip
		{
			get { return (string) GetValue(cErrorTooltip); }
			set
			{
				SetValue(cErrorTooltip, value);
				OnPropertyChanged("CheckStatusTooltip");
			}
		}

        /// <summary>
        /// Set true to display New Folder button in FolderBrowserDialog.
        /// </summary>
        public bool ShowNewFolderButton
        {
            get { return (bool)GetValue(cShowNewFolderButton); }
            set
            {
                SetValue(cShowNewFolderButton, value);
                OnPropertyChanged("ShowNewFolderButton");
            }
        }

        /// <summary>
        /// Set true to display animation of processing path
        /// </summary>
        public bool PathCheckIsRunning
        {
            get { return (bool)GetValue(cPathCheckIsRunning); }
            set
            {
                SetValue(cPathCheckIsRunning, value);
                OnPropertyChanged("PathCheckIsRunning");
            }
        }

        /// <summary>
        /// Optional Min Width for buttons
        /// </summary>
        public int ButtonMinWidth
        {
            get { return (int)GetValue(cButtonMinWidth); }
            set
            {
                SetValue(cButtonMinWidth, value);
                OnPropertyChanged("ButtonMinWidth");
            }
        } 


		/// <summary>
		/// Constructor.
		/// </summary>
		public FolderPathErrorControl()
		{
			InitializeComponent();
			FolderDialogLabel = "...";
			// Only the inner grid gets the control as its data context. The XAML bindings find
			// FilePath, FolderDialogLabel and ButtonMinWidth here, and the control's own
			// DataContext is left to its parent.
			LayoutRoot.DataContext = this;
		}

		public void OpenFolderDialogButtonClick(object pSender, RoutedEventArgs pEvent)
		{
			var dialog = new Forms.FolderBrowserDialog
			             	{
			             		Description = FolderDialogDescription,
			             		SelectedPath = FolderDialogRoot,
			             		ShowNewFolderButton = ShowNewFolderButton
			             	};

			// ShowDialog blocks until the user closes the dialog. On Cancel the path is left
			// unchanged.
			Forms.DialogResult result = dialog.ShowDialog();

			if (result == Forms.DialogResult.OK)
			{
				FilePath = dialog.SelectedPath;
				// This must come after the FilePath assignment, because that setter resets the
				// flag to false.
				PathChangedByDialog = true;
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
				if (!IsNotNullOrEmpty)
				{
					return;
				}

				var box = pSender as TextBox;
				if (box == null)
				{
					return;
				}

				// Position just after the last separator, or 0 when there is none. For "C:\Pro"
				// the separator is at index 2, so this is 3, which gives pre "C:\" and post "Pro".
				int previousDirSepIndex =
					FilePath.LastIndexOf(Path.DirectorySeparatorChar.ToString(CultureInfo.CurrentCulture), StringComparison.OrdinalIgnoreCase) + 1;

				if (previousDirSepIndex > 0)
				{
					string pre = FilePath.Substring(0, previousDirSepIndex);
					string post = FilePath.Substring(previousDirSepIndex);

					if (Directory.Exists(pre))
					{
						// A path ending in a separator, with no cycle in progress, lists all
						// subfolders of that folder. While a cycle is in progress the earlier list
						// is kept, so Tab steps to the next sibling instead.
						if (String.IsNullOrEmpty(post) && (m_DirCandidatesCounter == 0))
						{
							m_DirCandidatesCounter = 0;
							m_DirCandidates = FolderPathControl.ListDirectories(pre, "*");
						}

						// This is true whenever post is not empty. Only folders of pre whose names
						// start with post are listed, and the cycle restarts at the first;
						// "C:\Pro" might give "C:\Program Files" and "C:\ProgramData". Together
						// with the branch above, this means the candidate array is always filled
						// before it is read below.
						if (pre != FilePath)
						{
							m_DirCandidatesCounter = 0;
							m_DirCandidates = FolderPathControl.ListDirectories(pre, post + "*");
						}

						if (m_DirCandidatesCounter < m_DirCandidates.Length)
						{
							// The first Tab turns "C:\Pro" into "C:\Program Files\". That path
							// ends in a separator and the counter is now 1, so the next Tab keeps
							// the list and gives "C:\ProgramData\".
							FilePath = m_DirCandidates[m_DirCandidatesCounter++] + Path.DirectorySeparatorChar;
						}
						// After the last candidate the counter wraps to 0, so the next Tab on
						// "C:\ProgramData\" lists its subfolders. With no candidates at all, the
						// path stays as it is.
						if (m_DirCandidatesCounter == m_DirCandidates.Length)
						{
							m_DirCandidatesCounter = 0;
						}
					}
				}

				// Tab is swallowed whenever the path is not empty, even when nothing was
				// completed, so focus does not leave the box.
				pEvent.Handled = true;

				if (box != null)
				{
					// Moves the caret to the end of the completed path so that typing continues
					// after it.
					box.CaretIndex = FilePath.Length;
				}
			}
		}

		/// <summary>
		/// Raises the PropertyChanged event
		/// </summary>
		/// <param name="pPropertyName">Name of the property</param>
		protected virtual void OnPropertyChanged(string pPropertyName)
		{
			// The handler is read once into a local, so the null check and the call see the same
			// value.
			PropertyChangedEventHandler @event = PropertyChanged;
			if (@event == null)
			{
				return;
			}

			@event(this, new PropertyChangedEventArgs(pPropertyName));
		}
	}
}
