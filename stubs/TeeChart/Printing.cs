// Stand-in for the Steema TeeChart WinForms chart: printing the chart, shown first in a print preview dialog.
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Steema.TeeChart.Printing
{
	public class Printer
	{
		private readonly TChart m_Chart;

		internal Printer(TChart chart)
		{
			m_Chart = chart;
		}

		/// <summary>Shows the chart on a page in the print preview dialog, from which it can be printed.</summary>
		public void Preview()
		{
			using (var document = new PrintDocument())
			using (var dialog = new PrintPreviewDialog())
			{
				document.DocumentName = m_Chart.Name;
				document.PrintPage += (sender, e) =>
				{
					m_Chart.Draw(e.Graphics, e.MarginBounds);
					e.HasMorePages = false;
				};
				dialog.Document = document;
				dialog.ShowDialog(m_Chart.FindForm());
			}
		}
	}
}
