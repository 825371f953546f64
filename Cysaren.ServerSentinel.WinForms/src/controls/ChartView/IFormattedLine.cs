/*
 * Declares the format, unit, title and reflected-property settings of a chart line. It also covers
 * a date-time X flag, point adding and a zero vertical minimum.
 */
using System;
using System.Reflection;

namespace Cysaren.ServerSentinel.GUI.Controls.ChartView
{
	public interface IFormattedLine
	{
		string FormatString { get; set; }
		string UnitString { get; set; }
		int ShowUnitAtSeriesIndex { get; set; }
		PropertyInfo PropertyInfo { get; set; }
		string PropertyInformation { get; set; }
		string Title { get; set; }
		bool IsDateTime { get; set; }
		void AddData(DateTime x, double y);
		void SetMinimumToZero(bool pZero);
	}
}
