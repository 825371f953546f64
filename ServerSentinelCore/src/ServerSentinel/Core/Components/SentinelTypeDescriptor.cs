/*
 * Presents an object to component-model consumers such as a property grid. Every query is handed
 * to TypeDescriptor with noCustomTypeDesc set to true, so any custom descriptor of the object
 * itself is bypassed. Properties are treated differently: GetProperties wraps each one in a
 * SentinelPropertyDescriptor bound to the object's underlying type, skipping over NHibernate proxy
 * types. The unfiltered property list is built once and cached, while filtered requests are
 * rebuilt on every call and never cached. GetPropertyOwner names the wrapped object as owner, so
 * property reads and writes act on it.
 */
using System;
using System.ComponentModel;

using NHibernate.Proxy.DynamicProxy;

namespace Cysaren.ServerSentinel.Core.Components
{
    /// <summary>
    /// type descriptor that exposes the properties of an object as SentinelPropertyDescriptors
    /// </summary>
    public class SentinelTypeDescriptor : ICustomTypeDescriptor
    {
        #region private members

        /// <summary>
        /// object
        /// </summary>
        private readonly object m_Object;

        /// <summary>
        /// collection of properties
        /// </summary>
        private PropertyDescriptorCollection m_PropertyDescriptorCollection;

        #endregion

        #region properties

        /// <summary>
        /// object instance
        /// </summary>
        public object Object
        {
            get { return m_Object; }
        }

        #endregion

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="pObject">object instance</param>
        public SentinelTypeDescriptor(object pObject)
        {
            // The object is stored without a null check; TypeDescriptor receives it as is in every
            // method below.
            m_Object = pObject;
        }

        #region methods

        #region ICustomTypeDescriptor Members

        public AttributeCollection GetAttributes()
        {
            // Passing true ignores the object's own ICustomTypeDescriptor, which keeps a nested
            // SentinelTypeDescriptor from recursing into itself.
            return TypeDescriptor.GetAttributes(m_Object, true);
        }

        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(m_Object, true);
        }

        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(m_Object, true);
        }

        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(m_Object, true);
        }

        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(m_Object, true);
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(m_Object, true);
        }

        public object GetEditor(Type pEditorBaseType)
        {
            return TypeDescriptor.GetEditor(m_Object, pEditorBaseType, true);
        }

        public EventDescriptorCollection GetEvents(Attribute[] pAttributes)
        {
            return TypeDescriptor.GetEvents(m_Object, pAttributes, true);
        }

        public PropertyDescriptorCollection GetProperties()
        {
            // A null filter selects the cached, unfiltered path below.
            return GetProperties(null);
        }

        public PropertyDescriptorCollection GetProperties(Attribute[] pAttributes)
        {
            // The cache is reused only when it exists and no filter was given; any filter forces a
            // fresh build.
            if (m_PropertyDescriptorCollection == null || pAttributes != null)
            {
                // create a new collection
                PropertyDescriptorCollection collection = new PropertyDescriptorCollection(null);
                // Starts from the runtime type, which may be a generated proxy class.
                Type type = m_Object.GetType();
                // first we need our real type, the object may be a proxy
                while (typeof(IProxy).IsAssignableFrom(type))
                {
                    // For example, a proxy class deriving from an entity class implements IProxy,
                    // while the entity class does not, so the loop stops at the entity class.
                    type = type.BaseType;
                }
                // now for every of the real properties, we create a new SentinelPropertyDescriptor
                foreach (PropertyDescriptor descriptor in TypeDescriptor.GetProperties(m_Object, pAttributes, true))
                {
                    // The unproxied type is passed on so the descriptor's resource lookups find
                    // the properties as declared on the entity.
                    collection.Add(new SentinelPropertyDescriptor(descriptor, type));
                } 
                if (pAttributes != null)
                {
                    // Filtered results are returned without touching the cache, so a later
                    // unfiltered call still gets the full list.
                    return collection;
                }
                m_PropertyDescriptorCollection = collection;
            }
            return m_PropertyDescriptorCollection;
        }

        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(m_Object, true);
        }

        public object GetPropertyOwner(PropertyDescriptor pPropertyDescriptor)
        {
            // Every property, whatever descriptor is passed, is owned by the wrapped object.
            return m_Object;
        }

        #endregion

        #endregion


    }
}
