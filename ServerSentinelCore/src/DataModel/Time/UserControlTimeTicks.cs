/*
 * Draws a Windows Forms ruler for a day's time grid: after the base paint, OnPaint spreads 96
 * quarter-hour ticks across the width to the right of the axis label and captions some of them.
 * The constructor must run InitializeComponent first, because OnPaint reads the label's position
 * and width.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Cysaren.DataModel.Time;
using NHibernate;
using NHibernate.Type;

namespace Cysaren.DataModel.Time
{
    /// <summary>
    /// Ein "Liniale" für das zeitliche Raster im TimeZoom
    /// </summary>
    public class UserControlTimeTicks
        : UserControl
    {
        #region Constructors

        public UserControlTimeTicks()
        {
            InitializeComponent();
        }

        #endregion

        #region UserControl Members

        /// <summary>
        /// Zeichnet die Linie mit den Hilfslinien für das Zeitraster
        /// </summary>
        /// <param name="pArgs">Zeichenfunktionen</param>
        protected override void OnPaint(PaintEventArgs pArgs)
        {
            base.OnPaint(pArgs);
            Graphics g = pArgs.Graphics;
            const int Space = 3;
            const int VOffsetMajor = 8;
            const int VOffsetMinor = 3;

            // Ticks start after the label's right edge, plus the gap and one extra pixel.
            int lHOffset = labelTimeAxis.Location.X + labelTimeAxis.Width + Space;
            lHOffset++;

            // Spreads 96 quarters over the remaining width. For example, width 500 with offset 104
            // gives (500-104-3)/96 ≈ 4.09 pixels per quarter. Float division keeps rounding errors
            // from adding up across ticks.
            float lStep = (this.Width - lHOffset - Space) / (float) (4*24);

            Font lFont = SystemFonts.SmallCaptionFont;
            const int MajorTicks = VOffsetMajor;
            Boolean lMajorMark;
            DateTime lTime;

            for (int i = 0; i < 4*24; i++)
            {
                int lX = lHOffset + (int) Math.Round(lStep*i);

                // With MajorTicks 8, (i - 4) % 8 is zero for i = 4, 12, …, 92, so captions fall
                // every two hours at hours 1, 3, …, 23; i = 0 gives -4 and gets no caption.
                lMajorMark = (i - MajorTicks/2)%MajorTicks == 0;
                // Full hours (i % 4 == 0) get a 6-pixel tick, other quarters 3 pixels.
                int lVOffset = VOffsetMinor + (i%(MajorTicks >> 1) == 0 ? VOffsetMinor : 0);

                g.DrawLine(Pens.DarkGray, lX, this.Height - lVOffset, lX, this.Height);

                if (lMajorMark)
                {
                    // i >> 2 turns the quarter index into its hour, for example i = 12 gives 3.
                    lTime = new DateTime(2006, 1, 1, i >> 2, 0, 0);
                    String lCaption = String.Format(System.Globalization.CultureInfo.CurrentCulture, ServerSentinel.Core.Resources.ActionNotificationNetSend.MsgSend, lTime);
                    SizeF lSize = g.MeasureString(lCaption, lFont);
                    // Centres the caption on its tick and places it above the short tick height.
                    g.DrawString(lCaption, lFont, Brushes.Black, lX - lSize.Width/2, this.Height - VOffsetMinor - lSize.Height, StringFormat.GenericDefault);
                }
            }
            lFont.Dispose();
        }

        #region Disposer

        #region Dispose(bool disposing)

        /// <summary> 
        /// Veranlasst das Freigeben aller verwendeten Ressourcen.
        /// </summary>
        /// <param name="disposing">true, wenn verwaltete Ressourcen freigegeben werden sollen, andernfalls false.</param>
        protected override void Dispose(Boolean disposing)
        {
            // Designer components are released only on explicit disposal.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #endregion

        #endregion

        #endregion

        #region Designer generated code

        private System.ComponentModel.IContainer components;
        private Label labelTimeAxis;

        #region InitializeComponent
        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit einem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlTimeTicks));
            this.labelTimeAxis = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelTimeAxis
            // 
            resources.ApplyResources(this.labelTimeAxis, "labelTimeAxis");
            this.labelTimeAxis.Name = "labelTimeAxis";
            // 
            // UserControlTimeTicks
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelTimeAxis);
            this.Name = "UserControlTimeTicks";
            this.ResumeLayout(false);

        }
        #endregion

        #endregion
    }
}
