using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Core.Properties;

namespace Cysaren.DataModel.DbSettings
{
    /// <summary>
    /// Loads and saves the database <see cref="Configuration"/> of the sentinel as an XML file: a list of
    /// configurations, the first of which is used, as the migration tool saves it.
    /// Without a file the configuration is a SQLite database in the program's data folder.
    /// </summary>
    public static class ConfigurationFactory
    {
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof(ConfigurationFactory));

        private static XmlSerializer Serializer
        {
            get { return new XmlSerializer(typeof(List<Configuration>), new[] { typeof(ConfigurationSQLite), typeof(ConfigurationMySQL), typeof(ConfigurationMsSQL), typeof(ConfigurationFirebird) }); }
        }

        /// <summary>
        /// Gets the configuration used when none is saved: a SQLite database in the data folder.
        /// </summary>
        public static Configuration CreateDefault()
        {
            return new ConfigurationSQLite { Filename = Path.Combine(ApplicationSettings.CommonApplicationDataPath, "Data", "sentinel.db") };
        }

        /// <summary>
        /// Loads the configuration saved in the file, or the default configuration when there is no file.
        /// </summary>
        public static Configuration CreateConfigurator(string pFilename)
        {
            if (!File.Exists(pFilename))
            {
                logger.InfoFormat(Resources.ConfigurationFactoryUnableToLoadFileFileNotFound, pFilename);
                return CreateDefault();
            }

            try
            {
                using (var reader = XmlReader.Create(pFilename))
                {
                    return ((List<Configuration>)Serializer.Deserialize(reader))[0];
                }
            }
            catch (InvalidOperationException e)
            {
                logger.ErrorFormat(Resources.ConfigurationFactoryUnableToLoadFile, pFilename, e.Message);
                return CreateDefault();
            }
        }

        /// <summary>
        /// Saves the configuration to the file.
        /// </summary>
        public static void Save(string pFilename, Configuration pConfiguration)
        {
            using (var writer = XmlWriter.Create(pFilename, new XmlWriterSettings { Indent = true }))
            {
                Serializer.Serialize(writer, new List<Configuration> { pConfiguration });
            }
        }
    }
}
