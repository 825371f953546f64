// Stand-in for the ObjectListView library (BrightIdeasSoftware): renderers that draw rows or cells, the hot
// item style with its decorations, and the overlay settings of a list.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
	/// <summary>Draws a whole row (as the list's ItemRenderer) or one cell (as a column's Renderer).</summary>
	public interface IRenderer
	{
		bool RenderItem(DrawListViewItemEventArgs e, Graphics g, Rectangle itemBounds, object rowObject);

		bool RenderSubItem(DrawListViewSubItemEventArgs e, Graphics g, Rectangle cellBounds, object rowObject);
	}

	/// <summary>A renderer that draws nothing: returning false leaves the drawing to the list.</summary>
	public class AbstractRenderer : Component, IRenderer
	{
		/// <summary>The list being drawn.</summary>
		[Browsable(false)]
		public ObjectListView ListView { get; set; }

		public virtual bool RenderItem(DrawListViewItemEventArgs e, Graphics g, Rectangle itemBounds, object rowObject)
		{
			return false;
		}

		public virtual bool RenderSubItem(DrawListViewSubItemEventArgs e, Graphics g, Rectangle cellBounds, object rowObject)
		{
			return false;
		}
	}

	/// <summary>Something drawn over a row.</summary>
	public interface IDecoration
	{
		void Draw(ObjectListView olv, Graphics g, Rectangle r);
	}

	/// <summary>How the row under the mouse is drawn.</summary>
	public class HotItemStyle : Component
	{
		public Color ForeColor { get; set; }

		public Color BackColor { get; set; }

		public IDecoration Decoration { get; set; }
	}

	/// <summary>A (rounded) border around a row, optionally filled.</summary>
	public class RowBorderDecoration : IDecoration
	{
		public RowBorderDecoration()
		{
			BorderPen = new Pen(Color.FromArgb(128, Color.DarkBlue), 1);
			FillBrush = new SolidBrush(Color.FromArgb(48, Color.DarkBlue));
			CornerRounding = 16.0f;
		}

		public Pen BorderPen { get; set; }

		public Brush FillBrush { get; set; }

		public float CornerRounding { get; set; }

		public void Draw(ObjectListView olv, Graphics g, Rectangle r)
		{
			r.Inflate(-1, -1);
			if (r.Width <= 0 || r.Height <= 0)
				return;

			SmoothingMode mode = g.SmoothingMode;
			g.SmoothingMode = SmoothingMode.AntiAlias;
			using (GraphicsPath path = MakeRoundedRect(r, Math.Min(CornerRounding, Math.Min(r.Width, r.Height) - 1)))
			{
				if (FillBrush != null)
					g.FillPath(FillBrush, path);
				if (BorderPen != null)
					g.DrawPath(BorderPen, path);
			}
			g.SmoothingMode = mode;
		}

		private static GraphicsPath MakeRoundedRect(Rectangle r, float diameter)
		{
			var path = new GraphicsPath();
			if (diameter <= 0)
			{
				path.AddRectangle(r);
				return path;
			}

			var arc = new RectangleF(r.X, r.Y, diameter, diameter);
			path.AddArc(arc, 180, 90);
			arc.X = r.Right - diameter;
			path.AddArc(arc, 270, 90);
			arc.Y = r.Bottom - diameter;
			path.AddArc(arc, 0, 90);
			arc.X = r.X;
			path.AddArc(arc, 90, 90);
			path.CloseFigure();
			return path;
		}
	}

	/// <summary>Darkens every row except the hot one.</summary>
	public class LightBoxDecoration : IDecoration
	{
		public LightBoxDecoration()
		{
			Transparency = 130;
		}

		/// <summary>Alpha of the shade laid over the other rows (0 to 255).</summary>
		public int Transparency { get; set; }

		/// <summary>Draws nothing on the hot row itself; the list shades the other rows with <see cref="DrawShade"/>.</summary>
		public void Draw(ObjectListView olv, Graphics g, Rectangle r)
		{
		}

		internal void DrawShade(Graphics g, Rectangle r)
		{
			using (var brush = new SolidBrush(Color.FromArgb(Transparency, Color.Black)))
				g.FillRectangle(brush, r);
		}
	}

	/// <summary>Where an image is laid over the list.</summary>
	public class ImageOverlay
	{
		public ImageOverlay()
		{
			Alignment = ContentAlignment.BottomRight;
		}

		public ContentAlignment Alignment { get; set; }

		public Image Image { get; set; }
	}

	/// <summary>A text laid over the list.</summary>
	public class TextOverlay
	{
		public TextOverlay()
		{
			Alignment = ContentAlignment.BottomRight;
			TextColor = Color.DarkBlue;
			InsetX = 20;
			InsetY = 20;
		}

		public ContentAlignment Alignment { get; set; }

		public Color BorderColor { get; set; }

		public float BorderWidth { get; set; }

		public int InsetX { get; set; }

		public int InsetY { get; set; }

		/// <summary>Degrees the text is turned by.</summary>
		public int Rotation { get; set; }

		public string Text { get; set; }

		public Color TextColor { get; set; }
	}
}
