/*
 * SensorData holds the result of one sensor check: when it ran, how long it took, its status flag
 * and text, any exceptions, and the sensor it came from. NHibernate attributes map it for
 * persistence. ToString, ToHtml, ShortSensorData and ShortSensorHTML build readable output by
 * reflecting over the public properties of the runtime type, so properties added by derived types
 * are picked up automatically. The short variants list only ImportantProperty members and cache
 * those lists per type in a shared static dictionary. Equality uses a lazily created GUID rather
 * than the database Id, and the type-descriptor members give property grids a filtered set of
 * descriptors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;
using System.Reflection;
using System.Collections.Concurrent;


using Cysaren.DataModel.Sensors;
using Cysaren.DataModel;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Management;
using Cysaren.DataModel.Database;
using Cysaren.Utils;
using Cysaren.ServerSentinel.Core.Converter;
using Cysaren.ExtensionMethods;

using NHibernate.Criterion;
using NHibernate.Mapping.Attributes;

using log4net;
using Cysaren.DataModel.Conditions;
using Cysaren.ServerSentinel.Core.Utils;
using Cysaren.Forms;
using Cysaren.DataModel.Interfaces;
using Cysaren.TemplateEngine;
using Cysaren.DataModel.ListView;
using Cysaren.ServerSentinel.Core.Properties;
using Cysaren.DataModel.Editors;
using Cysaren.ServerSentinel.Core.Logging;

namespace Cysaren.ServerSentinel.Core.Sensors
{
    [Visibility(Visibility.None)]
    [Class(Polymorphism = PolymorphismType.Explicit)]
    public partial class SensorData : INotifyPropertyChanged, IActivatable, IIdentifiable, ITypeDescriptorContext, ICustomTypeDescriptor
    {
        #region Protected Properties

        /// <summary>
        /// Appended to a property-name constant to form the resource key for its localized
        /// description, e.g. cPropertyCheckTime + cDescriptionPostfix gives
        /// "CheckTime_Description".
        /// </summary>
        protected const string cDescriptionPostfix = "_Description";

        protected const string cSensorDataIcon      = "book16";

        protected const string cSensorDataGroup     = "SensorData";
        /// <summary>
        /// These aliases reuse the two values above, so changing cSensorDataGroup or
        /// cDescriptionPostfix changes all of them.
        /// </summary>
        protected const string cDescription         = cDescriptionPostfix;
        protected const string cResxIcon_Book       = cSensorDataIcon;
        protected const string ContextSensorData    = cSensorDataGroup;
        public const string cSensorDataName         = cSensorDataGroup;
        protected const string cSourceName          = cSensorDataGroup;

        #endregion

        #region Public constants
        /// <summary>
        /// The property-name constants double as resource keys in the LocalizedDisplayName and
        /// LocalizedDescription attributes below, so renaming one changes which localized text is
        /// looked up.
        /// </summary>
        public const string cPropertyShortSensorData     = "ShortSensorData";

        public const string cPropertyShortSensorDataHTML = "ShortSensorDataHTML";

        public const string cPropertyCheckExceptionMessage = "CheckExceptionMessage";

        public const string cPropertyCheckTime       = "CheckTime";

        public const string cPropertyResponseTime    = "ResponseTime";

        public const string cPropertyStatusFlag      = "StatusFlag";

        public const string cPropertyStatus          = "Status";

        public const string cPropertySevereException         = "SevereException";

        public const string cPropertyConditionEvaluationException = "ConditionEvaluationException";

        public const string cPropertyExceptionOccured        = "ExceptionOccured";
        
        public const string cPropertyExceptionInformation    = "ExceptionInformation";
       
        /// <summary>
        /// Table and column names of the persisted results; the column names match the mapped
        /// properties DataOrigin, CheckTime and StatusFlag.
        /// </summary>
        public const string cTablename               = "SensorData";
       
        public const string cColumnNameDataOrigin    = "DataOrigin";

        public const string cColumnNameCheckTime     = "CheckTime";
      
        public const string cColumnNameStatusFlag    = "StatusFlag";

        /// <summary>
        /// property name of SensorData
        /// </summary>
        public const string cPropertySensorData     = "SensorData";

        /// <summary>
        /// property name of the SensorData PropertyDescriptor
        /// </summary>
        public const string cPropertySensorDataHMTL = "SensorDataHTML";

        /// <summary>
        /// Same value as cPropertyShortSensorDataHTML; ShortSensorDataHTMLVariableName and the
        /// ShortSensorHTML attributes use this name.
        /// </summary>
        public const string cPropertyShortSensorDataHMTL    = "ShortSensorDataHTML";

        #endregion

        #region Private Members

        /// <summary>
        /// Cache shared by every instance, keyed by runtime type, holding the sorted
        /// ImportantProperty list that the short summaries render; it is created on first use
        /// through ShortSensorDataDictionary.
        /// </summary>
        private static ConcurrentDictionary<Type, IList<PropertyInfo>> m_ShortSensorDataDictionary;
        /// <summary>
        /// Used only by ShortSensorData, to log summaries that exceed 160 characters.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(typeof(SensorData));
        #endregion

        #region Constructors

        /// <summary>
        /// A new result carries the moment it was constructed, in local time because DateTime.Now
        /// is used rather than UTC.
        /// </summary>
        public SensorData()
        {
            CheckTime = DateTime.Now;
        }

        #endregion

        #region Public Properties

		[Visibility(Visibility.None)]
		[Browsable(false)]
		[XmlIgnore]
		public static string SensorDataHTMLVariableName
		{
			get
			{
				// Wraps the property name in the template engine's own begin and end markers, so
				// the placeholder follows whatever markers that engine uses.
				return TemplateEngineWrapper.TemplateEngine.VariableMarkerBegin + cPropertySensorDataHMTL + TemplateEngineWrapper.TemplateEngine.VariableMarkerEnd;
			}
		}

		[Browsable(false)]
		[Visibility(Visibility.None)]
		[XmlIgnore]
		public static string ShortSensorDataHTMLVariableName
		{
			get
			{
				// Builds the placeholder from cPropertyShortSensorDataHMTL in the same way as
				// SensorDataHTMLVariableName.
				return TemplateEngineWrapper.TemplateEngine.VariableMarkerBegin + cPropertyShortSensorDataHMTL + TemplateEngineWrapper.TemplateEngine.VariableMarkerEnd;
			}
		}
   
        /// <summary>
        /// Has no Property mapping and is XmlIgnore, so it lives only in memory. Setting it makes
        /// ExceptionOccured true, and ImportantProperty puts it in the short summaries.
        /// </summary>
        [Category("1 SensorData")]
        [LocalizedDescription(typeof(SensorData), cPropertySevereException + cDescriptionPostfix)]
        [LocalizedDisplayName(typeof(SensorData), cPropertySevereException)]
        [XmlIgnore]
        [Visibility(Visibility.Expert)]
        [ImportantProperty]
        public virtual Exception SevereException
        {
            get;
            set;
        }

        /// <summary>
        /// Unlike SevereException, this value counts toward neither ExceptionOccured nor
        /// ExceptionInformation.
        /// </summary>
        [Browsable(false)]
        [LocalizedDisplayName(typeof(SensorData), cPropertyConditionEvaluationException)]
        [Visibility(Visibility.Expert)]
        [TypeConverter(typeof(SensorCheckExceptionUIConverter))]
        [LocalizedDescription(typeof(SensorData), cPropertyConditionEvaluationException + cDescriptionPostfix)]
        [ReadOnly(true)]
        public virtual ConditionEvaluationException ConditionEvaluationException
        {
            get;
            set;
        }
        
        [Category("1 SensorData")]
        [LocalizedDisplayName(typeof(SensorData), cPropertyExceptionOccured)]
        [TypeConverter(typeof(BooleanToStringConverter))]
        [LocalizedDescription(typeof(SensorData), cPropertyExceptionOccured + cDescriptionPostfix)]
        [Visibility(Visibility.Expert)]
        public virtual bool ExceptionOccured
        {
            // True when either the check's exception message or the severe exception is set. The
            // check message is tested first, but the order does not affect the result.
            get
            {
                // valid SensorCheck but sensor type check failed
                //
                if (CheckExceptionMessage != null)
                    return true;

                // invalid SensorCheck
                //
                if (SevereException != null)
                    return true;

                // clear
                //
                return false;
            }

        }

        [Browsable(false)]
        [Visibility(Visibility.Expert)]
        [LocalizedDisplayName(typeof(SensorData), cPropertyExceptionInformation)]
        [LocalizedDescription(typeof(SensorData), cPropertyExceptionInformation + cDescriptionPostfix)]
        public virtual string ExceptionInformation
        {
            // Returns null when nothing failed. Otherwise the text has at least one heading, so it
            // is never empty in that case.
            get
            {
                // not even been checked
                //
                if (!ExceptionOccured)
                    return null;

                StringBuilder sb = new StringBuilder();
                Exception exc;
                SensorCheckExceptionMessage sce;


                // The severe exception chain is written first. The heading appears once, then each
                // message in turn, with the inner-exception caption between levels. For example,
                // an exception with one inner exception gives four lines: heading, outer message,
                // caption, inner message.
                exc = SevereException;
                if (exc != null)
                {
                    sb.Append(Properties.Resources.ExceptionSevereExceptionOccurred); sb.Append(Environment.NewLine);
                }
                while (exc != null)
                {
                    sb.Append(exc.Message); sb.Append(Environment.NewLine);

                    exc = exc.InnerException;

                    if (exc != null)
                    {
                        sb.Append(Properties.Resources.ExceptionReasonInnerException); sb.Append(Environment.NewLine);
                    }
                }

                
                // The sensor check message chain follows, walked through its own InnerException
                // links in the same way as an exception chain.
                sce = CheckExceptionMessage;
                
                if( sce != null)
                {
                    sb.Append(Properties.Resources.ExceptionSensorCheckExceptionOccurred); sb.Append(Environment.NewLine);
                }
                while (sce != null)
                {
                    sb.Append(sce.Message); sb.Append(Environment.NewLine);

                    sce = sce.InnerException;

                    if (sce != null)
                    {
                        sb.Append(Properties.Resources.ExceptionReasonInnerException); sb.Append(Environment.NewLine);
                    }
                }


                return sb.ToString();
            }
        }

        /// <summary>
        /// returns the check result as plain text
        /// </summary>
		[TemplateEngineSource(typeof(SensorData), cPropertySensorData, cSensorDataGroup)]
		[XmlIgnore]
		[TemplateEngineToolStripIcon(cSensorDataIcon)]
		[Browsable(false)]
		[LocalizedDisplayName(typeof(SensorData), cPropertySensorData)]
		[LocalizedDescription(typeof(SensorData), cPropertySensorData + cDescriptionPostfix)]
		[Visibility(Visibility.None)]
		public virtual string SensorDataString
        {
			// Exposes ToString to the template engine as plain text under the SensorData variable.
			get
			{
				return ToString();
			}
        }

		/// <summary>
		/// returns the check result in 
		/// html format
		/// especial for the gui display control
		/// </summary>
		[TemplateEngineSource(typeof(Sensor), SensorData.cPropertySensorDataHMTL)]
		[XmlIgnore]
		[TemplateEngineToolStripIcon(false)]
		[Browsable(false)]
		[Visibility(Visibility.None)]
		public virtual string SensorStringDataHTML
        {
            get
            {
				// Exposes ToHtml to the template engine as the SensorDataHTML variable for the GUI
				// display.
				return ToHtml();
            }
        }
        /// <summary>
        /// Gets a dictionary containing types with additional properties that should be fetched out of an object through reflection
        /// </summary>
        private static System.Collections.Concurrent.ConcurrentDictionary<Type, IList<PropertyInfo>> ShortSensorDataDictionary
        {
            get
            {
                // Creates the cache on first access; later reads return the same instance.
                if (m_ShortSensorDataDictionary == null)
                    m_ShortSensorDataDictionary = new System.Collections.Concurrent.ConcurrentDictionary<Type, IList<PropertyInfo>>();
                return m_ShortSensorDataDictionary;
            }
        }   

        [TemplateEngineSource(typeof(Sensor), cPropertyShortSensorData, cSensorDataGroup)]
        [XmlIgnore]
        [Browsable(false)]
        [LocalizedDisplayName(typeof(Sensor), cPropertyShortSensorData)]
        [LocalizedDescription(typeof(Sensor), cPropertyShortSensorData + cDescriptionPostfix)]
        [TemplateEngineToolStripIcon(cSensorDataIcon)]
        [Visibility(Visibility.None)]
        public virtual string ShortSensorData
        {
            get

            {
                

                // GetOrAdd keyed by the runtime type computes once per type the public properties
                // marked ImportantProperty, sorted by name. Under contention the factory may run
                // more than once, but ConcurrentDictionary stores only one list. ShortSensorHTML
                // uses the same factory and cache, so both summaries list the same properties in
                // the same order.
                IList<PropertyInfo> shortLogProperties = ShortSensorDataDictionary.GetOrAdd(this.GetType(), 
                (Type type) =>
                    {                      
                        return type.GetProperties().Where(x => x.GetAttribute<ImportantPropertyAttribute>() != null).OrderBy(x => x.Name).ToList();
                    }
                );
                    
                        
                string data = string.Empty;

                foreach (var prop in shortLogProperties)
                {
                    String description = String.Empty;

                    // Each value goes through TemplateEngineWrapper.GetFormattedValue. An empty
                    // result skips the property entirely, so unset properties leave no label line.
                    String propValue = TemplateEngineWrapper.GetFormattedValue(prop, this).ToString();
                                 
                    if (string.IsNullOrEmpty(propValue))
                        continue;
								
    			    // Values over 4000 characters are cut with Truncate(3997) and then get
    			    // ResourceHelper.cTimeRangePrefix appended; a 5000-character message, for
    			    // example, keeps its first 3997 characters.
    			    if (propValue.Length > 4000) 
						propValue = propValue.Truncate(4000-3) + ResourceHelper.cTimeRangePrefix;
                    
					
                    // Each line reads display name, separator, value, then a newline, so the text
                    // always ends with a newline when any property is present.
                    description = ResourceHelper.GetDisplayName(prop) + ResourceHelper.cAttributeValueSeperator + propValue;
				                           
                    data += description + Environment.NewLine;
                }  
                
				// Summaries longer than 160 characters are logged at info level with their full
				// text. The returned text is not shortened.
				if (data.Length > 160)
				{
				    logger.InfoFormat(Properties.Resources.LogShortSensorDataLength, data);
				}

                return data;
            }
         }

        /// <summary>
        /// returns the check result in 
        /// html format
        /// especial for the gui display control
        /// </summary>
        [Visibility(Visibility.None)]
        [XmlIgnore]
        [Browsable(false)]
        [TemplateEngineSource(typeof(Sensor), cPropertyShortSensorDataHMTL)]
        [LocalizedDisplayName(typeof(Sensor), cPropertyShortSensorDataHMTL)]
        [LocalizedDescription(typeof(Sensor), cPropertyShortSensorDataHMTL + cDescriptionPostfix)]
        [TemplateEngineToolStripIcon(false)]
        public virtual string ShortSensorHTML
        {
            get
            {
                // Uses the same cached property list as ShortSensorData, so both summaries show
                // the same properties.
                IList<PropertyInfo> shortLogProperties = ShortSensorDataDictionary.GetOrAdd(this.GetType(),
                (Type type) =>
                {
                    return type.GetProperties().Where(x => x.GetAttribute<ImportantPropertyAttribute>() != null).OrderBy(x => x.Name).ToList();
                }
                );

                string data = string.Empty;

                // The markup starts with NewlineToBrHtml and ends with BrHtml around the entries.
                data += NewlineToBrHtml;

                foreach (var prop in shortLogProperties)
                {
                    var description = string.Empty;


                    String propValue = TemplateEngineWrapper.GetFormattedValue(prop, this).ToString();                                 
                    if (string.IsNullOrEmpty(propValue))
                        continue;

					if (propValue.Length > 4000) 
						propValue = propValue.Truncate(4000-3) + ResourceHelper.cTimeRangePrefix;

                    // Only the label and separator are bold; the value follows in normal weight.
                    // Entries are truncated as in ShortSensorData, but long HTML output is not
                    // logged.
                    description = "<b>" + ResourceHelper.GetDisplayName(prop) + ResourceHelper.cAttributeValueSeperator + "</b>" + propValue;

                    data += description + HtmlNewLine;
                }

				data += BrHtml;

                return data;
            }
        }

        #endregion

        #region Public Propeties

        /// <summary>
        /// Starts at -1 to match UnsavedValue="-1", so NHibernate treats a new result as unsaved
        /// and assigns an id from the hilo generator on save. CleanUp resets the value to -1.
        /// </summary>
        private long m_Id = -1;
        [Generator(1, Class = "hilo")]
        [Id(0, Name = "Id", Type = "Int64", Column = "Id", UnsavedValue = "-1", Length = 10)]
        [Browsable(false)]
        [Visibility(Visibility.None)]
        public virtual long Id
        {
            get
            {
                return m_Id;
            }
            set
            {
                m_Id = value;
            }
        }

        /// <summary>
        /// Cascade none means saving or deleting a result leaves its sensor untouched. The setter
        /// is protected internal, so only this assembly or derived types can attach the origin.
        /// ToString and ToHtml read its comment.
        /// </summary>
        [ManyToOne(0, Name = "DataOrigin", ClassType = typeof(Sensor), Cascade = "none"), XmlIgnore]
        [Visibility(Visibility.None)]
        [Browsable(false)]
        public virtual Sensor DataOrigin
        {
            get;
            protected internal set;
        }

        private SensorCheckExceptionMessage m_CheckExceptionMessage;
        /// <summary>
        /// Cascade all carries saves and deletes of a result through to its exception message, and
        /// Lazy Proxy defers loading the message until it is used. ImportantProperty puts the
        /// message in the short summaries.
        /// </summary>
        [ManyToOne(0, Name = "CheckExceptionMessage", ClassType = typeof(SensorCheckExceptionMessage), Cascade = "all", Lazy = Laziness.Proxy)]
        [TypeConverter(typeof(SensorCheckExceptionUIConverter))]
        [LocalizedDescription(typeof(SensorData), cPropertyCheckExceptionMessage + cDescriptionPostfix)]
        [ReadOnly(true)]
        [Category("1 SensorData")]
        [LocalizedDisplayName(typeof(SensorData), cPropertyCheckExceptionMessage)]
        [XmlIgnore]
        [TemplateEngineSource(typeof(SensorData), SensorData.cPropertyCheckExceptionMessage, cSensorDataGroup)]
        [TemplateEngineToolStripIcon(cSensorDataIcon)]
        [Visibility(Visibility.Always)]
        [ImportantProperty]
        [ListViewDisplay(typeof(DefaultDefinition), Order = ColumnOrder.Lowest)]
        public virtual SensorCheckExceptionMessage CheckExceptionMessage
        {
            get
            {
                return m_CheckExceptionMessage;
            }
            set
            {
                // After storing the value, the setter raises PropertyChanged for ShortSensorData,
                // because this property is part of that summary.
                m_CheckExceptionMessage = value;

                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs(cPropertyShortSensorData));
            }
        }


		private DateTime m_CheckTime;
		[Property(Type = "datetime")]
		[Category("1 SensorData")]
		[ListViewDisplay(typeof(Cysaren.DataModel.ListView.CheckTimeDefiniton))]
		[LocalizedDisplayName(typeof(SensorData), cPropertyCheckTime)]
		[LocalizedDescription(typeof(SensorData), cPropertyCheckTime + cDescriptionPostfix)]
		[ReadOnly(true)]
		[TemplateEngineSource(typeof(SensorData), SensorData.cPropertyCheckTime, cSensorDataGroup)]
		[TemplateEngineToolStripIcon(cSensorDataIcon)]
		public virtual DateTime CheckTime
		{
			get
			{
				return m_CheckTime;
			}
			set
			{
				m_CheckTime = value;
			}
		}
		/// <summary>
		/// Derived from CheckTime and not mapped, so it is computed on each read rather than
		/// stored.
		/// </summary>
		[Browsable(false)]
		[Visibility(Visibility.None)]
		public virtual long CheckTimeTicks
		{
			get
			{
				return CheckTime.Ticks;
			}
		}
		private Guid m_GUID;
		[Property]
		[Browsable(false)]
		[Visibility(Visibility.None)]
		public virtual Guid GUID
		{
			get
			{
				// An unset GUID is replaced with a new one on first read, so an instance's
				// identity is fixed from the first time Equals, GetHashCode or anything else reads
				// it. A value loaded through the setter is kept as is.
				if (m_GUID == Guid.Empty)
					m_GUID = Guid.NewGuid();
				return m_GUID;
			}
			set
			{
				m_GUID = value;
			}
		}
        
        /// <summary>
        /// Stored as Int64. Validation sets the minimum at 0, and TimeUnitConverter formats the
        /// value for display.
        /// </summary>
        [Property(Type = "Int64")]
        [Category("1 SensorData")]
        [LocalizedDisplayName(typeof(SensorData), cPropertyResponseTime)]
        [LocalizedDescription(typeof(SensorData), cPropertyResponseTime + cDescriptionPostfix)]
        [ReadOnly(true)]
        [TypeConverter(typeof(TimeUnitConverter))]
        [ListViewDisplay(typeof(ResponseTimeDefiniton))]
        [Validation(Minimum = "0")]
        [TemplateEngineToolStripIcon(cSensorDataIcon)]
        [TemplateEngineSource(typeof(SensorData), SensorData.cPropertyResponseTime, cSensorDataGroup)]
        public virtual long ResponseTime
        {
            get;
            set;
        }

        /// <summary>
        /// Persisted through the SensorStatusType mapping type. ImportantProperty puts it in the
        /// short summaries.
        /// </summary>
        [Property(TypeType = typeof(SensorStatusType))]
        [Category("1 SensorData")]
        [LocalizedDisplayName(typeof(SensorData), cPropertyStatusFlag)]
        [LocalizedDescription(typeof(SensorData), cPropertyStatusFlag + cDescriptionPostfix)]
        [ReadOnly(true)]
        [TypeConverter(typeof(EnumLocalizationConverter))]
        [ListViewDisplay(typeof(StatusFlagColumn))]
        [TemplateEngineToolStripIcon(cSensorDataIcon)]
        [TemplateEngineSource(typeof(SensorData), SensorData.cPropertyStatusFlag, cSensorDataGroup)]
        [ImportantProperty]
		public virtual SensorStatus StatusFlag
        {
            get;
            set;
        }

		private string m_Status;
		
	
        [Property(Length = 255)]
        [Category("1 SensorData")]
        [LocalizedDisplayName(typeof(SensorData), cPropertyStatus)]
        [LocalizedDescription(typeof(SensorData), cPropertyStatus + cDescriptionPostfix)]
        [ReadOnly(true)]
        [ListViewDisplay(typeof(DefaultNoneGroupingDefinition))]
        [TemplateEngineToolStripIcon(cSensorDataIcon)]
        [TemplateEngineSource(typeof(SensorData), SensorData.cPropertyStatus, cSensorDataGroup)]
        [Visibility(Visibility.Always)]
		public virtual string Status
		{
			get
			{
				return m_Status;
			}
			set
			{
				// Truncated to 255 characters to fit the column length declared by Property(Length
				// = 255). Listeners then get a Status change notification.
				m_Status = value.Truncate(255);

				if (PropertyChanged != null)
					PropertyChanged(this, new PropertyChangedEventArgs(cPropertyStatus));
			}
		}

        
        #endregion

        #region Object Overrides

        /// <summary>
        /// A reference match returns true at once. Otherwise two results are equal only when their
        /// GUIDs match, so two new instances never compare equal even if their data is identical.
        /// </summary>
        public override bool Equals(object pObj)
        {
            if (pObj == this)
                return true;

            var obj = pObj as SensorData;

            if (obj == null)
                return false;

            return GUID.Equals(obj.GUID);
        }

        /// <summary>
        /// Consistent with Equals because both use only GUID; the hash stays stable as long as GUID
        /// is not reassigned while the object is in a hashed collection.
        /// </summary>
        public override int GetHashCode()
        {
            return GUID.GetHashCode();
        }

        public override string ToString()
        {
            string strContentValue = String.Empty;

            // All public properties of the runtime type, sorted by name, so output order is
            // alphabetical regardless of declaration order.
            var visibleProperties = GetType().GetProperties().OrderBy(x => x.Name);

            foreach (PropertyInfo visibleProperty in visibleProperties)
            {
                PropertyInfo pInfo = visibleProperty;
                // property with get/set methods - only on active/important properties or expert mode
                //
                var contentValue = string.Empty;

                // Properties that render this object, such as SensorDataString and the HTML ones,
                // must stay rejected by this filter, because reading them would render the object
                // again.
                if (!VisibilityAttribute.CheckForVisibility(pInfo, Visibility.Always))
                    continue;
              


                // When a DualPropertyAttribute names a string property, that property's value and
                // display name replace the original. If StringProperty is empty, the original
                // property is used.
                var dualProperty = pInfo.GetAttribute<DualPropertyAttribute>();
                if (dualProperty != null)
                {
                    // use the 'dual' property instead
                    //
                    if (!string.IsNullOrEmpty(dualProperty.StringProperty))
                        pInfo = this.GetType().GetProperty(dualProperty.StringProperty);
                }

                contentValue = TemplateEngineWrapper.GetFormattedValue(pInfo, this).ToString();
                if (string.IsNullOrEmpty(contentValue))
                    continue;

                // length restricity is needed because of windows unc restrictions
                //
                if (contentValue.Length > 4000)
                    contentValue = contentValue.Truncate(4000-3) + ResourceHelper.cTimeRangePrefix;

                // Each accepted property becomes one line of display name, separator and value.
                strContentValue += ResourceHelper.GetDisplayName(pInfo) + ResourceHelper.cAttributeValueSeperator + contentValue + Environment.NewLine;

            }

            // The origin sensor's comment, if any, is appended last and, unlike the property
            // lines, without a trailing newline.
            if (DataOrigin != null)
            {
                if (!string.IsNullOrEmpty(DataOrigin.CommentAsString))
                    strContentValue += Properties.Resources.CaptionComment + ResourceHelper.cAttributeValueSeperator + DataOrigin.CommentAsString;
            }

            return strContentValue;
        }

        public virtual string ToHtml()
        {
            string strContentValue = string.Empty;

            // The opening LabelHttp and BoldHttp are balanced by the final EndBoldHttp. Each entry
            // starts with EndBoldHttp so its label is rendered outside the bold run opened before
            // it.
            strContentValue += LabelHttp + BoldHttp;

            var visibleProperties = GetType().GetProperties().OrderBy(x => x.Name);

            foreach (PropertyInfo visibleProperty in visibleProperties)
            {
                PropertyInfo pInfo = visibleProperty;
                // property with get/set methods - only on active/important properties or expert mode
                //
                var contentValue = string.Empty;

                // Uses the same visibility, dual-property, empty-value and 4000-character rules as
                // ToString, so both renderings list the same properties.
                if (!VisibilityAttribute.CheckForVisibility(pInfo, Visibility.Always))
                    continue;

                var dualProperty = pInfo.GetAttribute<DualPropertyAttribute>();
                if (dualProperty != null)
                {
                    // use the 'dual' property instead
                    //
                    if (!string.IsNullOrEmpty(dualProperty.StringProperty))
                        pInfo = this.GetType().GetProperty(dualProperty.StringProperty);
                }


                contentValue = TemplateEngineWrapper.GetFormattedValue(pInfo, this).ToString();         
                if (string.IsNullOrEmpty(contentValue))
                    continue;

                // length restricity is needed because of windows unc restrictions
                //
                if (contentValue.Length > 4000)
                    contentValue = contentValue.Truncate(4000-3) + ResourceHelper.cTimeRangePrefix;

                strContentValue += EndBoldHttp + ResourceHelper.GetDisplayName(pInfo) + BoldColonHttp + contentValue + BrHtml;
            }

            if (DataOrigin != null)
            {
                if (!string.IsNullOrEmpty(DataOrigin.CommentAsString))
                    strContentValue += EndBoldHttp + BoldHttp + Properties.Resources.CaptionComment + BoldColonHttp + DataOrigin.CommentAsString + BrHtml;
            }

            strContentValue += EndBoldHttp;

            return strContentValue;
        }


        #endregion

        #region Public Methods

        public virtual void CleanUp()
        {
            // Resetting Id to -1 makes NHibernate treat the result as unsaved again, while GUID
            // stays unchanged, so Equals still matches the original instance. The reset then
            // cascades into the exception message.
            Id = -1;
            if (CheckExceptionMessage != null)
                CheckExceptionMessage.CleanUp();
        }

        #endregion



        #region INotifyPropertyChanged Members

        /// <summary>
        /// Raised only by the CheckExceptionMessage and Status setters; other property changes send
        /// no notification.
        /// </summary>
        public virtual event PropertyChangedEventHandler PropertyChanged;


        #endregion

        #region IActivatable Members

        /// <summary>
        /// A new result is active unless something sets Active to false.
        /// </summary>
        private bool m_Active = true;
        [Browsable(false)]
        [Visibility(Visibility.None)]
        [ListViewDisplay(typeof(DefaultNoneGroupingDefinition))]
        public virtual bool Active
        {
            get
            {
                return m_Active;
            }
            set
            {
                m_Active = value;
            }
        }

        #endregion

        #region ITypeDescriptorContext Members

        public virtual string GetClassName()
        {

            // Each TypeDescriptor call passes true for noCustomTypeDescriptor, so the lookup uses
            // the default reflection data instead of calling back into this object's own
            // ICustomTypeDescriptor members, which would recurse.
            return TypeDescriptor.GetClassName(this, true);

        }

        public virtual AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        public virtual string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        public virtual TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        public virtual EventDescriptor GetDefaultEvent()
        {

            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        public virtual PropertyDescriptor GetDefaultProperty()
        {

            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        public virtual object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        public virtual EventDescriptorCollection GetEvents(Attribute[] attributes)
        {

            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        public virtual EventDescriptorCollection GetEvents()
        {

            return TypeDescriptor.GetEvents(this, true);
        }

        public virtual object GetPropertyOwner(PropertyDescriptor pd)
        {

            // This object owns every property descriptor it hands out, including the ones from
            // CreatePropertyDescriptor.
            return this;
        }

        /// <summary>
        /// Starts from the default descriptors and keeps a descriptor only if it passes every
        /// filter. Each check looks at attributes of the property's type, not of the property
        /// itself, so Browsable(false) on a property declaration is not tested here.
        /// </summary>
        public virtual PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            PropertyDescriptor propertyDescriptor;
            PropertyDescriptorCollection p = new PropertyDescriptorCollection(null);
            PropertyDescriptorCollection theBaseP = TypeDescriptor.GetProperties(this, attributes, true);
            foreach (var item in theBaseP)
            {
                propertyDescriptor = (PropertyDescriptor)item;
				
				// according to the browsable attribute of the propertytype
				// enables only browsable PropertyTypes (like string, int)
				//
				
				var browsableAttribute = ReflectionUtils.GetAttribute<BrowsableAttribute>(propertyDescriptor.PropertyType);

				// A type with no BrowsableAttribute passes; only a type explicitly marked
				// non-browsable is dropped.
				if(browsableAttribute != null)
					if(!browsableAttribute.Browsable)
						continue;
				
				
                // The type must pass the visibility check for both Always and Expert; failing
                // either one drops the descriptor.
                if (!VisibilityAttribute.CheckForVisibility(propertyDescriptor.PropertyType, Visibility.Always))
                    continue;

                if (!VisibilityAttribute.CheckForVisibility(propertyDescriptor.PropertyType, Visibility.Expert))
                    continue;
              
                // Descriptors whose type's full name contains Registry.cTypePrefixContains are
                // skipped.
                if (propertyDescriptor.PropertyType.FullName.Contains(Registry.cTypePrefixContains))
                    continue;

                p.Add(propertyDescriptor);
            }

            return p;
        }

        public virtual PropertyDescriptorCollection GetProperties()
        {
            // Passing null applies no attribute filter, so every default descriptor goes through
            // the type-based filters.
            return GetProperties(null);
        }
        #endregion


        #region IContainer Members


        /// <summary>
        /// A single slot holding the descriptor most recently built by CreatePropertyDescriptor;
        /// each new call overwrites it.
        /// </summary>
        [Browsable(false)]
        [Visibility(Visibility.None)]
        [XmlIgnore]
        public virtual PropertyDescriptor CurrentPropertyDescriptor
        {
            get
            {
                return m_CurrentPropertyDescriptor;
            }
            set
            {
                m_CurrentPropertyDescriptor = value;
            }
        }

        private PropertyDescriptor m_CurrentPropertyDescriptor;


        [Browsable(false)]
        [Visibility(Visibility.None)]
        [XmlIgnore]
        public virtual IContainer Container
        {
            get
            {
                // Created on first access, and the same container is returned afterwards.
                if (m_Container == null)
                    m_Container = new System.ComponentModel.Container();
                return m_Container;
            }
        }
        private IContainer m_Container;
        #endregion


        #region IComponent Members
        [Browsable(false)]
        [Visibility(Visibility.None)]
        [XmlIgnore]
        public virtual object Instance
        {
            get
            {
                // Lets type converters and editors that receive this object as their context reach
                // the object itself.
                return this;
            }
        }




        public virtual void OnComponentChanged()
        {
            // Not Supported
        }

        /// <summary>
        /// Returning true lets a caller go ahead with the change, since nothing here tracks it.
        /// </summary>
        public virtual bool OnComponentChanging()
        {
            // Not Supported 
            return true;
        }
        #endregion

        #region IServiceProvider Members
        [Browsable(false)]
        [XmlIgnore]
        [Visibility(Visibility.None)]
        public virtual PropertyDescriptor PropertyDescriptor
        {
            get
            {
                // Satisfies ITypeDescriptorContext by returning whatever CreatePropertyDescriptor
                // stored last, or null before any call.
                return CurrentPropertyDescriptor;
            }
        }

        public virtual object GetService(Type serviceType)
        {
            // Returns null for every service type, so converters and editors using this context
            // get no services from it.
            return null;
        }

        #endregion

        #region ICustomTypeDescriptor Members
        public virtual PropertyDescriptor CreatePropertyDescriptor(PropertyInfo pInfo)
        {
            // Wraps the property in a SensorDataPropertyDescriptor bound to this instance and
            // stores it, so the PropertyDescriptor getter returns this same descriptor afterwards.
            CurrentPropertyDescriptor = new SensorDataPropertyDescriptor(pInfo, this);
        
            return CurrentPropertyDescriptor;
        }
       
        #endregion
    }
}
