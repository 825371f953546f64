/*
 * Wraps an existing property descriptor and changes how the property is labelled for a property
 * grid. Value access, reset and serialization go straight to the wrapped descriptor. Display name
 * and description come from ResourceHelper, looked up on the same-named property of the stored
 * sensor-data type rather than the component type. The category is built from the component type's
 * name. Any property whose component type is SensorData or derives from it is reported as
 * read-only, whatever the wrapped descriptor says.
 */
using System;
using System.ComponentModel;

using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.Core.Utils;

namespace Cysaren.ServerSentinel.Core.Components
{
    /// <summary>
    /// A PropertyDescriptor wrapper for sentinel properties
    /// </summary>
    public class SentinelPropertyDescriptor : PropertyDescriptor
    {
        #region private members

        /// <summary>
        /// wrapped property descriptor
        /// </summary>
        private readonly PropertyDescriptor m_PropertyDescriptor;

        /// <summary>
        /// type that declares the attribute for the sensordata
        /// </summary>
        private readonly Type m_SensorDataType;

        #endregion

        #region properties

        #region PropertyDescriptor Members

        public override Type ComponentType
        {
            // The component type drives both Category and IsReadOnly below.
            get { return m_PropertyDescriptor.ComponentType; }
        }

        /// <summary>
        /// Returns Category for a property
        /// </summary>
        public override string Category
        {
            get 
            {
                // Only an exact SensorData component gives "HTTP-SensorData"; a component type
                // named DiskSensor, for example, gives "DiskSensor-SensorData".
                return (ComponentType == typeof(SensorData)) ? "HTTP-SensorData" : ComponentType.Name + "-SensorData";
            }
        }
	
        

        /// <summary>
        /// Return localized description, if exists.
        /// </summary>
        public override string Description
        {
            get 
            {
                // If the stored type has no public property with this name, GetProperty yields
                // null and that null is handed to ResourceHelper.
                return ResourceHelper.GetDescription(m_SensorDataType.GetProperty(m_PropertyDescriptor.Name));
            }
        }

        public override string DisplayName
        {
            get 
            {
                // Uses the same lookup as Description, so both texts come from the property as
                // declared on the stored type.
                return ResourceHelper.GetDisplayName(m_SensorDataType.GetProperty(m_PropertyDescriptor.Name));
            }
        }

        public override bool IsReadOnly
        {
            // Unlike Category, this test also matches subclasses of SensorData.
            get 
            {
                // the properties of sensordata-object are always readonly
                return typeof(SensorData).IsAssignableFrom(ComponentType) || m_PropertyDescriptor.IsReadOnly;
            }
        }

        public override Type PropertyType
        {
            get { return m_PropertyDescriptor.PropertyType; }
        } 

        #endregion

        #endregion

        #region constructors

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="pPropertyDescriptor">wrapped property descriptor</param>
        /// <param name="pSensorDataType">type declares attribute values</param>
        public SentinelPropertyDescriptor(PropertyDescriptor pPropertyDescriptor, Type pSensorDataType)
            : base(pPropertyDescriptor)
        {
            // The wrapped descriptor is kept as well as passed to the base constructor, because
            // every value operation below forwards to it.
            m_PropertyDescriptor = pPropertyDescriptor;
            // This type is used only for the resource lookups in Description and DisplayName.
            m_SensorDataType = pSensorDataType;
        }

        #endregion

        #region methods

        #region PropertyDescriptor Members

        public override bool CanResetValue(object pComponent)
        {
            return m_PropertyDescriptor.CanResetValue(pComponent);
        }

        public override object GetValue(object pComponent)
        {
            return m_PropertyDescriptor.GetValue(pComponent);
        }

        public override void ResetValue(object pComponent)
        {
            m_PropertyDescriptor.ResetValue(pComponent);
        }

        public override void SetValue(object pComponent, object pValue)
        {
            // The write goes to the wrapped descriptor without checking IsReadOnly again.
            m_PropertyDescriptor.SetValue(pComponent, pValue);
        }

        public override bool ShouldSerializeValue(object pComponent)
        {
            return m_PropertyDescriptor.ShouldSerializeValue(pComponent);
        } 

        #endregion

        #endregion

    }
}
