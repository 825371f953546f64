namespace Cysaren.ServerSentinel.HarddiskLibrary.Resources
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal sealed partial class VDSSensor
    {
        private static System.Resources.ResourceManager resourceMan;

        private static System.Globalization.CultureInfo resourceCulture;

        internal VDSSensor()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("Jam.ServerSentinel.HarddiskLibrary.Resources.VDSSensor", typeof(VDSSensor).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string Changed
        {
            get
            {
                return ResourceManager.GetString(Cysaren.ServerSentinel.HarddiskLibrary.VDS.VDSHelper.Ⴃ(null, 5, 14, 2136186773), resourceCulture);
            }
        }

        internal static string CheckObject
        {
            get
            {
                string result = ResourceManager.GetString(SmartSensor.Ⴅ(typeof(Cysaren.DataModel.VDS.COM.Interfaces.ILunPlex), 3, 1037943377, 0), resourceCulture);
                Cysaren.DataModel.VDS.HardwareProviderNode.Ⴅ[266] = (byte)(((uint)Cysaren.DataModel.VDS.HardwareProviderNode.Ⴅ[266] - (uint)Cysaren.DataModel.VDS.HardwareProviderNode.Ⴅ[100]) & 244u);
                return result;
            }
        }

        internal static string ConfigureAgain
        {
            get
            {
                return ResourceManager.GetString(Cysaren.ServerSentinel.HarddiskLibrary.Sensors.HealthType.Ⴍ(8, 1L, null, 1069817301), resourceCulture);
            }
        }

        internal static string CouldNotConnectToVDS
        {
            get
            {
                return ResourceManager.GetString(Cysaren.ServerSentinel.HarddiskLibrary.Sensors.HealthType.Ⴐ(null, 0, 938923113, 2), resourceCulture);
            }
        }

        internal static string CouldNotQuery
        {
            get
            {
                return ResourceManager.GetString(Cysaren.DataModel.VDS.DiskNode.Ⴄ(3, '°', null, 214494564), resourceCulture);
            }
        }

        internal static string CouldNotQueryObject
        {
            get
            {
                return ResourceManager.GetString(Cysaren.DataModel.VDS.SubSystemNode.Ⴍ(637654076, 'ò', 2, null), resourceCulture);
            }
        }

        internal static string CouldNotQueryObjectsGUI
        {
            get
            {
                return ResourceManager.GetString(Cysaren.ServerSentinel.HarddiskLibrary.Components.HardDiskList.Ⴐ(typeof(Cysaren.DataModel.VDS.COM.Structures.PortalNotification), 1408866730, 7), resourceCulture);
            }
        }

        internal static string DefaultCondition
        {
            get
            {
                return ResourceManager.GetString(Cysaren.DataModel.Editors.EditSensorSmart.Ⴗ(1, 7L, 1682682607), resourceCulture);
            }
        }

        internal static string ExecutionWarning
        {
            get
            {
                return ResourceManager.GetString(Cysaren.ServerSentinel.HarddiskLibrary.VDS.VDSHelper.Ⴃ(null, 2, 8, 2136186776), resourceCulture);
            }
        }

        internal static string GuidOf
        {
            get
            {
                return ResourceManager.GetString(SmartSensor.Ⴅ(typeof(Cysaren.DataModel.VDS.COM.Enumerations.LunPlexFlags), 0, 1037943364, 3), resourceCulture);
            }
        }

        internal static string HardDiskComboBox_AccessDenied
        {
            get
            {
                return ResourceManager.GetString(Cysaren.ServerSentinel.HarddiskLibrary.Sensors.HealthType.Ⴍ(5, 2L, null, 1069817257), resourceCulture);
            }
        }

        internal static string HardDiskComboBox_UnauthorizedAccess
        {
            get
            {
                return ResourceManager.GetString(Cysaren.ServerSentinel.HarddiskLibrary.Sensors.HealthType.Ⴐ(null, 0, 938923120, 6), resourceCulture);
            }
        }

        internal static string Health
        {
            get
            {
                return ResourceManager.GetString(Cysaren.ServerSentinel.HarddiskLibrary.Sensors.HealthType.Ⴍ(2, 12L, null, 1069817169), resourceCulture);
            }
        }

        internal static string Health_Description
        {
            get
            {
                return ResourceManager.GetString(Cysaren.DataModel.VDS.SubSystemNode.Ⴍ(637654016, 'p', 0, null), resourceCulture);
            }
        }

        internal static string HealthFailedRedundancy
        {
            get
            {
                return ResourceManager.GetString(Cysaren.ServerSentinel.HarddiskLibrary.Components.HardDiskList.Ⴐ(typeof(Cysaren.DataModel.VDS.COM.Structures.cl), 1408866768, 3), resourceCulture);
            }
        }

        internal static string HealthFailedRedundancyFailing
        {
            get
            {
                return ResourceManager.GetString(Cysaren.DataModel.Editors.EditSensorSmart.Ⴗ(1, 11L, 1682682576), resourceCulture);
            }
        }

        internal static string HealthFailingRedundancy
        {
            get
            {
                return ResourceManager.GetString(Cysaren.ServerSentinel.HarddiskLibrary.VDS.VDSHelper.Ⴃ(null, 6, 15, 2136186795), resourceCulture);
            }
        }

        internal static string HealthPendingFailure
        {
            get
            {
                string result = ResourceManager.GetString(SmartSensor.Ⴅ(typeof(Cysaren.DataModel.VDS.COM.Enumerations.LunType), 8, 1037943365, 7), resourceCulture);
                Cysaren.DataModel.VDS.HardwareProviderNode.Ⴅ[324] = (byte)(((uint)Cysaren.DataModel.VDS.HardwareProviderNode.Ⴅ[324] | (uint)Cysaren.DataModel.VDS.HardwareProviderNode.Ⴅ[294]) & 57u);
                return result;
            }
        }

        internal static string HealthRaidFailure
        {
            get
            {
                return ResourceManager.GetString(Cysaren.ServerSentinel.HarddiskLibrary.Sensors.HealthType.Ⴍ(4, 11L, null, 1069817224), resourceCulture);
            }
        }

        internal static string ItWillBeExecutedInTheContextOfTheCurrentLoggedInUser
        {
            get
            {
                return ResourceManager.GetString(Cysaren.ServerSentinel.HarddiskLibrary.Sensors.HealthType.Ⴐ(null, 8, 938923174, 14), resourceCulture);
            }
        }

        internal static string LoggedOn
        {
            get
            {
                return ResourceManager.GetString(Cysaren.DataModel.VDS.DiskNode.Ⴄ(5, 'õ', null, 214494578), resourceCulture);
            }
        }

        internal static string MonitoringOf
        {
            get
            {
                return ResourceManager.GetString(Cysaren.DataModel.VDS.SubSystemNode.Ⴍ(637654034, '¹', 7, null), resourceCulture);
            }
        }

        internal static string NeedAdminLoggedOn
        {
            get
            {
                return ResourceManager.GetString(Cysaren.ServerSentinel.HarddiskLibrary.Components.HardDiskList.Ⴐ(typeof(Cysaren.DataModel.VDS.COM.Interfaces.IHardwareProviderType), 1408866813, 5), resourceCulture);
            }
        }

        internal static string NotAuthorizedGUI
        {
            get
            {
                return ResourceManager.GetString(Cysaren.DataModel.Editors.EditSensorSmart.Ⴗ(2, 0L, 1682682547), resourceCulture);
            }
        }

        internal static string NotClassifiedHealth
        {
            get
            {
                return ResourceManager.GetString(Cysaren.ServerSentinel.HarddiskLibrary.VDS.VDSHelper.Ⴃ(null, 3, 2, 2136186692), resourceCulture);
            }
        }

        internal static string NothingToCheck
        {
            get
            {
                string result = ResourceManager.GetString(SmartSensor.Ⴅ(typeof(Cysaren.DataModel.VDS.COM.Enumerations.HintFlags), 7, 1037943395, 6), resourceCulture);
                byte[] sensorDataXml = Cysaren.ServerSentinel.HarddiskLibrary.Sensors.SmartSensorData.ႥႤ;
                sensorDataXml[104] = (byte)(((uint)sensorDataXml[104] ^ (uint)Cysaren.DataModel.VDS.HardwareProviderNode.Ⴅ[146]) & 106u);
                return result;
            }
        }

        internal static string NoValidObject
        {
            get
            {
                return ResourceManager.GetString(Cysaren.ServerSentinel.HarddiskLibrary.Sensors.HealthType.Ⴍ(2, 3L, null, 1069816930), resourceCulture);
            }
        }

        internal static string PleaseNoteThatTheTestOfTheSensorViaTheGUIWillNot
        {
            get
            {
                return ResourceManager.GetString(Cysaren.ServerSentinel.HarddiskLibrary.Sensors.HealthType.Ⴐ(null, 3, 938923222, 26), resourceCulture);
            }
        }

        internal static string SensorLibraryHarddiskHealth
        {
            get
            {
                return ResourceManager.GetString(Cysaren.DataModel.VDS.DiskNode.Ⴄ(5, 'K', null, 214494533), resourceCulture);
            }
        }

        internal static string StaleHealth
        {
            get
            {
                return ResourceManager.GetString(Cysaren.DataModel.VDS.SubSystemNode.Ⴍ(637654124, '¤', 8, null), resourceCulture);
            }
        }

        internal static string Type_DisplayName
        {
            get
            {
                return ResourceManager.GetString(Cysaren.DataModel.Editors.EditSensorSmart.Ⴗ(0, 4L, 1682682532), resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Type_IconLarge
        {
            get
            {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject(Cysaren.ServerSentinel.HarddiskLibrary.VDS.VDSHelper.Ⴃ(null, 0, 12, 2136186717), resourceCulture)));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Type_IconSmall
        {
            get
            {
                byte[] state = Cysaren.ServerSentinel.HarddiskLibrary.Sensors.ClassSpecifierSmart.ႷႰ;
                object icon;
                do
                {
                    icon = ResourceManager.GetObject(SmartSensor.Ⴅ(typeof(Cysaren.DataModel.VDS.COM.Enumerations.PackFlags), 1, 1037943444, 13), resourceCulture);
                }
                while (state[203] < 2 || state[203] > 4);
                return ((System.Drawing.Bitmap)(icon));
            }
        }

        internal static string UnknownType
        {
            get
            {
                return ResourceManager.GetString(Cysaren.ServerSentinel.HarddiskLibrary.Sensors.HealthType.Ⴍ(0, 5L, null, 1069816944), resourceCulture);
            }
        }

        internal static string VDSSensorDefaultCondition
        {
            get
            {
                return ResourceManager.GetString(Cysaren.ServerSentinel.HarddiskLibrary.Sensors.HealthType.Ⴐ(null, 1, 938923265, 25), resourceCulture);
            }
        }

        internal static string VDSServiceIsNotReady
        {
            get
            {
                return ResourceManager.GetString(Cysaren.DataModel.VDS.DiskNode.Ⴄ(8, '+', null, 214494550), resourceCulture);
            }
        }
    }
}
