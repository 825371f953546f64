// Stand-in for the Steema TeeChart WinForms chart: the axes of a chart (range, rounding, label step, pixel
// positions), the zoom that narrows them, and the date-time helpers.
using System;

namespace Steema.TeeChart
{
	public enum AxisLabelStyle
	{
		Auto,
		None,
		Value,
		Mark,
		Text,
		PointIndex
	}

	public enum DateTimeSteps
	{
		OneSecond,
		FiveSeconds,
		TenSeconds,
		FifteenSeconds,
		ThirtySeconds,
		OneMinute,
		FiveMinutes,
		TenMinutes,
		FifteenMinutes,
		ThirtyMinutes,
		OneHour,
		TwoHours,
		SixHours,
		TwelveHours,
		OneDay,
		TwoDays,
		ThreeDays,
		OneWeek,
		HalfMonth,
		OneMonth,
		TwoMonths,
		ThreeMonths,
		FourMonths,
		SixMonths,
		OneYear
	}

	public enum ZoomDirections
	{
		Horizontal,
		Vertical,
		Both
	}

	/// <summary>Date-time helpers: axis values of date-time series are OLE automation dates (days).</summary>
	public static class Utils
	{
		private const double cSecond = 1.0 / 86400.0;

		private static readonly double[] s_Steps =
		{
			cSecond, 5 * cSecond, 10 * cSecond, 15 * cSecond, 30 * cSecond,
			60 * cSecond, 300 * cSecond, 600 * cSecond, 900 * cSecond, 1800 * cSecond,
			1.0 / 24, 2.0 / 24, 6.0 / 24, 12.0 / 24,
			1, 2, 3, 7, 15, 30, 61, 91, 122, 183, 365
		};

		public static System.DateTime DateTime(double value)
		{
			return System.DateTime.FromOADate(value);
		}

		/// <summary>The length of the step in days.</summary>
		public static double GetDateTimeStep(DateTimeSteps step)
		{
			return s_Steps[(int)step];
		}

		/// <summary>The smallest date-time step that is at least the given length (in days).</summary>
		internal static double NextDateTimeStep(double atLeast)
		{
			foreach (double step in s_Steps)
			{
				if (step >= atLeast)
					return step;
			}

			return Math.Ceiling(atLeast / 365) * 365;
		}
	}

	public class AxisLabels
	{
		public AxisLabels()
		{
			Style = AxisLabelStyle.Auto;
			Visible = true;
			ValueFormat = "#,##0.###";
			DateTimeFormat = string.Empty;
		}

		/// <summary>Labels may hold line breaks and take several lines.</summary>
		public bool MultiLine { get; set; }

		public AxisLabelStyle Style { get; set; }

		/// <summary>Format of date-time labels; empty picks one from the label step.</summary>
		public string DateTimeFormat { get; set; }

		public string ValueFormat { get; set; }

		public bool Visible { get; set; }
	}

	public class AxisTitle
	{
		public AxisTitle()
		{
			Visible = true;
			Text = string.Empty;
		}

		public int Angle { get; set; }

		public bool Visible { get; set; }

		public string Text { get; set; }
	}

	/// <summary>One axis: its value range and where it stands on the control.</summary>
	public class Axis
	{
		private readonly TChart m_Chart;
		private double m_Minimum;
		private double m_Maximum = 1;
		private bool m_AutomaticMinimum = true;
		private bool m_AutomaticMaximum = true;

		internal Axis(TChart chart, bool horizontal)
		{
			m_Chart = chart;
			Horizontal = horizontal;
			Labels = new AxisLabels();
			Title = new AxisTitle();
			Visible = true;
		}

		public AxisLabels Labels { get; private set; }

		public AxisTitle Title { get; private set; }

		public bool Horizontal { get; private set; }

		public bool Visible { get; set; }

		/// <summary>Both ends of the range follow the data.</summary>
		public bool Automatic
		{
			get { return m_AutomaticMinimum && m_AutomaticMaximum; }
			set
			{
				m_AutomaticMinimum = m_AutomaticMaximum = value;
				Changed();
			}
		}

		public bool AutomaticMinimum
		{
			get { return m_AutomaticMinimum; }
			set
			{
				m_AutomaticMinimum = value;
				Changed();
			}
		}

		public bool AutomaticMaximum
		{
			get { return m_AutomaticMaximum; }
			set
			{
				m_AutomaticMaximum = value;
				Changed();
			}
		}

		/// <summary>The lowest value of the axis; set it with AutomaticMinimum false to fix it.</summary>
		public double Minimum
		{
			get { return m_Minimum; }
			set
			{
				m_Minimum = value;
				Changed();
			}
		}

		public double Maximum
		{
			get { return m_Maximum; }
			set
			{
				m_Maximum = value;
				Changed();
			}
		}

		/// <summary>Fixes both ends of the range.</summary>
		public void SetMinMax(double minimum, double maximum)
		{
			m_Minimum = Math.Min(minimum, maximum);
			m_Maximum = Math.Max(minimum, maximum);
			m_AutomaticMinimum = m_AutomaticMaximum = false;
			Changed();
		}

		/// <summary>The smallest step between two labels (for date-time axes in days).</summary>
		public double Increment { get; set; }

		/// <summary>An automatic maximum is rounded up to the label step.</summary>
		public bool MaximumRound { get; set; }

		/// <summary>An automatic minimum is rounded down to the label step.</summary>
		public bool MinimumRound { get; set; }

		/// <summary>The pixel line the axis is drawn on: x for vertical axes, y for horizontal ones.</summary>
		public int Position { get; internal set; }

		/// <summary>The first pixel of the axis: left end of a horizontal axis, top of a vertical one.</summary>
		public int IStartPos { get; internal set; }

		/// <summary>The last pixel of the axis: right end of a horizontal axis, bottom of a vertical one.</summary>
		public int IEndPos { get; internal set; }

		public int IAxisSize
		{
			get { return IEndPos - IStartPos; }
		}

		/// <summary>The pixel of a value on this axis.</summary>
		public int CalcPosValue(double value)
		{
			double range = m_Maximum - m_Minimum;
			double ratio = range == 0 ? 0.5 : (value - m_Minimum) / range;
			double pixel = Horizontal ? IStartPos + ratio * IAxisSize : IEndPos - ratio * IAxisSize;
			return (int)Math.Round(Math.Max(-100000, Math.Min(100000, pixel)));
		}

		/// <summary>The value at a pixel of this axis.</summary>
		public double CalcPosPoint(int pixel)
		{
			if (IAxisSize == 0)
				return m_Minimum;

			double ratio = Horizontal ? (double)(pixel - IStartPos) / IAxisSize : (double)(IEndPos - pixel) / IAxisSize;
			return m_Minimum + ratio * (m_Maximum - m_Minimum);
		}

		/// <summary>Takes the data range for the automatic ends, widened so that it is never empty.</summary>
		internal void AdjustRange(double dataMinimum, double dataMaximum, bool isDateTime)
		{
			double minimum = m_AutomaticMinimum ? dataMinimum : m_Minimum;
			double maximum = m_AutomaticMaximum ? dataMaximum : m_Maximum;
			if (double.IsInfinity(minimum) || double.IsNaN(minimum))
				minimum = m_AutomaticMaximum ? 0 : maximum - 1;
			if (double.IsInfinity(maximum) || double.IsNaN(maximum))
				maximum = minimum + 1;

			if (maximum <= minimum)
			{
				double pad = Math.Abs(minimum) * 0.1 + (isDateTime ? 1.0 / 24 : 1);
				if (m_AutomaticMinimum)
					minimum -= pad;
				if (m_AutomaticMaximum || maximum <= minimum)
					maximum = minimum + 2 * pad;
			}

			if (MinimumRound || MaximumRound)
			{
				double step = NiceStep((maximum - minimum) / 8, isDateTime);
				if (MinimumRound && m_AutomaticMinimum)
					minimum = Math.Floor(minimum / step) * step;
				if (MaximumRound && m_AutomaticMaximum)
					maximum = Math.Ceiling(maximum / step) * step;
			}

			m_Minimum = minimum;
			m_Maximum = maximum;
		}

		/// <summary>A label step of at least the given length and at least Increment: 1, 2 or 5 times a power of ten, or a calendar step.</summary>
		internal double NiceStep(double atLeast, bool isDateTime)
		{
			atLeast = Math.Max(atLeast, Increment);
			if (atLeast <= 0)
				return 1;

			if (isDateTime)
				return Utils.NextDateTimeStep(atLeast);

			double power = Math.Pow(10, Math.Floor(Math.Log10(atLeast)));
			foreach (double factor in new[] { 1.0, 2.0, 5.0, 10.0 })
			{
				if (factor * power >= atLeast)
					return factor * power;
			}

			return 10 * power;
		}

		internal void SetPixels(int start, int end, int position)
		{
			IStartPos = start;
			IEndPos = end;
			Position = position;
		}

		internal AxisState SaveState()
		{
			return new AxisState(m_AutomaticMinimum, m_AutomaticMaximum, m_Minimum, m_Maximum);
		}

		internal void RestoreState(AxisState state)
		{
			m_AutomaticMinimum = state.AutomaticMinimum;
			m_AutomaticMaximum = state.AutomaticMaximum;
			m_Minimum = state.Minimum;
			m_Maximum = state.Maximum;
			Changed();
		}

		private void Changed()
		{
			if (m_Chart != null)
				m_Chart.Changed();
		}

		internal struct AxisState
		{
			public AxisState(bool automaticMinimum, bool automaticMaximum, double minimum, double maximum)
			{
				AutomaticMinimum = automaticMinimum;
				AutomaticMaximum = automaticMaximum;
				Minimum = minimum;
				Maximum = maximum;
			}

			public readonly bool AutomaticMinimum;
			public readonly bool AutomaticMaximum;
			public readonly double Minimum;
			public readonly double Maximum;
		}
	}

	/// <summary>The axes of a chart.</summary>
	public class Axes
	{
		internal Axes(TChart chart)
		{
			Left = new Axis(chart, false);
			Right = new Axis(chart, false);
			Bottom = new Axis(chart, true);
			Top = new Axis(chart, true);
		}

		public Axis Left { get; private set; }

		public Axis Right { get; private set; }

		public Axis Bottom { get; private set; }

		public Axis Top { get; private set; }
	}

	/// <summary>Zooming narrows the axis ranges; Undo gives back the ranges from before the first zoom.</summary>
	public class Zoom
	{
		private readonly TChart m_Chart;
		private Axis.AxisState m_BottomBefore;
		private Axis.AxisState m_LeftBefore;
		private bool m_BottomZoomed;
		private bool m_LeftZoomed;

		internal Zoom(TChart chart)
		{
			m_Chart = chart;
			Direction = ZoomDirections.Both;
			Active = true;
		}

		public ZoomDirections Direction { get; set; }

		/// <summary>The user may zoom by dragging a rectangle with the left mouse button.</summary>
		public bool Active { get; set; }

		public bool Zoomed { get; private set; }

		/// <summary>Zooms in (above 100) or out (below 100) around the middle of the shown range.</summary>
		public void ZoomPercent(double percent)
		{
			if (percent <= 0)
				return;

			m_Chart.UpdateAxisRanges();
			BeginZoom();
			if (Direction != ZoomDirections.Vertical)
				Scale(m_Chart.Axes.Bottom, percent);
			if (Direction != ZoomDirections.Horizontal)
				Scale(m_Chart.Axes.Left, percent);
			m_BottomZoomed |= Direction != ZoomDirections.Vertical;
			m_LeftZoomed |= Direction != ZoomDirections.Horizontal;
		}

		/// <summary>Shows only the given value ranges.</summary>
		internal void ZoomTo(double minimumX, double maximumX, double minimumY, double maximumY)
		{
			BeginZoom();
			if (Direction != ZoomDirections.Vertical)
				m_Chart.Axes.Bottom.SetMinMax(minimumX, maximumX);
			if (Direction != ZoomDirections.Horizontal)
				m_Chart.Axes.Left.SetMinMax(minimumY, maximumY);
			m_BottomZoomed |= Direction != ZoomDirections.Vertical;
			m_LeftZoomed |= Direction != ZoomDirections.Horizontal;
		}

		public void Undo()
		{
			if (!Zoomed)
				return;

			// Only the axes the zoom changed get their ranges back; other settings made meanwhile stay.
			if (m_BottomZoomed)
				m_Chart.Axes.Bottom.RestoreState(m_BottomBefore);
			if (m_LeftZoomed)
				m_Chart.Axes.Left.RestoreState(m_LeftBefore);
			Zoomed = m_BottomZoomed = m_LeftZoomed = false;
		}

		private void BeginZoom()
		{
			if (Zoomed)
				return;

			m_BottomBefore = m_Chart.Axes.Bottom.SaveState();
			m_LeftBefore = m_Chart.Axes.Left.SaveState();
			Zoomed = true;
		}

		private static void Scale(Axis axis, double percent)
		{
			double middle = (axis.Minimum + axis.Maximum) / 2;
			double half = (axis.Maximum - axis.Minimum) / 2 * 100 / percent;
			axis.SetMinMax(middle - half, middle + half);
		}
	}
}
