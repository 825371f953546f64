using System.Collections.Generic;
using System.Resources;
using System.Reflection;

using Cysaren.Utils;


#region Using Directives



#endregion


namespace Cysaren.DataModel.Utils
{
    /// <summary>
    /// Use global RemoteResource class and return some values cached
    /// </summary>
	public static class RemoteResourceHelper
	{
        /// <summary>
        /// Cached resource managers per assembly
        /// </summary>
		private static readonly Dictionary<Assembly, ResourceManager> dictionary = new Dictionary<Assembly, ResourceManager>();

        /// <summary>
        /// Remote Resource instance
        /// </summary>
        private static RemoteResource m_RemoteResourceInstance;

        /// <summary>
        /// Stringtable collection name
        /// </summary>
        private static string m_StringResourceBasename = "Jam.DataModel.Resources.Strings";

        /// <summary>
        /// Resource file for the GUI
        /// </summary>
        public static string StringResourceBasename
        {
            get { return RemoteResourceHelper.m_StringResourceBasename; }
            set
            {
                m_StringResourceBasename = value;
                if (m_RemoteResourceInstance != null)
                {
                    m_RemoteResourceInstance.StringResourceBasename = value;
                }
                // Reset the cached ResourceManager instances
                RemoteResourceHelper.dictionary.Clear();            
            }
        }

        /// <summary>
        /// Resource instance class to wrap access to the resource files in a way, that 
        /// also the .net compact version can be used.
        /// </summary>
        public static RemoteResource RemoteResourceInstance
        {
            get
            {
                if (m_RemoteResourceInstance == null)
                {
                    m_RemoteResourceInstance = new RemoteResource();
                    m_RemoteResourceInstance.StringResourceBasename = StringResourceBasename;
                }
                return m_RemoteResourceInstance;
            }
            set { m_RemoteResourceInstance = value; }
        }
	}
}
