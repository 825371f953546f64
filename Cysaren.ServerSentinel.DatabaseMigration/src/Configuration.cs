/*
 * Builds the two NHibernate session factories a migration reads from and writes to, and saves a
 * database settings object as XML. Initialize follows one of two paths. For a join-to-union
 * migration it writes embedded old and new mapping files into two folders, and Create checks each
 * connection, loads one folder and updates that database's schema. Otherwise both configurations
 * take mappings generated from the attributes of the core sensor assembly and every loaded
 * library, and only the target schema is updated. SessionFactorySource and SessionFactoryTarget
 * stay null until Initialize has run.
 */
using System;
using System.IO;
using System.Threading;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;
using Cysaren.DataModel.Database;
using Cysaren.DataModel.DbSettings;
using NHibernate;
using NHibernate.Cfg;
using NHibernate.Mapping.Attributes;
using Cysaren.DataModel.Service;
using Cysaren.ServerSentinel.DatabaseMigration.Properties;
using Cysaren.ServerSentinel.Core.Libraries;
using Cysaren.ServerSentinel.Core.Sensors;
using System.Text;

namespace Cysaren.ServerSentinel.DatabaseMigration
{
	public static class Configuration
	{
		/// <summary>
		/// Relative folder names, resolved against the process's current directory: the old mapping
		/// set goes here and the current set under cMappingsPath.
		/// </summary>
		private const string cOldMappingsPath = "Mappings_20X";
		private const string cMappingsPath = "Mappings";

	    /// <summary>
	    /// Null until Initialize assigns it; each later call of Initialize replaces it, on either
	    /// path.
	    /// </summary>
	    private static ISessionFactory m_SessionFactorySource;
        public static ISessionFactory SessionFactorySource
        {
            get { return m_SessionFactorySource; }
	    }

	    private static ISessionFactory m_SessionFactoryTarget;
        public static ISessionFactory SessionFactoryTarget
        {
            get { return m_SessionFactoryTarget; }
        }

		/// <summary>
		/// Rebuilds the Mappings_20X folder from scratch, so no file from an earlier run is left
		/// for Directory.GetFiles in RecreateSessionFactory to pick up. It then writes the six old
		/// mapping resources under the same file names the current set uses.
		/// </summary>
		private static void CreateOldMappings()
		{
			// create mappings directory, if not exist, otherwise remove all files
			if (Directory.Exists(cOldMappingsPath))
				Directory.Delete(cOldMappingsPath, true);

			DirectoryInfo vDirectory;
			// Retries the creation every 10 ms until the returned DirectoryInfo reports the
			// folder, so the writes below do not start before the folder is there.
			do
			{
				vDirectory = Directory.CreateDirectory(cOldMappingsPath);
				Thread.Sleep(10);
			} while (!vDirectory.Exists);

			// *.WorkKernel
			WriteMappingFile(cOldMappingsPath, "WatchKernel.hbm.xml", Resources.WatchKernel_20X);
			
			// *.Message
			WriteMappingFile(cOldMappingsPath, "SensorLibMail.hbm.xml", Resources.SensorLibMail_20X);
			
			// *.Sensor
			WriteMappingFile(cOldMappingsPath, "SensorLibrary.hbm.xml", Resources.SensorLibrary_20X);
			
			// *.Hardware
			WriteMappingFile(cOldMappingsPath, "SensorLibraryHardware.hbm.xml", Resources.SensorLibraryHardware_20X);
			
			// *.SNMP
			WriteMappingFile(cOldMappingsPath, "SensorLibrarySNMP.hbm.xml", Resources.SensorLibrarySNMP_20X);
			
			// *.XAP
			WriteMappingFile(cOldMappingsPath, "SensorLibraryXAP.hbm.xml", Resources.SensorLibraryXAP_20X);
		}

		/// <summary>
		/// Same steps as CreateOldMappings, for the Mappings folder and with the current mapping
		/// resources.
		/// </summary>
		private static void CreateNewMappings()
		{
			// create mappings directory, if not exist, otherwise remove all files
			if (Directory.Exists(cMappingsPath))
				Directory.Delete(cMappingsPath, true);

			DirectoryInfo vDirectory;
			do
			{
				vDirectory = Directory.CreateDirectory(cMappingsPath);
				Thread.Sleep(10);
			} while (!vDirectory.Exists);

			// *.WorkKernel
			WriteMappingFile(cMappingsPath, "WatchKernel.hbm.xml", Resources.WatchKernel_hbm);

			// *.Message
			WriteMappingFile(cMappingsPath, "SensorLibMail.hbm.xml", Resources.SensorLibMail_hbm);

			// *.Sensor
			WriteMappingFile(cMappingsPath, "SensorLibrary.hbm.xml", Resources.SensorLibrary_hbm);

			// *.Hardware
			WriteMappingFile(cMappingsPath, "SensorLibraryHardware.hbm.xml", Resources.SensorLibraryHardware_hbm);

			// *.SNMP
			WriteMappingFile(cMappingsPath, "SensorLibrarySNMP.hbm.xml", Resources.SensorLibrarySNMP_hbm);

			// *.XAP
			WriteMappingFile(cMappingsPath, "SensorLibraryXAP.hbm.xml", Resources.SensorLibraryXAP_hbm);
		}

		/// <summary>
		/// Writes the resource bytes unchanged; WriteAllBytes creates the file or overwrites an
		/// existing one.
		/// </summary>
		private static void WriteMappingFile(string pDirectory, string pFilename, byte[] pMappingFile)
		{
			File.WriteAllBytes(Path.Combine(pDirectory, pFilename), pMappingFile);
		}

        /// <summary>
        /// Loads everything we need to process the data
        /// </summary>
        public static void Initialize(IConfigureNHibernate pOldConfig, IConfigureNHibernate pNewConfig, bool pMigrateFromJoinToUnion)
        {
            ExtendedConfiguration vSourceConfiguration, vTargetConfiguration;

            // Join-to-union: both factories come from the mapping folders written here, and both
            // databases get a schema update.
            if (pMigrateFromJoinToUnion)
            {
                // Both folders must be filled before Create runs, because RecreateSessionFactory
                // loads whatever files are in the folder at that moment.
                CreateOldMappings();
                CreateNewMappings();

                // pCreateSchema is true for the source as well, so the old database is also
                // brought in line with the old mappings.
                m_SessionFactorySource = Create(pOldConfig, cOldMappingsPath, true);
                m_SessionFactoryTarget = Create(pNewConfig, cMappingsPath, true);
                // Returning here keeps the attribute-generated mappings below out of these two
                // configurations.
                return;
            }

            // Both configurations take their connection settings from the XML reader of the
            // matching IConfigureNHibernate.
            vSourceConfiguration = new ExtendedConfiguration();
            vSourceConfiguration.Configure(pOldConfig.XmlTextReader);

            vTargetConfiguration = new ExtendedConfiguration();
            vTargetConfiguration.Configure(pNewConfig.XmlTextReader);

            // The assembly that declares Sensor supplies the core mapping attributes.
            Assembly vServiceAssembly =
                 System.Reflection.Assembly.GetAssembly(typeof(ServerSentinel.Core.Sensors.Sensor));
            // Each configuration gets its own freshly serialized stream, so the two never read
            // from the same stream.
            MemoryStream vStream = HbmSerializer.Default.Serialize(vServiceAssembly);
            vSourceConfiguration.AddInputStream(vStream);
            vStream = HbmSerializer.Default.Serialize(vServiceAssembly);
            vTargetConfiguration.AddInputStream(vStream);

            // Reloads the libraries before they are enumerated, so LoadedLibraries reflects the
            // libraries present now.
            LibraryManager.LoadLibraries();    // force reload now

            // Every loaded library adds its attribute mappings to both configurations, so on this
            // path source and target share one model.
            foreach (Assembly vAssembly in LibraryManager.LoadedLibraries)
            {
                vStream = HbmSerializer.Default.Serialize(vAssembly);
                vSourceConfiguration.AddInputStream(vStream);
                vStream = HbmSerializer.Default.Serialize(vAssembly);
                vTargetConfiguration.AddInputStream(vStream);
            }
            
            m_SessionFactorySource = vSourceConfiguration.BuildSessionFactory();
            m_SessionFactoryTarget = vTargetConfiguration.BuildSessionFactory();

            // enable quoting in the mappings.
            NHibernate.Tool.hbm2ddl.SchemaMetadataUpdater.QuoteTableAndColumns(vTargetConfiguration);

            // Only the target database is updated here, so on this path the source keeps its
            // schema. Execute(false, true) applies the changes without printing the script, using
            // the quoting that was just set on this configuration.
            NHibernate.Tool.hbm2ddl.SchemaUpdate vSchemaUpdate =
        	    new NHibernate.Tool.hbm2ddl.SchemaUpdate(vTargetConfiguration);
            vSchemaUpdate.Execute(false, true);
        }

        /// <summary>
        /// Creates the mappings from the connection configuration and the mapping files in a given folder
        /// </summary>
        /// <param name="pConnectionConfiguration">The pConnectionConfiguration.</param>
        /// <param name="pMappingsPath">Path of the pMappingsPath.</param>
        /// <param name="pCreateSchema">true, create new schema if needed</param>
        /// <returns>NHibernate.ISessionFactory</returns>
        private static ISessionFactory Create(IConfigureNHibernate pConnectionConfiguration, string pMappingsPath, bool pCreateSchema)
        {
            // The connection is checked and the folder's mapping files are loaded before the
            // factory is built.
            ExtendedConfiguration vConfiguration = RecreateSessionFactory(pConnectionConfiguration, pMappingsPath);
            ISessionFactory vReturn = vConfiguration.BuildSessionFactory();
            // The schema update works on the configuration, not on the built factory, and finishes
            // before the factory is returned.
            if (pCreateSchema)
            {
                NHibernate.Tool.hbm2ddl.SchemaUpdate schemaUpdate =
                    new NHibernate.Tool.hbm2ddl.SchemaUpdate(vConfiguration);
                schemaUpdate.Execute(false, true);
            }
            return vReturn;
        }

        /// <summary>
        /// Creates the in-memory NHibernate mappings from the connection configuration and the mapping files in a given folder
        /// </summary>
        /// <param name="pHibernateConfiguration">The pHibernateConfiguration.</param>
        /// <param name="pMappingsPath">The folder of the mapping files.</param>
        /// <returns>Configuration</returns>
        private static ExtendedConfiguration RecreateSessionFactory(IConfigureNHibernate pHibernateConfiguration, string pMappingsPath)
        {
            // A fresh configuration on each call, so mappings from one folder never mix with those
            // of another.
            ExtendedConfiguration vMappings = new ExtendedConfiguration();
            vMappings.Configure(pHibernateConfiguration.XmlTextReader);

            IDictionary<string, string> vConfigurationProperties = vMappings.DetermineConnectionProperties();
            // The provider is built from the connection properties alone, so the check below needs
            // no mappings.
            NHibernate.Connection.IConnectionProvider vConnectionProvider = NHibernate.Connection.ConnectionProviderFactory.NewConnectionProvider(vConfigurationProperties);
            try
            {
                // Opens a connection and disposes it at once; this only proves that the settings
                // work.
                using (vConnectionProvider.GetConnection())
                {
                    // OK we are able to get a connection with the selected configuration.
                    // Now we can load the mappings for the assembly.
                }
            }
            catch (Exception vException)
            {
                // Any failure, whatever its type, becomes a MigrationException that carries the
                // connection message resource and keeps the original exception as its inner
                // exception.
                throw new MigrationException(Resources.UnableToConnectToTheDatabase, vException);
            }

            // Add mapping files to configuration
            string[] vFiles = Directory.GetFiles(pMappingsPath);
            // Every file in the folder is added. Because the Create*Mappings methods recreate the
            // folder, these are exactly the six files written there.
            foreach (string vFile in vFiles)
                vMappings.AddFile(vFile);
            return vMappings;
        }

        /// <summary>
        /// Save the current configuration to an xml file
        /// </summary>
        /// <param name="pConfigurationFile">Filename of the file to save the configuration.</param>
        /// <param name="pConfiguration">The configuration to save.</param>
        public static void Save(string pConfigurationFile, Cysaren.DataModel.DbSettings.Configuration pConfiguration)
        {
            // The backup
            if (File.Exists(pConfigurationFile))
                File.Copy(pConfigurationFile, pConfigurationFile + ".backup", true);

            // Convert data to Xml and save it to the configuration file.
            List<Cysaren.DataModel.DbSettings.Configuration> vConfigurations =
                new List<Cysaren.DataModel.DbSettings.Configuration>();
            // The XML root is a list, which here holds the single configuration.
            vConfigurations.Add(pConfiguration);
            
            // The list is declared with the base Configuration type, so each subclass that may
            // appear in it must be named to the serializer; an instance of any other subclass
            // makes Serialize throw.
            Type[] vTypes = new Type[3];
            vTypes[0] = typeof (ConfigurationSQLite);
            vTypes[1] = typeof (ConfigurationMySQL);
            vTypes[2] = typeof (ConfigurationMsSQL);

            XmlSerializer vXmlSerializer = new XmlSerializer(vConfigurations.GetType(), vTypes);
            // Creates or overwrites the file in the platform's default encoding; the previous file
            // has already been copied to the .backup name by this point.
            using (XmlTextWriter vXmlTextWriter = new XmlTextWriter(pConfigurationFile,
                                                                             Encoding.Default))
            {
                vXmlTextWriter.Formatting = Formatting.Indented;
                vXmlSerializer.Serialize(vXmlTextWriter, vConfigurations);
            }        
        }

	}
}
