using System;
using System.Collections.Generic;
using System.Text;
using Cysaren.Utils;
using System.Reflection;
using System.ComponentModel;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.DataModel.Editors;
using Cysaren.ExtensionMethods;

namespace Cysaren.DataModel.Attributes
{
    /// <summary>
    /// Defines an <see cref="Editors.IEditSentinelObject&lt;Sensors.Sensor&gt;">editor</see> that should be used by the 
    /// application when a sensor of a specific type is about to be created or modified.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    public sealed class SensorEditorAttribute : Attribute
    {
        private static Dictionary<Type, IEditSentinelObject<Sensor>> m_EditorInstances;
        private static Dictionary<Type, IEditSentinelObject<Sensor>> EditorInstance
        {
            get { if (m_EditorInstances == null)
                    m_EditorInstances = new Dictionary<Type, IEditSentinelObject<Sensor>>();
                return m_EditorInstances;
            }
        }

        /// <summary>
        /// Stores the userinterface that will be used to modify the sensor parameters
        /// </summary>
        private readonly Type m_EditorType;

        /// <summary>
        /// Creates a new instance of the SensorEditorAttribute class, that defines an editor for a sensor.
        /// <seealso cref="Editors.IEditSentinelObject&lt;Sensors.Sensor&gt;"/>
        /// </summary>
        /// <param name="editorType">The Type object of the editor.</param>
        public SensorEditorAttribute(Type editorType)
            : base()
        {
            if (!typeof(IEditSentinelObject<Sensor>).IsAssignableFrom(editorType))
                throw new ArgumentException(EditSensorHttp.GetString(1321254860, 11, 0));

            this.m_EditorType = editorType;
        }

        /// <summary>
        /// Stores the userinterface that will be used to modify the sensor parameters
        /// </summary>
        public Type EditorType
        {
            get { return this.m_EditorType; }
        }

        /// <summary>
        /// The instance of the editor
        /// </summary>
        public IEditSentinelObject<Sensor> Editor
        {
            get { 
                if(!EditorInstance.ContainsKey(this.EditorType))
                    EditorInstance.Add(this.EditorType, (IEditSentinelObject<Sensor>)this.EditorType.GetConstructor(new Type[] { }).Invoke(new object[] { }));

                return EditorInstance[this.EditorType];
            }
        }
    }
}
