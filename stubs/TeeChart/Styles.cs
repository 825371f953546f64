// Stand-in for the Steema TeeChart WinForms chart: series of (x, y) points (Series, Line), their value lists,
// the chart's series collection and the events raised to tools around the drawing of a series.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Steema.TeeChart.Drawing;

namespace Steema.TeeChart.Styles
{
	/// <summary>The x or y values of a series.</summary>
	public class ValueList
	{
		private readonly List<double> m_Values = new List<double>();

		internal ValueList(Series series, string name)
		{
			Series = series;
			Name = name;
		}

		public Series Series { get; private set; }

		public string Name { get; set; }

		/// <summary>The values are OLE automation dates.</summary>
		public bool DateTime { get; set; }

		public int Count
		{
			get { return m_Values.Count; }
		}

		public double this[int index]
		{
			get { return m_Values[index]; }
			set { m_Values[index] = value; }
		}

		public double Minimum
		{
			get { return m_Values.Count == 0 ? 0 : Min(); }
		}

		public double Maximum
		{
			get { return m_Values.Count == 0 ? 0 : Max(); }
		}

		internal void Add(double value)
		{
			m_Values.Add(value);
		}

		internal void Clear()
		{
			m_Values.Clear();
		}

		private double Min()
		{
			double result = double.MaxValue;
			foreach (double value in m_Values)
				result = Math.Min(result, value);
			return result;
		}

		private double Max()
		{
			double result = double.MinValue;
			foreach (double value in m_Values)
				result = Math.Max(result, value);
			return result;
		}
	}

	/// <summary>One point of a series.</summary>
	public class SeriesXYPoint
	{
		internal SeriesXYPoint(Series series, int index)
		{
			X = series.XValues[index];
			Y = series.YValues[index];
		}

		public double X { get; private set; }

		public double Y { get; private set; }
	}

	/// <summary>A series of (x, y) points drawn against the bottom and left axes.</summary>
	public class Series
	{
		private bool m_Active = true;

		public Series()
		{
			XValues = new ValueList(this, "X");
			YValues = new ValueList(this, "Y");
			Title = string.Empty;
			FirstVisibleIndex = -1;
			LastVisibleIndex = -1;
		}

		/// <summary>The chart the series belongs to; null until it is added to one.</summary>
		public TChart Chart { get; internal set; }

		/// <summary>Inactive series are not drawn (the legend check box shows the state).</summary>
		public bool Active
		{
			get { return m_Active; }
			set
			{
				m_Active = value;
				Invalidate();
			}
		}

		public string Title { get; set; }

		/// <summary>The colour of the series; empty takes one from the chart's palette when added.</summary>
		public Color Color { get; set; }

		public ValueList XValues { get; private set; }

		public ValueList YValues { get; private set; }

		/// <summary>The list that is not required for drawing: the x values.</summary>
		public ValueList notMandatory
		{
			get { return XValues; }
		}

		public ValueList mandatory
		{
			get { return YValues; }
		}

		public int Count
		{
			get { return YValues.Count; }
		}

		public SeriesXYPoint this[int index]
		{
			get { return new SeriesXYPoint(this, index); }
		}

		/// <summary>Adds a point at a date-time x value; the x values become date-times.</summary>
		public int Add(DateTime x, double y)
		{
			XValues.DateTime = true;
			return Add(x.ToOADate(), y);
		}

		public int Add(double x, double y)
		{
			XValues.Add(x);
			YValues.Add(y);
			Invalidate();
			return Count - 1;
		}

		public void Clear()
		{
			XValues.Clear();
			YValues.Clear();
			Invalidate();
		}

		/// <summary>The first point inside the bottom axis range at the last drawing, or -1.</summary>
		public int FirstVisibleIndex { get; internal set; }

		/// <summary>The last point inside the bottom axis range at the last drawing, or -1.</summary>
		public int LastVisibleIndex { get; internal set; }

		public int FirstDisplayedIndex()
		{
			return FirstVisibleIndex;
		}

		public Axis GetHorizAxis
		{
			get { return Chart == null ? null : Chart.Axes.Bottom; }
		}

		public Axis GetVertAxis
		{
			get { return Chart == null ? null : Chart.Axes.Left; }
		}

		/// <summary>Depth of the series' front; the flat chart has depth 0.</summary>
		public int StartZ
		{
			get { return 0; }
		}

		public int EndZ
		{
			get { return 0; }
		}

		public int CalcXPosValue(double value)
		{
			return GetHorizAxis == null ? 0 : GetHorizAxis.CalcPosValue(value);
		}

		public int CalcYPosValue(double value)
		{
			return GetVertAxis == null ? 0 : GetVertAxis.CalcPosValue(value);
		}

		protected void Invalidate()
		{
			if (Chart != null)
				Chart.Changed();
		}

		/// <summary>Finds the shown points and draws them.</summary>
		internal void Draw(Graphics g)
		{
			Axis horizontal = GetHorizAxis;
			FirstVisibleIndex = LastVisibleIndex = -1;
			for (int i = 0; i < Count; i++)
			{
				double x = XValues[i];
				if (x < horizontal.Minimum || x > horizontal.Maximum)
					continue;
				if (FirstVisibleIndex < 0)
					FirstVisibleIndex = i;
				LastVisibleIndex = i;
			}

			DrawValues(g);
		}

		/// <summary>Draws the series' points; a plain series marks each point.</summary>
		protected virtual void DrawValues(Graphics g)
		{
			using (var brush = new SolidBrush(Color))
			{
				for (int i = 0; i < Count; i++)
					g.FillEllipse(brush, CalcXPosValue(XValues[i]) - 2, CalcYPosValue(YValues[i]) - 2, 5, 5);
			}
		}
	}

	/// <summary>A series drawn as a line through its points, in x order.</summary>
	public class Line : Series
	{
		public Line()
		{
			LineWidth = 2;
		}

		public int LineWidth { get; set; }

		protected override void DrawValues(Graphics g)
		{
			if (Count == 0)
				return;

			var points = new List<Point>(Count);
			for (int i = 0; i < Count; i++)
				points.Add(new Point(CalcXPosValue(XValues[i]), CalcYPosValue(YValues[i])));

			SmoothingMode mode = g.SmoothingMode;
			g.SmoothingMode = SmoothingMode.AntiAlias;
			using (var pen = new Pen(Color, LineWidth) { LineJoin = LineJoin.Round })
			{
				if (points.Count == 1)
					g.DrawEllipse(pen, points[0].X - 1, points[0].Y - 1, 2, 2);
				else
					g.DrawLines(pen, points.ToArray());
			}
			g.SmoothingMode = mode;
		}
	}

	/// <summary>The series of a chart.</summary>
	public class SeriesCollection : ICollection
	{
		private static readonly Color[] s_Palette =
		{
			Color.FromArgb(68, 102, 163), Color.FromArgb(243, 156, 53), Color.FromArgb(241, 76, 20), Color.FromArgb(78, 151, 168),
			Color.FromArgb(43, 64, 107), Color.FromArgb(29, 123, 99), Color.FromArgb(179, 8, 14), Color.FromArgb(240, 192, 42)
		};

		private readonly TChart m_Chart;
		private readonly List<Series> m_Series = new List<Series>();

		internal SeriesCollection(TChart chart)
		{
			m_Chart = chart;
		}

		public Series this[int index]
		{
			get { return m_Series[index]; }
		}

		public int Count
		{
			get { return m_Series.Count; }
		}

		public int Add(Series series)
		{
			if (series.Color.IsEmpty)
				series.Color = s_Palette[m_Series.Count % s_Palette.Length];

			series.Chart = m_Chart;
			m_Series.Add(series);
			m_Chart.Changed();
			return m_Series.Count - 1;
		}

		public void Remove(Series series)
		{
			if (m_Series.Remove(series))
				series.Chart = null;
			m_Chart.Changed();
		}

		public void Clear()
		{
			foreach (Series series in m_Series)
				series.Chart = null;
			m_Series.Clear();
			m_Chart.Changed();
		}

		public int IndexOf(Series series)
		{
			return m_Series.IndexOf(series);
		}

		public IEnumerator GetEnumerator()
		{
			return m_Series.ToArray().GetEnumerator();
		}

		public void CopyTo(Array array, int index)
		{
			((ICollection)m_Series).CopyTo(array, index);
		}

		public object SyncRoot
		{
			get { return ((ICollection)m_Series).SyncRoot; }
		}

		public bool IsSynchronized
		{
			get { return false; }
		}
	}

	/// <summary>Raised to a series' tools just before the series is drawn.</summary>
	public class BeforeDrawSeriesEventArgs : EventArgs
	{
		public BeforeDrawSeriesEventArgs(Graphics3D graphics)
		{
			Graphics = graphics;
		}

		public Graphics3D Graphics { get; private set; }
	}

	/// <summary>Raised to a series' tools just after the series is drawn.</summary>
	public class AfterDrawSeriesEventsArgs : EventArgs
	{
		public AfterDrawSeriesEventsArgs(Graphics3D graphics)
		{
			Graphics = graphics;
		}

		public Graphics3D Graphics { get; private set; }
	}
}
