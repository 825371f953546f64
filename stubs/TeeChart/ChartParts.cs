// Stand-in for the Steema TeeChart WinForms chart: the settings of the chart's parts (3D aspect, header,
// legend, panel, walls) that the control draws.
using System.Drawing;
using Steema.TeeChart.Drawing;

namespace Steema.TeeChart
{
	/// <summary>3D settings. The stand-in draws the chart flat; the values are kept.</summary>
	public class Aspect
	{
		public bool View3D { get; set; }

		public double ZOffset { get; set; }
	}

	/// <summary>The title lines above the chart.</summary>
	public class Header
	{
		internal Header(TChart chart)
		{
			Visible = true;
			Transparent = true;
			Color = Color.White;
			Lines = new string[0];
			Font = new ChartFont(chart, new Font(FontFamily.GenericSansSerif, 8f));
		}

		public bool Visible { get; set; }

		/// <summary>The back colour of the header box, used when it is not transparent.</summary>
		public Color Color { get; set; }

		public bool Transparent { get; set; }

		public string[] Lines { get; set; }

		public string Text
		{
			get { return string.Join("\n", Lines ?? new string[0]); }
			set { Lines = value == null ? new string[0] : value.Split('\n'); }
		}

		public ChartFont Font { get; private set; }
	}

	/// <summary>The list of series beside the chart; with check boxes a click shows or hides a series.</summary>
	public class Legend
	{
		internal Legend(TChart chart)
		{
			Visible = true;
			Color = Color.White;
			Font = new ChartFont(chart, new Font(FontFamily.GenericSansSerif, 8f));
		}

		public bool Visible { get; set; }

		public bool CheckBoxes { get; set; }

		public Color Color { get; set; }

		public bool Transparent { get; set; }

		public ChartFont Font { get; private set; }
	}

	public class Bevel
	{
		public Bevel()
		{
			ColorOne = Color.White;
			ColorTwo = Color.Gray;
			Outer = BevelStyles.Raised;
			Width = 1;
		}

		public Color ColorOne { get; set; }

		public Color ColorTwo { get; set; }

		public BevelStyles Inner { get; set; }

		public BevelStyles Outer { get; set; }

		public int Width { get; set; }
	}

	/// <summary>The background of the whole control.</summary>
	public class ChartPanel
	{
		internal ChartPanel(TChart chart)
		{
			Bevel = new Bevel();
			Brush = new ChartBrush(chart) { Color = Color.FromArgb(240, 240, 240) };
			Gradient = new Gradient();
		}

		public Bevel Bevel { get; private set; }

		public ChartBrush Brush { get; private set; }

		public Gradient Gradient { get; private set; }
	}

	/// <summary>The back wall behind the series.</summary>
	public class Walls
	{
		public Walls()
		{
			Visible = true;
			View3D = true;
		}

		public bool View3D { get; set; }

		public bool Visible { get; set; }
	}
}
