/*
 * NHibernate type that stores SensorStatus values as their names, with length 7.
 */
using NHibernate.Type;

namespace Cysaren.DataModel.Sensors
{
    public class SensorStatusType : EnumStringType
    {
        #region constructor

        public SensorStatusType ()
            :base(typeof(SensorStatus), 7)
        {
        }

        #endregion
    }
}
