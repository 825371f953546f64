namespace Cysaren.ServerSentinel.Core.Libraries
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.IO;
	using System.Linq;
	using System.Reflection;

	using Cysaren.ServerSentinel.Core.Logging;
	using Cysaren.ServerSentinel.Core.Sensors;
	using Cysaren.ServerSentinel.Core.Utils;
	using Cysaren.Reflection;
	using Cysaren.DataModel.Attributes;
	using Cysaren.DataModel.ListView;
	using Cysaren.DataModel.Service;
	using log4net;

	/// <summary>
	/// Class to manage everything related to the loading of ServerSentinel libraries.
	/// </summary>
	public static class LibraryManager
	{
		#region Class variables

		/// <summary>
		/// Logger instance for the class.
		/// </summary>
		private static readonly ILog cLogger =
			LogManager.GetLogger( typeof( LibraryManager ) );

		#endregion

		#region Auto properties

		/// <summary>
		/// Gets a collection of loaded assemblies.
		/// </summary>
		public static IList<Assembly> LoadedLibraries
		{
			get;
			private set;
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Gets a list of libraries from the specified path.
		/// </summary>
		/// <param name="pDirectoryPath">Directory path to look for libraries in.</param>
		/// <returns>List of libraries.</returns>
		private static List<String> GetLibraries( String pDirectoryPath )
		{
			var rInformation = AppDomainExecutor.Execute(
				pDirectoryPath,
				( String directoryPath ) =>
				{
					LogHelper.InitializeGuiLoggers();

					var rLibraries = Directory.GetFiles( directoryPath,
						"*.dll",
						SearchOption.TopDirectoryOnly );

					var rReturn = new List<String>();

					foreach( var rLibrary in rLibraries )
					{
						if( !rLibrary.IsAssembly() )
						{
							cLogger.DebugFormat( "{0} is not a valid assembly.", rLibrary );
						}
						else
						{
							Assembly rAssembly;
							try
							{
								// First check if the library is a valid assembly
								rAssembly = Assembly.LoadFrom( rLibrary );
							}
							catch( BadImageFormatException pException )
							{
								cLogger.ErrorFormat(
									pException,
									Properties.Resources.CorruptAssemblyMessageTemplate,
									rLibrary );
								continue;
							}

							// Only add classes to return that extend sensors or actions
							try
							{
								if( rAssembly.GetExportedTypes().Any( x => x.IsSubclassOf( typeof( Sensor ) )
									|| x.IsSubclassOf( typeof( Actions.Action ) ) ) )
									rReturn.Add( rLibrary );
							}
							catch( FileNotFoundException pException )
							{
								cLogger.ErrorFormat( "Library \"{0}\" depends on unknown library \"{1}\".", rLibrary, pException.FileName );
							}
						}
					}

					return rReturn;
				} );

			return rInformation;
		}

		/// <summary>
		/// Gets the type information from the specified assembly.
		/// </summary>
		/// <param name="pAssemblyPath">Path to the assembly (dll) file.</param>
		/// <returns>List of type information for the sensors and actions within the assembly.</returns>
		public static List<SentinelTypeInformation> GetTypeInformation( String pAssemblyPath )
		{
			var rLibraryFilePath = pAssemblyPath;

			var rInformation = AppDomainExecutor.Execute(
				rLibraryFilePath,
				( String assemblyPath ) =>
				{
					LogHelper.InitializeGuiLoggers();

					Assembly rAssembly;
					try
					{
						rAssembly = Assembly.LoadFrom( assemblyPath );
					}
					catch( BadImageFormatException )
					{
						cLogger.DebugFormat( "{0} is not a .NET assembly. Skipping.", assemblyPath );

						throw;
					}

					try
					{
						IEnumerable<Type> rSensorTypes = rAssembly.GetExportedTypes()
							.Where( x => x.IsSubclassOf( typeof( Sensor ) )
								|| x.IsSubclassOf( typeof( Actions.Action ) ) )
							.Where( x => !x.IsAbstract )
							.Where( x => !VisibilityAttribute.CheckForVisibility( x, Visibility.None ) )
							.Where( x => !SentinelObjectAttribute.IsHidden( x ) );

						var rTypeResults = rSensorTypes.Select( x => new SentinelTypeInformation()
						{
							Name = ResourceHelper.GetDisplayName( x ),
							Description = ResourceHelper.GetDescription( x ),
							Icon = ResourceHelper.GetIconSmall( x ),
						} ).ToList();

						if( !rTypeResults.Any() )
						{
							cLogger.DebugFormat( "{0} has no sensors or actions associated with it.",
								Path.GetFileName( assemblyPath ) );
						}

						return rTypeResults;
					}
					catch( FileNotFoundException pException )
					{
						cLogger.DebugFormat( "{0} depends on unknown library \"{1}\". Skipping.", assemblyPath, pException.FileName );

						throw;
					}
				} );

			return rInformation;
		}

		/// <summary>
		/// Checks whether the specified path points to a valid ServerSentinel library.
		/// </summary>
		/// <param name="pAssemblyPath">Path to the assembly (dll) file.</param>
		/// <returns>True or false.</returns>
		public static Boolean IsLibraryValid( String pAssemblyPath )
		{
			if( !pAssemblyPath.IsAssembly() )
			{
				cLogger.DebugFormat( "{0} is not a .NET assembly. Skipping.", pAssemblyPath );

				return false;
			}

			if( !GetTypeInformation( pAssemblyPath ).Any() )
			{
				cLogger.DebugFormat( Properties.Resources.AssemblyInfoNotValidMessageTemplate, pAssemblyPath );

				return false;
			}

			return true;
		}

		/// <summary>
		/// Preloads all valid ServerSentinel libraries within the libraries sub folder (if enabled).
		/// </summary>
		public static void LoadLibraries()
		{
			LoadedLibraries = new List<Assembly>();

			var rPath = WatchConfig.WatchConfigTestEnvironment
				? Globals.TestDirectory
				: Globals.LibrariesDirectory;

			var rLibraries = GetLibraries( rPath );
			rLibraries.ForEach( x => LoadedLibraries.Add( Assembly.LoadFrom( x ) ) );
		}
		#endregion
	}

	/// <summary>
	/// A very basic type to serialize some of the information required to display the type correctly in the other
	/// app domain.
	/// </summary>
	[Serializable]
	public class SentinelTypeInformation
	{
		#region Auto properties

		/// <summary>
		/// Gets or sets the description for this type.
		/// </summary>
		public String Description
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the icon for this type.
		/// </summary>
		public Image Icon
		{
			get
			{
				using( var rMemoryStream = new MemoryStream( m_RawIcon ) )
				{
					using( var rImage = Image.FromStream( rMemoryStream ) )
					{
						return new Bitmap( rImage );
					}
				}
			}
			set
			{
				using( var rMemoryStream = new MemoryStream() )
				{
					value.Save( rMemoryStream,
						ImageFormat.Png );
					m_RawIcon = rMemoryStream.ToArray();
				}
			}
		}

		/// <summary>
		/// Gets or sets the name for this type.
		/// </summary>
		public String Name
		{
			get;
			set;
		}

		#endregion

		#region Variables

		/// <summary>
		/// Holds the raw icon information.
		/// </summary>
		private Byte[] m_RawIcon;

		#endregion
	}
}
