/*
 * Holds what a service check found: path, started flag, start mode, state, display name and name,
 * on top of the process values inherited from WmiProcessSensorData. The class is stored with
 * NHibernate as a union subclass. Path, Started, StartMode and State are read-only in the property
 * grid, appear in the default list view and are offered to the template engine. DisplayName and
 * Name are hidden from browsing and carry no Property mapping attribute. Properties are virtual as
 * NHibernate proxies need.
 */
using System.ComponentModel;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.ListView;
using Cysaren.ExtensionMethods;
using Cysaren.Forms;
using Cysaren.ServerSentinel.Core;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.Management.CIMV2;
using Cysaren.TemplateEngine;
using Cysaren.Utils;

using NHibernate.Mapping.Attributes;

namespace Cysaren.ServerSentinel.OSLibrary.Sensors
{
    /// <summary>
    /// Union-subclass mapping of WmiProcessSensorData, keyed on the WmiProcessSensorData_Id column.
    /// </summary>
    [UnionSubclass(ExtendsType=typeof(WmiProcessSensorData))]
    [Key(1, Column = "WmiProcessSensorData_Id")]
    public class WmiServiceSensorData : WmiProcessSensorData
    {
        /// <summary>
        /// Each constant serves as the localized display name key, as the prefix of its description
        /// key where one is built, and as the template engine source name.
        /// </summary>
        private const string cPropertyPath = "Path";
        private const string cPropertyStarted = "Started";
        private const string cPropertyStartMode = "StartMode";
        private const string cPropertyState = "State";

        //*********************************************************************
        private string m_Path;
        /// <summary>
        /// The value is filled by the sensor, so the grid shows it read-only. The list view and
        /// template engine expose it with the book icon.
        /// </summary>
        [ReadOnly(true)]
        [LocalizedDisplayName(typeof(WmiServiceSensorData), cPropertyPath)]
        [LocalizedDescription(typeof(WmiServiceSensorData), "Path_Description")]
        [Property(Length=255)]
        [ListViewDisplay(typeof(DefaultDefinition))]
        [TemplateEngineToolStripIcon("book16")]
        [TemplateEngineSource(cPropertyPath, EnumTemplateEngineDomain.SensorData)]
        public virtual string Path
        {
            get { return m_Path; }
            set 
            { 
                // Truncating to 255 characters keeps the value within the mapped column Length.
                m_Path = value.Truncate(255); 
            }
        }

        //*********************************************************************
        private bool m_Started;
        /// <summary>
        /// The value is shown in the grid as text through BooleanToStringConverter rather than as a
        /// raw boolean editor.
        /// </summary>
        [TypeConverter(typeof(BooleanToStringConverter))]
        [ReadOnly(true)]
        [LocalizedDisplayName(typeof(WmiServiceSensorData), cPropertyStarted)]
        [LocalizedDescription(typeof(WmiServiceSensorData), "Started_Description")]
        [Property]
        [ListViewDisplay(typeof(DefaultDefinition))]
        [TemplateEngineToolStripIcon("book16")]
        [TemplateEngineSource(cPropertyStarted, EnumTemplateEngineDomain.SensorData)]
        public virtual bool Started
        {
            get { return m_Started; }
            set 
            { 
                m_Started = value; 
            }
        }

        //*********************************************************************
        private ServiceStartMode m_StartMode;
        /// <summary>
        /// Enum values are shown localized, with WmiServiceSensorData named as the container that
        /// holds their translations.
        /// </summary>
        [ReadOnly(true)]
        [TypeConverter(typeof(EnumLocalizationConverter))]
        [SentinelProperty(TranslationContainer = typeof(WmiServiceSensorData))]
        [LocalizedDisplayName(typeof(WmiServiceSensorData), cPropertyStartMode)]
        [LocalizedDescription(typeof(WmiServiceSensorData), cPropertyStartMode + "_Description")]
        [Property]
        [ListViewDisplay(typeof(DefaultDefinition))]
        [TemplateEngineToolStripIcon("book16")]
        [TemplateEngineSource(cPropertyStartMode, EnumTemplateEngineDomain.SensorData)]
        public virtual ServiceStartMode StartMode
        {
            get { return m_StartMode; }
            set 
            { 
                m_StartMode = value; 
            }
        }

        //*********************************************************************
        private ServiceState m_State;
        /// <summary>
        /// Marked as an important property, unlike the other service fields, alongside the
        /// localized enum display.
        /// </summary>
        [ReadOnly(true)]
        [TypeConverter(typeof(EnumLocalizationConverter))]
        [LocalizedDisplayName(typeof(WmiServiceSensorData), cPropertyState)]
        [LocalizedDescription(typeof(WmiServiceSensorData), cPropertyState + "_Description")]
        [Property]
        [ListViewDisplay(typeof(DefaultDefinition))]
        [TemplateEngineToolStripIcon("book16")]
        [ImportantProperty]
        [TemplateEngineSource(cPropertyState, EnumTemplateEngineDomain.SensorData)]
        public virtual ServiceState State
        {
            get { return m_State; }
            set 
            { 
                m_State = value; 
            }
        }

        //*********************************************************************
        private string m_DisplayName;
        /// <summary>
        /// Hidden from both the property grid and the visibility-driven views. It is set by the
        /// check from the WMI service record.
        /// </summary>
        [Browsable(false)]
        [Visibility(Visibility.NotVisible)]
        [ReadOnly(true)]
        public virtual string DisplayName
        {
            get { return m_DisplayName; }
            set 
            { 
                m_DisplayName = value; 
            }
        }


        //*********************************************************************
        private string m_Name;
        /// <summary>
        /// Name is hidden in the same way as DisplayName. Check fills it with the WMI service name
        /// that matched ServiceName.
        /// </summary>
        [Browsable(false)]
        [Visibility(Visibility.NotVisible)]
        [ReadOnly(true)]
        public virtual string Name
        {
            get { return m_Name; }
            set 
            { 
                m_Name = value; 
            }
        }
    }
}
