/*
 * NHibernate type that stores Conditions.ConditionOperator values as enum-name strings with length
 * 13.
 */
using NHibernate.Type;

namespace Cysaren.DataModel.Sensors
{
    public class SensorOperatorType : EnumStringType
    {
        #region constructor

        public SensorOperatorType ()
            : base( typeof(Conditions.ConditionOperator), 13 )
        {
        }

        #endregion
    }
}
