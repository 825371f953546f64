using NHibernate.Tool.hbm2ddl;

namespace Cysaren.DataModel.Database
{
    /// <summary>
    /// The schema export of the sentinel database configuration.
    /// </summary>
    public class SentinelSchemaExport : SchemaExport
    {
        public SentinelSchemaExport(ExtendedConfiguration pConfiguration)
            : base(pConfiguration)
        {
            this.Configuration = pConfiguration;
        }

        public ExtendedConfiguration Configuration { get; private set; }
    }
}
