using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Cysaren.Forms.Wizard
{
    /// <summary>
    /// The header of a <see cref="WizardPage"/>: the page's text in bold on white, with an image at the right.
    /// </summary>
    public class Header : Control
    {
        private Image m_Image;

        public Header()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.Selectable, false);
            BackColor = Color.White;
            Dock = DockStyle.Top;
            Height = 64;
        }

        public Image Image
        {
            get { return m_Image; }
            set { m_Image = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs pArgs)
        {
            base.OnPaint(pArgs);
            int lTextRight = Width - 8;
            if (m_Image != null)
            {
                int lSize = Math.Min(Height - 8, Math.Max(m_Image.Width, m_Image.Height));
                pArgs.Graphics.DrawImage(m_Image, Width - lSize - 8, (Height - lSize) / 2, lSize, lSize);
                lTextRight -= lSize + 8;
            }
            string lTitle = Parent != null ? Parent.Text : string.Empty;
            using (Font lFont = new Font(Font, FontStyle.Bold))
                TextRenderer.DrawText(pArgs.Graphics, lTitle, lFont, new Rectangle(12, 0, Math.Max(0, lTextRight - 12), Height), ForeColor,
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
            pArgs.Graphics.DrawLine(SystemPens.ControlDark, 0, Height - 2, Width, Height - 2);
            pArgs.Graphics.DrawLine(SystemPens.ControlLightLight, 0, Height - 1, Width, Height - 1);
        }
    }

    /// <summary>
    /// A page of a <see cref="Wizard"/>. It raises the Show events when the wizard turns to it and the
    /// Close events when the wizard leaves it; <see cref="IsFinishPage"/> makes Next finish the wizard.
    /// </summary>
    public class WizardPage : UserControl
    {
        private readonly Header m_Header;

        /// <summary>Raised when the wizard turns to this page with Next.</summary>
        public event EventHandler ShowFromNext;

        /// <summary>Raised when the wizard turns back to this page.</summary>
        public event EventHandler ShowFromBack;

        /// <summary>Raised when the wizard leaves this page with Next (or Finish).</summary>
        public event PageEventHandler CloseFromNext;

        /// <summary>Raised when the wizard leaves this page with Back.</summary>
        public event PageEventHandler CloseFromBack;

        public WizardPage()
        {
            m_Header = new Header();
            Controls.Add(m_Header);
        }

        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; m_Header.Invalidate(); }
        }

        /// <summary>
        /// The header shown at the top of the page.
        /// </summary>
        [Browsable(false)]
        public Header Header
        {
            get { return m_Header; }
        }

        /// <summary>
        /// Next finishes the wizard on this page.
        /// </summary>
        [DefaultValue(false)]
        public bool IsFinishPage { get; set; }

        protected override void OnControlAdded(ControlEventArgs pArgs)
        {
            base.OnControlAdded(pArgs);
            // The header docks before the content, so docked content stays below it.
            if (pArgs.Control != m_Header)
                m_Header.SendToBack();
        }

        internal void RaiseShowFromNext()
        {
            EventHandler lHandler = ShowFromNext;
            if (lHandler != null)
                lHandler(this, EventArgs.Empty);
        }

        internal void RaiseShowFromBack()
        {
            EventHandler lHandler = ShowFromBack;
            if (lHandler != null)
                lHandler(this, EventArgs.Empty);
        }

        internal WizardPage RaiseCloseFromNext(WizardPage pNext)
        {
            PageEventArgs lArgs = new PageEventArgs(pNext);
            PageEventHandler lHandler = CloseFromNext;
            if (lHandler != null)
                lHandler(this, lArgs);
            return lArgs.Page;
        }

        internal WizardPage RaiseCloseFromBack(WizardPage pPrevious)
        {
            PageEventArgs lArgs = new PageEventArgs(pPrevious);
            PageEventHandler lHandler = CloseFromBack;
            if (lHandler != null)
                lHandler(this, lArgs);
            return lArgs.Page;
        }
    }

    /// <summary>
    /// A page body with an image at the left and a text beside it, for welcome and info pages.
    /// </summary>
    public class InfoPage : UserControl
    {
        private readonly PictureBox m_PictureBox;
        private readonly Label m_Label;

        public InfoPage()
        {
            m_PictureBox = new PictureBox();
            m_PictureBox.Dock = DockStyle.Left;
            m_PictureBox.Width = 164;
            m_PictureBox.SizeMode = PictureBoxSizeMode.Zoom;

            m_Label = new Label();
            m_Label.Dock = DockStyle.Fill;
            m_Label.Padding = new Padding(12);

            Controls.Add(m_Label);
            Controls.Add(m_PictureBox);
        }

        /// <summary>
        /// The text of the page.
        /// </summary>
        [Localizable(true)]
        public string PageText
        {
            get { return m_Label.Text; }
            set { m_Label.Text = value; }
        }

        /// <summary>
        /// The image at the left; without one the text takes the whole page.
        /// </summary>
        public Image Image
        {
            get { return m_PictureBox.Image; }
            set
            {
                m_PictureBox.Image = value;
                m_PictureBox.Visible = value != null;
            }
        }
    }
}
