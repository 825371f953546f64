// Stand-in for the Steema TeeChart WinForms chart: tools attached to a chart. CursorTool follows the mouse with
// a vertical line and finds the nearest point; ToolSeries is the base of tools that draw with a series.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using Steema.TeeChart.Drawing;
using Steema.TeeChart.Styles;

namespace Steema.TeeChart.Tools
{
	public enum CursorToolStyles
	{
		Horizontal,
		Vertical,
		Both
	}

	public enum ScopeCursorStyle
	{
		Series,
		AllSeries
	}

	/// <summary>Something drawn on a chart besides its series.</summary>
	public class Tool
	{
		private bool m_Active = true;

		/// <summary>The fill of the tool, for tools that draw areas.</summary>
		protected ChartBrush bBrush;

		/// <summary>The outline of the tool, for tools that draw lines.</summary>
		protected ChartPen pPen;

		public TChart Chart { get; set; }

		public bool Active
		{
			get { return m_Active; }
			set
			{
				m_Active = value;
				Invalidate();
			}
		}

		protected void Invalidate()
		{
			if (Chart != null)
				Chart.Changed();
		}

		/// <summary>Draws the tool over the finished chart.</summary>
		internal virtual void DrawOver(Graphics3D g)
		{
		}
	}

	/// <summary>A tool that belongs to a series and is told when the series is drawn.</summary>
	public class ToolSeries : Tool
	{
		public ToolSeries()
		{
		}

		public ToolSeries(Series series)
		{
			Series = series;
			if (series != null)
				Chart = series.Chart;
		}

		public Series Series { get; set; }

		/// <summary>Receives BeforeDrawSeriesEventArgs and AfterDrawSeriesEventsArgs of the tool's series.</summary>
		protected virtual void SeriesEvent(EventArgs e)
		{
		}

		internal void RaiseSeriesEvent(EventArgs e)
		{
			SeriesEvent(e);
		}

		protected void SetBooleanProperty(ref bool variable, bool value)
		{
			if (variable == value)
				return;

			variable = value;
			Invalidate();
		}

		protected void SetDoubleProperty(ref double variable, double value)
		{
			if (variable == value)
				return;

			variable = value;
			Invalidate();
		}
	}

	/// <summary>A vertical (or horizontal) line at the mouse position; snapping puts it on the nearest point of Series.</summary>
	public class CursorTool : ToolSeries
	{
		private bool m_HasPosition;

		public CursorTool()
		{
			Style = CursorToolStyles.Both;
			Pen = new ChartPen(null, Color.FromArgb(160, Color.DarkBlue));
		}

		public bool FollowMouse { get; set; }

		public CursorToolStyles Style { get; set; }

		public ScopeCursorStyle ScopeStyle { get; set; }

		public bool Snap { get; set; }

		public ChartPen Pen { get; set; }

		/// <summary>The bottom axis value of the cursor.</summary>
		public double XValue { get; set; }

		/// <summary>The left axis value of the cursor.</summary>
		public double YValue { get; set; }

		/// <summary>The index of the point of Series (or the first series) nearest to XValue, or -1.</summary>
		public int SnapToPoint()
		{
			Series series = Series ?? (Chart != null && Chart.Series.Count > 0 ? Chart.Series[0] : null);
			if (series == null || series.Count == 0)
				return -1;

			int nearest = -1;
			double distance = double.MaxValue;
			for (int i = 0; i < series.Count; i++)
			{
				double d = Math.Abs(series.XValues[i] - XValue);
				if (d < distance)
				{
					distance = d;
					nearest = i;
				}
			}

			return nearest;
		}

		internal void MoveTo(double x, double y)
		{
			XValue = x;
			YValue = y;
			m_HasPosition = true;
		}

		internal override void DrawOver(Graphics3D g)
		{
			if (!Active || !m_HasPosition || Chart == null || g.Graphics == null)
				return;

			Rectangle area = Chart.ChartRect;
			double x = XValue;
			if (Snap)
			{
				int index = SnapToPoint();
				Series series = Series ?? (Chart.Series.Count > 0 ? Chart.Series[0] : null);
				if (index >= 0 && series != null)
					x = series.XValues[index];
			}

			using (System.Drawing.Pen pen = Pen.CreatePen())
			{
				if (Style != CursorToolStyles.Horizontal)
				{
					int px = Chart.Axes.Bottom.CalcPosValue(x);
					if (px >= area.Left && px <= area.Right)
						g.Graphics.DrawLine(pen, px, area.Top, px, area.Bottom);
				}

				if (Style != CursorToolStyles.Vertical)
				{
					int py = Chart.Axes.Left.CalcPosValue(YValue);
					if (py >= area.Top && py <= area.Bottom)
						g.Graphics.DrawLine(pen, area.Left, py, area.Right, py);
				}
			}
		}
	}

	/// <summary>The tools of a chart.</summary>
	public class ToolsCollection : IEnumerable
	{
		private readonly TChart m_Chart;
		private readonly List<Tool> m_Tools = new List<Tool>();

		internal ToolsCollection(TChart chart)
		{
			m_Chart = chart;
		}

		public Tool this[int index]
		{
			get { return m_Tools[index]; }
		}

		public int Count
		{
			get { return m_Tools.Count; }
		}

		public int Add(Tool tool)
		{
			tool.Chart = m_Chart;
			var cursor = tool as CursorTool;
			if (cursor != null)
				cursor.Pen.Chart = m_Chart;
			m_Tools.Add(tool);
			m_Chart.Changed();
			return m_Tools.Count - 1;
		}

		public void Remove(Tool tool)
		{
			m_Tools.Remove(tool);
			m_Chart.Changed();
		}

		public void RemoveAt(int index)
		{
			m_Tools.RemoveAt(index);
			m_Chart.Changed();
		}

		public void Clear()
		{
			m_Tools.Clear();
			m_Chart.Changed();
		}

		public IEnumerator GetEnumerator()
		{
			return m_Tools.ToArray().GetEnumerator();
		}
	}
}
