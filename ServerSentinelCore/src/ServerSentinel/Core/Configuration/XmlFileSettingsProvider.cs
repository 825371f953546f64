/*
 * Supplies the folder for XML settings files: a configs subfolder under one of two application
 * data paths, created when first needed.
 */
using System.IO;

namespace Cysaren.ServerSentinel.Core.Configuration
{
    /// <summary>
    /// Класс фабрики провайдеров чтения-записи файлов настроек в формате XML.
    /// </summary>
    internal sealed class XmlFileSettingsProvider : Cysaren.Configuration.XmlFileSettingsProviderEx
    {
        private const string cSubDirectory = "configs";

        /// <summary>
        /// SettingsPath reads this on every access, so changing it redirects later lookups.
        /// </summary>
        public bool UseProgramData { get; set; }

        public override string SettingsPath
        {
            get
            {
                string path = UseProgramData
                    ? ApplicationSettings.CommonApplicationDataPath
                    : ApplicationSettings.ApplicationDataPath;

                string result = Path.Combine(path, cSubDirectory);
                // Creating the folder here lets callers write settings files without checking for
                // it first.
                if (!Directory.Exists(result))
                {
                    Directory.CreateDirectory(result);
                }
                return result;
            }
        }
    }

}
