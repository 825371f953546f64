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

        // the spellings of SensorStatus share their values: store the first one, which fits the column
        public override object GetValue(object code)
        {
            switch ((SensorStatus)code)
            {
                case SensorStatus.OK: return nameof(SensorStatus.OK);
                case SensorStatus.WARNING: return nameof(SensorStatus.WARNING);
                default: return nameof(SensorStatus.ERROR);
            }
        }
    }
}
