// Stand-in for the Steema TeeChart WinForms chart: brushes, pens and fonts of chart parts, and Graphics3D,
// the drawing surface handed to tools while the chart is drawn (flat: z positions are accepted and ignored).
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Steema.TeeChart.Drawing
{
	public enum BevelStyles
	{
		None,
		Lowered,
		Raised
	}

	public class Gradient
	{
		public Gradient()
		{
			StartColor = Color.White;
			EndColor = Color.Silver;
		}

		public bool Visible { get; set; }

		public Color StartColor { get; set; }

		public Color EndColor { get; set; }
	}

	/// <summary>A fill: colour and transparency in percent.</summary>
	public class ChartBrush : IDisposable
	{
		public ChartBrush()
			: this(null)
		{
		}

		public ChartBrush(TChart chart)
		{
			Chart = chart;
			Color = Color.White;
			Visible = true;
			Gradient = new Gradient();
		}

		public TChart Chart { get; set; }

		public Color Color { get; set; }

		/// <summary>0 is opaque, 100 invisible.</summary>
		public int Transparency { get; set; }

		public bool Visible { get; set; }

		public Gradient Gradient { get; private set; }

		internal Color DrawingColor
		{
			get
			{
				int transparency = Math.Max(0, Math.Min(100, Transparency));
				return Color.FromArgb(Color.A * (100 - transparency) / 100, Color);
			}
		}

		internal Brush CreateBrush(Rectangle bounds)
		{
			if (Gradient.Visible && bounds.Width > 0 && bounds.Height > 0)
				return new LinearGradientBrush(bounds, Gradient.StartColor, Gradient.EndColor, LinearGradientMode.Vertical);

			return new SolidBrush(DrawingColor);
		}

		public void Dispose()
		{
		}
	}

	/// <summary>A line style: colour and width.</summary>
	public class ChartPen
	{
		public ChartPen(TChart chart, Color color)
		{
			Chart = chart;
			Color = color;
			Width = 1;
			Visible = true;
		}

		public ChartPen(TChart chart, Pen pen)
			: this(chart, pen.Color)
		{
			Width = (int)Math.Max(1, pen.Width);
		}

		public TChart Chart { get; set; }

		public Color Color { get; set; }

		public int Width { get; set; }

		public bool Visible { get; set; }

		internal Pen CreatePen()
		{
			return new Pen(Color, Width);
		}
	}

	/// <summary>A text style: family, size, weight and the brush the text is filled with.</summary>
	public class ChartFont
	{
		public ChartFont(TChart chart, Font font)
		{
			Chart = chart;
			Name = font.FontFamily.Name;
			Size = (int)Math.Round(font.SizeInPoints);
			Bold = font.Bold;
			Italic = font.Italic;
			Brush = new ChartBrush(chart) { Color = Color.Black };
		}

		public TChart Chart { get; set; }

		public string Name { get; set; }

		public int Size { get; set; }

		public bool Bold { get; set; }

		public bool Italic { get; set; }

		public ChartBrush Brush { get; private set; }

		public Color Color
		{
			get { return Brush.Color; }
			set { Brush.Color = value; }
		}

		internal Font CreateFont()
		{
			FontStyle style = (Bold ? FontStyle.Bold : FontStyle.Regular) | (Italic ? FontStyle.Italic : FontStyle.Regular);
			return new Font(Name, Math.Max(1, Size), style);
		}
	}

	/// <summary>The surface the chart is being drawn on; tools draw through it with its Brush, Pen and Font.</summary>
	public class Graphics3D
	{
		private readonly TChart m_Chart;

		internal Graphics3D(TChart chart)
		{
			m_Chart = chart;
			Brush = new ChartBrush(chart);
			Pen = new ChartPen(chart, Color.Black);
			Font = new ChartFont(chart, SystemFonts.DefaultFont);
		}

		/// <summary>The GDI+ surface of the drawing in progress.</summary>
		internal Graphics Graphics { get; set; }

		public ChartBrush Brush { get; set; }

		public ChartPen Pen { get; set; }

		public ChartFont Font { get; set; }

		/// <summary>The rectangle at depth z; on the flat chart the rectangle itself.</summary>
		public Rectangle RectFromRectZ(Rectangle r, int z)
		{
			return r;
		}

		public void ClipRectangle(Rectangle r)
		{
			if (Graphics != null)
				Graphics.SetClip(r);
		}

		public void UnClip()
		{
			if (Graphics != null)
				Graphics.ResetClip();
		}

		/// <summary>Fills the polygon with Brush and outlines it with Pen.</summary>
		public void Polygon(int z, Point[] p)
		{
			if (Graphics == null || p == null || p.Length < 3)
				return;

			if (Brush != null && Brush.Visible)
			{
				using (Brush brush = Brush.CreateBrush(Bounds(p)))
					Graphics.FillPolygon(brush, p);
			}

			if (Pen != null && Pen.Visible && Pen.Color.A > 0)
			{
				using (Pen pen = Pen.CreatePen())
					Graphics.DrawPolygon(pen, p);
			}
		}

		public SizeF MeasureString(ChartFont f, string text)
		{
			using (Font font = f.CreateFont())
			{
				if (Graphics != null)
					return Graphics.MeasureString(text ?? string.Empty, font);

				using (var bitmap = new Bitmap(1, 1))
				using (Graphics g = System.Drawing.Graphics.FromImage(bitmap))
					return g.MeasureString(text ?? string.Empty, font);
			}
		}

		/// <summary>Writes the text with Font, its top left corner at (x, y).</summary>
		public void TextOut(int x, int y, int z, string text)
		{
			if (Graphics == null || string.IsNullOrEmpty(text))
				return;

			using (Font font = Font.CreateFont())
			using (var brush = new SolidBrush(Font.Brush.DrawingColor))
				Graphics.DrawString(text, font, brush, x, y);
		}

		private static Rectangle Bounds(Point[] p)
		{
			int left = int.MaxValue, top = int.MaxValue, right = int.MinValue, bottom = int.MinValue;
			foreach (Point point in p)
			{
				left = Math.Min(left, point.X);
				top = Math.Min(top, point.Y);
				right = Math.Max(right, point.X);
				bottom = Math.Max(bottom, point.Y);
			}

			return Rectangle.FromLTRB(left, top, Math.Max(right, left + 1), Math.Max(bottom, top + 1));
		}
	}
}
