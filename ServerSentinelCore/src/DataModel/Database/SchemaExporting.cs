using System;
using NHibernate;

namespace Cysaren.DataModel.Database
{
    /// <summary>
    /// Runs a <see cref="SentinelSchemaExport"/> on the connection of a session.
    /// </summary>
    public class SchemaExporting
    {
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof(SchemaExporting));

        private readonly SentinelSchemaExport m_SchemaExport;

        private readonly IStatelessSession m_Session;

        public SchemaExporting(SentinelSchemaExport pSchemaExport, IStatelessSession pSession)
        {
            this.m_SchemaExport = pSchemaExport;
            this.m_Session = pSession;
        }

        /// <summary>
        /// Creates the schema.
        /// </summary>
        /// <param name="pDropFirst">Whether the existing tables are dropped before they are created (the schema export always drops them first).</param>
        /// <param name="pIgnoreError">Whether a failure is only logged.</param>
        public virtual void Start(bool pDropFirst, bool pIgnoreError)
        {
            try
            {
                this.m_SchemaExport.Execute(false, true, false, this.m_Session.Connection, null);
            }
            catch (Exception e)
            {
                if (!pIgnoreError)
                {
                    throw;
                }

                logger.Warn("Schema creation failed: " + e.Message);
            }
        }
    }
}
