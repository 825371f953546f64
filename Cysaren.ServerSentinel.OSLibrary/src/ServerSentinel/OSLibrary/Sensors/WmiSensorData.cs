/*
 * Holds the result of a WMI sensor check as text in Result, with an optional numeric form in
 * ContentNumeric. Both are persisted by NHibernate as a union subclass of SensorData. Result is
 * the visible, read-only value shown in list views, templates and property grids. ContentNumeric
 * is hidden from grids and named as Result's numeric twin through DualProperty's NumericProperty.
 */
using System;
using System.ComponentModel;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.ListView;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.TemplateEngine;
using Cysaren.Utils;
using NHibernate.Mapping.Attributes;
using NHProperty = NHibernate.Mapping.Attributes.PropertyAttribute;

namespace Cysaren.ServerSentinel.OSLibrary.Sensors
{
    [Key(1, Column = "SensorData_Id")]
    [UnionSubclass(0, ExtendsType = typeof(SensorData))]
    public class WmiSensorData : SensorData
    {
        #region Constants

        /// <summary>
        /// The host constant is public so other code can name the property. The two private
        /// constants key the localized names, descriptions and template sources below.
        /// </summary>
        public const string cPropertyHost = "UncHost";
        private const string cPropertyResult = "Result";
        private const string cPropertyResultNumeric = "ResultNumeric";

        #endregion

        #region Properties

        #region Result

        private string m_Result;
        /// <summary>
        /// Mapped as StringClob so long WMI output is stored as large text; ReadOnly keeps it from
        /// being edited in property grids.
        /// </summary>
        [NHProperty(Type = "StringClob")]
        [ListViewDisplay(typeof(DefaultNoneGroupingDefinition))]
        [TemplateEngineSourceAttribute(typeof(WmiSensorData), cPropertyResult, @"SensorData")]
        [ReadOnly(true)]
        [TemplateEngineToolStripIconAttribute("book16")]
        [ImportantProperty]
        [Visibility(Visibility.Normal)]
        [LocalizedDisplayName(typeof(WmiSensorData), cPropertyResult)]
        [LocalizedDescription(typeof(WmiSensorData), cPropertyResult + "_Description")]
        [DualProperty(StringVisible = true, NumericProperty = "ContentNumeric")]
        public virtual string Result
        {
            get { return m_Result; }
            set { m_Result = value; }
        }
        #endregion
        #region ContentNumeric

        /// <summary>
        /// Nullable, so it stays null until a numeric value is set. Its localized name and template
        /// source use the ResultNumeric key rather than the property's own name.
        /// </summary>
        private double? m_ContentNumeric;
        [TypeConverter(typeof(NullableNumberTypeConverter))]
        [TemplateEngineToolStripIconAttribute("book16")]
        [ListViewDisplay(typeof(DefaultDefinition))]
        [Visibility(Visibility.None)]
        [Browsable(false)]
        [ReadOnly(true)]
        [NHProperty]
        [LocalizedDisplayName(typeof(WmiSensorData), cPropertyResultNumeric)]
        [LocalizedDescription(typeof(WmiSensorData), cPropertyResultNumeric + "_Description")]
        [TemplateEngineSource(typeof(WmiSensorData), cPropertyResultNumeric, @"SensorData")]
        public virtual double? ContentNumeric
        {
            get { return m_ContentNumeric; }
            set { m_ContentNumeric = value; }
        }
        #endregion

        #endregion
    }
}
