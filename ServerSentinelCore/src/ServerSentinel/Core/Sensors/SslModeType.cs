/*
 * NHibernate type that stores SslMode enum values as strings, length 4.
 */
using LumiSoft.Net;
using NHibernate.Type;

namespace Cysaren.ServerSentinel.Core.Sensors
{
    public class SslModeType : EnumStringType
    {
        public SslModeType() : base(typeof(SslMode), 4) {}
    }
}
