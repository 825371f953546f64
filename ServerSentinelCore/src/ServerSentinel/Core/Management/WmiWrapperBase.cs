/*
 * Wraps a WMI object as a snapshot: the constructor copies its properties into a dictionary keyed
 * by name, and the GetValue overloads read from that copy, not from the live object. ObjectPath is
 * built by reflection, either from the single property marked with KeyAttribute or as "Class=@"
 * for a class marked with SingletonAttribute. ThrowExceptionOnError turns a nonzero ReturnValue
 * from a method result dictionary into a thrown exception.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;

using Cysaren.ExtensionMethods;
using Cysaren.ExtensionMethods.Management;


namespace Cysaren.ServerSentinel.Core.Management
{
    public abstract class WmiWrapperBase
    {
        public string ObjectPath
        {
            get
            {
                // Reads public properties, including inherited KeyAttribute marks. More than one
                // key is rejected because the path built below holds only one key=value pair.
                var wProperty = GetType().GetProperties().Where(x => x.IsAttributeDefined<KeyAttribute>(true)).ToList();
                if(wProperty.Count > 1)
                    throw new NotSupportedException("The management object should have only one key. Use an enhanced wrapper to provide customized object paths for objects with multiple keys.");

                if(wProperty.Count == 1)
                {
                    var wPropertyInfo = wProperty[0];
                    // Backslashes are doubled so the value stays intact inside the quoted path; a
                    // key value C:\Temp gives Name="C:\\Temp". A null key value throws
                    // NullReferenceException here.
                    var wValue = wPropertyInfo.GetValue(this, null).ToString().Replace("\\", "\\\\");
                    return string.Format(CultureInfo.InvariantCulture, "{0}.{1}=\"{2}\"", GetType().Name, wPropertyInfo.Name, wValue);
                }

                if(GetType().IsAttributeDefined<SingletonAttribute>(true))
                    return string.Format(CultureInfo.InvariantCulture, "{0}=@", GetType().Name);

                throw new InvalidOperationException("The wrapper does not contain any key nor it is declared as Singleton with a [Singleton] attribute.");
            }
        }


        private readonly WmiSession m_Session;

        protected WmiSession
        Session
        {
            get
            {
                return m_Session;
            }
        }


        private readonly IDictionary<string, object> m_Properties;

        protected IDictionary<string, object>
        Properties
        {
            get
            {
                return m_Properties;
            }
        }

        protected WmiWrapperBase(ManagementBaseObject pManagementObject, WmiSession pSession)
        {
            // Values are copied once, at construction, so later changes to the WMI object are not
            // seen through this wrapper.
            m_Properties = pManagementObject.Properties.OfType<PropertyData>().ToDictionary(x => x.Name, y => y.GetSystemValue());
            m_Session    = pSession;
        }

        protected object
        GetValue(string pPropertyName)
        {
            // A missing name throws, but a property that is present with a null value returns
            // null.
            if(m_Properties.ContainsKey(pPropertyName))
                return m_Properties[pPropertyName];

            throw new InvalidOperationException("The requested property is not present in the management object.");
        }

        /// <summary>
        /// Gets the value of the property named like the calling property, converted to <paramref name="pType"/>.
        /// </summary>
        protected object
        GetValue(Type pType, [System.Runtime.CompilerServices.CallerMemberName] string pPropertyName = null)
        {
            object wValue = GetValue(pPropertyName);
            // The property name comes from the calling member. Null values and values already of
            // the target type pass through unchanged; any other value goes through
            // Convert.ChangeType with the invariant culture, so a string "42" requested as int
            // becomes 42.
            return wValue == null || pType.IsInstanceOfType(wValue) ? wValue : Convert.ChangeType(wValue, pType, CultureInfo.InvariantCulture);
        }

        protected static void
        ThrowExceptionOnError(IDictionary<string, object> pResultDictionary)
        {
            // The unboxing cast needs ReturnValue to be a boxed uint; any other type throws
            // InvalidCastException.
            var wException = (uint)pResultDictionary["ReturnValue"];
            if(wException != 0)
            {
                /* Converts the exception value to HRESULT (insert the severity flag and facility parameters). */
                var wHResult = (int)(wException & 0xFFFF) | 0x70000 | int.MinValue;
                Marshal.ThrowExceptionForHR(wHResult);
            }
        }
    }
}
