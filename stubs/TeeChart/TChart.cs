// Stand-in for the Steema TeeChart WinForms chart: TChart, the chart control. It holds the series, axes, tools
// and settings, lets the user zoom by dragging (left to right zooms in, right to left undoes), moves cursor tools
// with the mouse and shows or hides series through the legend check boxes. The drawing is in TChart.Drawing.cs.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Steema.TeeChart.Drawing;
using Steema.TeeChart.Export;
using Steema.TeeChart.Printing;
using Steema.TeeChart.Styles;
using Steema.TeeChart.Tools;

namespace Steema.TeeChart
{
	public partial class TChart : Control
	{
		private bool m_AutoRepaint = true;
		private bool m_Zooming;
		private Point m_ZoomStart;
		private Point m_ZoomEnd;

		public TChart()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);

			Aspect = new Aspect();
			Axes = new Axes(this);
			Header = new Header(this);
			Legend = new Legend(this);
			Panel = new ChartPanel(this);
			Walls = new Walls();
			Zoom = new Zoom(this);
			Tools = new ToolsCollection(this);
			Series = new SeriesCollection(this);
			Export = new Exports(this);
			Printer = new Printer(this);
			Graphics3D = new Graphics3D(this);
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Aspect Aspect { get; private set; }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Axes Axes { get; private set; }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Header Header { get; private set; }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Legend Legend { get; private set; }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ChartPanel Panel { get; private set; }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Walls Walls { get; private set; }

		[Browsable(false)]
		public Zoom Zoom { get; private set; }

		[Browsable(false)]
		public ToolsCollection Tools { get; private set; }

		[Browsable(false)]
		public SeriesCollection Series { get; private set; }

		[Browsable(false)]
		public Exports Export { get; private set; }

		[Browsable(false)]
		public Printer Printer { get; private set; }

		/// <summary>The surface of the drawing in progress.</summary>
		[Browsable(false)]
		public Graphics3D Graphics3D { get; private set; }

		/// <summary>The area inside the axes, as laid out by the last drawing.</summary>
		[Browsable(false)]
		public Rectangle ChartRect { get; private set; }

		/// <summary>When false, changes do not repaint the chart until it is set back or refreshed.</summary>
		[DefaultValue(true)]
		public bool AutoRepaint
		{
			get { return m_AutoRepaint; }
			set
			{
				m_AutoRepaint = value;
				if (value)
					Invalidate();
			}
		}

		/// <summary>A mouse click on the legend.</summary>
		public event MouseEventHandler ClickLegend;

		/// <summary>Repaints after a change, unless AutoRepaint is off.</summary>
		internal void Changed()
		{
			if (m_AutoRepaint)
				Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Draw(e.Graphics, ClientRectangle, true);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				if (LegendRect.Contains(e.Location))
				{
					ClickOnLegend(e);
				}
				else if (Zoom.Active && ChartRect.Contains(e.Location))
				{
					m_Zooming = true;
					m_ZoomStart = m_ZoomEnd = e.Location;
				}
			}

			base.OnMouseDown(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			bool repaint = false;
			foreach (Tool tool in Tools)
			{
				var cursor = tool as CursorTool;
				if (cursor != null && cursor.Active && cursor.FollowMouse)
				{
					cursor.MoveTo(Axes.Bottom.CalcPosPoint(e.X), Axes.Left.CalcPosPoint(e.Y));
					repaint = true;
				}
			}

			if (m_Zooming)
			{
				m_ZoomEnd = e.Location;
				repaint = true;
			}

			if (repaint)
				Invalidate();

			base.OnMouseMove(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (m_Zooming && e.Button == MouseButtons.Left)
			{
				m_Zooming = false;
				int dx = e.X - m_ZoomStart.X;
				if (dx > 5)
				{
					Zoom.ZoomTo(Axes.Bottom.CalcPosPoint(m_ZoomStart.X), Axes.Bottom.CalcPosPoint(e.X),
						Axes.Left.CalcPosPoint(Math.Max(m_ZoomStart.Y, e.Y)), Axes.Left.CalcPosPoint(Math.Min(m_ZoomStart.Y, e.Y)));
				}
				else if (dx < -5)
				{
					Zoom.Undo();
				}

				Invalidate();
			}

			base.OnMouseUp(e);
		}

		private void ClickOnLegend(MouseEventArgs e)
		{
			if (Legend.CheckBoxes)
			{
				for (int i = 0; i < m_LegendRows.Count && i < Series.Count; i++)
				{
					if (m_LegendRows[i].Contains(e.Location))
						Series[i].Active = !Series[i].Active;
				}
			}

			MouseEventHandler handler = ClickLegend;
			if (handler != null)
				handler(this, e);
		}
	}
}
