/*
 * Resolves the folders under the common application data path where NHibernate configuration files
 * and mapping XML are kept, and writes attribute-based mappings for an assembly into the mappings
 * folder. Each property read checks for its folder and creates it if absent, so a returned path
 * exists when it is handed back. GetMappingsFullPathFor and CreateMappingFilesForAssembly both
 * build on MappingsPath.
 */
#region Using Directives

using System;
using System.IO;
using System.Reflection;

using Cysaren.ServerSentinel.Core.Configuration;

using log4net;

using NHibernate.Mapping.Attributes;
#endregion

namespace Cysaren.ServerSentinel.Core
{
	public static class NHibernateUtils
	{
		private const string cMappingsDirName = "mappings";
		private const string cConfigurationDirName = "configs";

		#region Properties

		public static string ConfigurationPath
		{
			get
			{
				string aResult = Path.Combine(ApplicationSettings.CommonApplicationDataPath, cConfigurationDirName);

				if(!Directory.Exists(aResult))
					Directory.CreateDirectory(aResult);

				return aResult;
			}
		}


		internal static string MappingsPath
		{
			get
			{
				string aResult = Path.Combine(ApplicationSettings.CommonApplicationDataPath, cMappingsDirName);

				if(!Directory.Exists(aResult))
					Directory.CreateDirectory(aResult);

				return aResult;
			}
		}
		#endregion

		#region Methods

		internal static string GetMappingsFullPathFor(Assembly pAssembly)
		{
			if(pAssembly == null)
				throw new ArgumentNullException("pAssembly");

			AssemblyName aAssemblyName = pAssembly.GetName();

			return Path.Combine(MappingsPath, aAssemblyName.Name + '_' + aAssemblyName.Version + ".hbm.xml");
		}


		public static void CreateMappingFilesForAssembly(Assembly pAssembly)
		{
			// Logging comes after serialization, so the message appears only when Serialize
			// returned without throwing.
			HbmSerializer.Default.Serialize(MappingsPath, pAssembly);

			cLogger.InfoFormat(Localization.SerializingAssemblyMappings, pAssembly.GetName().Name);
		}
		#endregion

		#region Logging

		private static readonly ILog cLogger = LogManager.GetLogger(typeof(NHibernateUtils));
		#endregion
	}
}
