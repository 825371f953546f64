using System;
using System.Collections.Generic;
using System.Linq;
using NHibernate.Cfg;
using NHibernate.Mapping;
using NHibernate.Tool.hbm2ddl;
using NHibernate.Util;

namespace Cysaren.DataModel.Database
{
    /// <summary>
    /// The NHibernate configuration of the sentinel database with the schema helpers the startup uses.
    /// </summary>
    public class ExtendedConfiguration : NHibernate.Cfg.Configuration
    {
        /// <summary>
        /// Gets the machine the sentinel service runs on ("." is this machine).
        /// </summary>
        public virtual string ServiceMachineName
        {
            get { return "."; }
        }

        /// <summary>
        /// Gets the settings that open a connection of this configuration (for <c>ConnectionProviderFactory</c>).
        /// </summary>
        public virtual IDictionary<string, string> DetermineConnectionProperties()
        {
            var result = new Dictionary<string, string>();

            foreach (KeyValuePair<string, string> property in this.Properties)
            {
                if (property.Key.StartsWith("connection.", StringComparison.Ordinal) || property.Key == NHibernate.Cfg.Environment.Dialect)
                {
                    result[property.Key] = property.Value;
                }
            }

            if (!result.ContainsKey(NHibernate.Cfg.Environment.ConnectionProvider))
            {
                result[NHibernate.Cfg.Environment.ConnectionProvider] = typeof(NHibernate.Connection.DriverConnectionProvider).AssemblyQualifiedName;
            }

            return result;
        }

        /// <summary>
        /// Adds a mapping file; a file that is still being written (locked) is tried again up to <paramref name="pRetries"/> times.
        /// The mappings are not auto-imported: two persisted classes carry the short name ApplicationSettings
        /// (Core.Configuration and Core.Settings), and the queries name the classes by their types.
        /// </summary>
        public virtual NHibernate.Cfg.Configuration AddFile(string pFileName, int pRetries)
        {
            for (int retry = 0; ; retry++)
            {
                try
                {
                    using (System.IO.Stream stream = System.IO.File.OpenRead(pFileName))
                    {
                        var mapping = new NHibernate.Cfg.MappingSchema.MappingDocumentParser().Parse(stream);
                        mapping.autoimport = false;
                        this.AddDeserializedMapping(mapping, pFileName);
                        return this;
                    }
                }
                catch (System.IO.IOException) when (retry < pRetries)
                {
                    System.Threading.Thread.Sleep(100);
                }
            }
        }

        /// <summary>
        /// Adds a mapping document from a stream, not auto-imported (see <see cref="AddFile(string, int)"/>).
        /// </summary>
        public new NHibernate.Cfg.Configuration AddInputStream(System.IO.Stream pStream)
        {
            var mapping = new NHibernate.Cfg.MappingSchema.MappingDocumentParser().Parse(pStream);
            mapping.autoimport = false;
            this.AddDeserializedMapping(mapping, null);
            return this;
        }

        /// <summary>
        /// Gets the mapped tables.
        /// </summary>
        public virtual IEnumerable<Table> TableMappings
        {
            get { return this.ClassMappings.Select(x => x.Table).Concat(this.CollectionMappings.Select(x => x.CollectionTable)).Where(x => x != null).Distinct(); }
        }

        /// <summary>
        /// Generates the creation script of the given tables only.
        /// </summary>
        public virtual string[] GenerateSchemaCreationScript(NHibernate.Dialect.Dialect pDialect, List<Table> pTables)
        {
            var mapping = this.BuildMapping();
            string defaultCatalog = PropertiesHelper.GetString(NHibernate.Cfg.Environment.DefaultCatalog, this.Properties, null);
            string defaultSchema = PropertiesHelper.GetString(NHibernate.Cfg.Environment.DefaultSchema, this.Properties, null);

            return pTables.Where(x => x.IsPhysicalTable).Select(x => x.SqlCreateString(pDialect, mapping, defaultCatalog, defaultSchema)).ToArray();
        }

        /// <summary>
        /// Declares the indexes on the foreign key columns of the mapped tables, so the schema tools create them.
        /// </summary>
        public virtual void CreateIndexes()
        {
            // The indexes of a table with union subclasses would be copied into each subclass table under other names.
            var unionBaseTables = new HashSet<Table>(this.ClassMappings.Where(x => x.SubclassIterator.OfType<UnionSubclass>().Any()).Select(x => x.Table));
            foreach (Table table in this.TableMappings.Where(x => !unionBaseTables.Contains(x)).ToList())
            {
                foreach (ForeignKey foreignKey in table.ForeignKeyIterator.ToList())
                {
                    string name = "IX_" + table.Name.Trim('`') + "_" + string.Join("_", foreignKey.ColumnIterator.Select(x => x.Name.Trim('`')));
                    if (table.IndexIterator.Any(x => x.Name == name) || name.Length > 60)
                    {
                        continue;
                    }

                    Index index = table.GetOrCreateIndex(name);
                    index.AddColumns(foreignKey.ColumnIterator);
                }
            }
        }

        /// <summary>
        /// Creates the tables that are missing in the database when types of plug-in libraries were added.
        /// </summary>
        /// <param name="pTypes">The types of the plug-in libraries.</param>
        /// <param name="pExecute">Whether to execute the script against the database.</param>
        public virtual void ExportSchema(List<Type> pTypes, bool pExecute)
        {
            if (pTypes == null || pTypes.Count == 0 || !pExecute)
            {
                return;
            }

            new SchemaUpdate(this).Execute(false, true);
        }
    }
}
