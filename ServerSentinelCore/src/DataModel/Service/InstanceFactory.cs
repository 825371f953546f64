using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using log4net;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Management;
using Cysaren.DataModel.Utils;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Core.Converter;
using Cysaren.ServerSentinel.Core.Notification;
using Cysaren.ServerSentinel.Core.Properties;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.Core.Text.PatternMatching;
using Cysaren.ServerSentinel.Core.Utils;
using Cysaren.ServerSentinel.Management.DEFAULT;

namespace Cysaren.DataModel.Service
{
    public class InstanceFactory
    {
        #region Class Variables

        internal static readonly ILog logger = LogManager.GetLogger(typeof(InstanceFactory));
        /// <summary>
        /// Default senors are defined in sentinel core.
        /// </summary>
        public const string cSchemeGroupDefaultSensors = "defaultSensors";
        /// <summary>
        /// Assembly sensors are defined by any referenced assembly on sentinel core.
        /// </summary>
        public const string cSchemeGroupAssemblySensors = "assemblySensors";

        #endregion
        #region Class Nested

        /// <summary>
        /// A single group of types, grouped by it's scheme.
        /// </summary>
        private sealed class GroupedTypes : List<Type>
        {
            #region Properties + Indexers

            /// <summary>
            /// gets or sets the image the groupets types share
            /// </summary>
            public Image IconImage
            {
                get;
                set;
            }

            #endregion
        }

        /// <summary>
        /// A collection variable of groups, within a scheme.
        /// </summary>
        private sealed class SchemeGroup : Dictionary<string, GroupedTypes>
        {
            #region Methods + Functions

            public GroupedTypes AddTypeToGroup(string pGroup, Type pType)
            {

                if (!ContainsKey(pGroup))
                    Add(pGroup, new GroupedTypes());

                GroupedTypes groupedTypes = this[pGroup];

                if (groupedTypes.Contains(pType))
                    groupedTypes.Remove(pType);

                groupedTypes.Add(pType);

                return groupedTypes;
            }
            #endregion
        }

        #endregion
        #region Class Events


        public event EventHandler FactoryChanged;

        private void OnFactoryChanged()
        {
            if (FactoryChanged != null)
                FactoryChanged(this, new EventArgs());
        }

        #endregion
        #region Class Variables

        private readonly IDictionary<string, Type> m_TypeDictionary
            = new Dictionary<string, Type>();
        private readonly IDictionary<Type, List<Type>> m_BaseTypeTypeDictionary
            = new Dictionary<Type, List<Type>>();
        private readonly List<Type> m_SensorDataTypes = new List<Type>();
        private Type[] m_DefaultTypes
            = new[] {
                  typeof (Sensor),
                  typeof (Cysaren.ServerSentinel.Core.Actions.Action),
                  typeof (Condition),
                  typeof (NotificationItem) };
        private readonly Dictionary<string, SchemeGroup> schemeGroups =
            new Dictionary<string, SchemeGroup>{
                { cSchemeGroupDefaultSensors, new SchemeGroup() },
                { cSchemeGroupAssemblySensors, new SchemeGroup() }
            };


        public Type[] AvailableSensorDataTypes
        {
            get { return m_SensorDataTypes.ToArray(); }
        }

        #endregion
        #region Constructors


        public InstanceFactory()
        {
            ClearTypeCaches();
        }

        #endregion
        #region Class Methods

        /// <summary>
        ///   Gets all <see cref="Type" />s which have <paramref name="pBaseType" /> in their inheritance hierarchy, respectively which implement it as base type.
        /// </summary>
        /// <param name="pBaseType">One base type.</param>
        /// <returns>All types which implement dataType as base type.</returns>
        public List<Type> GetAvailableTypesForBaseType(Type pBaseType)
        {
            return GetAvailableTypesForBaseTypes(new[] { pBaseType });
        }

        /// <summary>
        ///   Gets all <see cref="Type" />s which have <paramref name="pBaseTypes" /> in their inheritance hierarchy, respectively which implement them as base type.
        /// </summary>
        /// <param name="pBaseTypes">All base types to search for child types.</param>
        /// <returns>All types which implement dataType as base type.</returns>
        public List<Type> GetAvailableTypesForBaseTypes(params Type[] pBaseTypes)
        {
            Type currentType = null;

            try
            {

                #region parameters

                if (pBaseTypes == null)
                {
                    List<Type> all = new List<Type>();
                    foreach (List<Type> l in m_BaseTypeTypeDictionary.Values)
                        all.AddRange(l);
                    return all;
                }

                #endregion

                List<Type> result = new List<Type>();

                for (int current = 0; current < pBaseTypes.Length; current++)
                {
                    currentType = pBaseTypes[current];
                    result.AddRange(m_BaseTypeTypeDictionary[currentType]);
                }

                return result;

            }
            catch (KeyNotFoundException)
            {
                logger.ErrorFormat("basetype '{0}' is not supported by sentinel.", currentType.FullName);
            }
            return new List<Type>();
        }


        /// <summary>
        /// Clears the caches.
        /// </summary>
        public void ClearTypeCaches()
        {
            #region cleanup old data

            Boolean reassignGui = (m_TypeDictionary.Count > 0);
            m_TypeDictionary.Clear();
            m_BaseTypeTypeDictionary.Clear();

            foreach (var defaultType in m_DefaultTypes)
                m_BaseTypeTypeDictionary.Add(defaultType, new List<Type>());

            m_SensorDataTypes.Clear();
            if (reassignGui)
                OnFactoryChanged();

            #endregion
        }

        /// <summary>
        /// Analyzes the assembly.
        /// </summary>
        /// <returns>All <see cref="Type"/>s exported by the assembly, which should be displayed in the GUI.</returns>
        public List<Type> AnalyzeAssembly(Assembly pAssembly)
        {
            if (pAssembly == null)
                throw new ArgumentNullException("pAssembly");

            List<Type> result = new List<Type>();

            if (AnalyzeAssembly(pAssembly, result, true, null))
                OnFactoryChanged();

            return result;
        }
        /// <summary>
        /// Analyzes the assembly.
        /// </summary>
        /// <returns>All <see cref="Type"/>s exported by the assembly, which should be displayed in the GUI.</returns>
        public List<Type> AnalyzeAssembly(Assembly pAssembly, Version pVersion)
        {
            if (pAssembly == null)
                throw new ArgumentNullException("pAssembly");
            if (pVersion == null)
                throw new ArgumentNullException("pVersion");

            List<Type> result = new List<Type>();
            AnalyzeAssembly(pAssembly, result, false, pVersion);
            return result;
        }
        /// <summary>
        /// Analyzes the assembly.
        /// </summary>
        /// <returns><c>true</c> if the factory has been changed.</returns>
        private Boolean AnalyzeAssembly(Assembly pAssembly, List<Type> pTypesExported, Boolean pMayChangeFactory, Version pVersion)
        {
            // If assembly is already processed (this does not mean if it was even
            // successfully processed) it will not be processed again!
            if (
                WatchConfig.CachedUserAssemblies.ContainsKey(pAssembly.FullName) &&
                WatchConfig.CachedUserAssemblies[pAssembly.FullName].Processed)
                return false;

            Boolean result = false;


            Type[] exportedTypes = pAssembly.GetExportedTypes();

            foreach (Type type in exportedTypes)
            {

                #region Register INotifyStatus objects

                if (type.ImplementsInterface(typeof(INotifyStatus)))
                {

                    INotifyStatus instance = Activator.CreateInstance(type) as INotifyStatus;

                    if (instance != null)
                        instance.Register();

                }
                #endregion

                #region special sentinel types

                foreach (Type baseType in m_DefaultTypes)
                {
                    if (!type.IsSubclassOf(baseType))
                        continue;

                    if (type.IsAbstract)
                        continue;

                    if (!TypeIsAlreadyPresentInVersion(type, pVersion))
                        pTypesExported.Add(type);

                    if (pMayChangeFactory)
                    {
                        #region Visibility of types

                        if (!VisibilityAttribute.CheckForVisibility(type, Visibility.Always))
                            continue;

                        String minSinceVersion;
                        String maxSinceVersion;

                        SentinelObjectAttribute.GetSupportedWindowsVersion(type, out minSinceVersion, out maxSinceVersion);

                        if (minSinceVersion != null)
                            if (Environment.OSVersion.Version < new Version(minSinceVersion))
                                continue;

                        if (maxSinceVersion != null)
                            if (Environment.OSVersion.Version > new Version(maxSinceVersion))
                                continue;

                        #endregion

                        #region build lookup

                        m_BaseTypeTypeDictionary[baseType].Add(type);

                        #endregion

                        #region fill cache

                        if (!m_TypeDictionary.ContainsKey(type.FullName))
                            m_TypeDictionary.Add(type.FullName, type);

                        #endregion

                        result = true;
                    }

                    UpdateGroupScheme(pAssembly, baseType, type);
                }
                #endregion

                #region isssubclass sensor data and fiter for version (Matrix Security Visualization with sentinel 3.0)

                if (!type.IsSubclassOf(typeof(SensorData)))
                    continue;

                if (type.IsAbstract)
                    continue;

                if (!TypeIsAlreadyPresentInVersion(type, pVersion))
                    pTypesExported.Add(type);

                if (pMayChangeFactory)
                {
                    m_SensorDataTypes.Add(type);
                    result = true;
                }

                #endregion

            }
            // manually add the sensor group
            Type sensorgroup = typeof(SensorGroup);
            if (!m_TypeDictionary.ContainsKey(sensorgroup.FullName))
                m_TypeDictionary.Add(sensorgroup.FullName, sensorgroup);

            // only a pass that registers types marks the assembly as processed
            if (!pMayChangeFactory)
                return result;

            // mark the assembly as cachable
            if (!WatchConfig.CachedUserAssemblies.ContainsKey(pAssembly.FullName))
                WatchConfig.CachedUserAssemblies.Add(pAssembly.FullName, new CachedUserAssembly(pAssembly, true));
            else
                // mark it processed
                WatchConfig.CachedUserAssemblies[pAssembly.FullName].Processed = true;


            return result;
        }
        private static Boolean TypeIsAlreadyPresentInVersion(Type pType, Version pVersion)
        {
            if (pVersion == null)
                return false;

            SentinelSinceAttribute version = null;

            Object[] attributes = pType.GetCustomAttributes(typeof(SentinelSinceAttribute), false);

            foreach (Object att in attributes)
            {
                version = att as SentinelSinceAttribute;

                if (version == null)
                    continue;

                if (pVersion < new Version(version.Version))
                    return false;
            }
            return true;
        }
        /// <summary>
        ///   Checks <paramref name="pMemberInfo" /> for NHibernate attributes, needed to be saved in the DataModel.
        /// </summary>
        /// <param name="pMemberInfo">Type to be checked.</param>
        /// <param name="pValid">Is <paramref name="pMemberInfo" /> valid?</param>
        /// <returns>If it is not valid, the first missing attribute is returned, otherwise <see cref="String.Empty">String.Empty</see> .</returns>
        public static String CheckTypeForNHibernateAttributes(Type pMemberInfo, out Boolean pValid)
        {
            Type[] attributeTypes = new Type[] {
                typeof(global::NHibernate.Mapping.Attributes.UnionSubclassAttribute),
                typeof(global::NHibernate.Mapping.Attributes.KeyAttribute)
            };

            String[] attributeNames = new String[]{
                "UnionSubclass",
                "Key"
            };

            pValid = true;

            for (Int32 currentType = 0; currentType < attributeTypes.Length; currentType++)
            {
                Object[] attributes = pMemberInfo.GetCustomAttributes(attributeTypes[currentType], false);

                if (attributes.Length <= 0)
                {
                    logger.Info(attributeNames[currentType] + " Attribute not found for type '" + pMemberInfo.FullName + '\'');
                    pValid = false;
                    return attributeNames[currentType];
                }
            }

            return String.Empty;
        }

        /// <summary>
        /// Gets an instance of a type via string
        /// </summary>
        /// <param name="pTypeName">Full name of the type</param>
        /// <returns>An instance of the type or <c>null</c> if the typename could not be instantiated.</returns>
        /// <exception cref="System.ArgumentNullException">Thrown when <paramref name="pTypeName"/> is <c>null</c></exception>
        public object InstantiateByName(String pTypeName)
        {

            if (pTypeName == null)
                throw new ArgumentNullException("pTypeName");

            try
            {

                Type type = m_TypeDictionary[pTypeName];

                ConstructorInfo constructor = type.GetConstructor(Type.EmptyTypes);

                if (constructor == null)
                {
                    logger.ErrorFormat("type '{0}' has no parameterless constructor.", pTypeName);
                    return null;
                }

                Object returnInstance = constructor.Invoke(new object[] { });

                IDescriptive descriptive = returnInstance as IDescriptive;
                if (descriptive != null)
                {
                    descriptive.Name = ResourceHelper.GetDisplayName(type);
                    descriptive.Description = ResourceHelper.GetDisplayName(type);
                }

                IProvideInitialSetup initial = returnInstance as IProvideInitialSetup;
                if (initial != null)
                    initial.SetupInitialValues();

                return returnInstance;

            }
            catch (KeyNotFoundException)
            {
                logger.Error(String.Format(CultureInfo.CurrentCulture, Resources.ExceptionMessageWatchServiceTypeNotFoud, pTypeName));
            }

            return null;
        }

        /// <summary>
        /// Tests all types to serialize and returns an array of them.
        /// </summary>
        public Type[] DetermineSerializationDatatypes()
        {

            List<Type> list = new List<Type>();

            lock (m_TypeDictionary)
            {
                foreach (Type t in m_TypeDictionary.Values)
                {

                    // exclude these as they are base type and never instanced 
                    if (typeof(NotificationItem).IsAssignableFrom(t))
                        continue;

                    list.Add(t);


                    if (!typeof(Sensor).IsAssignableFrom(t))
                        continue;

                    // retrieve the addition types also
                    PropertyInfo info = t.GetProperty("AdditionalSerializableClasses", BindingFlags.Static | BindingFlags.Public);

                    if (info == null)
                        continue;

                    Type[] additionalTypes = info.GetValue(null, null) as Type[];

                    if (additionalTypes == null)
                        continue;

                    list.AddRange(additionalTypes);

                }
            }// lock m_TypeDictionary

            // NHibernate special types
            list.Add(typeof(global::Cysaren.ServerSentinel.Core.Text.PatternMatching.PatternBase));
            list.Add(typeof(global::Cysaren.ServerSentinel.Core.Text.PatternMatching.RegexPattern));
            list.Add(typeof(global::Cysaren.ServerSentinel.Core.Text.PatternMatching.WildcardPattern));

            return list.ToArray();
        }

        /// <summary>
        /// Updates the group scheme, basing on <paramref name="pAssembly"/>.
        /// </summary>
        /// <param name="pAssembly">The assembly to update.</param>
        /// <param name="pBaseType">Type of <paramref name="pExportedType"/>'s base type.</param>
        /// <param name="pExportedType">Type of the exported type.</param>
        public void UpdateGroupScheme(Assembly pAssembly, Type pBaseType, Type pExportedType)
        {

            if (!VisibilityAttribute.CheckForVisibility(pExportedType, Visibility.Always))
                return;

            if (!typeof(global::Cysaren.ServerSentinel.Core.Sensors.Sensor).IsAssignableFrom(pBaseType))
                return;

            String groupName = GetLocalizedName(pAssembly);

            if (pAssembly.GetName().FullName == typeof(global::Cysaren.ServerSentinel.Core.Sensors.Sensor).Assembly.GetName().FullName)
            {
                schemeGroups[cSchemeGroupDefaultSensors].AddTypeToGroup(groupName, pExportedType);
                return;
            }

            SchemeGroup scheme = schemeGroups[cSchemeGroupAssemblySensors];
            GroupedTypes groupedTypes = scheme.AddTypeToGroup(groupName, pExportedType);

            // determine group icon image
            // at least use the first type image for the group as default

            if (groupedTypes.IconImage == null)
                groupedTypes.IconImage = RemoteResourceHelper.RemoteResourceInstance.GetImage(pAssembly, ServerSentinel.Core.Resources.EventType.Default);
        }

        private static String GetLocalizedName(Assembly pAssembly)
        {
            if (pAssembly == null)
                throw new ArgumentException("parameter is null.", "pAssembly");

            String productName = Resources.AssemblyUnknownProduct;

            object[] attributes = pAssembly.GetCustomAttributes(typeof(AssemblyProductAttribute), false);

            if (attributes != null && attributes.Length > 0)
            {

                productName = ((AssemblyProductAttribute)attributes[0]).Product;

                try
                {
                    String assemblyLocalized = RemoteResourceHelper.RemoteResourceInstance.GetString(pAssembly, productName);
                    if (assemblyLocalized == null)
                        assemblyLocalized = productName;

                    productName = assemblyLocalized;
                }
                catch (Exception)
                {
                    return productName;
                }
            }

            return productName;
        }

        /// <summary>
        /// Gets the names of all groups by scheme.
        /// </summary>
        /// <param name="pScheme">Which scheme?</param>
        /// <returns>All currently existing groups of <paramref name="pScheme"/>.</returns>
        public String[] GetGroupNamesByScheme(String pScheme)
        {
            if (!schemeGroups.ContainsKey(pScheme))
                throw new ArgumentException("Unknown scheme.");

            List<String> result = new List<string>();

            result.AddRange(schemeGroups[pScheme].Keys);

            return result.ToArray();
        }

        /// <summary>
        /// Gets the types by <paramref name="pGroupName"/> from <paramref name="pScheme"/>.
        /// </summary>
        /// <param name="pScheme">Which scheme to search?</param>
        /// <param name="pGroupName">Which group to search?</param>
        /// <returns>An array of <see cref="Type"/>s</returns>
        public Type[] GetTypesByGroupName(String pScheme, String pGroupName)
        {
            Image discard;
            return GetTypesByGroupName(pScheme, pGroupName, out discard);
        }

        /// <summary>
        /// Gets the types by <paramref name="pGroupName"/> from <paramref name="pScheme"/>.
        /// </summary>
        /// <param name="pScheme">Which scheme to search?</param>
        /// <param name="pGroupName">Which group to search?</param>
        /// <param name="pIconImage">An icon image for the group.</param>
        /// <returns>An array of <see cref="Type"/>s</returns>
        public Type[] GetTypesByGroupName(String pScheme, String pGroupName, out Image pIconImage)
        {
            if (!schemeGroups.ContainsKey(pScheme))
                throw new ArgumentException("Unknown scheme.");

            SchemeGroup scheme = schemeGroups[pScheme];

            if (!scheme.ContainsKey(pGroupName))
                throw new ArgumentException(String.Format(CultureInfo.CurrentCulture, "Group '{0}' unknown in scheme '{1}'", pGroupName, pScheme));

            GroupedTypes types = scheme[pGroupName];

            pIconImage = types.IconImage;

            return types.ToArray();
        }

        #endregion

    }
}
