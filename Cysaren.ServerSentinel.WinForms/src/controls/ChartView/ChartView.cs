/*
 * Turns sensor data objects into chart lines. SetupSeries clears the chart and creates one line
 * per numeric property of the sensor type. It also registers an empty FormattingChartData for each
 * of those properties in the shared ChartViewHelper.UnitFormatterDictionary. CalculateMaxValue
 * scans a batch of sensor data for each property's largest value, lets the property's converter
 * pick a unit for it, and writes that unit into the line titles. AddChartData reads each property
 * from one sensor data item, scales it with the unit index chosen earlier, and appends the point
 * at the item's check time. SetupSeries has to run before the other two because they index the
 * series array and the dictionary it builds, while BaseChartPresenter only holds display flags and
 * a color palette.
 */
namespace Cysaren.ServerSentinel.GUI.Controls.ChartView
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Reflection;

    using Cysaren.DataModel.Sensors;
    using Cysaren.DataModel.Utils;
    using Cysaren.ExtensionMethods;
    using Cysaren.ServerSentinel.Core.Sensors;
    using Cysaren.ServerSentinel.Core.Utils;
    using Cysaren.Utils;
    using Cysaren.DataModel.Attributes;

    #endregion

    /// <summary>
    /// Class used to describe the unit formatting of properties, the index is
    /// used for related properties. For instance if bytes are used the bigest bytes
    /// factor should be used.<br />
    /// MB for memory<br />
    /// KB for the connections<br />
    /// and so on.
    /// </summary>
    public class FormattingChartData
    {
        /// <summary>
        /// Largest value seen for the property; it starts at 0, so data that is all negative leaves
        /// it at 0.
        /// </summary>
        public double MaxValue { get; set; }
        /// <summary>
        /// Unit index the converter returned for MaxValue, later passed to GetFormattedValue so
        /// every point of the property uses the same scale; it is 0 until CalculateMaxValue sets
        /// it.
        /// </summary>
        public int Index { get; set; }
        /// <summary>
        /// Unit text from the converter; when empty or null the line title gets no unit suffix.
        /// </summary>
        public string Unit { get; set; }
    }

    /// <summary>
    /// This is the base class which does the implementation how the sensor data
    /// has to be converted in the corresonding chart series.
    /// </summary>
    /// <typeparam name="LINE">Type of the line manager which should be used.</typeparam>
    /// <typeparam name="CHART">Type of the chart manager which should be used.</typeparam>
    public class SensorDataChartContentFactoryChartBase<LINE, CHART> : SensorDataItemFactory 
        where LINE : IFormattedLine, new()
        where CHART : IDisplayChart
    {
        #region implementation variables

        /// <summary>
        /// Sized to PropertyListNumeric but filled in order of numeric properties only, so when
        /// properties are skipped the trailing slots stay null, which is why the loops over it skip
        /// null lines.
        /// </summary>
        private LINE[] m_Series;

        #endregion

        #region implementation properties

        /// <summary>
        /// Gets the series for charting.
        /// </summary>
        public LINE[] Series
        {
            get
            {
                return m_Series;
            }
        }

        #endregion
        
        #region constructors and destructors

        /// <summary>
        /// Constructor of the class.
        /// </summary>
        /// <param name="pSensorDataType">Type of the sensor data which should be used.</param>
        public SensorDataChartContentFactoryChartBase(Type pSensorDataType) :
            base(pSensorDataType)
        {
            
        }

        #endregion

        #region helper classes

        /// <summary>
        /// Helper function to calcualte the maximum value for each
        /// property, this is important to get the correct formatting
        /// for the different properties.
        /// </summary>
        /// <param name="pArray">Sensor data array which should be checked.</param>
        public void CalculateMaxValue(SensorData[] pArray)
        {
            // Once a TargetException sets this it is never reset, so every later object and
            // property is read by name lookup on the object's own runtime type instead of through
            // the factory's PropertyInfo.
            bool lException = false;
            foreach (PropertyInfo lProperty in PropertyListNumeric)
            {
                foreach (SensorData lSensorDataObj in pArray)
                {
                    try
                    {
                        if (lException)
                        {
                            PropertyInfo lObjProperty = lSensorDataObj.GetType().GetProperty(lProperty.Name);
                            if (lObjProperty == null)
                            {
                                continue;
                            }

                            double lPropertyValueAsDouble = 0;
                            if (double.TryParse(Convert.ToString(lObjProperty.GetValue(lSensorDataObj, null)), out lPropertyValueAsDouble))
                            {
                                if (ChartViewHelper.UnitFormatterDictionary[lProperty].MaxValue < lPropertyValueAsDouble)
                                {
                                    ChartViewHelper.UnitFormatterDictionary[lProperty].MaxValue = lPropertyValueAsDouble;
                                }
                            }
                        }
                        else
                        {
                            if (!lProperty.PropertyType.IsNumeric())
                            {
                                continue;
                            }

                            double lPropertyValueAsDouble = 0;
                            // The value goes through text and is parsed to double; for values 512
                            // and 2048 MaxValue ends at 2048. The dictionary key must have been
                            // added by SetupSeries, otherwise the indexer throws.
                            if (double.TryParse(Convert.ToString(lProperty.GetValue(lSensorDataObj, null)), out lPropertyValueAsDouble))
                            {
                                if (ChartViewHelper.UnitFormatterDictionary[lProperty].MaxValue < lPropertyValueAsDouble)
                                {
                                    ChartViewHelper.UnitFormatterDictionary[lProperty].MaxValue = lPropertyValueAsDouble;
                                }
                            }
                        }
                    }
                    catch (TargetException)
                    {
                        // GetValue throws TargetException when the object is not an instance of
                        // the property's declaring type, so the value is read through a property
                        // of the same name on the object instead, and objects without one are
                        // skipped.
                        lException = true;

                        PropertyInfo lObjProperty = lSensorDataObj.GetType().GetProperty(lProperty.Name);
                        if (lObjProperty == null)
                        {
                            continue;
                        }

                        double lPropertyValueAsDouble = 0;
                        if (double.TryParse(Convert.ToString(lObjProperty.GetValue(lSensorDataObj, null)), out lPropertyValueAsDouble))
                        {
                            if (ChartViewHelper.UnitFormatterDictionary[lProperty].MaxValue < lPropertyValueAsDouble)
                            {
                                ChartViewHelper.UnitFormatterDictionary[lProperty].MaxValue = lPropertyValueAsDouble;
                            }
                        }
                    }
                }
            }

            // Only the Unit and Index fields of existing entries change, so the dictionary itself
            // is not modified while it is being enumerated.
            foreach (var lUnitDiv in ChartViewHelper.UnitFormatterDictionary)
            {
                // With pOnlyValue true the maximum itself is handed to the converter, and index -1
                // lets the converter choose the unit that fits it; the returned Index then fixes
                // the scale used by AddChartData.
                FormattedObject lFormatedObject = GetFormattedValue(lUnitDiv.Key, lUnitDiv.Value.MaxValue, -1, true);
                ChartViewHelper.UnitFormatterDictionary[lUnitDiv.Key].Unit = lFormatedObject.UnitString;
                lUnitDiv.Value.Index = lFormatedObject.Index;
            }

            // Series is null until SetupSeries has run, and this loop would then throw.
            foreach (LINE lLine in Series)
            {
                if (lLine == null)
                {
                    continue;
                }

                if (string.IsNullOrEmpty(ChartViewHelper.UnitFormatterDictionary[lLine.PropertyInfo].Unit))
                {
                    lLine.Title = ResourceHelper.GetDisplayName(lLine.PropertyInfo);
                    continue;
                }

                // For a display name Memory and unit MB the title becomes Memory(MB).
                lLine.Title = ResourceHelper.GetDisplayName(lLine.PropertyInfo) + "(" +
                             ChartViewHelper.UnitFormatterDictionary[lLine.PropertyInfo].Unit + ")";
            }
        }

        /// <summary>
        /// This is the setup function to build up the utilisation dictionary
        /// and prepare the chart for displaying the sensor data.
        /// </summary>
        /// <param name="pTChart">T-Chart which is the data provider for the series.</param>
        public virtual void SetupSeries(CHART pTChart)
        {
            // A null chart is rejected before any state is reset.
            if (pTChart == null)
            {
                throw new InvalidOperationException();
            }

            pTChart.Clear();
            m_Series = new LINE[PropertyListNumeric.Count];
            // The dictionary is static state on ChartViewHelper shared by every factory instance;
            // replacing it drops maxima and units from any earlier setup.
            ChartViewHelper.UnitFormatterDictionary = new Dictionary<PropertyInfo, FormattingChartData>();

            int lCount = -1;
            int lSeriesNum = -1;

            foreach (PropertyInfo lProperty in PropertyListNumeric)
            {
                lCount++;

                // This filter must stay the same here and in AddChartData, because both derive the
                // slot index lSeriesNum by counting only the properties that pass it.
                if (!lProperty.PropertyType.IsNumeric())
                {
                    continue;
                }

                lSeriesNum++;

                if (!ChartViewHelper.UnitFormatterDictionary.ContainsKey(lProperty))
                {
                    ChartViewHelper.UnitFormatterDictionary.Add(lProperty, new FormattingChartData());
                }

                LINE lLineInfo;
                // For a reference type default(LINE) is null, so a new instance is built; for a
                // value type the zeroed default is used and filled in.
                if (default(LINE) != null)
                {
                    lLineInfo = default(LINE);
                }
                else
                {
                    lLineInfo = new LINE();
                }

                lLineInfo.PropertyInformation = ResourceHelper.GetDisplayName(lProperty);
                lLineInfo.FormatString = CysarenOptionsAttribute.GetFormatting(lProperty);

                lLineInfo.PropertyInfo = lProperty;
                lLineInfo.Title = lLineInfo.PropertyInformation;

                // Points are later added against the sensor item's CheckTime, so each line is
                // flagged as time based.
                lLineInfo.IsDateTime = true;

                m_Series[lSeriesNum] = lLineInfo;

                pTChart.AddLine(lLineInfo);
            }
        }

        /// <summary>
        /// This function add a new sensor data item to the series.
        /// </summary>
        /// <param name="pTChart">T-Chart which is the data provider for the series.</param>
        /// <param name="pSensorData">Sensor data item which containes the data which should be charted.</param>
        public virtual void AddChartData(CHART pTChart, SensorData pSensorData)
        {
            int lCount = -1;
            int lSeriesNum = -1;

            foreach (PropertyInfo lProperty in PropertyListNumeric)
            {
                lCount++;

                if (!lProperty.PropertyType.IsNumeric())
                {
                    continue;
                }

                lSeriesNum++;

                LINE lLineInfo = Series[lSeriesNum];
                if (lLineInfo == null)
                {
                    continue;
                }

                // A failure for one property is swallowed so the remaining properties of the same
                // item are still charted.
                try
                {
                    object lObj = null;
                    // pOnlyValue false makes the property be read from pSensorData and scaled with
                    // the index chosen by CalculateMaxValue; without that call the index is 0, the
                    // FormattingChartData default.
                    FormattedObject lFormatted = GetFormattedValue(lProperty, pSensorData, ChartViewHelper.UnitFormatterDictionary[lProperty].Index, false);

                    double lDouble = 0;
                    try
                    {
                        // The formatted value is text, so it is parsed back to a double with the
                        // current culture.
                        lDouble = Convert.ToDouble(lFormatted.Value, CultureInfo.CurrentCulture);
                        lObj = lDouble;
                    }
                    catch (OverflowException)
                    {
                        // Text equal to double.MinValue or double.MaxValue in the current culture
                        // becomes NaN, so such values are not plotted.
                        if (lFormatted.Value.Equals(double.MinValue.ToString(CultureInfo.CurrentCulture)) ||
                            lFormatted.Value.Equals(double.MaxValue.ToString(CultureInfo.CurrentCulture)))
                        {
                            lObj = double.NaN;
                        }
                    }
                    catch (Exception)
                    {
                        // Any other parse failure, such as the empty text GetFormattedValue
                        // returns on failure, also becomes NaN.
                        lObj = double.NaN;
                    }

                    double lValue = lObj.DispatchTypeToDouble();

                    // NaN and infinite values are dropped so each line only receives finite
                    // points.
                    if (double.IsNaN(lValue))
                    {
                        continue;
                    }

                    if (double.IsInfinity(lValue))
                    {
                        continue;
                    }

                    lLineInfo.AddData(pSensorData.CheckTime, lValue);
                }
                catch (Exception)
                {
                }
            }
        }

        #endregion

        #region virtual helper functions

        /// <summary>
        /// Helper function to get the formatted values of an property
        /// and the bound object.
        /// </summary>
        /// <param name="pProperty">Property of which the formatted value to be retreived.</param>
        /// <param name="pObject">Object of which the value should be retreived.</param>
        /// <param name="pUnitIndex">Index of the unit which defines the scale.</param>
        /// <param name="pOnlyValue">True if the raw value and not the formatted value should be returned.</param>
        public FormattedObject GetFormattedValue(PropertyInfo pProperty, object pObject, int pUnitIndex, bool pOnlyValue)
        {
            try
            {
                // A converter is used only when the property carries a TypeConverterAttribute
                // whose type is a BaseFormattedTypeConverter and the property is visible for
                // charts; otherwise the fallback below returns plain ToString text with no unit.
                TypeConverterAttribute converterAttribute = ReflectionUtils.GetAttribute<TypeConverterAttribute>(pProperty, true);
                if (converterAttribute != null)
                {
                    BaseFormattedTypeConverter converter = Activator.CreateInstance(Type.GetType(converterAttribute.ConverterTypeName)) as BaseFormattedTypeConverter;
                    if (converter != null && VisibilityAttribute.CheckForVisibility(pProperty, Visibility.Chart))
                    {
                        // With pOnlyValue set, pObject is already the value to format, as in
                        // CalculateMaxValue; otherwise it is the sensor object the property is
                        // read from.
                        if (pOnlyValue)
                        {
                            // -1 lets the converter pick the unit; any other index forces that
                            // unit's scale.
                            if (pUnitIndex == -1)
                            {
                                return converter.FormatObject(pObject);
                            }
                            else
                            {
                                return converter.FormatObject(pObject, pUnitIndex);
                            }
                        }
                        else
                        {
                            if (pUnitIndex == -1)
                            {
                                return converter.FormatObject(pProperty.GetValue(pObject, null));
                            }
                            else
                            {
                                return converter.FormatObject(pProperty.GetValue(pObject, null), pUnitIndex);
                            }
                        }
                    }
                }

                if (pOnlyValue)
                {
                    return new FormattedObject(pObject.ToString(), null);
                }

                // The direct read is used only when the object's runtime type is exactly the
                // declaring type; for any other type the property is looked up by name, as in
                // CalculateMaxValue.
                if (pProperty.DeclaringType.Equals(pObject.GetType()))
                {
                    return new FormattedObject(pProperty.GetValue(pObject, null).ToString(), null);
                }

                PropertyInfo lPropInfo = pObject.GetType().GetProperty(pProperty.Name);
                if (lPropInfo != null)
                {
                    return new FormattedObject(lPropInfo.GetValue(pObject, null).ToString(), null);
                }

                // When the object has no property of that name the result is empty text, which
                // AddChartData turns into NaN and skips.
                return new FormattedObject(string.Empty, null);
            }
            catch (NullReferenceException)
            {
                // Covers, for example, a null property value or a null pObject whose ToString or
                // GetType fails, returning empty text.
                return new FormattedObject(string.Empty, null);
            }
        }

        #endregion
    }

    /// <summary>
    /// Holds the display options a chart view reads: which weekend days are shown, whether error
    /// regions and a zero minimum are shown, which series are active, and a fixed color palette.
    /// </summary>
    public class BaseChartPresenter
    {
        private bool m_ShowSaturdays;
        private bool m_ShowSundays;
        /// <summary>
        /// Error regions are shown by default; the other flags start false.
        /// </summary>
        private bool m_ShowErrorRegions = true;
        private bool m_ShowZeroAsMinimum;

        /// <summary>
        /// Fixed palette of seven colors shared by the presenter and its derived classes.
        /// </summary>
        protected static readonly System.Drawing.Color[] m_Colors = new System.Drawing.Color[] {
            System.Drawing.Color.Purple, 
            System.Drawing.Color.Green, 
            System.Drawing.Color.IndianRed,
            System.Drawing.Color.Lavender, 
            System.Drawing.Color.MediumOrchid,
            System.Drawing.Color.LightCoral,
            System.Drawing.Color.MidnightBlue,
        };


        public bool ShowSaturdays
        {
            get { return m_ShowSaturdays; }
            set { m_ShowSaturdays = value; }
        }

        public bool ShowSundays
        {
            get { return m_ShowSundays; }
            set { m_ShowSundays = value; }
        }

        /// <summary>
        /// Reads true only when both days are shown, so Saturday on and Sunday off reads false;
        /// setting it sets both days to the same value.
        /// </summary>
        public bool ShowWeekends
        {
            get
            {
                if (!ShowSundays)
                {
                    return false;
                }

                return ShowSaturdays;
            }
            set { ShowSaturdays = ShowSundays = value; }
        }

        public bool ShowErrorRegions
        {
            get { return m_ShowErrorRegions; }
            set
            {
                if (m_ShowErrorRegions != value)
                m_ShowErrorRegions = value;
            }
        }

        public bool ShowZeroAsMinimum
        {
            get { return m_ShowZeroAsMinimum; }
            set { m_ShowZeroAsMinimum = value; }
        }

        /// <summary>
        /// Has no initializer, so it stays null until a caller assigns it.
        /// </summary>
        public bool[] ActiveSeries
        {
            get; set;
        }
    }
}
