using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Cysaren.Forms
{
    /// <summary>
    /// Corner and border styles of an <see cref="ExtendedPanel"/>. The panel draws rounded corners for
    /// the round styles, a cut corner for the cut and compass styles and square corners for the rest.
    /// </summary>
    public enum CornerStyle
    {
        Standard,
        Single,
        Panel,
        cornerStyleSquare,
        FlatBorder,
        NoBorder,
        Surpress,
        ThinSmoothening,
        Rounded,
        Round,
        RoundRect,
        RoundRound,
        RoundedCorners,
        All,
        Top,
        TopLeft,
        BottomRight,
        SouthEast,
        Cut
    }

    /// <summary>
    /// Whether an <see cref="ExtendedPanel"/> shows its content or only its caption.
    /// </summary>
    public enum ExtendedPanelState
    {
        Extended,
        Maximized = Extended,
        Collapsed
    }

    /// <summary>
    /// A panel with a painted caption bar (gradient, text, direction arrow) that collapses to its
    /// caption and expands again when the caption is clicked.
    /// </summary>
    public class ExtendedPanel : Panel
    {
        private string m_CaptionText = string.Empty;
        private int m_CaptionSize = 20;
        private Font m_CaptionFont;
        private Color m_CaptionTextColor = Color.Black;
        private Color m_CaptionColorOne = Color.White;
        private Color m_CaptionColorTwo = Color.FromArgb(200, 213, 247);
        private Color m_BorderColor = Color.Gray;
        private Color m_PufferPaintBorderColor = Color.Gray;
        private Color m_DirectionCtrlColor = Color.DarkGray;
        private Color m_DirectionCtrlHoverColor = Color.Orange;
        private CornerStyle m_CornerStyle = CornerStyle.Rounded;
        private int m_CornerSquare = 8;
        private GraphicsPath m_GraphicPath = new GraphicsPath();
        private GraphicsPath m_RegionPath = new GraphicsPath();
        private ExtendedPanelState m_State = ExtendedPanelState.Extended;
        private int m_ExpandedHeight;
        private bool m_Hover;
        private readonly List<Control> m_HiddenControls = new List<Control>();

        public ExtendedPanel()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
            Padding = new Padding(1, m_CaptionSize + 1, 1, 1);
        }

        #region Designer properties

        [DefaultValue("")]
        [Localizable(true)]
        public string CaptionText
        {
            get { return m_CaptionText; }
            set { m_CaptionText = value ?? string.Empty; Invalidate(); }
        }

        /// <summary>
        /// Height of the caption bar in pixels.
        /// </summary>
        [DefaultValue(20)]
        public int CaptionSize
        {
            get { return m_CaptionSize; }
            set
            {
                m_CaptionSize = Math.Max(0, value);
                Padding = new Padding(Padding.Left, m_CaptionSize + 1, Padding.Right, Padding.Bottom);
                Invalidate();
            }
        }

        public Font CaptionFont
        {
            get { return m_CaptionFont ?? Font; }
            set { m_CaptionFont = value; Invalidate(); }
        }

        public Color CaptionTextColor
        {
            get { return m_CaptionTextColor; }
            set { m_CaptionTextColor = value; Invalidate(); }
        }

        /// <summary>
        /// Top colour of the caption gradient.
        /// </summary>
        public Color CaptionColorOne
        {
            get { return m_CaptionColorOne; }
            set { m_CaptionColorOne = value; Invalidate(); }
        }

        /// <summary>
        /// Bottom colour of the caption gradient.
        /// </summary>
        public Color CaptionColorTwo
        {
            get { return m_CaptionColorTwo; }
            set { m_CaptionColorTwo = value; Invalidate(); }
        }

        public Color BorderColor
        {
            get { return m_BorderColor; }
            set { m_BorderColor = value; Invalidate(); }
        }

        /// <summary>
        /// Colour of the line between caption and content.
        /// </summary>
        public Color PufferPaintBorderColor
        {
            get { return m_PufferPaintBorderColor; }
            set { m_PufferPaintBorderColor = value; Invalidate(); }
        }

        public CornerStyle BufferPaintCornerStyle
        {
            get { return m_CornerStyle; }
            set { m_CornerStyle = value; UpdatePaths(); Invalidate(); }
        }

        /// <summary>
        /// Size of the rounded or cut corners in pixels.
        /// </summary>
        public int cornerSquare
        {
            get { return m_CornerSquare; }
            set { m_CornerSquare = Math.Max(0, value); UpdatePaths(); Invalidate(); }
        }

        /// <summary>
        /// Colour of the expand/collapse arrow.
        /// </summary>
        public Color DirectionCtrlColor
        {
            get { return m_DirectionCtrlColor; }
            set { m_DirectionCtrlColor = value; Invalidate(); }
        }

        /// <summary>
        /// Colour of the expand/collapse arrow while the mouse is over the caption.
        /// </summary>
        public Color DirectionCtrlHoverColor
        {
            get { return m_DirectionCtrlHoverColor; }
            set { m_DirectionCtrlHoverColor = value; Invalidate(); }
        }

        /// <summary>
        /// Outline of the panel as last drawn.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public GraphicsPath graphicPath
        {
            get { return m_GraphicPath; }
            set { m_GraphicPath = value ?? new GraphicsPath(); UpdatePaths(); }
        }

        /// <summary>
        /// Outline of the caption bar as last drawn.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public GraphicsPath regionPath
        {
            get { return m_RegionPath; }
            set { m_RegionPath = value ?? new GraphicsPath(); UpdatePaths(); }
        }

        [DefaultValue(ExtendedPanelState.Extended)]
        public ExtendedPanelState State
        {
            get { return m_State; }
            set
            {
                if (value == ExtendedPanelState.Collapsed)
                    Collapse();
                else
                    Expand();
            }
        }

        #endregion

        /// <summary>
        /// Shows the content again at the height it had before it was collapsed.
        /// </summary>
        public void Expand()
        {
            if (m_State != ExtendedPanelState.Collapsed)
                return;
            m_State = ExtendedPanelState.Extended;
            SuspendLayout();
            foreach (Control lControl in m_HiddenControls)
                lControl.Visible = true;
            m_HiddenControls.Clear();
            Height = m_ExpandedHeight;
            ResumeLayout(true);
            Invalidate();
        }

        /// <summary>
        /// Hides the content and shrinks the panel to its caption.
        /// </summary>
        public void Collapse()
        {
            if (m_State == ExtendedPanelState.Collapsed)
                return;
            m_State = ExtendedPanelState.Collapsed;
            m_ExpandedHeight = Height;
            SuspendLayout();
            foreach (Control lControl in Controls)
            {
                if (lControl.Visible)
                {
                    m_HiddenControls.Add(lControl);
                    lControl.Visible = false;
                }
            }
            Height = m_CaptionSize + 1;
            ResumeLayout(true);
            Invalidate();
        }

        private bool IsRounded
        {
            get
            {
                switch (m_CornerStyle)
                {
                    case CornerStyle.Rounded:
                    case CornerStyle.Round:
                    case CornerStyle.RoundRect:
                    case CornerStyle.RoundRound:
                    case CornerStyle.RoundedCorners:
                    case CornerStyle.All:
                    case CornerStyle.Top:
                    case CornerStyle.TopLeft:
                        return true;
                    default:
                        return false;
                }
            }
        }

        private bool IsCut
        {
            get { return m_CornerStyle == CornerStyle.Cut || m_CornerStyle == CornerStyle.SouthEast || m_CornerStyle == CornerStyle.BottomRight; }
        }

        private bool HasBorder
        {
            get { return m_CornerStyle != CornerStyle.NoBorder && m_CornerStyle != CornerStyle.Surpress; }
        }

        private void UpdatePaths()
        {
            int lWidth = Math.Max(1, Width - 1);
            int lHeight = Math.Max(1, Height - 1);
            int lCorner = Math.Min(m_CornerSquare, Math.Min(lWidth, lHeight) / 2);
            m_GraphicPath.Reset();
            m_RegionPath.Reset();
            if (IsRounded && lCorner > 0)
            {
                int lDiameter = lCorner * 2;
                m_GraphicPath.AddArc(0, 0, lDiameter, lDiameter, 180, 90);
                m_GraphicPath.AddArc(lWidth - lDiameter, 0, lDiameter, lDiameter, 270, 90);
                m_GraphicPath.AddLine(lWidth, lDiameter, lWidth, lHeight);
                m_GraphicPath.AddLine(lWidth, lHeight, 0, lHeight);
                m_GraphicPath.CloseFigure();
                m_RegionPath.AddArc(0, 0, lDiameter, lDiameter, 180, 90);
                m_RegionPath.AddArc(lWidth - lDiameter, 0, lDiameter, lDiameter, 270, 90);
                m_RegionPath.AddLine(lWidth, lDiameter, lWidth, m_CaptionSize);
                m_RegionPath.AddLine(lWidth, m_CaptionSize, 0, m_CaptionSize);
                m_RegionPath.CloseFigure();
            }
            else if (IsCut && lCorner > 0)
            {
                m_GraphicPath.AddPolygon(new[] { new Point(0, 0), new Point(lWidth, 0), new Point(lWidth, lHeight - lCorner), new Point(lWidth - lCorner, lHeight), new Point(0, lHeight) });
                m_RegionPath.AddRectangle(new Rectangle(0, 0, lWidth, m_CaptionSize));
            }
            else
            {
                m_GraphicPath.AddRectangle(new Rectangle(0, 0, lWidth, lHeight));
                m_RegionPath.AddRectangle(new Rectangle(0, 0, lWidth, m_CaptionSize));
            }
        }

        private Rectangle CaptionBounds
        {
            get { return new Rectangle(0, 0, Width, m_CaptionSize); }
        }

        protected override void OnSizeChanged(EventArgs pArgs)
        {
            base.OnSizeChanged(pArgs);
            UpdatePaths();
        }

        protected override void OnPaint(PaintEventArgs pArgs)
        {
            base.OnPaint(pArgs);
            if (Width <= 1 || Height <= 1)
                return;
            UpdatePaths();
            Graphics lGraphics = pArgs.Graphics;
            lGraphics.SmoothingMode = SmoothingMode.AntiAlias;
            if (m_CaptionSize > 0)
            {
                using (LinearGradientBrush lBrush = new LinearGradientBrush(new Rectangle(0, 0, Width, m_CaptionSize + 1), m_CaptionColorOne, m_CaptionColorTwo, LinearGradientMode.Vertical))
                    lGraphics.FillPath(lBrush, m_RegionPath);
                using (Pen lPen = new Pen(m_PufferPaintBorderColor))
                    lGraphics.DrawLine(lPen, 0, m_CaptionSize, Width - 1, m_CaptionSize);
                Rectangle lTextBounds = new Rectangle(6, 0, Math.Max(0, Width - m_CaptionSize - 8), m_CaptionSize);
                TextRenderer.DrawText(lGraphics, m_CaptionText, CaptionFont, lTextBounds, m_CaptionTextColor,
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
                DrawDirectionControl(lGraphics);
            }
            if (HasBorder)
            {
                using (Pen lPen = new Pen(m_BorderColor))
                    lGraphics.DrawPath(lPen, m_GraphicPath);
            }
        }

        private void DrawDirectionControl(Graphics pGraphics)
        {
            int lSize = Math.Max(4, m_CaptionSize / 4);
            int lCenterX = Width - m_CaptionSize / 2 - 2;
            int lCenterY = m_CaptionSize / 2;
            int lDirection = m_State == ExtendedPanelState.Collapsed ? 1 : -1;
            using (Pen lPen = new Pen(m_Hover ? m_DirectionCtrlHoverColor : m_DirectionCtrlColor, 2))
            {
                for (int lOffset = -2; lOffset <= 2; lOffset += 4)
                {
                    int lY = lCenterY + lOffset - lDirection * lSize / 2;
                    pGraphics.DrawLines(lPen, new[]
                    {
                        new Point(lCenterX - lSize, lY),
                        new Point(lCenterX, lY + lDirection * lSize),
                        new Point(lCenterX + lSize, lY)
                    });
                }
            }
        }

        protected override void OnMouseMove(MouseEventArgs pArgs)
        {
            base.OnMouseMove(pArgs);
            bool lHover = CaptionBounds.Contains(pArgs.Location);
            if (lHover != m_Hover)
            {
                m_Hover = lHover;
                Cursor = lHover ? Cursors.Hand : Cursors.Default;
                Invalidate(CaptionBounds);
            }
        }

        protected override void OnMouseLeave(EventArgs pArgs)
        {
            base.OnMouseLeave(pArgs);
            if (m_Hover)
            {
                m_Hover = false;
                Cursor = Cursors.Default;
                Invalidate(CaptionBounds);
            }
        }

        protected override void OnMouseClick(MouseEventArgs pArgs)
        {
            base.OnMouseClick(pArgs);
            if (pArgs.Button == MouseButtons.Left && CaptionBounds.Contains(pArgs.Location))
                State = m_State == ExtendedPanelState.Collapsed ? ExtendedPanelState.Extended : ExtendedPanelState.Collapsed;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_GraphicPath.Dispose();
                m_RegionPath.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
