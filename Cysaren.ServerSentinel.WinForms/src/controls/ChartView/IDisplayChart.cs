/*
 * Declares what a sensor-data chart view provides: export, print, clear and adding lines.
 * RefreshChartView takes two optional dates and a limit. The delegate lets the view hand a
 * SensorData to handlers that switch to the raw data view.
 */
using Cysaren.ServerSentinel.Core.Sensors;
using System;
using System.Collections;

namespace Cysaren.ServerSentinel.GUI.Controls.ChartView
{
	public delegate void SwitchToRawDataViewEventHandler(object pSender, SensorData pArgs);


    public interface IDisplayChart
    {
        void ExportChartAsImage();
        void Print();

        SensorData SensorDataUnderCursor { get; }

        event SwitchToRawDataViewEventHandler SwitchToRawDataView;

		void RefreshChartView(DateTime? pDateBefore, DateTime? pDateAfter, int pLimit);

		void Clear();
		void AddLine(IFormattedLine pLine);
		ICollection Series { get; }
    }

	public enum ExportFormats
	{
		//use file extension as enum values
		bmp = 0,
		eps = 1,
		gif = 2,
		jpg = 3,
		pdf = 4,
		png = 5,
		svg = 6,
		tif = 7
	}
}
