/*
 * Keeps the list view's display settings as lazily loaded static properties backed by
 * ApplicationSettings string values: five colors, the hot-item style, view mode, colored mode,
 * sort column and order, and sensor view. Each getter reads its value once and caches it in a
 * static field. On an empty or unparseable stored value it falls back to a constant default, in
 * most cases writing that default back. Setters update the cache first and then persist the text
 * form, so later gets return the cached value without reading the store again. Colors travel as
 * "A;R;G;B" text through ConvertStringToColor and ConvertColorToString, while three helper methods
 * write sort and hot-item values straight into the current user's registry.
 */
using log4net;
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using Cysaren.DataModel.Settings;

namespace Cysaren.ServerSentinel.Core.Configuration
{
    #region ListViewSettings

    /// <summary>
    /// Static class to get/set the GUI settings of the list view
    /// </summary>
    public static class ListViewSettings
    {
        #region Declarations

        /// <summary>
        /// Shared logger; the enum-backed getters use it to report stored text that Enum.Parse
        /// rejects before they fall back to the default.
        /// </summary>
        internal static readonly ILog logger = LogManager.GetLogger(typeof(ListViewSettings));

        #region SensorDataColorOK

        /// <summary>
        /// Setting key for the OK color; the default below uses the "A;R;G;B" form
        /// ConvertStringToColor expects, so "255;150;250;150" parses to alpha 255, red 150, green
        /// 250 and blue 150.
        /// </summary>
        private const string cSensorDataColorOK = "SensorDataColorOK";
        private const string cDefaultSensorDataColorOK = "255;150;250;150";
        /// <summary>
        /// Cache for the OK color; null means not yet loaded, and the first get fills it from the
        /// store or from the default.
        /// </summary>
        private static Color? m_SensorDataColorOK;

        #endregion SensorDataColorOK

        #region SensorDataColorWarning

        private const string cSensorDataColorWarning = "SensorDataColorWarning";
        private const string cDefaultSensorDataColorWarning = "255;255;170;80";
        private static Color? m_SensorDataColorWarning = null;

        #endregion SensorDataColorWarning

        #region SensorDataColorError

        private const string cSensorDataColorError = "SensorDataColorError";
        private const string cDefaultSensorDataColorError = "255;255;100;100";
        private static Color? m_SensorDataColorError = null;

        #endregion SensorDataColorError

        #region BackgroundColor

        private const string cBackgroundColor = "BackgroundColor";
        private const string cDefaultBackgroundColor = "255;255;255;255";
        /// <summary>
        /// The field name differs from the key, but it caches BackgroundColor exactly like the
        /// other color fields cache theirs.
        /// </summary>
        private static Color? m_BackgroundColorSettings = null;

        #endregion BackgroundColor

        #region AlternateBackgroundColor

        private const string cAlternateBackgroundColor = "AlternateBackgroundColor";
        private const string cDefaultAlternateBackgroundColor = "255;255;228;196";
        private static Color? m_AlternateBackgroundColor = null;

        #endregion AlternateBackgroundColor

        #region HotItemStyle

        private const string cHotItemStyle = "HotItemStyle";
        /// <summary>
        /// Serves as the fallback value and, through ToString, as the text written back to the
        /// store, which here is "Translucent".
        /// </summary>
        private const HotItemsStyle cDefaultHotItemStyle = HotItemsStyle.Translucent;
        private static HotItemsStyle? m_HotItemStyle;

        #endregion HotItemStyle

        #region ListViewStyle

        private const string cListViewStyle = "ListViewStyle";
        /// <summary>
        /// Written back as "Details"; the ListViewStyle getter parses stored text ignoring case.
        /// </summary>
        private const View cDefaultListViewStyle = View.Details;
        private static View? m_ListViewStyle;

        #endregion ListViewStyle

        #region ColoredListViewMode

        /// <summary>
        /// Fallback when the stored text is missing or is not a bool; unlike the other settings, a
        /// missing value is not written back to the store.
        /// </summary>
        private const bool cDefaultColoredListViewMode = true;
        private const string cColoredListViewMode = "ColoredListViewMode";
        private static bool? m_ColoredListViewMode;

        #endregion ColoredListViewMode

        #region SortColumn

        private const string cSortColumn = "SortColumn";
        /// <summary>
        /// Plain string setting: any non-empty stored text is taken as is, with no check against
        /// the actual columns.
        /// </summary>
        private const string cDefaultSortColumn = "Name";
        /// <summary>
        /// Uses null, rather than a nullable wrapper, to mean not yet loaded.
        /// </summary>
        private static string m_SortColumn;

        #endregion SortColumn

        #region SortOrder

        private const string cSortOrder = "SortOrder";
        private const SortOrder cDefaultSortOrder = SortOrder.Ascending;
        private static SortOrder? m_SortOrder;

        #endregion SortOrder

        #region SensorView

        private const string cSensorView = "SensorView";
        private const SensorView cDefaultSensorView = SensorView.GroupView;
        private static SensorView? m_SensorView;

        #endregion SensorView
        #endregion Declarations

        #region SensorDataColorOK

        /// <summary>
        /// Color for sensor data in the OK state; the warning, error, background and alternate
        /// background colors repeat the same load-once, fallback and persist steps with their own
        /// keys and defaults.
        /// </summary>
        public static Color SensorDataColorOK
        {
            get
            {
                // Only a get with nothing cached touches ApplicationSettings; every later get
                // returns the cached Color directly.
                if (!m_SensorDataColorOK.HasValue)
                {
                    string vColor = ApplicationSettings.GetValue(cSensorDataColorOK);

                    // A missing or empty stored value seeds the store with the default, so the key
                    // exists on the next start.
                    if (string.IsNullOrEmpty(vColor))
                    {
                        ApplicationSettings.SetValue(cSensorDataColorOK, cDefaultSensorDataColorOK);
                        m_SensorDataColorOK = ConvertStringToColor(cDefaultSensorDataColorOK);
                    }
                    else
                    {
                        // Text such as "255;150;250" (three parts) or "a;1;2;3" yields null here
                        // and falls through to restoring the default.
                        Color? vValidColor = ConvertStringToColor(vColor);
                        if (vValidColor.HasValue)
                            m_SensorDataColorOK = vValidColor;
                        else
                        {
                            ApplicationSettings.SetValue(cSensorDataColorOK, cDefaultSensorDataColorOK);
                            m_SensorDataColorOK = ConvertStringToColor(cDefaultSensorDataColorOK);
                        }
                    }
                }
                // .Value cannot fail here because every branch above assigns either a valid parsed
                // color or the parsed default, and each default has four integer parts.
                return m_SensorDataColorOK.Value;
            }
            set
            {
                // The cache is updated first; ConvertColorToString then produces the stored text,
                // so Color.FromArgb(255,255,170,80) is saved as "255;255;170;80".
                m_SensorDataColorOK = value;
                ApplicationSettings.SetValue(cSensorDataColorOK, ConvertColorToString(m_SensorDataColorOK.Value));
            }
        }

        #endregion SensorDataColorOK

        #region SensorDataColorWarning

        /// <summary>
        /// Same steps as SensorDataColorOK, using the warning key and its default.
        /// </summary>
        public static Color SensorDataColorWarning
        {
            get
            {
                if (!m_SensorDataColorWarning.HasValue)
                {
                    string vColor = ApplicationSettings.GetValue(cSensorDataColorWarning);

                    if (string.IsNullOrEmpty(vColor))
                    {
                        ApplicationSettings.SetValue(cSensorDataColorWarning, cDefaultSensorDataColorWarning);
                        m_SensorDataColorWarning = ConvertStringToColor(cDefaultSensorDataColorWarning);
                    }
                    else
                    {
                        Color? vValidColor = ConvertStringToColor(vColor);
                        if (vValidColor.HasValue)
                            m_SensorDataColorWarning = vValidColor;
                        else
                        {
                            ApplicationSettings.SetValue(cSensorDataColorWarning, cDefaultSensorDataColorWarning);
                            m_SensorDataColorWarning = ConvertStringToColor(cDefaultSensorDataColorWarning);
                        }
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

        #endregion SensorDataColorWarning

        #region SensorDataColorError

        /// <summary>
        /// Same steps as SensorDataColorOK, using the error key and its default.
        /// </summary>
        public static Color SensorDataColorError
        {
            get
            {
                if (!m_SensorDataColorError.HasValue)
                {
                    string vColor = ApplicationSettings.GetValue(cSensorDataColorError);

                    if (string.IsNullOrEmpty(vColor))
                    {
                        ApplicationSettings.SetValue(cSensorDataColorError, cDefaultSensorDataColorError);
                        m_SensorDataColorError = ConvertStringToColor(cDefaultSensorDataColorError);
                    }
                    else
                    {
                        Color? vValidColor = ConvertStringToColor(vColor);
                        if (vValidColor.HasValue)
                            m_SensorDataColorError = vValidColor;
                        else
                        {
                            ApplicationSettings.SetValue(cSensorDataColorError, cDefaultSensorDataColorError);
                            m_SensorDataColorError = ConvertStringToColor(cDefaultSensorDataColorError);
                        }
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

        #endregion SensorDataColorError

        #region BackgroundColor

        /// <summary>
        /// Same steps as SensorDataColorOK, cached in m_BackgroundColorSettings under the
        /// BackgroundColor key.
        /// </summary>
        public static Color BackgroundColor
        {
            get
            {
                if (!m_BackgroundColorSettings.HasValue)
                {
                    string vColor = ApplicationSettings.GetValue(cBackgroundColor);

                    if (string.IsNullOrEmpty(vColor))
                    {
                        ApplicationSettings.SetValue(cBackgroundColor, cDefaultBackgroundColor);
                        m_BackgroundColorSettings = ConvertStringToColor(cDefaultBackgroundColor);
                    }
                    else
                    {
                        Color? vValidColor = ConvertStringToColor(vColor);
                        if (vValidColor.HasValue)
                            m_BackgroundColorSettings = vValidColor;
                        else
                        {
                            ApplicationSettings.SetValue(cBackgroundColor, cDefaultBackgroundColor);
                            m_BackgroundColorSettings = ConvertStringToColor(cDefaultBackgroundColor);
                        }
                    }
                }
                return m_BackgroundColorSettings.Value;
            }
            set
            {
                m_BackgroundColorSettings = value;
                ApplicationSettings.SetValue(cBackgroundColor, ConvertColorToString(m_BackgroundColorSettings.Value));
            }
        }

        #endregion BackgroundColor

        #region AlternateBackgroundColor

        /// <summary>
        /// Same steps as SensorDataColorOK, using the alternate background key and its default.
        /// </summary>
        public static Color AlternateBackgroundColor
        {
            get
            {
                if (!m_AlternateBackgroundColor.HasValue)
                {
                    string vColor = ApplicationSettings.GetValue(cAlternateBackgroundColor);

                    if (string.IsNullOrEmpty(vColor))
                    {
                        ApplicationSettings.SetValue(cAlternateBackgroundColor, cDefaultAlternateBackgroundColor);
                        m_AlternateBackgroundColor = ConvertStringToColor(cDefaultAlternateBackgroundColor);
                    }
                    else
                    {
                        Color? vValidColor = ConvertStringToColor(vColor);
                        if (vValidColor.HasValue)
                            m_AlternateBackgroundColor = vValidColor;
                        else
                        {
                            ApplicationSettings.SetValue(cAlternateBackgroundColor, cDefaultAlternateBackgroundColor);
                            m_AlternateBackgroundColor = ConvertStringToColor(cDefaultAlternateBackgroundColor);
                        }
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

        #endregion AlternateBackgroundColor

        #region HotItemStyle

        /// <summary>
        /// Enum-backed setting: the stored name is parsed case-sensitively, so "translucent" is
        /// rejected, logged and replaced by the default in both the cache and the store.
        /// </summary>
        public static HotItemsStyle HotItemStyle
        {
            get
            {
                if (!m_HotItemStyle.HasValue)
                {
                    string vHotStyle = ApplicationSettings.GetValue(cHotItemStyle);
                    HotItemsStyle? vValidValue = null;

                    if (string.IsNullOrEmpty(vHotStyle))
                    {
                        ApplicationSettings.SetValue(cHotItemStyle, cDefaultHotItemStyle.ToString());
                        m_HotItemStyle = cDefaultHotItemStyle;
                        // Returns the default at once, skipping the parse step.
                        return m_HotItemStyle.Value;
                    }
                    try
                    {
                        // Enum.Parse returns a boxed enum, which the as-cast unboxes into the
                        // nullable; Enum.Parse also accepts numeric text such as "1".
                        vValidValue = Enum.Parse(typeof(HotItemsStyle), vHotStyle) as HotItemsStyle?;
                    }
                    catch (Exception)
                    {
                        // The exception is swallowed after logging; vValidValue stays null, which
                        // routes control to the default branch below.
                        logger.ErrorFormat("Not a valid value for HotItemStyle: {0}", vHotStyle);
                    }
                    if (vValidValue.HasValue)
                        m_HotItemStyle = vValidValue;
                    else
                    {
                        ApplicationSettings.SetValue(cHotItemStyle, cDefaultHotItemStyle.ToString());
                        m_HotItemStyle = cDefaultHotItemStyle;
                    }
                }
                return m_HotItemStyle.Value;
            }
            set
            {
                m_HotItemStyle = value;
                // ToString on the nullable gives the enum name, matching the text the getter
                // parses.
                ApplicationSettings.SetValue(cHotItemStyle, m_HotItemStyle.ToString());
            }
        }

        /// <summary>
        /// Writes the style as a DWORD straight under the current user's list view registry key,
        /// bypassing ApplicationSettings and leaving m_HotItemStyle unchanged. CreateSubKey opens
        /// the key or creates it if it is absent, and using closes it.
        /// </summary>
        public static void SaveHotItemToRegistry(int pValue)
        {
            using (RegistryKey vUserRegistryKey = Registry.CurrentUser.CreateSubKey(ApplicationSettings.RegistryListViewNamespace))
                vUserRegistryKey.SetValue(cHotItemStyle, pValue, RegistryValueKind.DWord);
        }

        #endregion HotItemStyle

        #region ListViewStyle

        /// <summary>
        /// Same pattern as HotItemStyle, except that parsing ignores case, so "details" and
        /// "DETAILS" both load as View.Details.
        /// </summary>
        public static View ListViewStyle
        {
            get
            {
                if (!m_ListViewStyle.HasValue)
                {
                    string vListviewStyle = ApplicationSettings.GetValue(cListViewStyle);
                    View? vValidValue = null;

                    if (string.IsNullOrEmpty(vListviewStyle))
                    {
                        ApplicationSettings.SetValue(cListViewStyle, cDefaultListViewStyle.ToString());
                        m_ListViewStyle = cDefaultListViewStyle;
                        return m_ListViewStyle.Value;
                    }
                    try
                    {
                        vValidValue = Enum.Parse(typeof(View), vListviewStyle, true) as View?;
                    }
                    catch (Exception)
                    {
                        logger.ErrorFormat("Not a valid value for ListViewStyle: {0}", vListviewStyle);
                    }
                    if (vValidValue.HasValue)
                        m_ListViewStyle = vValidValue;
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

        #endregion ListViewStyle

        #region ColoredListViewMode

        /// <summary>
        /// Boolean setting whose stored text must pass bool.TryParse, which accepts "True" or
        /// "false" in any letter case.
        /// </summary>
        public static bool ColoredListViewMode
        {
            get
            {
                if (!m_ColoredListViewMode.HasValue)
                {
                    string vListView = ApplicationSettings.GetValue(cColoredListViewMode);
                    bool vIsValid = false;

                    // Non-empty text is parsed; a failed TryParse leaves vIsValid false, so the
                    // failure branch overwrites it with the default.
                    if (!string.IsNullOrEmpty(vListView))
                    {
                        //Check if really a boolean value was saved.
                        if (!bool.TryParse(vListView, out vIsValid))
                        {
                            //Save the default value
                            ApplicationSettings.SetValue(cColoredListViewMode, cDefaultColoredListViewMode.ToString());
                            // Replaces the false that the failed TryParse left in vIsValid.
                            vIsValid = cDefaultColoredListViewMode;
                        }
                    }
                    else
                    {
                        // Empty stored text returns the default without writing it, so the store
                        // stays empty until the setter runs.
                        m_ColoredListViewMode = cDefaultColoredListViewMode;
                        return m_ColoredListViewMode.Value;
                    }
                    // Both a parsed value and the restored default reach this assignment.
                    m_ColoredListViewMode = vIsValid;
                }
                return m_ColoredListViewMode.Value;
            }
            set
            {
                m_ColoredListViewMode = value;
                // bool.ToString writes "True" or "False", which the getter's TryParse reads back.
                ApplicationSettings.SetValue(cColoredListViewMode, m_ColoredListViewMode.ToString());
            }
        }

        #endregion ColoredListViewMode

        #region SortColumn

        /// <summary>
        /// Sort column name, defaulting to "Name"; no parsing takes place, so only empty text
        /// triggers the default.
        /// </summary>
        public static string SortColumn
        {
            get
            {
                if (m_SortColumn == null)
                {
                    string vSortColumn = ApplicationSettings.GetValue(cSortColumn);

                    if (string.IsNullOrEmpty(vSortColumn))
                    {
                        ApplicationSettings.SetValue(cSortColumn, cDefaultSortColumn);
                        m_SortColumn = cDefaultSortColumn;
                    }
                    else
                        m_SortColumn = vSortColumn;
                }
                return m_SortColumn;
            }
            set
            {
                m_SortColumn = value;
                ApplicationSettings.SetValue(cSortColumn, m_SortColumn.ToString());
            }
        }

        /// <summary>
        /// Writes the sort column as a registry string under the same list view key; like the other
        /// registry writers, it leaves the cached m_SortColumn as it was.
        /// </summary>
        public static void WriteSortColumnToRegistry(String pValue)
        {
            using (RegistryKey vUserRegistryKey = Registry.CurrentUser.CreateSubKey(ApplicationSettings.RegistryListViewNamespace))
                vUserRegistryKey.SetValue(cSortColumn, pValue, RegistryValueKind.String);
        }

        #endregion SortColumn

        #region SortOrder

        /// <summary>
        /// Sort direction, parsed case-sensitively like HotItemStyle; the default is stored as
        /// "Ascending".
        /// </summary>
        public static SortOrder SortOrder
        {
            get
            {
                if (!m_SortOrder.HasValue)
                {
                    string vSortOrder = ApplicationSettings.GetValue(cSortOrder);
                    SortOrder? vValidValue = null;

                    if (string.IsNullOrEmpty(vSortOrder))
                    {
                        ApplicationSettings.SetValue(cSortOrder, cDefaultSortOrder.ToString());
                        m_SortOrder = cDefaultSortOrder;
                        return m_SortOrder.Value;
                    }
                    try
                    {
                        vValidValue = Enum.Parse(typeof(SortOrder), vSortOrder) as SortOrder?;
                    }
                    catch (Exception)
                    {
                        logger.ErrorFormat("Not a valid value for SortOrder: {0}", vSortOrder);
                    }
                    if (vValidValue.HasValue)
                        m_SortOrder = vValidValue;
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
        /// Stores the order as a DWORD integer, whereas the SortOrder setter stores the enum name
        /// through ApplicationSettings.
        /// </summary>
        public static void WriteSortOrderToRegistry(int pValue)
        {
            using (RegistryKey vUserRegistryKey = Registry.CurrentUser.CreateSubKey(ApplicationSettings.RegistryListViewNamespace))
                vUserRegistryKey.SetValue(cSortOrder, pValue, RegistryValueKind.DWord);
        }

        #endregion SortOrder

        #region SensorView

        /// <summary>
        /// Sensor view mode, parsed ignoring case like ListViewStyle, with GroupView as the
        /// fallback.
        /// </summary>
        public static SensorView SensorView
        {
            get
            {
                if (!m_SensorView.HasValue)
                {
                    string vSensorView = ApplicationSettings.GetValue(cSensorView);
                    SensorView? vValidValue = null;

                    if (string.IsNullOrEmpty(vSensorView))
                    {
                        ApplicationSettings.SetValue(cSensorView, cDefaultSensorView.ToString());
                        m_SensorView = cDefaultSensorView;
                        return m_SensorView.Value;
                    }
                    try
                    {
                        vValidValue = Enum.Parse(typeof(SensorView), vSensorView, true) as SensorView?;
                    }
                    catch (Exception)
                    {
                        logger.ErrorFormat("Not a valid value for SensorView: {0}", vSensorView);
                    }
                    if (vValidValue.HasValue)
                        m_SensorView = vValidValue;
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

        #endregion SensorView

        #region Methods

        #region ConvertStringToColor

        /// <summary>
        /// Parses "A;R;G;B" text: exactly four semicolon-separated integers, alpha first, so
        /// "255;255;228;196" gives alpha 255, red 255, green 228 and blue 196. A wrong part count
        /// or a non-integer part returns null, which the color getters treat as invalid. The
        /// callers in this class pass only non-empty text, since Split on a null string would
        /// throw.
        /// </summary>
        public static Color? ConvertStringToColor(string pColor)
        {
            string[] vColors = pColor.Split(';');
            // Trailing or doubled separators count as extra parts, so "255;1;2;3;" splits into
            // five parts and is rejected.
            if (vColors.Length != 4)
                return null;

            int vRed = 0;
            int vGreen = 0;
            int vBlue = 0;
            int vAlpha = 0;

            // The checks follow the part order; int.TryParse also accepts surrounding whitespace
            // and a leading sign, so " 10" parses as 10.
            if (!int.TryParse(vColors[0], out vAlpha))
                return null;

            if (!int.TryParse(vColors[1], out vRed))
                return null;

            if (!int.TryParse(vColors[2], out vGreen))
                return null;

            if (!int.TryParse(vColors[3], out vBlue))
                return null;

            // The parsed integers are not range-checked here; Color.FromArgb throws
            // ArgumentException for any component outside 0 to 255.
            return Color.FromArgb(vAlpha, vRed, vGreen, vBlue);
        }

        #endregion ConvertStringToColor

        #region ConvertColorToString

        /// <summary>
        /// Inverse of ConvertStringToColor: writes alpha, red, green and blue in the same order so
        /// a color round-trips, and Color.FromArgb(255,255,255,255) becomes "255;255;255;255".
        /// </summary>
        public static string ConvertColorToString(Color pColor)
        {
            return String.Concat(pColor.A, ";", pColor.R, ";", pColor.G,
                                 ";", pColor.B);
        }

        #endregion ConvertColorToString

        #endregion Methods
    }

    #endregion ListViewSettings
}
