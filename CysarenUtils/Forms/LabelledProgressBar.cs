/*
 * Paints a custom progress bar with its own range, value and label. Minimum, Maximum and Value
 * keep Minimum <= Value <= Maximum by adjusting each other in their setters. Every visual setter
 * invalidates the control so that OnPaint redraws it. OnPaint turns the value into a whole
 * percentage and fills that share of the padded client area with a vertical gradient inside a
 * rounded path. It then draws an optional rounded border and centres the label chosen by LabelKind
 * over both.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;

namespace Cysaren.Forms
{
    /// <summary>
    /// What a <see cref="LabelledProgressBar"/> writes on its bar.
    /// </summary>
    public enum ProgressBarLabelKind
    {
        None,
        Percentage,
        Text
    }

    /// <summary>
    /// A progress bar drawn in <see cref="DrawingColor"/> with rounded edges and a label: the
    /// percentage (through <see cref="PercentageFormatString"/>) or the control's text.
    /// </summary>
    public class LabelledProgressBar : Control
    {
        private int m_Minimum;
        private int m_Maximum = 100;
        private int m_Value;
        private int m_EdgeRadius = 4;
        private bool m_ShowBorder = true;
        private Color m_BorderColor = SystemColors.ControlDark;
        private Color m_DrawingColor = Color.LimeGreen;
        private string m_PercentageFormatString = "{0}%";
        private ProgressBarLabelKind m_LabelKind = ProgressBarLabelKind.Percentage;

        public LabelledProgressBar()
        {
            // User painting with double buffering avoids flicker on each Invalidate. ResizeRedraw
            // repaints the whole bar on resize, because the filled width depends on the control's
            // width.
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
            // The control is not selectable, so tabbing skips it.
            SetStyle(ControlStyles.Selectable, false);
        }

        [DefaultValue(0)]
        public int Minimum
        {
            get { return m_Minimum; }
            // Raising Minimum above Maximum moves Maximum with it, and reassigning Value clamps it
            // into the new range and repaints. For example, with range 0..100 and Value 10,
            // setting Minimum to 50 leaves Value at 50.
            set { m_Minimum = value; if (m_Maximum < value) m_Maximum = value; Value = m_Value; }
        }

        [DefaultValue(100)]
        public int Maximum
        {
            get { return m_Maximum; }
            // This mirrors Minimum: setting Maximum to 5 on range 10..100 sets both ends to 5, and
            // Value becomes 5.
            set { m_Maximum = value; if (m_Minimum > value) m_Minimum = value; Value = m_Value; }
        }

        /// <summary>
        /// The position of the bar, kept between <see cref="Minimum"/> and <see cref="Maximum"/>.
        /// </summary>
        [DefaultValue(0)]
        public int Value
        {
            get { return m_Value; }
            set { m_Value = Math.Max(m_Minimum, Math.Min(m_Maximum, value)); Invalidate(); }
        }

        /// <summary>
        /// The position as a whole percentage of the range.
        /// </summary>
        [Browsable(false)]
        public int PercentageValue
        {
            get
            {
                // An empty range would divide by zero, so it reports 0%.
                if (m_Maximum == m_Minimum)
                    return 0;
                // The offset is scaled in double and rounded to the nearest whole percent. For
                // example, with Min 0, Max 3 and Value 1, 33.33 becomes 33. Math.Round rounds
                // halves to even, so Max 200 and Value 1 give 0.5, which becomes 0.
                return (int)Math.Round((m_Value - m_Minimum) * 100.0 / (m_Maximum - m_Minimum));
            }
        }

        [DefaultValue(4)]
        public int EdgeRadius
        {
            get { return m_EdgeRadius; }
            set { m_EdgeRadius = Math.Max(0, value); Invalidate(); }
        }

        [DefaultValue(true)]
        public bool ShowBorder
        {
            get { return m_ShowBorder; }
            set { m_ShowBorder = value; Invalidate(); }
        }

        public Color BorderColor
        {
            get { return m_BorderColor; }
            set { m_BorderColor = value; Invalidate(); }
        }

        /// <summary>
        /// Colour of the bar.
        /// </summary>
        public Color DrawingColor
        {
            get { return m_DrawingColor; }
            set { m_DrawingColor = value; Invalidate(); }
        }

        [DefaultValue("{0}%")]
        public string PercentageFormatString
        {
            get { return m_PercentageFormatString; }
            set { m_PercentageFormatString = value; Invalidate(); }
        }

        [DefaultValue(ProgressBarLabelKind.Percentage)]
        public ProgressBarLabelKind LabelKind
        {
            get { return m_LabelKind; }
            set { m_LabelKind = value; Invalidate(); }
        }

        private string LabelText
        {
            get
            {
                switch (m_LabelKind)
                {
                    case ProgressBarLabelKind.Percentage:
                        // The percentage is passed as {0} to the format string, and a null format
                        // falls back to "{0}%". The default format with 42 gives "42%".
                        return string.Format(CultureInfo.CurrentCulture, m_PercentageFormatString ?? "{0}%", PercentageValue);
                    case ProgressBarLabelKind.Text:
                        return Text;
                    default:
                        return string.Empty;
                }
            }
        }

        protected override Size DefaultSize
        {
            get { return new Size(100, 20); }
        }

        private static GraphicsPath CreateRoundedRectangle(Rectangle pBounds, int pRadius)
        {
            GraphicsPath lPath = new GraphicsPath();
            // The corner diameter is capped by the shorter side so that opposite arcs never
            // overlap. A radius of 4 on a 6-pixel-high bar gives a diameter of 6, so the ends are
            // fully round.
            int lDiameter = Math.Min(pRadius * 2, Math.Min(pBounds.Width, pBounds.Height));
            // A zero radius or an empty rectangle gives a plain rectangle with square corners.
            if (lDiameter <= 0)
            {
                lPath.AddRectangle(pBounds);
                return lPath;
            }
            // The arcs run clockwise from the top-left corner. The path joins consecutive arcs
            // with straight edges, and CloseFigure adds the left edge.
            lPath.AddArc(pBounds.Left, pBounds.Top, lDiameter, lDiameter, 180, 90);
            lPath.AddArc(pBounds.Right - lDiameter, pBounds.Top, lDiameter, lDiameter, 270, 90);
            lPath.AddArc(pBounds.Right - lDiameter, pBounds.Bottom - lDiameter, lDiameter, lDiameter, 0, 90);
            lPath.AddArc(pBounds.Left, pBounds.Bottom - lDiameter, lDiameter, lDiameter, 90, 90);
            lPath.CloseFigure();
            return lPath;
        }

        protected override void OnPaint(PaintEventArgs pArgs)
        {
            base.OnPaint(pArgs);
            // Subtracting one pixel keeps the right and bottom border lines inside the control,
            // because a drawn path also covers the pixels at Right and Bottom.
            Rectangle lBounds = new Rectangle(Padding.Left, Padding.Top, Width - Padding.Horizontal - 1, Height - Padding.Vertical - 1);
            if (lBounds.Width <= 0 || lBounds.Height <= 0)
                return;
            Graphics lGraphics = pArgs.Graphics;
            lGraphics.SmoothingMode = SmoothingMode.AntiAlias;
            // The fill width is the rounded percentage's share of the width, truncated. A width of
            // 99 at 50% gives 49 pixels, and at 0% nothing is filled.
            int lBarWidth = (int)(lBounds.Width * (PercentageValue / 100f));
            if (lBarWidth > 0)
            {
                Rectangle lBar = new Rectangle(lBounds.Left, lBounds.Top, lBarWidth, lBounds.Height);
                using (GraphicsPath lPath = CreateRoundedRectangle(lBar, m_EdgeRadius))
                using (LinearGradientBrush lBrush = new LinearGradientBrush(lBar, ControlPaint.LightLight(m_DrawingColor), m_DrawingColor, LinearGradientMode.Vertical))
                    lGraphics.FillPath(lBrush, lPath);
            }
            // The border is drawn after the fill, so it covers the bar's rounded edge.
            if (m_ShowBorder)
            {
                using (GraphicsPath lPath = CreateRoundedRectangle(lBounds, m_EdgeRadius))
                using (Pen lPen = new Pen(m_BorderColor))
                    lGraphics.DrawPath(lPen, lPath);
            }
            // The label is drawn last, over the fill and the border, centred in the whole padded
            // area rather than in the filled part.
            TextRenderer.DrawText(lGraphics, LabelText, Font, lBounds, ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
        }
    }
}
