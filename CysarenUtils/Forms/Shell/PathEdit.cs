using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Cysaren.Shell
{
    /// <summary>
    /// Whether a <see cref="PathEdit"/> completes typed paths from the file system.
    /// </summary>
    public enum ShellAutoComplete
    {
        None,
        AutoComplete
    }

    /// <summary>
    /// Edit field for a file or folder path with a browse button that opens a file dialog (or a folder
    /// dialog in <see cref="FolderMode"/>). <see cref="Change"/> is raised whenever the path changes.
    /// </summary>
    public class PathEdit : UserControl
    {
        private readonly TextBox m_TextBox;
        private readonly Button m_Button;
        private readonly ToolTip m_ToolTip;
        private ShellAutoComplete m_ShellAutoCompletionMode = ShellAutoComplete.None;
        private bool m_FolderMode;

        /// <summary>
        /// Raised when the path changes, by typing or browsing.
        /// </summary>
        public event EventHandler Change;

        /// <summary>
        /// Raised when a key is released in the edit field.
        /// </summary>
        public event KeyEventHandler EditFieldKeyUp;

        public PathEdit()
        {
            m_TextBox = new TextBox();
            m_TextBox.Name = "textBox";
            m_TextBox.TextChanged += OnTextBoxTextChanged;
            m_TextBox.KeyUp += OnTextBoxKeyUp;

            m_Button = new Button();
            m_Button.Name = "button";
            m_Button.Text = "...";
            m_Button.Width = 28;
            m_Button.UseVisualStyleBackColor = true;
            m_Button.Click += OnButtonClick;

            m_ToolTip = new ToolTip();

            Controls.Add(m_TextBox);
            Controls.Add(m_Button);
            Height = Math.Max(23, m_TextBox.PreferredHeight);
        }

        /// <summary>
        /// The browse button.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Button Button
        {
            get { return m_Button; }
        }

        /// <summary>
        /// The edit field.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TextBox TextBox
        {
            get { return m_TextBox; }
        }

        /// <summary>
        /// The path in the edit field.
        /// </summary>
        [DefaultValue("")]
        public string Path
        {
            get { return m_TextBox.Text; }
            set { m_TextBox.Text = value ?? string.Empty; }
        }

        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string Text
        {
            get { return Path; }
            set { Path = value; }
        }

        /// <summary>
        /// Browses for a folder instead of a file.
        /// </summary>
        [DefaultValue(false)]
        public bool FolderMode
        {
            get { return m_FolderMode; }
            set { m_FolderMode = value; ApplyAutoCompletion(); }
        }

        /// <summary>
        /// Filter of the file dialog, as <see cref="FileDialog.Filter"/>.
        /// </summary>
        [DefaultValue(null)]
        public string FileFilter { get; set; }

        /// <summary>
        /// Extension the file dialog appends when the user types none.
        /// </summary>
        [DefaultValue(null)]
        public string DefaultExt { get; set; }

        /// <summary>
        /// Title of the browse dialog.
        /// </summary>
        [DefaultValue(null)]
        public string DialogTitle { get; set; }

        /// <summary>
        /// Tool tip of the edit field and the button.
        /// </summary>
        [DefaultValue(null)]
        public string ToolTip
        {
            get { return m_ToolTip.GetToolTip(m_TextBox); }
            set
            {
                m_ToolTip.SetToolTip(m_TextBox, value);
                m_ToolTip.SetToolTip(m_Button, value);
            }
        }

        [DefaultValue(ShellAutoComplete.None)]
        public ShellAutoComplete ShellAutoCompletionMode
        {
            get { return m_ShellAutoCompletionMode; }
            set { m_ShellAutoCompletionMode = value; ApplyAutoCompletion(); }
        }

        /// <summary>
        /// Puts the button at the right and gives the edit field the rest of the width.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs pArgs)
        {
            base.OnLayout(pArgs);
            int lButtonWidth = m_Button.Visible ? m_Button.Width : 0;
            m_Button.SetBounds(Width - lButtonWidth, 0, lButtonWidth, Height);
            int lTextWidth = Math.Max(0, Width - (lButtonWidth > 0 ? lButtonWidth + 2 : 0));
            m_TextBox.SetBounds(0, Math.Max(0, (Height - m_TextBox.Height) / 2), lTextWidth, m_TextBox.Height);
        }

        private void ApplyAutoCompletion()
        {
            if (m_ShellAutoCompletionMode == ShellAutoComplete.AutoComplete)
            {
                m_TextBox.AutoCompleteSource = m_FolderMode ? AutoCompleteSource.FileSystemDirectories : AutoCompleteSource.FileSystem;
                m_TextBox.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            }
            else
            {
                m_TextBox.AutoCompleteMode = AutoCompleteMode.None;
                m_TextBox.AutoCompleteSource = AutoCompleteSource.None;
            }
        }

        private void OnButtonClick(object pSender, EventArgs pArgs)
        {
            string lPath = m_FolderMode ? BrowseFolder() : BrowseFile();
            if (lPath != null)
                Path = lPath;
        }

        private string BrowseFolder()
        {
            using (FolderBrowserDialog lDialog = new FolderBrowserDialog())
            {
                if (!string.IsNullOrEmpty(DialogTitle))
                    lDialog.Description = DialogTitle;
                if (Directory.Exists(Path))
                    lDialog.SelectedPath = Path;
                return lDialog.ShowDialog(FindForm()) == DialogResult.OK ? lDialog.SelectedPath : null;
            }
        }

        private string BrowseFile()
        {
            using (OpenFileDialog lDialog = new OpenFileDialog())
            {
                lDialog.CheckFileExists = false;
                if (!string.IsNullOrEmpty(FileFilter))
                    lDialog.Filter = FileFilter;
                if (!string.IsNullOrEmpty(DefaultExt))
                {
                    lDialog.DefaultExt = DefaultExt;
                    lDialog.AddExtension = true;
                }
                if (!string.IsNullOrEmpty(DialogTitle))
                    lDialog.Title = DialogTitle;
                try
                {
                    if (!string.IsNullOrEmpty(Path))
                    {
                        string lDirectory = System.IO.Path.GetDirectoryName(Path);
                        if (Directory.Exists(lDirectory))
                            lDialog.InitialDirectory = lDirectory;
                        lDialog.FileName = System.IO.Path.GetFileName(Path);
                    }
                }
                catch (ArgumentException)
                {
                }
                return lDialog.ShowDialog(FindForm()) == DialogResult.OK ? lDialog.FileName : null;
            }
        }

        private void OnTextBoxTextChanged(object pSender, EventArgs pArgs)
        {
            OnTextChanged(pArgs);
            EventHandler lHandler = Change;
            if (lHandler != null)
                lHandler(this, pArgs);
        }

        private void OnTextBoxKeyUp(object pSender, KeyEventArgs pArgs)
        {
            KeyEventHandler lHandler = EditFieldKeyUp;
            if (lHandler != null)
                lHandler(this, pArgs);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                m_ToolTip.Dispose();
            base.Dispose(disposing);
        }
    }
}
