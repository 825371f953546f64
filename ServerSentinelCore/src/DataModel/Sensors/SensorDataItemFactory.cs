/*
 * Builds and caches, per sensor data type, a reflection-based description of that type's readable
 * properties, then uses it to drive list-view columns, condition pickers, quoted separated export
 * and notification templates. GetSensorDataItemFactory is the entry point: the first request for a
 * type runs the protected constructor, which validates the type and calls AnalyzeType, and later
 * requests return the same instance from a static dictionary. AnalyzeType fills the raw property
 * list, FillPropertyListsFromBase sorts it into visible, condition, on-demand and numeric lists
 * and builds ListViewColumnData, and UpdateColumnNames sizes the per-column arrays from the
 * visible list. Every output method reads these lists, so their order and lengths are fixed once
 * construction ends.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using BrightIdeasSoftware;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Database;
using Cysaren.DataModel.ListView;
using Cysaren.DataModel.Management;
using Cysaren.DataModel.UserControls;
using Cysaren.DataModel.Utils;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Core.Configuration;
using Cysaren.ServerSentinel.Core.Properties;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.Core.Utils;
using Cysaren.Utils;

namespace Cysaren.DataModel.Sensors
{
    /// <summary>
    /// Holds one analysis per SensorData-derived type; outside callers reach instances through
    /// GetSensorDataItemFactory because the constructor is protected, and subclasses may override
    /// UpdateColumnNames and Dispose(bool).
    /// </summary>
    public class SensorDataItemFactory : IDisposable
    {
        // *********************************************************************

        private readonly Type m_SensorDataType;
        /// <summary>
        /// Property names of the visible columns, one per entry of m_PropertyListVisible; its
        /// length is what Length reports.
        /// </summary>
        private string[] m_Columns;
        /// <summary>
        /// One flag per visible column, sized by UpdateColumnNames, which leaves every entry false.
        /// </summary>
        private bool[] m_ColumnVisibility = new bool[0];
        /// <summary>
        /// Per-visible-column alignment from UpdateColumnNames; it is computed separately from the
        /// alignment stored in ListViewColumnData and has no centered case.
        /// </summary>
        private HorizontalAlignment[] m_ColumnAlignment = new HorizontalAlignment[0];
        /// <summary>
        /// Created lazily through the ColumnData property; FillPropertyListsFromBase clears it
        /// through that property and then adds to the field directly.
        /// </summary>
        private List<ListViewColumnData> m_ColumnData;

        /// <summary>
        /// Every readable property of the sensor type except those whose type matches
        /// ExecHelperData.DateTimeTypeName, in the order reflection returns them.
        /// </summary>
        private List<PropertyInfo> m_PropertyList = new List<PropertyInfo>();
        private List<PropertyInfo> m_PropertyListVisible = new List<PropertyInfo>();
        /// <summary>
        /// Parallel to m_PropertyListVisible: for each visible property, the running position
        /// computed in FillPropertyListsFromBase.
        /// </summary>
        private List<int> m_PropertyListVisibleIndex = new List<int>();
        private List<PropertyInfo> m_PropertyListVisibleOnDemand = new List<PropertyInfo>();
        /// <summary>
        /// Properties offered to conditions: hidden ConditionOnly properties, and for shown ones
        /// the original property of a dual pair or the property itself.
        /// </summary>
        private List<PropertyInfo> m_PropertyListVisibleCondition = new List<PropertyInfo>();
        /// <summary>
        /// Numeric-typed properties among the shown columns, plus the numeric partner of every
        /// DualPropertyAttribute, whether or not that pair is shown.
        /// </summary>
        private List<PropertyInfo> m_PropertyListNumeric = new List<PropertyInfo>();

        /// <summary>
        /// Cache for the list storing all SentinelListViewTypes initialized with the single SensorDataType type (similar to a singleton)
        /// </summary>
        private static Dictionary<Type, SensorDataItemFactory> m_TypeCache;
        /// <summary>
        /// Disposed and cleared only when the factory is disposed explicitly.
        /// </summary>
        private SentinelListViewColumn m_StatusColumn;

        // *********************************************************************

        private bool m_Disposed;
        /// <summary>
        /// Read by CreateSensorDataNotificationTemplate to drop properties whose value is null.
        /// </summary>
        private bool m_IgnoreNullValues = true;

        #region Constructor, Destructor and dispose

        // *********************************************************************
        //
        // constructor
        //
        // *********************************************************************

        /// <summary>
        /// creates a new SensorDataItemFactory for a given Sensor type
        /// </summary>
        protected SensorDataItemFactory(Type pSensorDataType)
        {
            if (pSensorDataType == null)
            {
                throw new ArgumentNullException("pSensorDataType");
            }
            
            // Only SensorData and its subclasses are accepted; any other type throws
            // ArgumentException naming the offending type.
            if (!typeof(SensorData).IsAssignableFrom(pSensorDataType))
            {                
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, "the type must date from SensorData, instead it is \"{0}\"", pSensorDataType), "pSensorDataType");
            }

            this.m_SensorDataType = pSensorDataType;
            // The factory is fully analyzed when the constructor returns, so no further setup call
            // is needed before reading its lists.
            AnalyzeType();
        }

        /// <summary>
        /// Returns the single cached factory for pType, creating and analyzing it on first request.
        /// A null pType makes the dictionary lookup throw ArgumentNullException, and a
        /// non-SensorData type throws from the constructor before Add runs, so nothing is cached
        /// for it.
        /// </summary>
        public static SensorDataItemFactory GetSensorDataItemFactory(Type pType)
        {            
            if (!TypeCache.ContainsKey(pType))
            {                
                TypeCache.Add(pType, new SensorDataItemFactory(pType));
            }

            return TypeCache[pType];
        }

        #endregion

        /// <summary>
        /// Rebuilds m_PropertyList from the type's public properties, then derives all other lists
        /// and arrays from it.
        /// </summary>
        private void AnalyzeType()
        {
            m_PropertyList.Clear();
            foreach (var lPropertyInfo in SensorDataType.GetProperties())
            {
                // Write-only properties are skipped because every consumer reads values through
                // GetValue.
                if (!lPropertyInfo.CanRead)
                {
                    continue;
                }
                // Properties whose type full name equals ExecHelperData.DateTimeTypeName are left
                // out entirely, so they never become columns, conditions or export fields.
                if (lPropertyInfo.PropertyType.FullName.Equals(ExecHelperData.DateTimeTypeName))
                {
                    continue;
                }
                m_PropertyList.Add(lPropertyInfo);
            }

            // Order matters: the groups need the raw list, and UpdateColumnNames sizes its arrays
            // from the visible group filled here.
            FillPropertyListsFromBase();
            UpdateColumnNames();
        }

        
        private void FillPropertyListsFromBase()
        {
            m_PropertyListVisible.Clear();
            m_PropertyListVisibleIndex.Clear();
            m_PropertyListNumeric.Clear();
            m_PropertyListVisibleOnDemand.Clear();
            // Going through the ColumnData property creates the list when absent, which the direct
            // m_ColumnData.Add below relies on.
            ColumnData.Clear();
            var lIndex = 0;
            foreach (var lPropertyInfo in m_PropertyList)
            {
                // Neither Always nor ListViewOnly means no list column: the property may still go
                // to conditions (ConditionOnly) or on-demand export (Expert), and otherwise it is
                // dropped.
                if (!VisibilityAttribute.CheckForVisibility(lPropertyInfo, Visibility.Always) &&
                    !VisibilityAttribute.CheckForVisibility(lPropertyInfo, Visibility.ListViewOnly))
                {
                    if (VisibilityAttribute.CheckForVisibility(lPropertyInfo, Visibility.ConditionOnly))
                    {
                        m_PropertyListVisibleCondition.Add(lPropertyInfo);
                    }
                    else if (VisibilityAttribute.CheckForVisibility(lPropertyInfo, Visibility.Expert))
                    {
                        m_PropertyListVisibleOnDemand.Add(lPropertyInfo);
                    }
                    // Hidden properties still advance the position counter, so indexes stored for
                    // visible properties count them too.
                    ++lIndex;
                    continue;
                }

                PropertyInfo lPropertyInfoFinal = lPropertyInfo;
                // A dual property pairs a numeric property, always recorded as numeric, with an
                // optional string property that replaces it for display and column building.
                var lDualPropertyAttribute = lPropertyInfo.GetAttribute<DualPropertyAttribute>();
                if (lDualPropertyAttribute != null)
                {
                    m_PropertyListNumeric.Add(SensorDataType.GetProperty(lDualPropertyAttribute.NumericProperty));
                    if (!string.IsNullOrEmpty(lDualPropertyAttribute.StringProperty))
                    {
                        lPropertyInfoFinal = SensorDataType.GetProperty(lDualPropertyAttribute.StringProperty);
                    }

                    // With StringVisible false the pair gets no list column and no column data,
                    // but the original property is still usable in conditions.
                    if (lDualPropertyAttribute.StringVisible)
                    {
                        m_PropertyListVisible.Add(lPropertyInfoFinal);
                        m_PropertyListVisibleIndex.Add(lIndex);
                    }
                    // Conditions get the original property, not its string replacement.
                    m_PropertyListVisibleCondition.Add(lPropertyInfo);
                }
                else
                {
                    m_PropertyListVisible.Add(lPropertyInfoFinal);
                    m_PropertyListVisibleIndex.Add(lIndex);
                    m_PropertyListVisibleCondition.Add(lPropertyInfoFinal);
                }

                var lDisplayName = lPropertyInfoFinal.GetDisplayName();
                var lDescription = lPropertyInfoFinal.GetDescription();
                var lAspectName = GetAspectName(lPropertyInfoFinal);
                Type lColumnDefinition = null;
                // A ListViewCodeGenerationAttribute selects CodeGenerationDefinition as the column
                // definition, and a DisplayNameAttribute on the property then replaces the header
                // text.
                if (ListViewCodeGenerationAttribute.FindListViewCodeGenerationAttribute(lPropertyInfoFinal) != null)
                {
                    lColumnDefinition = typeof(CodeGenerationDefinition);
                    var lListViewDisplayName = ReflectionUtils.GetAttribute<DisplayNameAttribute>(lPropertyInfoFinal);
                    if (lListViewDisplayName != null)
                    {
                        lDisplayName = lListViewDisplayName.DisplayName;
                    }
                }
                else
                {
                    lColumnDefinition = GetColumnDefinition(lPropertyInfoFinal);
                }

                var lAlignment = HorizontalAlignment.Left;
                // Numeric properties align right and are recorded as numeric; with a
                // ValidationAttribute whose Minimum and Maximum are both empty strings they are
                // centered instead.
                if (lPropertyInfoFinal.PropertyType.IsNumeric())
                {
                    lAlignment = HorizontalAlignment.Right;
                    m_PropertyListNumeric.Add(lPropertyInfoFinal);

                    var lValidationAttribute = lPropertyInfoFinal.GetAttribute<ValidationAttribute>();
                    if (lValidationAttribute != null
                        && object.Equals(lValidationAttribute.Minimum, "")
                        && object.Equals(lValidationAttribute.Maximum, ""))
                    {
                        lAlignment = HorizontalAlignment.Center;
                    }
                }

                // Column order comes from the original property even when a dual attribute swapped
                // in the string property.
                var lColumnData = new ListViewColumnData(lDisplayName, lAspectName, lDescription, lColumnDefinition,
                                                         lPropertyInfoFinal, lAlignment, GetColumnOrder(lPropertyInfo));
                // Column data for a hidden dual pair is discarded here and the counter is not
                // advanced. Example: hidden A moves the counter from 0 to 1, visible B is stored
                // with 1 and moves it to 2, hidden dual C leaves it at 2, and visible D is stored
                // with 2.
                if (lDualPropertyAttribute != null && !lDualPropertyAttribute.StringVisible)
                {
                    continue;
                }
                m_ColumnData.Add(lColumnData);
                ++lIndex;
            }
        }

        /// <summary>
        /// Fills the per-column arrays from the visible list; an override must keep m_Columns as
        /// long as PropertyListVisible, because Length is used to index that list in
        /// CreateSensorDataNotificationTemplate.
        /// </summary>
        protected virtual void UpdateColumnNames()
        {
            int lIndex = 0; ;
            m_Columns = new string[m_PropertyListVisible.Count];
            m_ColumnVisibility = new bool[m_PropertyListVisible.Count];
            m_ColumnAlignment = new HorizontalAlignment[m_PropertyListVisible.Count];
            
            foreach (var lPropertyInfo in PropertyListVisible)
            {
                m_Columns[lIndex] = lPropertyInfo.Name;
                var lAlignment = CysarenOptionsAttribute.GetAlignment(lPropertyInfo);
                // An alignment from JamOptionsAttribute wins; otherwise numeric types align right
                // and all others left.
                m_ColumnAlignment[lIndex] = (lAlignment == null) ? (lPropertyInfo.PropertyType.IsNumeric() ? HorizontalAlignment.Right : HorizontalAlignment.Left) : lAlignment.Value;
                ++lIndex;               
            }                                            
        }

        #region create string helper

        /// <summary>
        /// Writes each visible property's display name in double quotes, then each on-demand one,
        /// in the order CreateCommaSeparatedValue writes values, so a header row lines up with its
        /// value rows; display names are not escaped.
        /// </summary>
        public string CreateCommaSeparatedHeader(string pSeparator)
        {
            var lStringBuilder = new StringBuilder();
            // The flag suppresses the separator before the first visible field only.
            var lLeadingSeparator = true;
            foreach (var lPropertyInfo in PropertyListVisible)
            {
                if (!lLeadingSeparator)
                {
                    lStringBuilder.Append(pSeparator);
                }
                lStringBuilder.Append("\"" + lPropertyInfo.GetDisplayName() + "\"");

                lLeadingSeparator = false;
            }
            // A separator is written before every on-demand name.
            foreach (var lPropertyInfo in PropertyListVisibleOnDemand)
            {
                lStringBuilder.Append(pSeparator);
                lStringBuilder.Append("\"" + lPropertyInfo.GetDisplayName() + "\"");
            }
            return lStringBuilder.ToString();
        }

        /// <summary>
        /// Writes one row for pItem in the header's field order, each field wrapped in double
        /// quotes and joined by pSeparator, e.g. "A";"B" when the separator is a semicolon. A null
        /// item throws ArgumentNullException.
        /// </summary>
        public string CreateCommaSeparatedValue     (SensorData pItem, string pSeparator)
        {
            if (pItem == null)
            {                
                throw new ArgumentNullException("pItem");
            }
            StringBuilder lStringBuilder = new StringBuilder();
            bool lLeadingSeparator = true;
            foreach (var lPropertyInfo in PropertyListVisible)
            {
                if (!lLeadingSeparator)
                {
                    lStringBuilder.Append(pSeparator);
                }
                lStringBuilder.Append(@"""");

                // TemplateEngineWrapper supplies the formatted text, whose double quotes become
                // single quotes so the enclosing quotes stay balanced: 5 "GB" is written as "5
                // 'GB'".
                var lResult = TemplateEngineWrapper.GetFormattedValue(lPropertyInfo, pItem);
                if (lResult != null)
                {
                    lStringBuilder.Append(lResult.ToString().Replace(@"""", "'"));
                }
                else
                {
                    // Without a formatted value the raw value's ToString is written as is, with no
                    // quote replacement.
                    string lValue = Convert.ToString(lPropertyInfo.GetValue(pItem, null));
                    lStringBuilder.Append(lValue);
                }
                
                lStringBuilder.Append(@"""");

                lLeadingSeparator = false;
            }
            // On-demand properties follow the visible ones with the same quoting and fallback, so
            // each row has as many fields as the header.
            foreach (var lPropertyInfo in PropertyListVisibleOnDemand)
            {
                if (!lLeadingSeparator)
                {
                    lStringBuilder.Append(pSeparator);
                }
                lStringBuilder.Append(@"""");

                var lResult = TemplateEngineWrapper.GetFormattedValue    (lPropertyInfo, pItem);
                if (lResult != null)
                {
                    lStringBuilder.Append(lResult.ToString().Replace("\"", "'"));
                }
                else
                {
                    string lValue = Convert.ToString(lPropertyInfo.GetValue(pItem, null));
                    lStringBuilder.Append(lValue);
                }

                lStringBuilder.Append(@"""");

                lLeadingSeparator = false;
            }
            return lStringBuilder.ToString();
        }
        #endregion

        #region class helpers

        /// <summary>
        /// Turns one ListViewColumnData into a configured column; when a column definition type is
        /// set, width, grouping, editing and aspect settings come from a fresh instance of that
        /// type.
        /// </summary>
        public static SentinelListViewColumn CreateColumnHeader(ListViewColumnData pData)
        {
            var lListViewColumn = new SentinelListViewColumn();
            // Without a definition type the column binds directly to the aspect name and allows
            // grouping, with every other setting left at the column's defaults.
            if (pData.ColumnDefinition == null)
            {
                lListViewColumn.AspectName  = pData.AspectName;
                lListViewColumn.Text        = pData.DisplayName;
                lListViewColumn.AllowGrouping = true;
                return lListViewColumn;
            }            
            // Activator.CreateInstance needs a public parameterless constructor on the definition
            // type, and a new instance is made for every column built.
            object lDefinition = Activator.CreateInstance(pData.ColumnDefinition);                        
            var lBaseColumnDefinition = lDefinition as BaseColumnDefinition;

            // A definition without its own name is named after the column's aspect.
            if (string.IsNullOrEmpty(lBaseColumnDefinition.Name))
            {
                lBaseColumnDefinition.Name = pData.AspectName;
            }

            lListViewColumn.Text = pData.DisplayName;

            // Width -1 asks for automatic sizing in the definition's AutoResize style; any other
            // value is used as the column width.
            if (lBaseColumnDefinition.Width == -1)
            {
                lListViewColumn.Width = -1;
                lListViewColumn.AutoResize(lBaseColumnDefinition.AutoResize);
            }
            else
            {
                lListViewColumn.Width = lBaseColumnDefinition.Width;
            }
            lListViewColumn.MinimumWidth = lBaseColumnDefinition.MinimumWidth;
            lListViewColumn.MaximumWidth = lBaseColumnDefinition.MaximumWidth;
            // A fixed-width column has its minimum and maximum pinned to its width so it cannot be
            // resized.
            if (lListViewColumn.IsFixedWidth)
            {
                lListViewColumn.MinimumWidth = lListViewColumn.Width;
                lListViewColumn.MaximumWidth = lListViewColumn.Width;
            }
            // Alignment and tooltip come from the column data, while the aspect binding and
            // converters come from the definition, so the data's own AspectName is not used on
            // this path.
            lListViewColumn.TextAlign               = pData.Alignment;
            lListViewColumn.IsEditable              = lBaseColumnDefinition.IsEditable;
            lListViewColumn.AllowGrouping           = lBaseColumnDefinition.AllowGrouping;
            lListViewColumn.StatusFlagIcon          = lBaseColumnDefinition.StatusFlagIcon;
            lListViewColumn.AllowLocking            = lBaseColumnDefinition.AllowLocking;
            lListViewColumn.AllowSorting            = lBaseColumnDefinition.AllowSorting;
            lListViewColumn.AspectName              = lBaseColumnDefinition.AspectName;
            lListViewColumn.AspectGetter            = lBaseColumnDefinition.AspectGetter;
            lListViewColumn.AspectToStringConverter = lBaseColumnDefinition.AspectToStringConverter;
            lListViewColumn.ToolTipText             = pData.Description;
            // GroupOptions can override the AllowGrouping set above: None turns grouping off,
            // Default keeps the definition's value, InitialLetter groups by first letter, and
            // Aspect builds groups from a grouping type.
            switch (lBaseColumnDefinition.GroupOptions)
            {
                case SensorListViewGroup.None:
                    lListViewColumn.AllowGrouping = false;
                    break;
                case SensorListViewGroup.Default:
                {
                    break;
                }
                case SensorListViewGroup.InitialLetter:
                {
                    lListViewColumn.UseInitialLetterForGroup = true;
                    break;
                }
                case SensorListViewGroup.Aspect:
                {
                    // A missing grouping type, or one that does not implement IListViewGroup,
                    // leaves the column without explicit groups.
                    if (lBaseColumnDefinition.GroupingDataType != null)
                    {
                        object lObject = Activator.CreateInstance(lBaseColumnDefinition.GroupingDataType);
                        IListViewGroup lListViewGroup = lObject as IListViewGroup;
                        if (lListViewGroup != null)
                        {
                            lListViewColumn.MakeGroupies(lListViewGroup.Values(), lListViewGroup.Descriptions());
                        }
                    }
                    break;
                }
            }
            
            return lListViewColumn;
        }


        #endregion

        #region helper

        /// <summary>
        /// Returns the attribute's Name, falling back to the property name when that Name is empty or
        /// there is no ListViewDisplayAttribute (generated data classes have none).
        /// </summary>
        private static string GetAspectName(PropertyInfo pPropertyInfo)
        {
            string lName;

            var lListViewDisplayAttribute = ListViewDisplayAttribute.FindListViewDisplayAttribute(pPropertyInfo);
            if (lListViewDisplayAttribute == null)
            {
                lName = pPropertyInfo.Name;
            }
            else
            {
                lName = string.IsNullOrEmpty(lListViewDisplayAttribute.Name) ? pPropertyInfo.Name : lListViewDisplayAttribute.Name;
            }
            return lName;
        }

        /// <summary>
        /// Null here sends CreateColumnHeader down its plain path.
        /// </summary>
        private static Type GetColumnDefinition(PropertyInfo pPropertyInfo)
        {
            var lListViewDisplayAttribute = ListViewDisplayAttribute.FindListViewDisplayAttribute(pPropertyInfo);
            return lListViewDisplayAttribute == null ? null : lListViewDisplayAttribute.ColumnDefinition;
        }

        /// <summary>
        /// Properties without a ListViewDisplayAttribute get ColumnOrder.Normal.
        /// </summary>
        private static ColumnOrder GetColumnOrder(PropertyInfo pPropertyInfo)
        {
            var lListViewDisplayAttribute = ListViewDisplayAttribute.FindListViewDisplayAttribute(pPropertyInfo);
            return lListViewDisplayAttribute == null ? ColumnOrder.Normal : lListViewDisplayAttribute.Order;
        }
        #endregion

        #region Helper

        public Type                               SensorDataType            { get { return m_SensorDataType;           } }
        public int                                Length                    { get { return m_Columns.Length;           } }
        /// <summary>
        /// Creates an empty list on first read; the setter can replace it, but each analysis clears
        /// whatever list is current.
        /// </summary>
        public List<ListViewColumnData          > ColumnData                { get { if (m_ColumnData == null) { m_ColumnData = new List<ListViewColumnData>(); } return m_ColumnData; } set { m_ColumnData = value; } }
        public bool[]                             ColumnVisibility          { get { return m_ColumnVisibility;         } }
        /// <summary>
        /// These getters hand out the internal lists themselves, so a caller's changes reach every
        /// user of the cached factory.
        /// </summary>
        public List<PropertyInfo>                 PropertyList              { get { return m_PropertyList;             } }
        public List<PropertyInfo>                 PropertyListVisible       { get { return m_PropertyListVisible;      } }
        public List<PropertyInfo>                 PropertyListVisibleOnDemand{ get { return m_PropertyListVisibleOnDemand;} }
        public List<PropertyInfo>                 PropertyListVisibleCondition{ get { return m_PropertyListVisibleCondition;} }
        public List<PropertyInfo>                 PropertyListNumeric       { get { return m_PropertyListNumeric;      } }

        /// <summary>
        /// Created on first use and shared by every lookup in GetSensorDataItemFactory.
        /// </summary>
        private static Dictionary<Type, SensorDataItemFactory> TypeCache
        {
            get
            {
                if (m_TypeCache == null)
                {
                    m_TypeCache = new Dictionary<Type, SensorDataItemFactory>();
                }
                return m_TypeCache;
            }
        }

        /// <summary>
        /// The attribute only informs designers and serializers; the real default comes from the
        /// m_IgnoreNullValues initializer, and the two must agree.
        /// </summary>
        [DefaultValue(true)]
        public bool IgnoreNullValues
        {
            get { return m_IgnoreNullValues; }
            set { m_IgnoreNullValues = value; }
        }
        #endregion

        #region Conditions

        /// <summary>
        /// Builds a new list on every read with one entry per condition property except
        /// ListViewOnly ones, so it lines up index for index with ConditionVisiblePropertyNames and
        /// ConditionVisibleLocalizedDescription, which apply the same filter.
        /// </summary>
        public List<string> AlwaysVisibleLocalizedNames
        {
            get
            {
                var lReturn = new List<string>();

                foreach (var lPropertyInfo in PropertyListVisibleCondition)
                {
                    var lAttribute = lPropertyInfo.GetAttribute<VisibilityAttribute>();
                    if (lAttribute != null && lAttribute.Visibility == Visibility.ListViewOnly)
                    {
                        continue;
                    }

                    var lDisplayName = lPropertyInfo.GetDisplayName();
                    if (string.IsNullOrEmpty(lDisplayName))
                    {
                        lDisplayName = lPropertyInfo.Name;
                    }
                    var lAttribute1 = lPropertyInfo.GetAttribute<TypeConverterAttribute>();
                    if (lAttribute1 != null)
                    {
                        // The converter is matched by exact assembly-qualified name, and
                        // percentage properties get a " (%)" suffix, e.g. Load becomes Load (%).
                        if (lAttribute1.ConverterTypeName.Equals(typeof(TypeConverterPercentage).AssemblyQualifiedName))
                        {
                            lDisplayName += @" (%)";
                        }
                    }

                    lReturn.Add(lDisplayName);
                }
                return lReturn;
            }
        }

        /// <summary>
        /// Applies the same filter as AlwaysVisibleLocalizedNames but yields the raw property
        /// names.
        /// </summary>
        public List<string> ConditionVisiblePropertyNames
        {
            get
            {
                var lReturn = new List<string>();
                foreach (var lPropertyInfo in PropertyListVisibleCondition)
                {
                    var lAttribute = lPropertyInfo.GetAttribute<VisibilityAttribute>();
                    if (lAttribute != null && lAttribute.Visibility == Visibility.ListViewOnly)
                    {
                        continue;
                    }

                    lReturn.Add(lPropertyInfo.Name);
                }
                return lReturn;
            }
        }

        public List<string> ConditionVisibleLocalizedDescription
        {
            get
            {
                var lReturn = new List<string>();
                foreach (var lPropertyInfo in PropertyListVisibleCondition)
                {
                    var lAttribute = lPropertyInfo.GetAttribute<VisibilityAttribute>();
                    if (lAttribute != null && lAttribute.Visibility == Visibility.ListViewOnly)
                    {
                        continue;
                    }
                    // Falls back to the property name when no localized description is found, so
                    // every kept property still contributes exactly one entry.
                    var lDescription = LocalizedDescriptionAttribute.GetDescription(lPropertyInfo, RemoteResourceHelper.RemoteResourceInstance);
                    if (lDescription != null)
                    {
                        lReturn.Add(lDescription);
                        continue;
                    }
                    lReturn.Add(lPropertyInfo.Name);
                }
                return lReturn;
            }
        }

        #endregion

        #region SensorMessageFactory Helper

        /// <summary>
        /// Builds a notification text for the visible properties: a header line from resources,
        /// then one line per property.
        /// </summary>
        public string CreateSensorDataNotificationTemplate(SensorData pData)
        {
            const string lFormatString = @"{0}: {1}";
            bool lNull;
            var lStringBuilder = new StringBuilder();
            var lLabel = Resources.SensorSummaryLabel;
            // The summary label is inserted into the ActionNotificationNetSend resource format to
            // form the first line.
            lStringBuilder.Append(string.Format(CultureInfo.CurrentCulture, Resources.ActionNotificationNetSend, lLabel) + Environment.NewLine);
            // Length equals the count of PropertyListVisible as set in UpdateColumnNames, which
            // keeps the index in range.
            for (int lIndex = 0; lIndex < Length; lIndex++)
            {
                var lPropertyInfo = PropertyListVisible[lIndex];
                // Null-valued properties are skipped only when IgnoreNullValues is set and a
                // reading is supplied; with a null pData every visible property is listed.
                if (IgnoreNullValues)
                {
                    if (pData != null)
                    {
                        lNull = null == lPropertyInfo.GetValue(pData, null);
                        if (lNull)
                        {
                            continue;
                        }
                    }
                }
                // Each line pairs the display name with the property name, not its value: a
                // property CpuLoad displayed as CPU load yields CPU load: CpuLoad.
                lStringBuilder.Append(string.Format(CultureInfo.CurrentCulture, lFormatString, lPropertyInfo.GetDisplayName(), lPropertyInfo.Name));
                lStringBuilder.Append(Environment.NewLine);
            }

            return lStringBuilder.ToString();
        }

        

        #endregion

        #region Dispose

        /// <summary>
        /// Gets a value indicating whether this instance is disposed.
        /// </summary>
        public bool IsDisposed
        {
            get
            {
                return this.m_Disposed;
            }
        }

        /// <summary>
        /// Releases unmanaged resources and performs other cleanup operations before the
        /// <see cref="SensorDataItemFactory"/> is reclaimed by garbage collection.
        /// </summary>
        ~SensorDataItemFactory()
        {
            // Passing false keeps the finalizer away from the managed status column.
            this.Dispose( false );
        }

        /// <summary>
        /// Releases all resources used by this <see cref="SensorDataItemFactory"/>.
        /// </summary>
        public void Dispose()
        {
            this.Dispose( true );
            // After an explicit dispose the finalizer has nothing left to do, so it is suppressed.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases resources used by this <see cref="SensorDataItemFactory"/>.
        /// </summary>
        /// <param name="pDisposing">
        ///   <see langword="true"/> to release both managed and unmanaged resources;
        ///   <see langword="false"/> to release only unmanaged resources.
        /// </param>
        /// <remarks>
        ///   <para>
        ///     If the <paramref name="pDisposing"/> parameter is <see langword="true"/>, this method releases all
        ///     resources held by any managed objects that this <see cref="SensorDataItemFactory"/> references.
        ///   </para>
        ///
        ///   <para>
        ///     This method invokes the <see cref="System.IDisposable.Dispose"/> method of each referenced object.
        ///   </para>
        /// </remarks>
        protected virtual void Dispose(bool pDisposing)
        {
            // Repeated calls do nothing once the flag is set.
            if (this.m_Disposed)
            {
                return;
            }

            // Managed objects are touched only on an explicit Dispose, never from the finalizer.
            if (pDisposing)
            {
                if (m_StatusColumn != null)
                {
                    m_StatusColumn.Dispose();
                    m_StatusColumn = null;
                }
            }

            this.m_Disposed = true;
        }
        #endregion
    }
}
