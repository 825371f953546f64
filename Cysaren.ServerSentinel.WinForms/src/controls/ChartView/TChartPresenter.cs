/*
 * Drives a TeeChart sensor chart. The constructor lets the content factory set up the series.
 * RefreshSeries feeds a batch of sensor readings into those series through the factory and keeps
 * the batch. UpdateRectangleRegions later reads that kept batch to shade warning and error
 * periods, and Saturdays and Sundays, behind the first active series. Region tools share a few
 * lazily created brushes that the presenter owns and releases in Dispose. RefreshSeries must run
 * before UpdateRectangleRegions can draw anything, because regions come only from the kept batch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Cysaren.ComponentModel;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.GUI.Controls;
using Steema.TeeChart;
using Steema.TeeChart.Drawing;
using Steema.TeeChart.Styles;
using Steema.TeeChart.Tools;
using ToolTip = System.Windows.Forms.ToolTip;
using SensorStatus = Cysaren.DataModel.Sensors.SensorStatus;

namespace Cysaren.ServerSentinel.GUI.Controls.ChartView
{
    /// <summary>
    ///      Класс реализующий функции контроллера для графика
    /// </summary>
    public class TChartPresenter : BaseChartPresenter, IDisposable
    {
        /// <summary>
        /// Builds the series and turns readings into points; RefreshSeries gives it the whole batch
        /// for CalculateMaxValue before any AddChartData call.
        /// </summary>
        private readonly SensorDataChartContentFactoryTChart ChartContentFactory;

        /// <summary>
        /// The same list object passed to the last RefreshSeries, not a copy, so
        /// UpdateRectangleRegions sees later changes made to it. It is null until the first
        /// refresh, and while it is null no regions are built.
        /// </summary>
        private SortableBindingList<SensorData> m_CurrentDataCollection;

        private readonly UserControlTChartComponent m_Chart;

        /// <summary>
        /// These brushes are created on first read and shared by every region tool of their kind.
        /// Only Dispose(true) disposes them.
        /// </summary>
        private ChartBrush m_BrushWarnings;

        private ChartBrush[] m_BrushWeekday;

        private ChartBrush m_BrushErrors;

        private bool m_Disposed;

        protected ChartBrush BrushWarnings
        {
            get
            {
                // Если кисть не определена, то создаем её и задаем прозрачность.
                if (m_BrushWarnings == null)
                {
                    // Warnings and errors use transparency 50, and weekday brushes use 80, so day
                    // bands stay more see-through than incident bands.
                    m_BrushWarnings = new ChartBrush {Color = System.Drawing.Color.Orange};
                    m_BrushWarnings.Transparency = 50;
                }

                return m_BrushWarnings;
            }
        }

        public ChartBrush[] BrushWeekday
        {
            get
            {
                if (m_BrushWeekday == null)
                {
                    // Indexed by DayOfWeek numbering, Sunday 0 to Saturday 6, which is why
                    // UpdateRectangleRegions uses [6] for Saturday and [0] for Sunday. The
                    // inherited m_Colors must therefore hold at least seven colors.
                    m_BrushWeekday = new ChartBrush[7];
                    for (int i = 0; i < 7; i++)
                    {
                        m_BrushWeekday[i] = new ChartBrush();
                        m_BrushWeekday[i].Color = m_Colors[i];
                        m_BrushWeekday[i].Transparency = 80;
                    }
                }

                return m_BrushWeekday;
            }
        }

        protected ChartBrush BrushErrors
        {
            get
            {
                if (m_BrushErrors == null)
                {
                    m_BrushErrors = new ChartBrush { Color = System.Drawing.Color.Red };
                    m_BrushErrors.Transparency = 50;
                }

                return m_BrushErrors;
            }
        }

        /// <summary>
        /// The display flags are stored first, and the factory then sets up the series on the chart
        /// once, before any data is added.
        /// </summary>
        public TChartPresenter(UserControlTChartComponent chart, SensorDataChartContentFactoryTChart pChartContentFactory, bool pShowErrorRegions, bool pShowWeekends, bool pShowZeroAsMinimum)
        {
            this.ShowErrorRegions = pShowErrorRegions;
            this.ShowWeekends = pShowWeekends;
            m_Chart = chart;
            ChartContentFactory = pChartContentFactory;

            ShowZeroAsMinimum = pShowZeroAsMinimum;

            pChartContentFactory.SetupSeries(m_Chart);
        }

        /// <summary>
        /// The axis minimum is updated first, so the new points are laid out under the current
        /// ShowZeroAsMinimum setting. The snapshot array is used both for the maximum and for
        /// adding points, in input order. This method does not rebuild the shaded regions;
        /// UpdateRectangleRegions has to be called for that.
        /// </summary>
        public void RefreshSeries(SortableBindingList<SensorData> pSensorDataCollection)
        {
            // Обновим ограничение минимума у осей значений.
            UpdateZeroAsMinimum();

            /* Рассчитаем максимальное значение и данные графиков. */

            SensorData[] lSensorDataCollection = pSensorDataCollection.ToArray();
            // The maximum is taken over the full batch before any point is added.
            ChartContentFactory.CalculateMaxValue(lSensorDataCollection);

            for (int i = 0; i < lSensorDataCollection.Length; i++)
            {
                ChartContentFactory.AddChartData(this.m_Chart, lSensorDataCollection[i]);
            }

            m_CurrentDataCollection = pSensorDataCollection;
        }

        public void DefineBottomLabel()
        {
            // отображать время в двух строчках
            if (true)
            {
                // Day, month and two-digit year go on the first line, and 24-hour hours and
                // minutes on the second line; the step set below is ten seconds.
                m_Chart.Chart.Axes.Bottom.Labels.DateTimeFormat = "dd.MM.yy\r\n HH:mm";
            }
            // шаг выставляем по пробному подбору

            m_Chart.Chart.Axes.Bottom.Increment = Steema.TeeChart.Utils.GetDateTimeStep(Steema.TeeChart.DateTimeSteps.TenSeconds);
        }

        /// <summary>
        /// Метод возвращает первую активную серию
        /// </summary>
        private Series GetFirstActiveSeries()
        {
            // Stays null when the chart has no series or none is active. Region tools are attached
            // to the series found here.
            Series lSelSeries = null;

            foreach (Series lCurSeries in m_Chart.Chart.Series)
            {
                if (lCurSeries.Active)
                {
                    lSelSeries = lCurSeries;
                    break;
                }
            }

            return lSelSeries;
        }

        public void UpdateZeroAsMinimum()
        {
            foreach (Series lCurSeries in m_Chart.Chart.Series)
            {
                // Проверяем только те серии, которые имеют ось X и ось Y.
                if (lCurSeries.GetHorizAxis == null)
                {
                    // The minimum is set on the vertical axis, so series lacking either axis are
                    // skipped.
                    continue;
                }

                if (lCurSeries.GetVertAxis == null)
                {
                    continue;
                }

                /* Если ноль показывается как минимум, то
                 * ограничиваем минимум до 0. Иначе убираем все ограничения. */
                if (ShowZeroAsMinimum)
                {
                    // Minimum is written before AutomaticMinimum is switched off, pinning the axis
                    // at 0 even when every value is higher.
                    lCurSeries.GetVertAxis.Minimum = 0;
                    lCurSeries.GetVertAxis.AutomaticMinimum = false;
                }
                else
                {
                    // Only automatic scaling is restored; the stored Minimum of 0 stays in the
                    // property.
                    lCurSeries.GetVertAxis.AutomaticMinimum = true;
                }
            }
        }

        /// <summary>
        /// Rebuilds the shaded regions from m_CurrentDataCollection in one pass. A run of records
        /// sharing a non-OK status becomes a warning or error rectangle, and a run of records on a
        /// Saturday or Sunday becomes a labelled day band. Each run begins at UpperBound and ends
        /// at LowerBound, both as OLE Automation dates on the time axis. Old RectangleRegionTool
        /// tools are then removed, and the new ones are added with their brushes.
        /// </summary>
        public void UpdateRectangleRegions()
        {
            List<RectangleRegionTool> lWarningRectList = new List<RectangleRegionTool>();
            List<RectangleRegionTool> lErrorRectList = new List<RectangleRegionTool>();

            List<DescriptionRegionTool> lSaturdayRectList = new List<DescriptionRegionTool>();
            List<DescriptionRegionTool> lSundayRectList = new List<DescriptionRegionTool>();

            Series lFirstActiveSeries = GetFirstActiveSeries();

            if (lFirstActiveSeries == null)
            {
                // With no active series, or no data, the method returns before removal, so regions
                // already on the chart stay as they are.
                return;
            }

            // Если нет данных, то выходим.
            if (m_CurrentDataCollection == null)
            {
                return;
            }

            // Если все виды выделений отключены, то только удаляем старые выделения.
            if (ShowErrorRegions || ShowSaturdays || ShowSundays)
            {
                // At most one rectangle and one day band are open at a time. A non-null value
                // means a run is still waiting for its end bound.
                RectangleRegionTool lRectangleRegionTool = null;

                DescriptionRegionTool lDescriptionRegionTool = null;

                SensorData lPrevSensorData = null;
                SensorData lSensorData;
                // True only for the first record. It forces a run check there and, by
                // short-circuit, keeps lPrevSensorData from being read while it is still null.
                bool lIncidentInRow = true;

                // Заполняем все RectangleRegionTool
                for (int i = 0; i < m_CurrentDataCollection.Count; i++)
                {
                    // Сначала работаем с выделениями для ошибок и предупреждений.
                    lSensorData = m_CurrentDataCollection[i];

                    if (ShowErrorRegions)
                    {
                        // Если статусы в предыдущей и в текущей записи одинаковые, то выделение не меняется.
                        if (lIncidentInRow || lPrevSensorData.StatusFlag != lSensorData.StatusFlag)
                        {
                            // Example: statuses OK, WARNING, WARNING, OK at times t0 to t3. At t1
                            // a warning rectangle opens with UpperBound t0. At t2 the status
                            // matches, so nothing changes. At t3 the rectangle closes with
                            // LowerBound t2, the last warning record.
                            if (lRectangleRegionTool != null)
                            {
                                /* Закрываем предыдущую. */
                                lRectangleRegionTool.LowerBound = m_CurrentDataCollection[i - 1].CheckTime.ToOADate();
                                lRectangleRegionTool = null;
                            }

                            // Определим группу данных, только для тревожного события.
                            if (lSensorData.StatusFlag != SensorStatus.OK)
                            {
                                // Создадим новую запись.
                                lRectangleRegionTool = new RectangleRegionTool(lFirstActiveSeries);

                                // The region starts at the record before the change, so shading
                                // begins where the status left its previous value.
                                if (i > 0)
                                {
                                    // Начинаем выделение области для предыдущей записи, если уже была одна из записей.
                                    lRectangleRegionTool.UpperBound = m_CurrentDataCollection[(i - 1)].CheckTime.ToOADate();
                                }
                                else
                                {
                                    // Иначе, если первая запись, т.е. индекс 0, то начинаем выделение области только для первой записи - своей записи.
                                    lRectangleRegionTool.UpperBound = m_CurrentDataCollection[i].CheckTime.ToOADate();
                                }

                                // A status other than WARNING or ERROR still opens a rectangle
                                // that is closed later, but it goes into neither list and so never
                                // reaches the chart.
                                switch (lSensorData.StatusFlag)
                                {
                                    case SensorStatus.WARNING:
                                        lWarningRectList.Add(lRectangleRegionTool);
                                        break;
                                    case SensorStatus.ERROR:
                                        lErrorRectList.Add(lRectangleRegionTool);
                                        break;
                                }
                            }
                        }
                    }

                    // Either flag builds both Saturday and Sunday bands.
                    if (ShowSaturdays || ShowSundays)
                    {
                        // Если дни недели не равны, то начинаем новое выделение на следующий день.
                        if (lIncidentInRow || lPrevSensorData.CheckTime.DayOfWeek != lSensorData.CheckTime.DayOfWeek)
                        {
                            // Заканчиваем последнее выделение.
                            if (lDescriptionRegionTool != null)
                            {
                                // Unlike incident rectangles, a day band runs from the day's first
                                // record to its last. A Saturday followed by a Sunday therefore
                                // gives two bands, split between the last Saturday record and the
                                // first Sunday record.
                                lDescriptionRegionTool.LowerBound = lPrevSensorData.CheckTime.ToOADate();
                                lDescriptionRegionTool = null;
                            }

                            switch (lSensorData.CheckTime.DayOfWeek)
                            {
                                case System.DayOfWeek.Saturday:
                                    lDescriptionRegionTool = new DescriptionRegionTool(lFirstActiveSeries);
                                    lDescriptionRegionTool.UpperBound = lSensorData.CheckTime.ToOADate();
                                    lDescriptionRegionTool.Text = Properties.Resources.SaturdayShort;
                                    lDescriptionRegionTool.LongText = Properties.Resources.Saturday;
                                    lSaturdayRectList.Add(lDescriptionRegionTool);
                                    break;
                                case System.DayOfWeek.Sunday:
                                    lDescriptionRegionTool = new DescriptionRegionTool(lFirstActiveSeries);
                                    lDescriptionRegionTool.UpperBound = lSensorData.CheckTime.ToOADate();
                                    lDescriptionRegionTool.Text = Properties.Resources.SundayShort;
                                    lDescriptionRegionTool.LongText = Properties.Resources.Sunday;
                                    lSundayRectList.Add(lDescriptionRegionTool);
                                    break;
                            }
                        }
                    }

                    // Updated on every pass, even when a flag is off, so the previous record is
                    // ready for both checks.
                    lPrevSensorData = lSensorData;
                    lIncidentInRow = false;
                }

                // Закрываем незаконченные выделения на последней записи.
                if (lRectangleRegionTool != null)
                {
                    // The last record closes any run still open. lPrevSensorData is non-null here,
                    // because an open tool means the loop ran at least once.
                    lRectangleRegionTool.LowerBound = lPrevSensorData.CheckTime.ToOADate();
                }

                if (lDescriptionRegionTool != null)
                {
                    lDescriptionRegionTool.LowerBound = lPrevSensorData.CheckTime.ToOADate();
                }
            }

            // Becomes true if any old region is removed or any new one is added, and only then is
            // the chart repainted.
            bool lConditionPerfom = false;

            /* Удалим старые выделения. */
            int lIndex = 0;

            // The index advances only when nothing is removed, because RemoveAt shifts the later
            // tools down.
            while (lIndex < m_Chart.Chart.Tools.Count)
            {
                if (m_Chart.Chart.Tools[lIndex] is RectangleRegionTool)
                {
                    m_Chart.Chart.Tools.RemoveAt(lIndex);
                    lConditionPerfom = true;
                }
                else
                {
                    lIndex++;
                }
            }

            lConditionPerfom |= lWarningRectList.Count + lErrorRectList.Count > 0;

            // Обновим значения таблицы.
            foreach (RectangleRegionTool lWarningRect in lWarningRectList)
            {
                lWarningRect.Brush = BrushWarnings;
                lWarningRect.DrawBehindSeries = true;
                lWarningRect.Pen.Color = System.Drawing.Color.Transparent;

                m_Chart.Chart.Tools.Add(lWarningRect);
            }

            foreach (RectangleRegionTool lErrorRect in lErrorRectList)
            {
                lErrorRect.Brush = BrushErrors;
                lErrorRect.DrawBehindSeries = true;
                lErrorRect.Pen.Color = System.Drawing.Color.Transparent;

                m_Chart.Chart.Tools.Add(lErrorRect);
            }

            lConditionPerfom |= lSaturdayRectList.Count + lSundayRectList.Count > 0;

            foreach (DescriptionRegionTool lSaturdayRect in lSaturdayRectList)
            {
                // Saturday and Sunday are 6 and 0 in DayOfWeek numbering.
                lSaturdayRect.Brush = BrushWeekday[6];
                lSaturdayRect.DrawBehindSeries = true;
                lSaturdayRect.Pen.Color = System.Drawing.Color.Transparent;

                m_Chart.Chart.Tools.Add(lSaturdayRect);
            }

            foreach (DescriptionRegionTool lSundayRect in lSundayRectList)
            {
                lSundayRect.Brush = BrushWeekday[0];
                lSundayRect.DrawBehindSeries = true;
                lSundayRect.Pen.Color = System.Drawing.Color.Transparent;

                m_Chart.Chart.Tools.Add(lSundayRect);
            }

            if (lConditionPerfom)
            {
                // Invalidate, Refresh and Update force an immediate repaint, so changed regions
                // show without waiting for the next paint cycle.
                m_Chart.Invalidate();
                m_Chart.Refresh();
                m_Chart.Update();
            }
        }

        ~TChartPresenter()
        {
            // The finalizer passes false, so only the disposed flag is set and the brushes are
            // left alone.
            Dispose(false);
        }

        #region IDisposable Members

        public void Dispose()
        {
            // Brushes are released here, and SuppressFinalize then skips the finalizer for this
            // object.
            Dispose(true);

            // Prevents garbage collector from Finalizing this object.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// A second call returns at once. Brushes are disposed, and their fields nulled, only when
        /// pDisposing is true.
        /// </summary>
        protected virtual void Dispose(bool pDisposing)
        {
            // Проверим, был ли уже вызван метод Dispose.
            if (this.m_Disposed)
            {
                return;
            }

            if (pDisposing)
            {
                // Очищаем управляемые ресурсы.
                if (m_BrushWarnings != null)
                {
                    m_BrushWarnings.Dispose();
                    m_BrushWarnings = null;
                }

                if (m_BrushErrors != null)
                {
                    m_BrushErrors.Dispose();
                    m_BrushErrors = null;
                }

                if (m_BrushWeekday != null)
                {
                    for(int i = 0; i < m_BrushWeekday.Length; i++)
                    {
                        if (m_BrushWeekday[i] != null)
                        {
                            m_BrushWeekday[i].Dispose();
                        }

                        // Each slot is cleared even if it was already null; the array itself stays
                        // in place.
                        m_BrushWeekday[i] = null;
                    }
                }
            }

            // Note disposing has been done.
            m_Disposed = true;
        }

        #endregion
    }
}
