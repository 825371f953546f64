using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

using log4net;

namespace Cysaren.DataModel.Utils
{
	/// <summary>
	///   Hilfsmethoden zur Behandlung der Ordner und Dateien
	/// </summary>
	public static class SNMPHelper
	{
		/// <summary>
		///   Logger
		/// </summary>
		private static readonly ILog logger = LogManager.GetLogger(typeof (SNMPHelper));

		#region Constants

		private const string cDefaultMIBName1 = "1.Mib.mib";
		private const string cDefaultMIBName2 = "2.Mib.mib";
		private const string cDefaultMIBName3 = "3.Mib.mib";

		#endregion

		private static string m_MIBPath;
		private static string m_ParsedMIBPath;

		/// <summary>
		///   Der Pfad für die MIB-Dateien
		/// </summary>
		public static string MIBPath
		{
			get
			{
				if (string.IsNullOrEmpty(m_MIBPath))
				{
					m_MIBPath = Path.GetFullPath(Path.Combine(ServerSentinel.Core.Configuration.ApplicationSettings.ApplicationBasePath, @"Database", "MIBs"));
					if (!Directory.Exists(m_MIBPath))
						Directory.CreateDirectory(m_MIBPath);
				}

				return m_MIBPath;
			}
			set { m_MIBPath = value; }
		}

		/// <summary>
		///   Der Pfad für die geparrsten MIB-Dateien
		/// </summary>
		public static string ParsedMIBPath
		{
			get
			{
				if (string.IsNullOrEmpty(m_ParsedMIBPath))
				{
					m_ParsedMIBPath = Path.Combine(MIBPath, "Parsed");
					if (!Directory.Exists(m_ParsedMIBPath))
						Directory.CreateDirectory(m_ParsedMIBPath);
				}

				return m_ParsedMIBPath;
			}
			set { m_ParsedMIBPath = value; }
		}


		/// <summary>
		///   Kopiert die MIB-Dateien in den benötigten Ordner
		/// </summary>
		public static void CreateStandardMIB()
		{
			CreateMIB(Path.Combine(MIBPath, "Root.mib"), ServerSentinel.Core.Properties.Resources.Root);
			CreateMIB(Path.Combine(MIBPath, "SNMPv2.mib"), ServerSentinel.Core.Properties.Resources.SNMPv2);
			CreateMIB(Path.Combine(MIBPath, "rfc1213.mib"), ServerSentinel.Core.Properties.Resources.RFC1213);
		}

		private static void CreateMIB(string pPath, byte[] pFile)
		{

			var createdRootMib = new FileInfo(pPath);
			if (File.Exists(pPath))
				return;

			using (var createdStream = createdRootMib.CreateText())
			{
				createdStream.Write(new ASCIIEncoding().GetString(pFile));
			}


		}

		/// <summary>
		///   Verschiebt die angebenen Dateien in den Ordner für geparste MIB-Dateien
		/// </summary>
		/// <param name="pFiles">Zu verschiebende Dateien</param>
		public static void CopyFilesToFolder(IList<string> pFiles)
		{
			foreach (var tempItem in pFiles)
			{
				string tempFileName;
				string tempTarget;

				try
				{
					tempFileName = Path.GetFileName(tempItem);
					if (tempFileName.Equals(cDefaultMIBName1))
						continue;

					if (tempFileName.Equals("2.Mib.mib") || tempFileName.Equals("3.Mib.mib"))
						continue;

					tempTarget = Path.Combine(ParsedMIBPath, tempFileName);
					if (File.Exists(tempTarget))
						File.Delete(tempTarget);

					File.Move(tempItem, tempTarget);
				}
				catch (IOException e)
				{
					logger.ErrorFormat("File {0} has an critical error.{1}", tempItem, e.ToString());
				}
			}
		}

		/// <summary>
		///   Holt die verfügbaren MIB-Dateien
		/// </summary>
		/// <param name="pPath">Pfad, wo die MIB-Dateien zu suchen sind</param>
		/// <returns>Vollständiger Pfad der MIB-Dateien oder eine leere Liste falls keine MIB-Dateien vorhanden sind</returns>
		public static IList<string> GetMIBFiles(string pPath)
		{
			var tempAllFiles = Directory.GetFiles(pPath);
			var tempMIBFiles = new List<string>();

			foreach (var tempItem in tempAllFiles)
			{
				var tempFileInfo = new FileInfo(tempItem.ToLower(System.Globalization.CultureInfo.InvariantCulture));
				if (!tempFileInfo.Extension.Equals(".mib", StringComparison.OrdinalIgnoreCase))
					continue;

				tempMIBFiles.Add(tempItem);
			}

			return tempMIBFiles;
		}
	}
}
