/*
 * Holds the list display preferences: row colours per sensor status, background colours, hot item
 * style, view mode, colour mode, sort column and order, and sensor view. Each property keeps its
 * value in a nullable static field that is filled from ApplicationSettings on the first read;
 * after that the stored setting is not read again. A missing or unparseable stored value is
 * replaced by the built-in default, which most getters also write back to repair the store.
 * Setters update the cache and persist the value at once. Colours are stored as "A;R;G;B" text.
 * The direct registry writers leave the cached fields untouched.
 */
using System;
using System.Drawing;
using Microsoft.Win32;
using log4net;
using System.Windows.Forms;
using Cysaren.ServerSentinel.GUI;
using Cysaren.ServerSentinel.Core.Settings;

namespace Cysaren.DataModel.Settings
{
    /// <summary>
    /// Defines the settings for displaying lists
    /// </summary>
    public static class ListViewSettings
    {
        #region constants
        /// <summary>
        /// Each setting pairs a key name with a default. Colour defaults are alpha;red;green;blue,
        /// so "255;150;250;150" means A=255, R=150, G=250, B=150.
        /// </summary>
        private const String cSensorDataColorOK = "SensorDataColorOK";
        private const String cDefaultSensorDataColorOK = "255;150;250;150";

        private const String cSensorDataColorWarning = "SensorDataColorWarning";
        private const String cDefaultSensorDataColorWarning = "255;255;170;80";

        private const String cSensorDataColorError = "SensorDataColorError";
        private const String cDefaultSensorDataColorError = "255;255;100;100";

        private const String cBackgroundColor = "BackgroundColor";
        private const String cDefaultBackgroundColor = "255;255;255;255";

        private const String cAlternateBackgroundColor = "AlternateBackgroundColor";
        private const String cDefaultAlternateBackgroundColor = "255;255;228;196";

        private const String cHotItemStyle = "HotItemStyle";
        private const HotItemsStyle cDefaultHotItemStyle = HotItemsStyle.Translucent;

        private const String cListViewStyle = "ListViewStyle";
        private const View cDefaultListViewStyle = System.Windows.Forms.View.Details;

        private const Boolean cDefaultColoredListViewMode = true;
        private const String cColoredListViewMode = "ColoredListViewMode";

        private const String cSortColumn = "SortColumn";
        private const String cDefaultSortColumn = "Name";

        private const String cSortOrder = "SortOrder";
        private const SortOrder cDefaultSortOrder = SortOrder.Ascending;

        private const String cSensorView = "SensorView";
        private const SensorView cDefaultSensorView = SensorView.GroupView;
        #endregion

        #region static attributes
        /// <summary>
        /// Used only to log stored enum texts that fail to parse.
        /// </summary>
        internal static readonly ILog logger = LogManager.GetLogger(typeof(ListViewSettings));

        /// <summary>
        /// A null field means the setting has not been loaded yet. Once set, the field shadows the
        /// stored value for the rest of the process.
        /// </summary>
        static Color? m_SensorDataColorOK;
        static Color? m_SensorDataColorWarning;
        static Color? m_SensorDataColorError;
        static Color? m_BackgroundColorSettings;
        static Color? m_AlternateBackgroundColor;
        static HotItemsStyle? m_HotItemStyle;
        static View? m_ListViewStyle;
        static Boolean? m_ColoredListViewMode;
        static String m_SortColumn;
        static SortOrder? m_SortOrder;
        static SensorView? m_SensorView;
        #endregion

        #region static properties
        /// <summary>
        /// Gets/sets the color used to format a line in the ListView that is in the OK state
        /// </summary>
        public static Color SensorDataColorOK
        {
            get
            {
                // Cache hit: the stored setting is read only on the first access, or never if a
                // setter ran first.
                if (m_SensorDataColorOK != null)
                    return m_SensorDataColorOK.Value;

                String lsValue = ApplicationSettings.GetValue(cSensorDataColorOK);
                // For empty or missing text, the default text is stored so later runs find a valid
                // value, and its parsed colour is cached.
                if (String.IsNullOrEmpty(lsValue))
                {
                    ApplicationSettings.SetValue(cSensorDataColorOK, cDefaultSensorDataColorOK);
                    m_SensorDataColorOK = ConvertStringToColor(cDefaultSensorDataColorOK);
                }
                else
                {
                    // A value with the wrong number of parts or a non-integer part, for example
                    // "255;150;250", gives null. The getter then falls back to the default and
                    // writes it over the bad text.
                    Nullable<Color> loValue = ConvertStringToColor(lsValue);
                    if (loValue != null)
                        m_SensorDataColorOK = loValue.Value;
                    else
                    {
                        ApplicationSettings.SetValue(cSensorDataColorOK, cDefaultSensorDataColorOK);
                        m_SensorDataColorOK = ConvertStringToColor(cDefaultSensorDataColorOK);
                    }
                }

                return m_SensorDataColorOK.Value;
            }
            set
            {
                // The cache is updated before persisting, so the new colour is already in use even
                // if the write throws.
                m_SensorDataColorOK = value;
                ApplicationSettings.SetValue(cSensorDataColorOK, ConvertColorToString(m_SensorDataColorOK.Value));
            }
        }

        /// <summary>
        /// Gets/sets the color used to format a line in the ListView that is in the warning state
        /// </summary>
        public static Color SensorDataColorWarning
        {
            get
            {
                // Same load, repair and cache steps as SensorDataColorOK, using its own key and
                // default.
                if (m_SensorDataColorWarning != null)
                    return m_SensorDataColorWarning.Value;

                String lsValue = ApplicationSettings.GetValue(cSensorDataColorWarning);
                if (String.IsNullOrEmpty(lsValue))
                {
                    ApplicationSettings.SetValue(cSensorDataColorWarning, cDefaultSensorDataColorWarning);
                    m_SensorDataColorWarning = ConvertStringToColor(cDefaultSensorDataColorWarning);
                }
                else
                {
                    Nullable<Color> loValue = ConvertStringToColor(lsValue);
                    if (loValue != null)
                        m_SensorDataColorWarning = loValue.Value;
                    else
                    {
                        ApplicationSettings.SetValue(cSensorDataColorWarning, cDefaultSensorDataColorWarning);
                        m_SensorDataColorWarning = ConvertStringToColor(cDefaultSensorDataColorWarning);
                    }
                }

                return m_SensorDataColorWarning.Value;
            }
            set
            {
                m_SensorDataColorWarning = value;
                ApplicationSettings.SetValue(cSensorDataColorWarning, ConvertColorToString(m_SensorDataColorWarning.Value));
            }
        }

        /// <summary>
        /// Gets/sets the color used to format a line in the ListView that is in the error state
        /// </summary>
        public static Color SensorDataColorError
        {
            get
            {
                // Same load, repair and cache steps as the other colour properties, using the
                // error key and default.
                if (m_SensorDataColorError != null)
                    return m_SensorDataColorError.Value;

                String lsValue = ApplicationSettings.GetValue(cSensorDataColorError);
                if (String.IsNullOrEmpty(lsValue))
                {
                    ApplicationSettings.SetValue(cSensorDataColorError, cDefaultSensorDataColorError);
                    m_SensorDataColorError = ConvertStringToColor(cDefaultSensorDataColorError);
                }
                else
                {
                    Nullable<Color> loValue = ConvertStringToColor(lsValue);
                    if (loValue != null)
                        m_SensorDataColorError = loValue.Value;
                    else
                    {
                        ApplicationSettings.SetValue(cSensorDataColorError, cDefaultSensorDataColorError);
                        m_SensorDataColorError = ConvertStringToColor(cDefaultSensorDataColorError);
                    }
                }

                return m_SensorDataColorError.Value;
            }
            set
            {
                m_SensorDataColorError = value;
                ApplicationSettings.SetValue(cSensorDataColorError, ConvertColorToString(m_SensorDataColorError.Value));
            }
        }

        /// <summary>
        /// Gets/sets the color used to format the background of the ListView
        /// </summary>
        public static Color BackgroundColor
        {
            get
            {
                // Same steps as the row colours; the default text "255;255;255;255" is written
                // back when the stored text is empty or invalid.
                if (m_BackgroundColorSettings != null)
                    return m_BackgroundColorSettings.Value;

                String lsValue = ApplicationSettings.GetValue(cBackgroundColor);
                if (String.IsNullOrEmpty(lsValue))
                {
  	                ApplicationSettings.SetValue(cBackgroundColor, cDefaultBackgroundColor);
                    m_BackgroundColorSettings = ConvertStringToColor(cDefaultBackgroundColor);
                }
                else
                {
                    Nullable<Color> loValue = ConvertStringToColor(lsValue);
                    if (loValue != null)
                        m_BackgroundColorSettings = loValue.Value;
                    else
                    {
    	                ApplicationSettings.SetValue(cBackgroundColor, cDefaultBackgroundColor);
                        m_BackgroundColorSettings = ConvertStringToColor(cDefaultBackgroundColor);
                    }
                }
				
                return m_BackgroundColorSettings.Value;
            }
            set
            {
                m_BackgroundColorSettings  = value;
                ApplicationSettings.SetValue(cBackgroundColor, ConvertColorToString(m_BackgroundColorSettings.Value));
            }
        }

        /// <summary>
        /// Gets/sets the alternate color used to format the background of the ListView
        /// </summary>
        public static Color AlternateBackgroundColor
        {
            get
            {
                // Same load, repair and cache steps, with "255;255;228;196" as the fallback text.
                if (m_AlternateBackgroundColor != null)
                    return m_AlternateBackgroundColor.Value;

                String lsValue = ApplicationSettings.GetValue(cAlternateBackgroundColor);
                if (String.IsNullOrEmpty(lsValue))
                {
  	                ApplicationSettings.SetValue(cAlternateBackgroundColor, cDefaultAlternateBackgroundColor);
                    m_AlternateBackgroundColor = ConvertStringToColor(cDefaultAlternateBackgroundColor);
                }
                else
                {
                    Nullable<Color> loValue = ConvertStringToColor(lsValue);
                    if (loValue != null)
                        m_AlternateBackgroundColor = loValue.Value;
                    else
                    {
    	                ApplicationSettings.SetValue(cAlternateBackgroundColor, cDefaultAlternateBackgroundColor);
                        m_AlternateBackgroundColor = ConvertStringToColor(cDefaultAlternateBackgroundColor);
                    }
                }
                return m_AlternateBackgroundColor.Value;
            }
            set
            {
                m_AlternateBackgroundColor = value;
                ApplicationSettings.SetValue(cAlternateBackgroundColor, ConvertColorToString(m_AlternateBackgroundColor.Value));
            }
        }
        
        /// <summary>
        /// Gets/sets the type of hot item formatting for the ListView
        /// </summary>
        public static HotItemsStyle HotItemStyle
        {
            get
            {
                if (m_HotItemStyle != null)
                    return m_HotItemStyle.Value;

                // The stored text is parsed as an enum name; Enum.Parse also accepts a numeric
                // string such as "1".
                String lsValue = ApplicationSettings.GetValue(cHotItemStyle);
                Nullable<HotItemsStyle> loHotItemStyle = null;
                if (String.IsNullOrEmpty(lsValue))
                {
                    ApplicationSettings.SetValue(cHotItemStyle, cDefaultHotItemStyle.ToString());
                    m_HotItemStyle = cDefaultHotItemStyle;
                }
                else
                {
                    try
                    {
                        // Parsing here is case-sensitive, unlike ListViewStyle and SensorView. A
                        // wrong case throws, is logged, and leaves the result null; the "as" cast
                        // unboxes a successful parse.
                        loHotItemStyle = Enum.Parse(typeof(HotItemsStyle), lsValue) as Nullable<HotItemsStyle>;
                    }
                    catch (Exception)
                    {
                        logger.ErrorFormat("Invalid hot item style value: {0}", lsValue);
                    }

                    if (loHotItemStyle != null)
                        m_HotItemStyle = loHotItemStyle.Value;
                    else
                    {
                        // An unparseable value is overwritten with the default name "Translucent".
                        ApplicationSettings.SetValue(cHotItemStyle, cDefaultHotItemStyle.ToString());
                        m_HotItemStyle = cDefaultHotItemStyle;
                    }
                }
                return m_HotItemStyle.Value;
            }
            set
            {
                m_HotItemStyle = value;
                // On a nullable holding a value, ToString yields the enum name, which is the same
                // form the getter parses.
                ApplicationSettings.SetValue(cHotItemStyle, m_HotItemStyle.ToString());
            }
        }

        /// <summary>
        /// Writes the HotItem value to the registry
        /// </summary>
        public static void SaveHotItemToRegistry(int pValue)
        {
            // Writes the raw number as a DWORD under the list view key in HKEY_CURRENT_USER and
            // creates the key if needed. The cached HotItemStyle is not updated, so once the
            // getter has run, it keeps returning the old value in this process.
            RegistryKey iRegistryKey = Registry.CurrentUser.CreateSubKey(ApplicationSettings.RegistryListViewNamespace);
            iRegistryKey.SetValue(cHotItemStyle, pValue, RegistryValueKind.DWord);
            iRegistryKey.Close();
        }

        /// <summary>
        /// gets/sets the way the ListView will be displayed
        /// </summary>
        public static View ListViewStyle
        {
            get
            {
                if (m_ListViewStyle != null)
                    return m_ListViewStyle.Value;

                String lsValue = ApplicationSettings.GetValue(cListViewStyle);
                Nullable<View> loListViewStyle = null;
                if (String.IsNullOrEmpty(lsValue))
                {
                    ApplicationSettings.SetValue(cListViewStyle, cDefaultListViewStyle.ToString());
                    m_ListViewStyle = cDefaultListViewStyle;
                }
                else
                {
                    try
                    {
                        // Case-insensitive parse, so "details" and "Details" both map to
                        // View.Details.
                        loListViewStyle = Enum.Parse(typeof(View), lsValue, true) as Nullable<View>;
                    }
                    catch (Exception)
                    {
                        logger.ErrorFormat("Invalid list view style value: {0}", lsValue);
                    }
                    if (loListViewStyle != null)
                        m_ListViewStyle = loListViewStyle.Value;
                    else
                    {
                        ApplicationSettings.SetValue(cListViewStyle, cDefaultListViewStyle.ToString());
                        m_ListViewStyle = cDefaultListViewStyle;
                    }
                }
                return m_ListViewStyle.Value;

            }
            set
            {
                m_ListViewStyle = value;
                ApplicationSettings.SetValue(cListViewStyle, m_ListViewStyle.ToString());
            }
        }

        /// <summary>
        /// Gets/sets whether the ListView is displayed colored
        /// </summary>
        public static Boolean ColoredListViewMode
        {
            get
            {
                if (m_ColoredListViewMode != null)
                    return m_ColoredListViewMode.Value;

                String lsValue = ApplicationSettings.GetValue(cColoredListViewMode);
                // Unlike the other getters, an empty value caches the default without writing it
                // back.
                if (String.IsNullOrEmpty(lsValue))
                    m_ColoredListViewMode = cDefaultColoredListViewMode;
                else
                {
                    bool lbValue     = cDefaultColoredListViewMode;
                    // bool.TryParse accepts "true" or "false" in any case, with surrounding
                    // whitespace. Anything else caches true and stores "True".
                    if (bool.TryParse(lsValue, out lbValue))
                        m_ColoredListViewMode = lbValue;
                    else
                    {
                        m_ColoredListViewMode = cDefaultColoredListViewMode;
                        ApplicationSettings.SetValue(cColoredListViewMode, cDefaultColoredListViewMode.ToString());
                    }
                }
                return m_ColoredListViewMode.Value;
            }
            set
            {
                m_ColoredListViewMode = value;
                // Stored as "True" or "False", which the getter parses back.
                ApplicationSettings.SetValue(cColoredListViewMode, m_ColoredListViewMode.ToString());
            }
        }

        /// <summary>
        /// Gets/sets the column used to sort the ListView
        /// </summary>
        public static String SortColumn
        {
            get
            {
                // The check is against null, so an empty string set through the setter is cached
                // and returned as is.
                if (m_SortColumn != null)
                    return m_SortColumn;

                String lsValue = ApplicationSettings.GetValue(cSortColumn);
                if (String.IsNullOrEmpty(lsValue))
                {
                    ApplicationSettings.SetValue(cSortColumn, cDefaultSortColumn);
                    m_SortColumn = cDefaultSortColumn;
                }
                else
                {
                    // Any non-empty text is taken as the column name without checking that such a
                    // column exists.
                    m_SortColumn = lsValue;
                }
                return m_SortColumn;
            }
            set
            {
                m_SortColumn = value;
                // A null value is cached first and then throws NullReferenceException at ToString,
                // so the next read reloads from the store.
                ApplicationSettings.SetValue(cSortColumn, m_SortColumn.ToString());
            }
        }

        /// <summary>
        /// Writes the new sortcolumn to the registry
        /// </summary>
        /// <param name="pValue"></param>
        public static void WriteSortColumnToRegistry(String pValue)
        {
            // Stores the name as a string value in the list view key. The SortColumn cache is left
            // unchanged.
            RegistryKey iRegistryKey = Registry.CurrentUser.CreateSubKey(ApplicationSettings.RegistryListViewNamespace);
            iRegistryKey.SetValue(cSortColumn, pValue, RegistryValueKind.String);
            iRegistryKey.Close();
        }
        /// <summary>
        /// Gets/sets the Sortorder for the ListView
        /// </summary>
        public static SortOrder SortOrder
        {
            get
            {
                if (m_SortOrder != null)
                    return m_SortOrder.Value;

                String lsValue = ApplicationSettings.GetValue(cSortOrder);
                Nullable<SortOrder> loSortOrder = null;
                if (String.IsNullOrEmpty(lsValue))
                {
                    ApplicationSettings.SetValue(cSortOrder, cDefaultSortOrder.ToString());
                    m_SortOrder = cDefaultSortOrder;
                }
                else
                {
                    try
                    {
                        // Case-sensitive like HotItemStyle. "ascending" fails, is logged and falls
                        // back to Ascending, while "Ascending" or a number parses.
                        loSortOrder = Enum.Parse(typeof(SortOrder), lsValue) as Nullable<SortOrder>;
                    }
                    catch (Exception)
                    {
                        logger.ErrorFormat("Invalid sort order value: {0}", lsValue);
                    }

                    if (loSortOrder != null)
                        m_SortOrder = loSortOrder.Value;
                    else
                    {
                        ApplicationSettings.SetValue(cSortOrder, cDefaultSortOrder.ToString());
                        m_SortOrder = cDefaultSortOrder;
                    }
                }
                return m_SortOrder.Value;
            }
            set
            {
                m_SortOrder = value;
                ApplicationSettings.SetValue(cSortOrder, m_SortOrder.ToString());
            }
        }

        /// <summary>
        /// Writes the new sortorder to the registry
        /// </summary>
        public static void WriteSortOrderToRegistry(int pValue)
        {
            // Stores the number as a DWORD; the SortOrder cache is not touched.
            RegistryKey iRegistryKey = Registry.CurrentUser.CreateSubKey(ApplicationSettings.RegistryListViewNamespace);
            iRegistryKey.SetValue(cSortOrder, pValue, RegistryValueKind.DWord);
            iRegistryKey.Close();
        }

        /// <summary>
        /// Gets/sets how a ListView is displayed
        /// </summary>
        public static SensorView SensorView
        {
            get
            {
                if (m_SensorView != null)
                    return m_SensorView.Value;

                String lsValue = ApplicationSettings.GetValue(cSensorView);

                Nullable<SensorView> loSensorViewStyle = null;
                if (String.IsNullOrEmpty(lsValue))
                {
                    ApplicationSettings.SetValue(cSensorView, cDefaultSensorView.ToString());
                    m_SensorView = cDefaultSensorView;
                }
                else
                {
                    try
                    {
                        // Case-insensitive parse of the stored view name. Failures are logged and
                        // replaced by GroupView, which is also written back.
                        loSensorViewStyle = Enum.Parse(typeof(SensorView), lsValue, true) as Nullable<SensorView>;
                    }
                    catch (Exception)
                    {
                        logger.ErrorFormat("Invalid sensor view value: {0}", lsValue);
                    }
                    if (loSensorViewStyle != null)
                        m_SensorView = loSensorViewStyle.Value;
                    else
                    {
                        ApplicationSettings.SetValue(cSensorView, cDefaultSensorView.ToString());
                        m_SensorView = cDefaultSensorView;
                    }
                }
                return m_SensorView.Value;

            }
            set
            {
                m_SensorView = value;
                ApplicationSettings.SetValue(cSensorView, m_SensorView.ToString());
            }
        }

        /// <summary>
        /// Converts a String to a color object
        /// </summary>
        /// <param name="pColor">Value as String in the format &gt;a color value&lt; saperated by ';' e.g. 255;150;250;150</param>
        /// <returns>Color object of defined value or null</returns>
        public static Color? ConvertStringToColor(String pColor)
        {
            // Splitting on ';' must yield exactly four parts. A null input throws
            // NullReferenceException here, while an empty input yields one part and returns null.
            String[] loColors = pColor.Split(';');
            if (loColors.Length != 4)
                return null;

            int XColor = 0;
            int YColor = 0;
            int ZColor = 0;
            int AColor = 0;

            // Parts are read in the order alpha, red, green, blue, matching ConvertColorToString.
            // XColor, YColor and ZColor hold red, green and blue.
            if (!int.TryParse(loColors[0], out AColor))
                return null;
            if (!int.TryParse(loColors[1], out XColor))
                return null;
            if (!int.TryParse(loColors[2], out YColor))
                return null;
            if (!int.TryParse(loColors[3], out ZColor))
                return null;

            // Only the part count and integer form are checked above. Color.FromArgb throws
            // ArgumentException for a component outside 0 to 255, for example "256;0;0;0".
            return Color.FromArgb(AColor, XColor, YColor, ZColor);
        }
        /// <summary>
        /// Converts a color to a String
        /// </summary>
        public static String ConvertColorToString(Color pColor)
        {
            // Interleaves the four byte components with separators, so Color.FromArgb(255, 255,
            // 228, 196) becomes "255;255;228;196", the same text ConvertStringToColor reads back.
            Object[] loColors = new object[7];
            loColors[0] = pColor.A;
            loColors[1] = ";";
            loColors[2] = pColor.R;
            loColors[3] = ";";
            loColors[4] = pColor.G;
            loColors[5] = ";";
            loColors[6] = pColor.B;

            return String.Concat(loColors);
        }
        #endregion
    }
}
