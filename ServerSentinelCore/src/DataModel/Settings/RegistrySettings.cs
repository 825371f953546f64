/*
 * Reads and writes single settings directly in the Windows registry, with no caching, so every
 * access hits the registry. Machine-wide values (the install marker, the close behaviour and the
 * alarm text) live under the application key in HKEY_LOCAL_MACHINE. Per-user series flags and
 * column orderings live under the data options key in HKEY_CURRENT_USER and are keyed by the
 * sensor data type's full name. Missing keys or values yield defaults: true, true, an empty
 * string, PropertyFlags.All or null.
 */
using System;

using Microsoft.Win32;

using Cysaren.DataModel.ListView;
using Cysaren.DataModel.Utils;
using Cysaren.ServerSentinel.Core.Settings;

namespace Cysaren.DataModel.Settings
{
    public static class RegistrySettings
    {
        /// <summary>
        /// Value name prefixes. Series flags are stored as "series_" plus the property name inside
        /// the type's subkey. Column orders are stored as "column_" plus the type's full name
        /// directly in the options key.
        /// </summary>
        private const string cPrefixSeries = "series_";
        private const string cPrefixColumn = "column_";

        private const string cInitialInstall = "InitialInstall";
        private const string cFirstStart     = "FirstStart";
        private const string cCriticalSection = "CriticalSection";

        private const string cDefaultCloseOperationMinimize = "DefaultCloseOperationMinimize";

        public static string ApplicationPath
        {
            get
            {
                // Returns null when the per-user key is missing; a value that is not a string also
                // gives null through the as cast.
                RegistryKey tPath = Registry.CurrentUser.OpenSubKey( @"Software\CYSAREN Software\Server Sentinel" );

                if( tPath != null )
                    return tPath.GetValue( @"ApplicationRoot" ) as string;

                return null;
            }
        }

        public static string ServerSentinelRegistryBase
        {
            get { return ApplicationSettings.RegistryNamespace; }
        }

        public static bool InitialInstall
        {
            get
            {
                // Only the presence of an integer value counts: any integer, including 0, makes
                // this false. A missing key, a missing value or a non-integer value makes it true.
                RegistryKey tSubKey = Registry.LocalMachine.OpenSubKey( ApplicationSettings.RegistryNamespace );

                if( tSubKey == null)
                    return true;

                object tValue = tSubKey.GetValue( cInitialInstall );

                if( ( tValue == null ) || !( tValue is int ) )
                    return true;

                return false;
            }
            set
            {
                // CreateSubKey opens or creates the machine-wide key, which needs write access to
                // HKEY_LOCAL_MACHINE. The bool is stored as DWORD 1 or 0, so after either
                // assignment the getter returns false.
                RegistryKey tSubKey = Registry.LocalMachine.CreateSubKey( ApplicationSettings.RegistryNamespace );

                tSubKey.SetValue( cInitialInstall,
                                  value,
                                  RegistryValueKind.DWord );
            }
        }

        /// <summary>
        /// Do we minimize the main application window, if the user closes it?
        /// </summary>
        public static bool DefaultCloseOperationMinimize
        {
            get
            {
                RegistryKey tSubKey = Registry.LocalMachine.OpenSubKey( ApplicationSettings.RegistryNamespace );

                if (tSubKey == null)
                    return true;

                object tValue = tSubKey.GetValue( cDefaultCloseOperationMinimize );

                if( ( tValue == null ) || !( tValue is int ) )
                    return true;

                // A positive stored value means minimize, and 0 or a negative value means close. A
                // missing or non-integer value was already treated as minimize above.
                if( ( ( int ) tValue) > 0 )
                    return true;

                return false;
            }
            set
            {
                RegistryKey tSubKey = Registry.LocalMachine.CreateSubKey( ApplicationSettings.RegistryNamespace );

                tSubKey.SetValue( cDefaultCloseOperationMinimize,
                                  value,
                                  RegistryValueKind.DWord );
            }
        }

        /// <summary>
        /// Text to be displayed in an alarm mail in case the critical section is empty
        /// </summary>
        public static string CriticalSection
        {
            get
            {
                RegistryKey tSubKey = Registry.LocalMachine.OpenSubKey( ApplicationSettings.RegistryNamespace );
                
                if( tSubKey == null )
                    return string.Empty;

                object tValue = tSubKey.GetValue( cCriticalSection );

                if( tValue == null )
                    return string.Empty;

                // Any stored kind is turned into text, so a DWORD comes back as its decimal
                // digits.
                return tValue.ToString();
            }
            set
            {
                RegistryKey tSubKey = Registry.LocalMachine.CreateSubKey( ApplicationSettings.RegistryNamespace );

                tSubKey.SetValue( cCriticalSection,
                                  value,
                                  RegistryValueKind.String );
            }
        }

        public static bool TypeSettingsAvailableFor( Type pType )
        {
            if ( pType == null )
                throw new ArgumentNullException( nameof(pType) );

            // The subkey path is the options namespace with the full type name appended directly,
            // the same path the series flag methods use.
            RegistryKey tSubKey = Registry.CurrentUser.OpenSubKey( ApplicationSettings.RegistryDataOptions
                                                                   + pType.FullName );

            return tSubKey != null;
        }

        public static void SavePropertySeriesActive( Type pSensorDataType, string pPropertyName, bool pActive )
        {
            PropertyFlags lSettings = LoadPropertySeriesFlags( pSensorDataType, pPropertyName );

            // Read-modify-write keeps the other bits. Starting from the default All, clearing
            // Active stores All without Active.
            if( pActive )
                lSettings |= PropertyFlags.Active;
            else
                lSettings &= ~PropertyFlags.Active;

            SavePropertySeriesFlags( pSensorDataType,
                                     pPropertyName,
                                     lSettings );
        }

        public static bool PropertySeriesActive( Type pSensorDataType, string pPropertyName )
        {
            PropertyFlags lSettings = LoadPropertySeriesFlags( pSensorDataType, pPropertyName );

            // True only when the Active bit is set in the loaded flags, which default to
            // PropertyFlags.All when nothing is stored.
            return ( ( lSettings & PropertyFlags.Active ) == ( PropertyFlags.Active ) );
        }

        public static bool PropertySeriesVisible( Type pSensorDataType, string pPropertyName )
        {
            PropertyFlags lSettings = LoadPropertySeriesFlags( pSensorDataType, pPropertyName );

            return ( ( lSettings & PropertyFlags.Visible ) == ( PropertyFlags.Visible ) );
        }

        public static void SavePropertySeriesVisible( Type pSensorDataType, string pPropertyName, bool pVisible )
        {
            // Same read-modify-write as SavePropertySeriesActive, changing only the Visible bit.
            PropertyFlags lSettings = LoadPropertySeriesFlags( pSensorDataType, pPropertyName );

            if( pVisible )
                lSettings |= PropertyFlags.Visible;
            else
                lSettings &= ~PropertyFlags.Visible;

            SavePropertySeriesFlags( pSensorDataType,
                                     pPropertyName,
                                     lSettings );
        }

        public static void SavePropertySeriesFlags( Type pSensorDataType, string pPropertyName, PropertyFlags pFlags )
        {
            // Creates the per-type subkey on the first save, and the flags are written as a DWORD.
            RegistryKey tKeyProperties =
                Registry.CurrentUser.CreateSubKey( ApplicationSettings.RegistryDataOptions
                                                   + pSensorDataType.FullName );

            tKeyProperties.SetValue( cPrefixSeries + pPropertyName,
                                     pFlags,
                                     RegistryValueKind.DWord );
        }

        public static PropertyFlags LoadPropertySeriesFlags( Type pSensorDataType, string pPropertyName )
        {
            RegistryKey tKeyProperties = Registry.CurrentUser.OpenSubKey( ApplicationSettings.RegistryDataOptions
                                                                          + pSensorDataType.FullName );

            // The type has no settings yet, so every series is treated as having all flags.
            if( tKeyProperties == null )
                return PropertyFlags.All;

            object tValue = tKeyProperties.GetValue( cPrefixSeries + pPropertyName );

            if( tValue == null )
                return PropertyFlags.All;

            return ( PropertyFlags ) tValue;
        }

        public static void SaveColumnOrdering( Type pSensorDataType, string[] pColumnOrdering )
        {
            SaveColumnOrdering( pSensorDataType,
                                pColumnOrdering,
                                null );
        }

        public static void SaveColumnOrdering( Type pSensorDataType, string[] pColumnOrdering, int[] pColumnWidths )
        {
            RegistryKey tKeyProperties = Registry.CurrentUser.CreateSubKey( ApplicationSettings.RegistryDataOptions );

            // The ordering goes into one string value in the shared options key. ColumnOrdering
            // reads it back and splits it on commas.
            tKeyProperties.SetValue( cPrefixColumn + pSensorDataType.FullName,
                                     pColumnOrdering.Shrink( ',' ),
                                     RegistryValueKind.String );
        }

        public static string[] ColumnOrdering( Type pSensorDataType )
        {
            RegistryKey tKeyProperties = Registry.CurrentUser.OpenSubKey( ApplicationSettings.RegistryDataOptions );

            // Null means no ordering was saved, either because the options key is missing or
            // because this type has no entry.
            if( tKeyProperties == null )
                return null;

            string tNames = tKeyProperties.GetValue( cPrefixColumn + pSensorDataType.FullName ) as string;

            if( tNames == null )
                return null;

            return tNames.Split( new[] { ',' } );
        }
    }
}
