/*
 * Base class for conditions that test one named property of sensor data against a configured
 * value. It holds the property name and the comparison value, caps each at its mapped column
 * length, and raises a change notification on every set. New instances default to the
 * event-description property and the Fail state name. IsModified extends the base check to these
 * two fields.
 */
using System;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.DataModel.Editors.Grid;
using NHibernate.Mapping.Attributes;
using System.ComponentModel;
using Cysaren.TemplateEngine;
using log4net;
using Cysaren.ServerSentinel.Core.Resources;
using Cysaren.DataModel.Service;
using System.Drawing.Design;
using System.ComponentModel.Design;
using Cysaren.DataModel.Utils;
using Cysaren.DataModel.Time;
using Cysaren.ExtensionMethods;

namespace Cysaren.DataModel.Conditions
{
    [JoinedSubclass(ExtendsType=typeof(Condition))]
    [Key(1, Column = "Condition_Id")]
    abstract public class ConditionSensorData : Condition
    {
        /// <summary>
        /// These are the names and template variables for the two properties; the first two match
        /// the strings passed to OnPropertyChanged.
        /// </summary>
        public const String cPropertyPropertyName = "PropertyName";
        public const String cPropertyValue = "Value";
        public const String cVariableConditionProperty = "%Condition.PropertyName%";
        public const String cVariableConditionValue = "%Condition.Value%";

        #region Properties

        #region PropertyName Property

        private string m_PropertyName;
        /// <summary>
        /// Gets or sets the name of the property to compare via the Operator to the Value specified.
        /// </summary>
        /// <value>The name of the property.</value>
        [Property(Length = 255)]
        [Description("The name of the property to compare via the Operator to the Value specified")]
        [Category("2 ConditionSensorData")]
        [Editor(typeof(PropertyNameChooser), typeof(UITypeEditor))]
        public virtual string PropertyName
        {
            get
            {
                return m_PropertyName;
            }
            set
            {
                // The value is truncated to the 255-character column length before it is stored,
                // and the notification follows the assignment so listeners see the new value.
                m_PropertyName = value.Truncate(255);
                OnPropertyChanged("PropertyName");
            }
        }

        #endregion

        #region Value Property

        private string m_Value;
        /// <summary>
        /// Gets or sets the value that is applied to the operator together with the value of the property contained in the SensorData instance.
        /// </summary>
        /// <value>The value.</value>
        [Property(Length = 1024, Column = "PropertyValue")]
        [Description("The value that is applied to the operator together with the value of the property contained in the SensorData instance.")]
        [Category("2 ConditionSensorData")]
        [TemplateEngineSource("Value", "Condition")]
        [TemplateEngineToolStripIcon("four16")]
        public virtual string Value
        {
            get
            {
                return m_Value;
            }
            set
            {
                // The value is capped at 1024 characters to fit the PropertyValue column this
                // property is mapped to.
                m_Value = value.Truncate(1024);
                OnPropertyChanged("Value");
            }
        }
        #endregion


        #endregion

        protected ConditionSensorData()
        {
            // The defaults go through the setters, so they are truncated and raise change
            // notifications like any later edit.
            PropertyName = EventType.cPropertyEventDescription;
            Value = ConditionEvaluateState.Fail.ToString();
        }

        /// <summary>
        /// Returns true at the first difference found. The string checks are ordinal and
        /// case-sensitive, so changing only the letter case of Value counts as a modification, even
        /// though the text operators compare without regard to case.
        /// </summary>
        public virtual bool IsModified(ConditionSensorData pOldCondition)
        {

            if (base.IsModified(pOldCondition))
            {
                return true;
            }

            if (!PropertyName.Equals(pOldCondition.PropertyName))
            {
                return true;
            }

            if (!Value.Equals(pOldCondition.Value))
            {
                return true;
            }
            
            return false;
        }
    }
}
