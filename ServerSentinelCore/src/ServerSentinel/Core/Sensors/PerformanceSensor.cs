/*
 * Reads one performance counter, identified by category, counter, instance and machine, through
 * PerformanceCounterWrapper.QueryData, and stores the value in its PerformanceCounterSensorData. A
 * null reading gives a WARNING result, an InvalidOperationException gives an ERROR result carrying
 * the exception, and a value gives OK. The machine name doubles as the sensor's target. The
 * default condition fires when a checked property is not equal to OK and is tied to the default
 * mail action.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Xml.Serialization;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.Sensors;
using Cysaren.ServerSentinel.Core.Configuration;
using NHibernate.Mapping.Attributes;
using Cysaren.ServerSentinel.Core.Group;
using Cysaren.TemplateEngine;

namespace Cysaren.ServerSentinel.Core.Sensors
{
    [Serializable]
    [SensorEditor(typeof(Sensorcontrols.EditSensorPerformanceCounter))]
    [SentinelObject(Group = SensorGroupEnum.OperatingSystem, HelpUrl = "Sensors_PerformanceCounterSensor.html")]
    [JoinedSubclass(0, ExtendsType = typeof(Sensor))]
    [Key(1, Column = "Sensor_Id")]
    public class PerformanceSensor : Sensor
    {
        #region Consts

        /// <summary>
        /// Names under which the four counter properties are exposed to the template engine.
        /// </summary>
        private const string cCounterName = "CounterName";
        private const string cCategoryName = "CategoryName";
        private const string cMachineName = "MachineName";
        private const string cInstanceName = "InstanceName";

        #endregion

        #region Fields

        private string m_CategoryName;
        private string m_CounterName;
        private string m_InstanceName;
        private string m_MachineName;

        #endregion

        #region Properties

        [ImportantProperty]
        [Property]
        [TemplateEngineSource(cCategoryName, Cysaren.TemplateEngine.SourceEnum.Sensor)]
        public virtual string CategoryName
        {
            get { return this.m_CategoryName; }
            set { this.m_CategoryName = value; }
        }

        [ImportantProperty]
        [Property]
        [TemplateEngineSource(cCounterName, Cysaren.TemplateEngine.SourceEnum.Sensor)]
        public virtual string CounterName
        {
            get { return this.m_CounterName; }
            set { this.m_CounterName = value; }
        }

        [ImportantProperty]
        [Property]
        [TemplateEngineSource(cInstanceName, Cysaren.TemplateEngine.SourceEnum.Sensor)]
        public virtual string InstanceName
        {
            get { return this.m_InstanceName; }
            set { this.m_InstanceName = value; }
        }

        [ImportantProperty]
        [Property]
        [TemplateEngineSource(cMachineName, Cysaren.TemplateEngine.SourceEnum.Sensor)]
        public virtual string MachineName
        {
            get { return this.m_MachineName; }
            set { this.m_MachineName = value; }
        }

        [Browsable(false)]
        public virtual PerformanceCounterSensorData PerformanceCounterSensorData
        {
            // A direct cast, so a SensorData of another type throws rather than yielding null.
            get { return (PerformanceCounterSensorData)this.SensorData; }
        }

        #endregion

        #region Methods
        [XmlIgnore]
        public override System.Collections.Generic.IEnumerable<string> SettingsHints
        {
            get
            {
                // This sensor offers no settings hints.
                return new string[] { };
            }
        }

        public override string Target
        {
            get
            {
                return this.MachineName;
            }
        }

        public override CheckResult Check()
        {
            float? lResult;
            CheckResult result;

            try
            {
                // The reading is assigned inside the condition and tested for null in one step.
                if ((lResult = PerformanceCounterWrapper.QueryData(this.CategoryName, this.CounterName, this.InstanceName, this.MachineName)) == null)
                    result = new CheckResult("<unreadable>", SensorStatus.WARNING);
                else
                {
                    // Only a successful reading updates Result; after a warning or error the
                    // earlier value stays.
                    this.PerformanceCounterSensorData.Result = lResult.Value;

                    result = new CheckResult(SensorStatus.OK);
                }
            }
            catch(InvalidOperationException e)
            {
                // Only InvalidOperationException is turned into a result; other exceptions leave
                // Check.
                result = new CheckResult(e.Message, e, SensorStatus.ERROR);
            }

            return result;
        }

        public override Condition CreateDefaultCondition()
        {
            ConditionRelation resultCondition = new ConditionRelation();

            resultCondition.Name = Condition.DefaultConditionName;
            // The description is filled with the sensor name and the runtime type name, so a
            // subclass shows its own type.
            resultCondition.Description = string.Format(CultureInfo.CurrentCulture, Condition.DefaultConditionDescription, this.Name, GetType().Name);
            resultCondition.PropertyName = "<unreadable>";
            resultCondition.Operator = ConditionOperator.NOT_EQUAL;
            // The status is compared as its text, "OK", so any other status makes the condition
            // true.
            resultCondition.Value = SensorStatus.OK.ToString();
            resultCondition.AssociatedActions.Add(DefaultConfiguration.DefaultMailAction);

            return resultCondition;
        }

        public override SensorData CreateSensorData()
        {
            // Supplies the data type that PerformanceCounterSensorData casts to.
            return new PerformanceCounterSensorData();
        }

        #endregion
    }
}
