// Stand-in for the Steema TeeChart WinForms chart: how TChart lays out and draws itself with GDI+: panel,
// header, legend, axes with grid and labels, the series (telling their tools before and after), cursor tools
// and the zoom rectangle. Exports and printing draw through the same code at another size.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using Steema.TeeChart.Drawing;
using Steema.TeeChart.Styles;
using Steema.TeeChart.Tools;

namespace Steema.TeeChart
{
	public partial class TChart
	{
		private const int cMargin = 8;
		private const int cLegendRow = 18;

		private readonly List<Rectangle> m_LegendRows = new List<Rectangle>();
		private Rectangle LegendRect { get; set; }

		/// <summary>Computes the automatic ends of the axes from the active series.</summary>
		internal void UpdateAxisRanges()
		{
			double minX = double.PositiveInfinity, maxX = double.NegativeInfinity;
			double minY = double.PositiveInfinity, maxY = double.NegativeInfinity;
			foreach (Series series in Series)
			{
				if (!series.Active || series.Count == 0)
					continue;

				minX = Math.Min(minX, series.XValues.Minimum);
				maxX = Math.Max(maxX, series.XValues.Maximum);
				minY = Math.Min(minY, series.YValues.Minimum);
				maxY = Math.Max(maxY, series.YValues.Maximum);
			}

			bool dateTime = IsDateTime;
			Axes.Bottom.AdjustRange(minX, maxX, dateTime);
			Axes.Top.AdjustRange(minX, maxX, dateTime);
			Axes.Left.AdjustRange(minY, maxY, false);
			Axes.Right.AdjustRange(minY, maxY, false);
		}

		private bool IsDateTime
		{
			get { return Series.Count > 0 && Series[0].XValues.DateTime; }
		}

		internal void Draw(Graphics g, Rectangle bounds)
		{
			Draw(g, bounds, false);
			Invalidate();
		}

		/// <summary>
		/// This stub only draws a flat two-dimensional chart, unlike TeeChart, which can draw it in
		/// 3D through Aspect.View3D.
		/// </summary>
		private void Draw(Graphics g, Rectangle bounds, bool onScreen)
		{
			UpdateAxisRanges();
			Graphics3D.Graphics = g;
			try
			{
				DrawPanel(g, bounds);

				Rectangle area = Rectangle.Inflate(bounds, -cMargin, -cMargin);
				area = DrawHeader(g, area);
				area = LayoutLegend(g, area, onScreen);
				using (Font font = (Font)Font.Clone())
				{
					LayoutAxes(g, area, font);
					DrawWalls(g);
					DrawAxes(g, font);
				}

				DrawSeries(g);

				g.SetClip(ChartRect);
				foreach (Tool tool in Tools)
					tool.DrawOver(Graphics3D);
				g.ResetClip();

				DrawLegend(g, onScreen);

				if (onScreen && m_Zooming)
				{
					Rectangle zoom = Rectangle.FromLTRB(Math.Min(m_ZoomStart.X, m_ZoomEnd.X), Math.Min(m_ZoomStart.Y, m_ZoomEnd.Y),
						Math.Max(m_ZoomStart.X, m_ZoomEnd.X), Math.Max(m_ZoomStart.Y, m_ZoomEnd.Y));
					using (var pen = new Pen(Color.Black) { DashStyle = DashStyle.Dot })
						g.DrawRectangle(pen, zoom);
				}
			}
			finally
			{
				g.ResetClip();
				Graphics3D.Graphics = null;
			}
		}

		private void DrawPanel(Graphics g, Rectangle bounds)
		{
			if (Panel.Gradient.Visible)
			{
				// This stub always runs the panel gradient from top to bottom, unlike TeeChart,
				// where the gradient's Direction chooses its direction.
				using (var brush = new LinearGradientBrush(bounds, Panel.Gradient.StartColor, Panel.Gradient.EndColor, LinearGradientMode.Vertical))
					g.FillRectangle(brush, bounds);
			}
			else if (Panel.Brush.Visible && Panel.Brush.DrawingColor.A > 0)
			{
				using (Brush brush = Panel.Brush.CreateBrush(bounds))
					g.FillRectangle(brush, bounds);
			}

			if (Panel.Bevel.Outer != BevelStyles.None)
			{
				Color topLeft = Panel.Bevel.Outer == BevelStyles.Raised ? Panel.Bevel.ColorOne : Panel.Bevel.ColorTwo;
				Color bottomRight = Panel.Bevel.Outer == BevelStyles.Raised ? Panel.Bevel.ColorTwo : Panel.Bevel.ColorOne;
				using (var light = new Pen(topLeft))
				using (var dark = new Pen(bottomRight))
				{
					g.DrawLine(light, bounds.Left, bounds.Top, bounds.Right - 1, bounds.Top);
					g.DrawLine(light, bounds.Left, bounds.Top, bounds.Left, bounds.Bottom - 1);
					g.DrawLine(dark, bounds.Right - 1, bounds.Top, bounds.Right - 1, bounds.Bottom - 1);
					g.DrawLine(dark, bounds.Left, bounds.Bottom - 1, bounds.Right - 1, bounds.Bottom - 1);
				}
			}
		}

		private Rectangle DrawHeader(Graphics g, Rectangle area)
		{
			string[] lines = Header.Lines ?? new string[0];
			if (!Header.Visible || lines.Length == 0)
				return area;

			using (Font font = Header.Font.CreateFont())
			using (var brush = new SolidBrush(Header.Font.Brush.DrawingColor))
			{
				int lineHeight = (int)Math.Ceiling(font.GetHeight(g));
				var box = new Rectangle(area.X, area.Y, area.Width, lines.Length * lineHeight + 4);
				if (!Header.Transparent)
				{
					using (var back = new SolidBrush(Header.Color))
						g.FillRectangle(back, box);
				}

				using (var format = new StringFormat { Alignment = StringAlignment.Center })
				{
					for (int i = 0; i < lines.Length; i++)
						g.DrawString(lines[i] ?? string.Empty, font, brush, new RectangleF(box.X, box.Y + 2 + i * lineHeight, box.Width, lineHeight), format);
				}

				area.Y += box.Height + 4;
				area.Height -= box.Height + 4;
			}

			return area;
		}

		private Rectangle LayoutLegend(Graphics g, Rectangle area, bool onScreen)
		{
			LegendRect = Rectangle.Empty;
			if (!Legend.Visible || Series.Count == 0)
				return area;

			float widest = 0;
			using (Font font = Legend.Font.CreateFont())
			{
				for (int i = 0; i < Series.Count; i++)
					widest = Math.Max(widest, g.MeasureString(LegendText(i), font).Width);
			}

			int width = (int)Math.Ceiling(widest) + (Legend.CheckBoxes ? 18 : 0) + 30;
			width = Math.Min(width, area.Width / 2);
			// This stub always places the legend at the top right of the remaining area, unlike
			// TeeChart, where Legend.Alignment can put it on any side of the chart.
			var legend = new Rectangle(area.Right - width, area.Y, width, Series.Count * cLegendRow + 8);
			if (onScreen)
				LegendRect = legend;

			area.Width -= width + cMargin;
			m_LegendBox = legend;
			return area;
		}

		private Rectangle m_LegendBox;

		private string LegendText(int index)
		{
			string title = Series[index].Title;
			return string.IsNullOrEmpty(title) ? "Series" + index.ToString(CultureInfo.InvariantCulture) : title;
		}

		private void DrawLegend(Graphics g, bool onScreen)
		{
			if (onScreen)
				m_LegendRows.Clear();
			if (m_LegendBox.IsEmpty || !Legend.Visible || Series.Count == 0)
				return;

			if (!Legend.Transparent && Legend.Color.A > 0)
			{
				using (var back = new SolidBrush(Legend.Color))
					g.FillRectangle(back, m_LegendBox);
				g.DrawRectangle(Pens.Gray, m_LegendBox);
			}

			using (Font font = Legend.Font.CreateFont())
			using (var text = new SolidBrush(Legend.Font.Brush.DrawingColor))
			{
				for (int i = 0; i < Series.Count; i++)
				{
					var row = new Rectangle(m_LegendBox.X + 4, m_LegendBox.Y + 4 + i * cLegendRow, m_LegendBox.Width - 8, cLegendRow);
					int x = row.X;
					if (Legend.CheckBoxes)
					{
						ControlPaint.DrawCheckBox(g, x, row.Y + 3, 12, 12, Series[i].Active ? ButtonState.Checked | ButtonState.Flat : ButtonState.Flat);
						x += 18;
					}

					using (var pen = new Pen(Series[i].Color, 3))
						g.DrawLine(pen, x, row.Y + row.Height / 2, x + 18, row.Y + row.Height / 2);
					x += 24;

					g.DrawString(LegendText(i), font, Series[i].Active ? text : Brushes.Gray, x, row.Y + 2);
					if (onScreen)
						m_LegendRows.Add(row);
				}
			}
		}

		private void LayoutAxes(Graphics g, Rectangle area, Font font)
		{
			int lineHeight = (int)Math.Ceiling(font.GetHeight(g));

			float leftWidth = 0;
			foreach (double value in LabelValues(Axes.Left, Math.Max(2, area.Height / (lineHeight * 2)), false))
				leftWidth = Math.Max(leftWidth, g.MeasureString(ValueLabel(Axes.Left, value), font).Width);

			string sample = BottomLabel(Axes.Bottom.Minimum, Axes.Bottom.NiceStep((Axes.Bottom.Maximum - Axes.Bottom.Minimum) / 5, IsDateTime));
			int bottomLines = sample.Split('\n').Length;
			int bottomHeight = Axes.Bottom.Labels.Visible ? bottomLines * lineHeight + 6 : 2;
			if (Axes.Bottom.Title.Visible && !string.IsNullOrEmpty(Axes.Bottom.Title.Text))
				bottomHeight += lineHeight;

			int leftTitle = Axes.Left.Title.Visible && !string.IsNullOrEmpty(Axes.Left.Title.Text) ? lineHeight + 2 : 0;
			int left = area.Left + leftTitle + (Axes.Left.Labels.Visible ? (int)Math.Ceiling(leftWidth) + 6 : 2);
			int right = Math.Max(left + 10, area.Right - (int)(g.MeasureString(sample.Split('\n')[0], font).Width / 2));
			int top = area.Top + lineHeight / 2;
			int bottom = Math.Max(top + 10, area.Bottom - bottomHeight);

			ChartRect = Rectangle.FromLTRB(left, top, right, bottom);
			Axes.Left.SetPixels(top, bottom, left);
			Axes.Right.SetPixels(top, bottom, right);
			Axes.Bottom.SetPixels(left, right, bottom);
			Axes.Top.SetPixels(left, right, top);
		}

		private void DrawWalls(Graphics g)
		{
			if (!Walls.Visible)
				return;

			// This stub fills the back wall plain white with a gray frame, unlike TeeChart, where
			// the back wall's own colour, brush and pen are used.
			g.FillRectangle(Brushes.White, ChartRect);
			g.DrawRectangle(Pens.Gray, ChartRect);
		}

		/// <summary>
		/// This stub draws grid, ticks and labels only for the left and bottom axes, and its series
		/// always plot against those two, unlike TeeChart, which also draws the top and right axes
		/// for series assigned to them.
		/// </summary>
		private void DrawAxes(Graphics g, Font font)
		{
			int lineHeight = (int)Math.Ceiling(font.GetHeight(g));
			using (var grid = new Pen(Color.FromArgb(220, 220, 220)) { DashStyle = DashStyle.Dot })
			using (var format = new StringFormat { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Center })
			{
				if (Axes.Left.Visible)
				{
					foreach (double value in LabelValues(Axes.Left, Math.Max(2, ChartRect.Height / (lineHeight * 2)), false))
					{
						int y = Axes.Left.CalcPosValue(value);
						g.DrawLine(grid, ChartRect.Left, y, ChartRect.Right, y);
						g.DrawLine(Pens.Black, ChartRect.Left - 4, y, ChartRect.Left, y);
						if (Axes.Left.Labels.Visible)
							g.DrawString(ValueLabel(Axes.Left, value), font, Brushes.Black, new RectangleF(ChartRect.Left - 200, y - lineHeight, 196, 2 * lineHeight), format);
					}
				}

				if (Axes.Bottom.Visible)
				{
					bool dateTime = IsDateTime;
					double span = Axes.Bottom.Maximum - Axes.Bottom.Minimum;
					float labelWidth = g.MeasureString(BottomLabel(Axes.Bottom.Minimum, Axes.Bottom.NiceStep(span / 5, dateTime)), font).Width + 16;
					int count = Math.Max(1, (int)(ChartRect.Width / Math.Max(1, labelWidth)));
					double step = Axes.Bottom.NiceStep(span / count, dateTime);
					format.Alignment = StringAlignment.Center;
					format.LineAlignment = StringAlignment.Near;
					foreach (double value in LabelValues(Axes.Bottom, step))
					{
						int x = Axes.Bottom.CalcPosValue(value);
						g.DrawLine(grid, x, ChartRect.Top, x, ChartRect.Bottom);
						g.DrawLine(Pens.Black, x, ChartRect.Bottom, x, ChartRect.Bottom + 4);
						if (Axes.Bottom.Labels.Visible)
							g.DrawString(BottomLabel(value, step), font, Brushes.Black, new RectangleF(x - labelWidth / 2, ChartRect.Bottom + 5, labelWidth, 4 * lineHeight), format);
					}

					if (Axes.Bottom.Title.Visible && !string.IsNullOrEmpty(Axes.Bottom.Title.Text))
						g.DrawString(Axes.Bottom.Title.Text, font, Brushes.Black, new RectangleF(ChartRect.Left, ChartRect.Bottom + 5 + 2 * lineHeight, ChartRect.Width, lineHeight), format);
				}

				if (Axes.Left.Title.Visible && !string.IsNullOrEmpty(Axes.Left.Title.Text))
				{
					GraphicsState state = g.Save();
					g.TranslateTransform(ChartRect.Left - 200, ChartRect.Top + ChartRect.Height / 2);
					g.RotateTransform(-90);
					format.Alignment = StringAlignment.Center;
					g.DrawString(Axes.Left.Title.Text, font, Brushes.Black, 0, 0, format);
					g.Restore(state);
				}
			}

			g.DrawLine(Pens.Black, ChartRect.Left, ChartRect.Top, ChartRect.Left, ChartRect.Bottom);
			g.DrawLine(Pens.Black, ChartRect.Left, ChartRect.Bottom, ChartRect.Right, ChartRect.Bottom);
		}

		private static IEnumerable<double> LabelValues(Axis axis, int count, bool dateTime)
		{
			return LabelValues(axis, axis.NiceStep((axis.Maximum - axis.Minimum) / count, dateTime));
		}

		/// <summary>The multiples of the step inside the axis range.</summary>
		private static IEnumerable<double> LabelValues(Axis axis, double step)
		{
			if (step <= 0 || double.IsNaN(step) || double.IsInfinity(step))
				yield break;

			double first = Math.Ceiling(axis.Minimum / step - 1e-9) * step;
			for (int i = 0; i < 1000; i++)
			{
				double value = first + i * step;
				if (value > axis.Maximum + step * 1e-9)
					yield break;
				yield return Math.Abs(value) < step * 1e-9 ? 0 : value;
			}
		}

		private static string ValueLabel(Axis axis, double value)
		{
			return value.ToString(axis.Labels.ValueFormat, CultureInfo.CurrentCulture);
		}

		private string BottomLabel(double value, double step)
		{
			AxisLabels labels = Axes.Bottom.Labels;
			if (!IsDateTime)
				return value.ToString(labels.ValueFormat, CultureInfo.CurrentCulture);

			string format = labels.DateTimeFormat;
			if (string.IsNullOrEmpty(format))
				format = step >= 1 ? "d" : step >= 1.0 / 1440 ? "t" : "T";

			string text;
			try
			{
				text = DateTime.FromOADate(value).ToString(format, CultureInfo.CurrentCulture);
			}
			catch (ArgumentException)
			{
				text = value.ToString(CultureInfo.CurrentCulture);
			}

			text = text.Replace("\r\n", "\n");
			return labels.MultiLine ? text : text.Replace('\n', ' ');
		}

		/// <summary>Draws the active series in order, telling each series' tools before and after.</summary>
		private void DrawSeries(Graphics g)
		{
			foreach (Series series in Series)
			{
				if (!series.Active)
					continue;

				RaiseSeriesEvent(series, new BeforeDrawSeriesEventArgs(Graphics3D));
				g.SetClip(ChartRect);
				series.Draw(g);
				g.ResetClip();
				RaiseSeriesEvent(series, new AfterDrawSeriesEventsArgs(Graphics3D));
				g.ResetClip();
			}
		}

		private void RaiseSeriesEvent(Series series, EventArgs args)
		{
			foreach (Tool tool in Tools)
			{
				var seriesTool = tool as ToolSeries;
				if (seriesTool != null && seriesTool.Series == series && !(tool is CursorTool))
					seriesTool.RaiseSeriesEvent(args);
			}
		}
	}
}
