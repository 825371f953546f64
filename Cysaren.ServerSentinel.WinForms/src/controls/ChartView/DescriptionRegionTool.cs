/*
 * Draws a text label over a rectangular chart region after the base class draws the region itself.
 * It prefers LongText, falls back to Text when LongText is empty or too wide, and writes nothing
 * if even that does not fit. The label is clipped to the chart rectangle at the series' front or
 * back depth.
 */
using Steema.TeeChart.Drawing;
using Steema.TeeChart.Styles;
using System.Drawing;

namespace Cysaren.ServerSentinel.GUI.Controls.ChartView
{
	public class DescriptionRegionTool:RectangleRegionTool
	{
		public string Text { get; set; }
		public string LongText { get; set; }

		private ChartPen m_FontPen;
		/// <summary>
		/// Created on first read with a black pen, so after the setter is given null a new default
		/// is made on the next read.
		/// </summary>
		public ChartPen FontPen { 
			get { 
				if (m_FontPen==null)
					m_FontPen = new ChartPen(Chart, Pens.Black);
				return m_FontPen; 
			} 
			set { this.m_FontPen = value; }
		}

		private ChartFont m_Font;
		public ChartFont Font {
			get { 
				if (m_Font==null)
					m_Font = new ChartFont(Chart, SystemFonts.IconTitleFont);
				return m_Font; 
			} 
			set { this.m_Font = value; }
		}

		public DescriptionRegionTool(Series pSeries):base(pSeries)
		{

		}
		protected override void DrawRegion ()
		{
			base.DrawRegion ();
            Steema.TeeChart.Drawing.Graphics3D g = this.Chart.Graphics3D;

			string text = LongText;
            if (string.IsNullOrEmpty(text))
				text= Text;

			SizeF measurement = g.MeasureString(Font, text);
			// Two-pixel margin: a 50-pixel region with a 49-pixel LongText gives 50 <= 51, so it
			// falls back to Text.
			if ((RegionWidthInPixels <= (measurement.Width + 2)))
			{
				text = Text;
				measurement = g.MeasureString(Font, text);
			}
			
			double min = this.Series.notMandatory.Minimum;
			double max = this.Series.notMandatory.Maximum;

			if (min>this.LowerBound)
				min = this.LowerBound;
			if (max<this.UpperBound)
				max = this.UpperBound;

			int pixelLeft;
			// The same margin is checked again on the chosen text; if it still does not fit,
			// nothing is written.
			if (RegionWidthInPixels > (measurement.Width + 2))
				pixelLeft = BoundPixelLeft;
			else
				return;

				int z;
			// The text is placed at the series' start depth when drawn behind it, otherwise at its
			// end depth.
			if (DrawBehindSeries)
				z=this.Series.StartZ;
			else
				z=this.Series.EndZ;

			g.Pen = FontPen;
			g.Font = Font;
			g.ClipRectangle(g.RectFromRectZ(this.Chart.ChartRect, z));
			// The text starts one pixel in from the region's left edge and two pixels past the
			// vertical axis start position.
			g.TextOut(pixelLeft+1, this.Series.GetVertAxis.IStartPos+2, z, text);
			g.UnClip();
		}
	}
}
