using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.Sensors;
using System;

namespace Cysaren.ServerSentinel.Model
{
    /// <summary>
    /// Class that hols information about a single filter expression
    /// </summary>
    public class SensorDataFilterObject
    {
        /// <summary>
        /// The ignore value
        /// </summary>
        private string m_Value;

        /// <summary>
        /// The propertyname to test
        /// </summary>
        private string m_Property;

        /// <summary>
        /// an enum to determine which operator to use for comparing
        /// </summary>
        private ConditionOperator m_Operator;

        /// <summary>
        /// A bool value to determin is the expression is active or not
        /// </summary>
        private bool m_Active;

        /// <summary>
        /// Valuetype of the comparing value
        /// </summary>
        private Type m_ValueType;

        private bool m_Suppress;


        /// <summary>
        /// Gets or Sets the value to compare against
        /// </summary>
        public string Value
        {
            get { return m_Value; }
            set { m_Value = value; }
        }
        /// <summary>
        /// Gets or sets the Property name of a Sensordata instance to compare against the ignore value
        /// </summary>
        public string Property
        {
            get { return m_Property; }
            set { m_Property = value; }
        }
        /// <summary>
        /// Gets or sets UsedOperator property value
        /// </summary>
        public virtual ConditionOperator Operator
        {
            get { return m_Operator; }
            set
            {
                if (m_Operator == value)
                    return;
                m_Operator = value;
            }
        }

        public bool Active
        {
            get { return m_Active; }
            set { m_Active = value; }
        }

        public Type ValueType
        {
            get { return m_ValueType; }
            set { m_ValueType = value; }
        }

        public bool Suppress
        {
            get { return m_Suppress; }
            set { m_Suppress = value; }
        }
    }
}
