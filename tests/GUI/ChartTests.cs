/*
 * Checks chart code of the GUI in three ways. A chart is built from file sensor data loaded
 * through NHibernate. A DescriptionRegionTool must draw nothing once the series has left its
 * range. The DateTimeInput used by the data filter takes a tick count and picks a display unit for
 * it. The database comes from a CoreDatabaseFixture shared by the class, and the WinForms
 * collection supplies the display.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Cysaren.DataModel;
using Cysaren.Forms;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.GUI.controls.Condition;
using Cysaren.ServerSentinel.GUI.Controls.ChartView;
using Cysaren.ServerSentinel.Model;
using Cysaren.Tests.Core;
using NHibernate;
using Steema.TeeChart;
using Xunit;

namespace Cysaren.Tests.GUI
{
    [Collection("WinForms")]
    public class ChartTests : IClassFixture<CoreDatabaseFixture>
    {
        /// <summary>
        /// xUnit creates one CoreDatabaseFixture for all tests in this class and hands it in
        /// through the constructor.
        /// </summary>
        private readonly CoreDatabaseFixture m_Fixture;

        public ChartTests(CoreDatabaseFixture pFixture)
        {
            m_Fixture = pFixture;
        }

        [Fact]
        public void ChartOfLoadedFileSensorDataHasALinePerNumber()
        {
            // File sensor data have a lazily loaded content: NHibernate loads them as a subclass of its own.
            var lSensor = new FileSensor { Name = "chart" };
            // The test relies on SensorData giving a second data object when it is read again
            // after being set to null, so two rows with different sizes and times are saved.
            var lFirst = (FileSensorData)lSensor.SensorData;
            lFirst.Size = 100;
            lFirst.CheckTime = DateTime.Now.AddMinutes(-1);
            lSensor.SensorData = null;
            var lLast = (FileSensorData)lSensor.SensorData;
            lLast.Size = 200;
            lLast.CheckTime = DateTime.Now;
            using (ISession lSession = m_Fixture.Instance.SessionFactory.OpenSession())
            using (ITransaction lTransaction = lSession.BeginTransaction())
            {
                lSession.Save(lSensor);
                lSession.Save(lFirst);
                lSession.Save(lLast);
                lTransaction.Commit();
            }

            CoreDatabaseFixture.SetUpModel();
            // Change events are suppressed while the model is filled by hand, and the sensor is
            // set as the data filter.
            ConfiguredObjects.Instance.SuppresChangeEvent = true;
            ConfiguredObjects.Instance.Sensors.Add(lSensor);
            ConfiguredObjects.Instance.SensorDataFilter = lSensor;
            // The rows are read back in a new session, ordered by CheckTime, so the collection
            // holds the objects NHibernate loaded rather than the ones built above.
            using (ISession lSession = m_Fixture.Instance.SessionFactory.OpenSession())
                foreach (SensorData lData in lSession.Query<SensorData>().Where(x => x.DataOrigin == lSensor).OrderBy(x => x.CheckTime))
                    ConfiguredObjects.Instance.SensorDataCollection.Add(lData);

            using (var vForm = new Form())
            {
                var vChart = new UserControlTChartComponent { Dock = DockStyle.Fill };
                vForm.Controls.Add(vChart);
                // The chart is refreshed once the form is on screen; the form then closes so that
                // ShowDialog returns.
                vForm.Shown += (s, e) => { vChart.RefreshChartView(null, null, 1000); vForm.Close(); };
                vForm.ShowDialog();

                // At least one of the chart's series must have a title beginning with "Size".
                Assert.Contains(MainWindowTests.Find<TChart>(vChart).Series.Cast<Steema.TeeChart.Styles.Series>(), x => x.Title.StartsWith("Size", StringComparison.Ordinal));
            }
        }

        [Fact]
        public void WeekendRegionLeftByTheSeriesDrawsNoTextAtItsOldPlace()
        {
            var lSaturday = new DateTime(2024, 6, 1);
            using (var vChart = new TChart { Width = 600, Height = 300 })
            {
                var vLine = new Steema.TeeChart.Styles.Line();
                vChart.Series.Add(vLine);
                // Four points run from the day before lSaturday to two days after it, so the first
                // drawing has the one-day region inside the series.
                for (int i = 0; i < 4; i++)
                    vLine.Add(lSaturday.AddDays(i - 1), i);
                var vTool = new DescriptionRegionTool(vLine) { Text = "Sat", LongText = "Saturday", LowerBound = lSaturday.ToOADate(), UpperBound = lSaturday.AddDays(1).ToOADate() };
                vChart.Tools.Add(vTool);
                DrawChart(vChart);

                // the series now holds the next week only: the region is outside it and is not drawn
                vLine.Clear();
                for (int i = 0; i < 4; i++)
                    vLine.Add(lSaturday.AddDays(i + 6), i);
                // The points now run from six to nine days after lSaturday, entirely outside the
                // region.
                byte[] lWithRegion = DrawChart(vChart);
                vChart.Tools.Remove(vTool);
                // Identical bytes with and without the tool show that it drew nothing, not even
                // text left at its earlier place.
                Assert.Equal(DrawChart(vChart), lWithRegion);
            }
        }

        /// <summary>
        /// Renders the chart to a bitmap and returns its bytes, so two drawings can be compared
        /// exactly.
        /// </summary>
        private static byte[] DrawChart(TChart pChart)
        {
            using (var vStream = new MemoryStream())
            {
                pChart.Export.Image.Bitmap.Save(vStream);
                return vStream.ToArray();
            }
        }

        [Fact]
        public void TimeInputOfTheDataFilterShowsTheUnitOfItsValue()
        {
            using (var vInput = new DateTimeInput())
            {
                // Text takes a tick count. Five minutes must select Minutes in the unit box, and
                // Value must give the same ticks back.
                vInput.Text = TimeSpan.FromMinutes(5).Ticks.ToString();
                Assert.Equal(TimeSpanUnit.Minutes, MainWindowTests.Find<EnumComboBox>(vInput).SelectedEnum);
                Assert.Equal(TimeSpan.FromMinutes(5).Ticks.ToString(), vInput.Value);
            }
        }

        [Fact]
        public void TimeInputKeepsADurationLongerThanItsNextUnit()
        {
            using (var vInput = new DateTimeInput())
            {
                // 25 hours is more than one day, yet Value must still return the exact tick count
                // rather than whole days.
                vInput.Text = TimeSpan.FromHours(25).Ticks.ToString();
                Assert.Equal(TimeSpan.FromHours(25).Ticks.ToString(), vInput.Value);
            }
        }
    }
}
