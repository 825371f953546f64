/*
 * Reads object properties by name through reflection and tests members for serialization and
 * mapping attributes. GetProperty scans the object's public properties for an exact name match and
 * returns the value as text, with null becoming an empty string. It turns a missing name and each
 * caught reflection failure into an ArgumentException with a resource-formatted message.
 * GetPropertyType finds the same property but returns its type, with Nullable<T> unwrapped. The
 * two attribute checks look only at attributes declared directly on the given member.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Core.Properties;
using Cysaren.ServerSentinel.Core.Sensors;
using ManyToOneAttribute = NHibernate.Mapping.Attributes.ManyToOneAttribute;
using PropertyAttribute = NHibernate.Mapping.Attributes.PropertyAttribute;

namespace Cysaren.DataModel.Utils
{
    public static class ReflectiveAccess
    {
        /// <summary>Hidden-string table: zeroes (see README).</summary>
        internal static char[] ႠႷ = new char[61];

        public static string GetProperty(object pObj, string pPropertyName)
        {
            if (pObj == null)
                throw new ArgumentNullException("pObj");
            if (pPropertyName == null)
                throw new ArgumentNullException("pPropertyName");

            Type typeToReflect = pObj.GetType();
            // GetProperties() with no flags returns only public properties, so private or
            // protected ones count as not found.
            PropertyInfo[] fieldInfos = typeToReflect.GetProperties();
            object value = null;
            try
            {
                for (int i = 0; i < fieldInfos.Length; i++)
                {
                    var fieldInfo = fieldInfos[i];
                    // The comparison is ordinal and case-sensitive, and the first match in array
                    // order wins; "name" does not match a property called "Name".
                    if (fieldInfo.Name.Equals(pPropertyName))
                    {
                        if (!fieldInfo.CanRead)
                        {
                            throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
                                                                      Resources.
                                                                          ReflectiveAccessGetPropertyNotReadable,
                                                                      pPropertyName, pObj));
                        }
                        // Passing no index arguments means an indexer (reflected as "Item") fails
                        // here with TargetParameterCountException, which is rewrapped below.
                        value = fieldInfo.GetValue(pObj, null);
                        if (value == null)
                        {
                            // A null value and an empty string value give the same result, so
                            // callers cannot tell them apart.
                            return string.Empty;
                        }
                        // ToString uses the value type's own formatting; for example a double
                        // formats with the current culture's decimal separator.
                        return value.ToString();
                    }
                }
            }
            catch (TargetException ex)
            {
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
                                                          Resources.ReflectiveAccessGetPropertyTargetException,
                                                          pPropertyName, pObj), ex);
            }
            catch (TargetParameterCountException ex)
            {
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
                                                          Resources.
                                                              ReflectiveAccessGetPropertyTargetParameterCountException,
                                                          pPropertyName, pObj), ex);
            }
            catch (MethodAccessException ex)
            {
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
                                                          Resources.ReflectiveAccessGetPropertyMethodAccessException,
                                                          pPropertyName, pObj), ex);
            }
            catch (TargetInvocationException ex)
            {
                // TargetInvocationException wraps an exception thrown inside the property getter;
                // it is kept as the inner exception.
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
                                                          Resources.ReflectiveAccessGetPropertyTargetInvocationException,
                                                          pPropertyName, pObj), ex);
            }
            // Reached only when the loop finished without any property name matching.
            throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
                                                       Resources.ReflectiveAccessGetPropertyPropertyNotFound,
                                                       pPropertyName, pObj));
        }

        public static Type GetPropertyType(object pObj, string pPropertyName)
        {
            if (pObj == null)
                throw new ArgumentNullException("pObj");
            if (pPropertyName == null)
                throw new ArgumentNullException("pPropertyName");

            Type typeToReflect = pObj.GetType();
            PropertyInfo[] fieldInfos = typeToReflect.GetProperties();
            // FirstOrDefault yields null when no property has the name, which the check below
            // turns into the same not-found error GetProperty uses.
            Type result = fieldInfos.Where(x => x.Name.Equals(pPropertyName)).Select(x => x.PropertyType).FirstOrDefault();
            if (result == null)
            {
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
                                                           Resources.ReflectiveAccessGetPropertyPropertyNotFound,
                                                           pPropertyName, pObj));
            }
            // Unwraps nullable value types so callers see the underlying type; for example a
            // property of type int? returns typeof(int).
            if (result.IsGenericType && result.GetGenericTypeDefinition() == typeof(Nullable<>))
            {
                result = result.GetGenericArguments()[0];
            }
            return result;
        }


        public static string GetProperty(SensorData pSensorData, string pPropertyName)
        {
            // The cast is required: without it the call would bind to this SensorData overload
            // itself and recurse without end.
            return GetProperty((object)pSensorData, pPropertyName);
        }

        public static bool IsSerializable(ICustomAttributeProvider pCustomAttributeProvider)
        {
            // The false argument excludes attributes inherited from base declarations, so an
            // XmlIgnore on an overridden base property is not seen.
            object[] attributes = pCustomAttributeProvider.GetCustomAttributes(typeof(XmlIgnoreAttribute), false);

            // Any XmlIgnore present makes the member non-serializable; a member with no such
            // attribute counts as serializable.
            foreach (object attribute in attributes)
            {
                XmlIgnoreAttribute xmlAttribute = attribute as XmlIgnoreAttribute;
                if (xmlAttribute != null)
                {
                    return false;
                }
            }
            return true;
        }

        public static bool IsNHibernateProperty(ICustomAttributeProvider pCustomAttributeProvider)
        {
            // Only a Property or ManyToOne mapping attribute counts; a member carrying neither
            // returns false.
            if (pCustomAttributeProvider.GetAttribute<PropertyAttribute>() != null)
            {
                return true;
            }
            if (pCustomAttributeProvider.GetAttribute<ManyToOneAttribute>() != null)
            {
                return true;
            }

            return false;
        }
    }
}
