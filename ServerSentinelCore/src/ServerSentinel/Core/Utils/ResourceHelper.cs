using Cysaren.DataModel.CodeGeneration;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.Utils;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Core.Group;
using Cysaren.ServerSentinel.Core.Logging;
using Cysaren.ServerSentinel.Core.Properties;
using Cysaren.Utils;
using log4net;
using NHibernate.Proxy.DynamicProxy;
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Drawing;

namespace Cysaren.ServerSentinel.Core.Utils
{
    /// <summary>
    /// Class with helper methods to get localized strings
    /// </summary>
    public static class ResourceHelper
    {
        #region Constants

        /// <summary>
        /// Suffix for <see cref="DescriptionAttribute"/>
        /// </summary>
        private const string cDescription = "_Description";
        internal const string cDescriptionSufffix = cDescription;
        internal const string cTimeRangePrefix = "...";
        internal const string cAttributeValueSeperator = ": ";

        /// <summary>
        /// Suffix for <see cref="DisplayNameAttribute"/>
        /// </summary>
        private const string cDisplayName = "_DisplayName";

        /// <summary>
        /// Suffix for large <see cref="IconAttribute"/>
        /// </summary>
        private const string cIconLarge = "_IconLarge";

        /// <summary>
        /// Suffix for small <see cref="IconAttribute"/>
        /// </summary>
        private const string cIconSmall = "_IconSmall";

        /// <summary>
        /// Name of resource string for enum value
        /// </summary>
        private const string cEnum = "{0}";

        /// <summary>
        /// Prefix for property resource string
        /// </summary>
        private const string cProperty = "Property_{0}";

        /// <summary>
        /// Name of resource string / icons for type title
        /// </summary>
        private const string cType = "Type";

        /// <summary>
        /// Name of resource string for enum display name
        /// </summary>
        private const string cEnumDisplayName = cEnum + cDisplayName;

        /// <summary>
        /// Name of resource string for enum description
        /// </summary>
        private const string cEnumDescription = cEnum + cDescription;

        /// <summary>
        /// Name of resource string for property display name
        /// </summary>
        private const string cPropertyDisplayName = cProperty + cDisplayName;

        /// <summary>
        /// Name of resource string for property description
        /// </summary>
        private const string cPropertyDescription = cProperty + cDescription;

        /// <summary>
        /// Name of resource string for type display name
        /// </summary>
        private const string cTypeDisplayName = cType + cDisplayName;

        /// <summary>
        /// Name of resource string for type description
        /// </summary>
        private const string cTypeDescription = cType + cDescription;

        /// <summary>
        /// Name of resource image for small type icon
        /// </summary>
        private const string cTypeIconSmall = cType + cIconSmall;

        /// <summary>
        /// Name of resource image for large type icon
        /// </summary>
        private const string cTypeIconLarge = cType + cIconLarge;

        #endregion

        #region Fields

        /// <summary>
        /// Cache for resource managers
        /// </summary>
        private static readonly ConcurrentDictionary<Type, ResourceManager> cResourceManagerCache = new ConcurrentDictionary<Type, ResourceManager>();

        /// <summary>
        /// Cache for type names
        /// </summary>
        private static readonly ConcurrentDictionary<Type, String> cTypeDisplayNameCache = new ConcurrentDictionary<Type, String>();

        /// <summary>
        /// Cache for type description
        /// </summary>
        private static readonly ConcurrentDictionary<Type, String> cTypeDescriptionCache = new ConcurrentDictionary<Type, String>();

        /// <summary>
        /// Cache for small icons of types
        /// </summary>
        private static readonly ConcurrentDictionary<Type, System.Drawing.Image> cTypeIconSmallCache = new ConcurrentDictionary<Type, System.Drawing.Image>();

        /// <summary>
        /// Cache for large icons of types
        /// </summary>
        private static readonly ConcurrentDictionary<Type, System.Drawing.Image> cTypeIconLargeCache = new ConcurrentDictionary<Type, System.Drawing.Image>();

        /// <summary>
        /// Cache for property names
        /// </summary>
        private static readonly ConcurrentDictionary<PropertyInfo, String> cPropertyDisplayNameCache = new ConcurrentDictionary<PropertyInfo, String>();

        /// <summary>
        /// Cache for property description
        /// </summary>
        private static readonly ConcurrentDictionary<PropertyInfo, String> cPropertyDescriptionCache = new ConcurrentDictionary<PropertyInfo, String>();

        /// <summary>
        /// Cache for enum names
        /// </summary>
        private static readonly ConcurrentDictionary<Enum, string> cEnumDisplayNameCache = new ConcurrentDictionary<Enum, string>();

        /// <summary>
        /// Cache for enum description
        /// </summary>
        private static readonly ConcurrentDictionary<Enum, string> cEnumDescriptionCache = new ConcurrentDictionary<Enum, string>();

        /// <summary>
        /// Logger
        /// </summary>
        private static readonly ILog cLogger = LogManager.GetLogger(typeof(ResourceHelper));

        #endregion

        #region Methods

        /// <summary>
        /// Gets cached description for <see cref="Enum"/>.
        /// </summary>
        /// <param name="pValue">Enum value</param>
        /// <returns>Description</returns>
        public static string GetDescription(Enum pValue)
        {
            if (pValue == null) throw new ArgumentNullException("value");
            return cEnumDescriptionCache.GetOrAdd(pValue,
                value =>
                {
                    var resourceName = String.Format(CultureInfo.InvariantCulture, cEnumDescription, value);
                    var result = GetResourceString(resourceName, value.GetType());
                    if (result == null)
                    {
                        result = DetailCultureInfo.UnknownString;
                    }
                    return result;
                });
        }

        /// <summary>
        /// Gets cached description for the property.
        /// </summary>
        /// <param name="pPropertyInfo">PropertyInfo</param>
        /// <returns>Description</returns>
        public static string GetDescription(PropertyInfo pPropertyInfo)
        {
            if (pPropertyInfo == null) throw new ArgumentNullException("pPropertyInfo");
            Func<PropertyInfo, String> valueFactory =
                propertyInfo =>
                {
                    var resourceName = String.Format(CultureInfo.InvariantCulture, cPropertyDescription, propertyInfo.Name);
                    var result =
                        GetResourceString(resourceName, propertyInfo.ReflectedType) ??
                        GetResourceString(resourceName, propertyInfo.DeclaringType) ??
                        LocalizedDescriptionAttribute.GetDescription(pPropertyInfo) ??
                        DetailCultureInfo.UnknownString;
                    return result;
                };
            return cPropertyDescriptionCache.GetOrAdd(pPropertyInfo, valueFactory);
        }

        /// <summary>
        /// Gets cached description for type.
        /// </summary>
        /// <param name="pType">Type</param>
        /// <returns>Description</returns>
        public static String GetDescription(Type pType)
        {
            if (pType == null) throw new ArgumentNullException(@"pType");
            return cTypeDescriptionCache.GetOrAdd(
                pType,
                type => GetResourceString(cTypeDescription, type) ??
                        DetailCultureInfo.UnknownString);
        }

        /// <summary>
        /// Gets cached display name for <see cref="Enum"/>.
        /// </summary>
        /// <param name="pValue">Enum value</param>
        /// <returns>Display name</returns>
        public static string GetDisplayName(Enum pValue)
        {
            if (pValue == null) throw new ArgumentNullException("pValue");
            return cEnumDisplayNameCache.GetOrAdd(
                pValue,
                value =>
                {
                    var resourceName = String.Format
                        (CultureInfo.InvariantCulture, cEnumDisplayName, value);
                    var result = GetResourceString(resourceName, value.GetType()) ?? RemoteResourceHelper.RemoteResourceInstance.
                        GetEnumTranslation(pValue.GetType(), pValue.ToString()) ?? pValue.ToString();
                    return result;
                });
        }

        /// <summary>
        /// Gets cached display name for the property.
        /// </summary>
        /// <param name="pPropertyInfo">PropertyInfo</param>
        /// <returns>Display name</returns>
        public static string GetDisplayName(PropertyInfo pPropertyInfo)
        {
            if (pPropertyInfo == null) throw new ArgumentNullException(@"pPropertyInfo");
            Func<PropertyInfo, String> valueFactory =
                propertyInfo =>
                {
                    var resourceName = String.Format(CultureInfo.InvariantCulture, cPropertyDisplayName, propertyInfo.Name);
                    var result =
                        GetResourceString(resourceName, propertyInfo.ReflectedType) ??
                        GetResourceString(resourceName, propertyInfo.DeclaringType) ??
                        LocalizedDisplayNameAttribute.GetDisplayName(pPropertyInfo) ??
                        DetailCultureInfo.UnknownString + propertyInfo.Name + DetailCultureInfo.UnknownString;
                    return result;
                };
            return cPropertyDisplayNameCache.GetOrAdd(pPropertyInfo, valueFactory);
        }

        /// <summary>
        /// Gets cached display name for the type.
        /// </summary>
        /// <param name="pType">Type</param>
        /// <returns>Display name</returns>
        public static String GetDisplayName(Type pType)
        {
            if (pType == null) throw new ArgumentNullException("pType");
            return cTypeDisplayNameCache.GetOrAdd(
                pType,
                type => GetResourceString(cTypeDisplayName, type) ??
                        DetailCultureInfo.UnknownString + pType.Name + DetailCultureInfo.UnknownString);
        }

        /// <summary>
        /// Gets cached large icon for the type.
        /// </summary>
        /// <param name="pType">Type</param>
        /// <returns>Large icon</returns>
        public static Image GetIconLarge(Type pType)
        {
            if (pType == null) throw new ArgumentNullException("pType");
            return cTypeIconLargeCache.GetOrAdd(
                pType,
                type => GetResourceImage(cTypeIconLarge, type));
        }

        /// <summary>
        /// Gets cached small icon for the type.
        /// </summary>
        /// <param name="pType">Type</param>
        /// <returns>Small icon</returns>
        public static Image GetIconSmall(Type pType)
        {
            if (pType == null) throw new ArgumentNullException("pType");
            return cTypeIconSmallCache.GetOrAdd(
                pType,
                type => GetResourceImage(cTypeIconSmall, type));
        }

        /// <summary>
        /// Gets string for group.
        /// </summary>
        /// <param name="pSensorGroup">Group</param>
        /// <returns>Group display name</returns>
        public static String GetSensorGroupDisplayName(SensorGroupEnum pSensorGroup)
        {
            if (pSensorGroup == SensorGroupEnum.NoGroup)
                throw new InvalidOperationException(@"No Group not supported");
            return GetResourceString(pSensorGroup + cDisplayName, typeof(SensorGroupEnum));
        }

        /// <summary>
        /// Gets string for group description.
        /// </summary>
        /// <param name="pSensorGroup">Group</param>
        /// <returns>Group description</returns>
        public static String GetSensorGroupDescription(SensorGroupEnum pSensorGroup)
        {
            if (pSensorGroup == SensorGroupEnum.NoGroup)
                throw new InvalidOperationException(@"No Group not supported");
            return GetResourceString(pSensorGroup + cDescription,
                                     typeof(SensorGroupEnum));
        }

        /// <summary>
        /// Gets small icon for the group.
        /// </summary>
        /// <param name="pSensorGroup">Group</param>
        /// <returns>Small icon</returns>
        public static Image GetSensorGroupIconSmall(SensorGroupEnum pSensorGroup)
        {
            if (pSensorGroup == SensorGroupEnum.NoGroup)
                throw new InvalidOperationException(@"No Group not supported");
            return GetResourceImage(pSensorGroup + cIconSmall, typeof(SensorGroupEnum));
        }

        /// <summary>
        /// Gets large icon for the group.
        /// </summary>
        /// <param name="pSensorGroup">Group</param>
        /// <returns>Large icon</returns>
        public static Image GetSensorGroupIconLarge(SensorGroupEnum pSensorGroup)
        {
            if (pSensorGroup == SensorGroupEnum.NoGroup)
                throw new InvalidOperationException(@"No Group not supported");
            return GetResourceImage(pSensorGroup + cIconLarge, typeof(SensorGroupEnum));
        }

        /// <summary>
        /// Gets image from type's resource
        /// </summary>
        /// <param name="pResourceName">Name of resource</param>
        /// <param name="pType">Class with resources</param>
        /// <returns>Image</returns>
        private static Image GetResourceImage(string pResourceName, Type pType)
        {
            Bitmap result;
            if (pType.ImplementsInterface(typeof(ICompilerServiceGenerated)))
            {
                // Use type whose resource file contains the icon
                pType = pType.BaseType;
            }
            try
            {
                if ((result = GetResourceManager(pType).GetObject(pResourceName) as Bitmap) != null)
                {
                    return result;
                }
                cLogger.WarnFormat("Missing icon '{0}' in '{1}'",
                    pResourceName, GetFullQualifiedResourceName(pType));
                result = Properties.Resources.MissingIconSmall;
            }
            catch (FileNotFoundException ex)
            {
                cLogger.Warn(String.Format(
                               CultureInfo.InvariantCulture,
                               "Could not find icon resource '{0}' in resource {1}",
                               pType.FullName,
                               pType.Assembly.FullName), ex);
                result = Properties.Resources.MissingIconSmall;
            }
            return result;
        }

        private static ResourceManager GetResourceManager(Type pType)
        {
            return cResourceManagerCache.GetOrAdd(pType, CreateResourceManager);
        }

        /// <summary>
        /// Creates resource manager.
        /// </summary>
        /// <param name="pType">Type</param>
        /// <returns>Resource manager for type</returns>
        private static ResourceManager CreateResourceManager
            (Type pType)
        {
            ResourceName resourceName = GetFullQualifiedResourceName(pType);
            return new ResourceManager(
                resourceName.FullQualifiedResourceBaseName,
                resourceName.Assembly);
        }

        /// <summary>
        /// Gets name of type's resource file,
        /// would be faster if resource file would be specified via
        /// <see cref="ResourceAttribute"/>.
        /// </summary>
        /// <param name="pType">Type with resources</param>
        /// <returns>Path</returns>
        private static ResourceName GetFullQualifiedResourceName(Type pType)
        {
            var resourceAttribute = pType.GetAttribute<ResourceAttribute>();
            string result;
            string resourceName;
            if (pType == typeof(SensorGroupEnum))
                return new ResourceName(
                    pType.Assembly,
                    typeof(Resources.Groups).FullName);

            if (resourceAttribute != null &&
                resourceAttribute.ResourceFile != null)
            {
                return new ResourceName(
                    pType.Assembly,
                    resourceAttribute.ResourceFile.FullName);
            }

            resourceName = pType.Name + "Resource";
            if (pType.IsSubclassOf(typeof(Sensors.SensorData)))
            {
                if (!pType.Name.EndsWith("Data", StringComparison.Ordinal))
                {
                    throw new InvalidOperationException(
                        "Unsupported type " + pType.FullName);
                }
                resourceName = pType.Name.Substring(0, pType.Name.Length - "Data".Length) +
                               "Resource";
            }

            result = pType.Assembly.GetManifestResourceNames().
                SingleOrDefault(x => x.EndsWith("." + resourceName + ".resources",
                                                StringComparison.OrdinalIgnoreCase));
            if (result != null)
            {
                return new ResourceName(pType.Assembly,
                                        result.Remove(result.Length - ".resources".Length));
            }

            Assembly resultAssembly = null;
            foreach (
                Assembly x in
                    AppDomain.CurrentDomain.GetAssemblies().Where(x => !x.IsDynamic))
            {
                result = x.GetManifestResourceNames().
                    SingleOrDefault(r => r.EndsWith("." + resourceName + ".resources",
                                                    StringComparison.OrdinalIgnoreCase));
                if (result != null)
                {
                    resultAssembly = x;
                    break;
                }
            }
            if (resultAssembly != null)
                return new ResourceName(
                               resultAssembly,
                               result.Remove(result.Length - ".resources".Length));

            throw new FileNotFoundException(
                String.Format("Could not find resource file for type '{0}' in assembly {1}",
                    pType.FullName, pType.Assembly.FullName), resourceName);
        }

        /// <summary>
        /// Gets resource string from type.
        /// </summary>
        /// <param name="pResourceName">Name of resource</param>
        /// <param name="pType">Type of class with resources</param>
        /// <returns>Requested string stored in class' resources</returns>
        private static string GetResourceString(string pResourceName, Type pType)
        {
            string result;
            if (pType.ImplementsInterface(typeof(ICompilerServiceGenerated)))
            {
                // Use type whose resource file contains the string
                pType = pType.BaseType;
            }
            if (pType.ImplementsInterface(typeof(IProxy)))
            {
                // NHibernate proxy
                pType = pType.BaseType;
            }
            try
            {
                result = GetResourceManager(pType).GetString(pResourceName);
                if (!String.IsNullOrEmpty(result))
                    return result;
                cLogger.DebugFormat("Missing string '{0}' in '{1}'",
                                    pResourceName, GetFullQualifiedResourceName(pType));
            }
            catch (FileNotFoundException)
            {
                cLogger.DebugFormat(CultureInfo.InvariantCulture,
                    "Could not find resource file for type '{0}' in assembly {1}",
                    pType.FullName, pType.Assembly.FullName);
            }
            catch (MissingManifestResourceException)
            {
                cLogger.DebugFormat(CultureInfo.InvariantCulture,
                    "Missing resource '{0}' in '{1}'", pResourceName,
                    GetFullQualifiedResourceName(pType));
            }
            result = null;
            return result;
        }

        #endregion

        #region Nested Types

        /// <summary>
        /// Internal record to store a resource's name.
        /// </summary>
        private sealed class ResourceName
        {
            #region Properties

            /// <summary>
            /// Assembly where the resource is stored.
            /// </summary>
            public Assembly Assembly { get; private set; }

            /// <summary>
            /// Fully qualified resource name
            /// </summary>
            public String FullQualifiedResourceBaseName { get; private set; }

            #endregion

            #region Constructors

            /// <summary>
            /// Stores a resource's name.
            /// </summary>
            /// <param name="pAssembly">Assembly where the resource is stored.</param>
            /// <param name="pFullQualifiedResourceBaseName">Fully qualified resource name</param>
            public ResourceName(Assembly pAssembly, string pFullQualifiedResourceBaseName)
            {
                Assembly = pAssembly;
                FullQualifiedResourceBaseName = pFullQualifiedResourceBaseName;
            }

            #endregion

            #region Methods

            /// <summary>
            /// String representation.
            /// </summary>
            /// <returns>String representation.</returns>
            public override string ToString()
            {
                return FullQualifiedResourceBaseName;
            }

            #endregion
        }

        #endregion
    }
}
