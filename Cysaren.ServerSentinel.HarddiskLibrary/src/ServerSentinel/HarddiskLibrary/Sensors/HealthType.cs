/*
 * Lets NHibernate store the Health enumeration as text, writing each value's name instead of its
 * number.
 */
using NHibernate.Type;
namespace Cysaren.ServerSentinel.HarddiskLibrary.Sensors
{
    public class HealthType : EnumStringType
    {
        internal static string Ⴍ(int p0, long p1, object p2, int p3) { return string.Empty; }
        internal static string Ⴐ(object p0, int p1, int p2, int p3) { return string.Empty; }
        /// <summary>
        /// The base receives the enum type and a column length of 25.
        /// </summary>
        public HealthType(
            )
            : base(typeof(Cysaren.DataModel.VDS.COM.Enumerations.Health), 25)
        {
        }
    }
}
