using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Cysaren.Forms
{
    /// <summary>
    /// An etched separator line, horizontal or <see cref="Vertical"/>, drawn in the middle of the control.
    /// </summary>
    public class BevelLine : Control
    {
        private bool m_Vertical;

        public BevelLine()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.Selectable, false);
            TabStop = false;
        }

        /// <summary>
        /// Draws the line from top to bottom instead of from left to right.
        /// </summary>
        [DefaultValue(false)]
        public bool Vertical
        {
            get { return m_Vertical; }
            set
            {
                m_Vertical = value;
                Invalidate();
            }
        }

        protected override Size DefaultSize
        {
            get { return new Size(100, 2); }
        }

        protected override void OnPaint(PaintEventArgs pArgs)
        {
            base.OnPaint(pArgs);
            if (m_Vertical)
            {
                int lX = (Width - 2) / 2;
                pArgs.Graphics.DrawLine(SystemPens.ControlDark, lX, 0, lX, Height - 1);
                pArgs.Graphics.DrawLine(SystemPens.ControlLightLight, lX + 1, 0, lX + 1, Height - 1);
            }
            else
            {
                int lY = (Height - 2) / 2;
                pArgs.Graphics.DrawLine(SystemPens.ControlDark, 0, lY, Width - 1, lY);
                pArgs.Graphics.DrawLine(SystemPens.ControlLightLight, 0, lY + 1, Width - 1, lY + 1);
            }
        }
    }
}
