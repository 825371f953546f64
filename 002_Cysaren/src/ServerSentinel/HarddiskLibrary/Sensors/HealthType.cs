using NHibernate.Type;
namespace Cysaren.ServerSentinel.HarddiskLibrary.Sensors
{
    public class HealthType : EnumStringType
    {
        public HealthType(
            )
            : base(typeof(Cysaren.DataModel.VDS.COM.Enumerations.Health), 25)
        {
        }
    }
}
