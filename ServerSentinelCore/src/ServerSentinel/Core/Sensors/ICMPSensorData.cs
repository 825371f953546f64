/*
 * Stores the results of one ping series: round-trip timing statistics and the counts of answered
 * and lost packets. It is persisted through NHibernate as a union subclass of NetworkSensorData,
 * keyed by the NetworkSensorData_Id column. The mapped values are plain fields filled in from
 * outside this class. NumPackages and LostPackagesPercentage carry no [Property] mapping and are
 * recomputed on every read from the two packet counts. MinimumTime and MaximumTime each have a
 * hidden Display string that shows a not-available text for -1.
 */
using System.ComponentModel;
using System.Globalization;

using Cysaren.ServerSentinel.Core.Converter;
using Cysaren.DataModel;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Database;
using Cysaren.DataModel.ListView;
using Cysaren.TemplateEngine;
using Cysaren.Utils;

using NHibernate.Mapping.Attributes;

namespace Cysaren.ServerSentinel.Core.Sensors
{
    /// <summary>
    /// Holds all the <b>ICMP</b> sensors results.
    /// </summary>
    /// <seealso cref="NetworkSensorData"/>
    [UnionSubclass(0, ExtendsType = typeof(NetworkSensorData))]
    [Key(1, Column = "NetworkSensorData_Id")]
    public class ICMPSensorData : NetworkSensorData
    {
        #region Declarations

        /// <summary>
        /// Each property name is used as a key for its localized display name, for its description
        /// (the key plus "_Description") and for its template engine source, so renaming a property
        /// means changing its constant as well.
        /// </summary>
        internal const string cPropertyAverageTime = "AverageTime";
        internal const string cPropertyStandardDeviation = "StandardDeviation";
        internal const string cPropertyMinimumTime = "MinimumTime";
        internal const string cPropertyMaximumTime = "MaximumTime";
        internal const string cPropertyAnswerPackages = "AnswerPackages";
        internal const string cPropertyLostPackages = "LostPackages";
        internal const string cPropertyNumPackages = "NumPackages";
        internal const string cPropertyLostPackagesPercentage = "LostPackagesPercentage";

        #endregion
        #region Members

        /// <summary>
        /// The average and the standard deviation are doubles, while the minimum and maximum below
        /// are whole milliseconds stored as int.
        /// </summary>
        private double m_AverageTime;
        private double m_StandardDeviationTime;
        /// <summary>
        /// A value of -1 in either field is shown as the not-available resource text by the
        /// matching Display property.
        /// </summary>
        private int m_MinimumTime;
        private int m_MaximumTime;
        /// <summary>
        /// The two counts are the only inputs to the derived totals: 3 answered and 1 lost give
        /// NumPackages 4 and LostPackagesPercentage 100.0 * 1 / 4 = 25.0. With both counts at zero
        /// the percentage is 0.0 instead of a division by zero.
        /// </summary>
        private int m_AnswerPackages;
        private int m_LostPackages;

        #endregion
        #region Properties

        /// <summary>
        /// Obtains the average time in (ms) to answer the ping.
        /// </summary>
        [LocalizedDisplayName(typeof(ICMPSensorData), cPropertyAverageTime)]
        [LocalizedDescription(typeof(ICMPSensorData), cPropertyAverageTime + "_Description")]
        [ListViewDisplay(typeof(AverageTimeDefinition))]
        [TypeConverter(typeof(TimeUnitConverter))]
        [TemplateEngineToolStripIcon("book16")]
        [TemplateEngineSource(typeof(ICMPSensorData), cPropertyAverageTime, "SensorData")]
        [Validation(Minimum = "0")]
        [Property]
        [ReadOnly(true)]
        public virtual double AverageTime { get { return m_AverageTime; } set { m_AverageTime = value; } }

        /// <summary>
        /// Obtains the standard deviation of the ping answers.
        /// </summary>
        [LocalizedDisplayName(typeof(ICMPSensorData), cPropertyStandardDeviation)]
        [LocalizedDescription(typeof(ICMPSensorData), cPropertyStandardDeviation + "_Description")]
        [ListViewDisplay(typeof(StandardDeviationDefinition))]
        [TypeConverter(typeof(TimeUnitConverter))]
        [TemplateEngineToolStripIcon("book16")]
        [TemplateEngineSource(typeof(ICMPSensorData), cPropertyStandardDeviation, "SensorData")]
        [Validation(Minimum = "0")]
        [Property]
        [ReadOnly(true)]
        public virtual double StandardDeviation { get { return m_StandardDeviationTime; } set { m_StandardDeviationTime = value; } }

        /// <summary>
        /// Obtains the minimum time in (ms) to answer the ping.
        /// </summary>
        [LocalizedDisplayName(typeof(ICMPSensorData), cPropertyMinimumTime)]
        [LocalizedDescription(typeof(ICMPSensorData), cPropertyMinimumTime + "_Description")]
        [ListViewDisplay(typeof(MinimumTimeDefiniton))]
        [TypeConverter(typeof(FormattedPingTimeTypeConverter))]
        [TemplateEngineToolStripIcon("book16")]
        [TemplateEngineSource(typeof(ICMPSensorData), cPropertyMinimumTime, "SensorData")]
        [Property]
        [Validation(Minimum = "0")]
        [ReadOnly(true)]
        public virtual int MinimumTime { get { return m_MinimumTime; } set { m_MinimumTime = value; } }

        /// <summary>
        /// Hidden from property grids and from views. It maps -1 to Sensor_ResultNotAvailable and
        /// formats any other value in the current culture, so 12 becomes "12".
        /// </summary>
        [Browsable(false)]
        [Visibility(Visibility.None)]
        public virtual string MinimumTimeDisplay { get { return MinimumTime == -1 ? Properties.Resources.Sensor_ResultNotAvailable : MinimumTime.ToString(CultureInfo.CurrentCulture); } }

        /// <summary>
        /// Obtains the maximum time in (ms) to answer the ping.
        /// </summary>
        [LocalizedDisplayName(typeof(ICMPSensorData), cPropertyMaximumTime)]
        [LocalizedDescription(typeof(ICMPSensorData), cPropertyMaximumTime + "_Description")]
        [ListViewDisplay(typeof(MaximumTimeDefinition))]
        [TypeConverter(typeof(FormattedPingTimeTypeConverter))]
        [TemplateEngineToolStripIcon("book16")]
        [TemplateEngineSource(typeof(ICMPSensorData), cPropertyMaximumTime, "SensorData")]
        [Property]
        [Validation(Minimum = "0")]
        [ReadOnly(true)]
        public virtual int MaximumTime { get { return m_MaximumTime; } set { m_MaximumTime = value; } }

        /// <summary>
        /// This mirrors MinimumTimeDisplay for the maximum, with the same -1 rule and the same
        /// current-culture formatting.
        /// </summary>
        [Browsable(false)]
        [Visibility(Visibility.None)]
        public virtual string MaximumTimeDisplay { get { return MaximumTime == -1 ? Properties.Resources.Sensor_ResultNotAvailable : MaximumTime.ToString(CultureInfo.CurrentCulture); } }

        /// <summary>
        /// Obtains the number of answered ICMP packages.
        /// </summary>
        [LocalizedDisplayName(typeof(ICMPSensorData), cPropertyAnswerPackages)]
        [LocalizedDescription(typeof(ICMPSensorData), cPropertyAnswerPackages + "_Description")]
        [ListViewDisplay(typeof(AnswerPackagesDefinition))]
        [TemplateEngineToolStripIcon("book16")]
        [TemplateEngineSource(typeof(ICMPSensorData), cPropertyAnswerPackages, "SensorData")]
        [Property]
        [Validation(Minimum = "0")]
        [ReadOnly(true)]
        public virtual int AnswerPackages { get { return m_AnswerPackages; } set { m_AnswerPackages = value; } }

        /// <summary>
        /// Obtains the number of lost (no asnwer) ICMP packages.
        /// </summary>
        [LocalizedDisplayName(typeof(ICMPSensorData), cPropertyLostPackages)]
        [LocalizedDescription(typeof(ICMPSensorData), cPropertyLostPackages + "_Description")]
        [ListViewDisplay(typeof(LostPackagesDefinition))]
        [Validation(Minimum = "0")]
        [TemplateEngineToolStripIcon("book16")]
        [TemplateEngineSource(typeof(ICMPSensorData), cPropertyLostPackages, "SensorData")]
        [Property]
        [ReadOnly(true)]
        public virtual int LostPackages { get { return m_LostPackages; } set { m_LostPackages = value; } }

        /// <summary>
        /// Obtains the total number of ICMP packages (<c>AnswerPackages + LostPackages</c>).
        /// </summary>
        [LocalizedDisplayName(typeof(ICMPSensorData), cPropertyNumPackages)]
        [LocalizedDescription(typeof(ICMPSensorData), cPropertyNumPackages + "_Description")]
        [ListViewDisplay(typeof(NumPackagesDefinition))]
        [Validation(Minimum = "0")]
        [TemplateEngineToolStripIcon("book16")]
        [TemplateEngineSource(typeof(ICMPSensorData), cPropertyNumPackages, "SensorData")]
        public virtual int NumPackages { get { return AnswerPackages + LostPackages; } }

        /// <summary>
        /// Obtains the percentage of lost packages.
        /// </summary>
        [LocalizedDisplayName(typeof(ICMPSensorData), cPropertyLostPackagesPercentage)]
        [LocalizedDescription(typeof(ICMPSensorData), cPropertyLostPackagesPercentage + "_Description")]
        [ListViewDisplay(typeof(LostPackagesPercentageDefinition))]
        [TypeConverter(typeof(TypeConverterPercentage))]
        [TemplateEngineToolStripIcon("book16")]
        [TemplateEngineSource(typeof(ICMPSensorData), cPropertyLostPackagesPercentage, "SensorData")]
        public virtual double LostPackagesPercentage { get { return NumPackages == 0 ? 0.0 : (100.0 * LostPackages) / NumPackages; } }

        #endregion
    }
}
