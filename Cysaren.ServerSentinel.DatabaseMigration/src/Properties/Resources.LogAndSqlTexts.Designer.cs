namespace Cysaren.ServerSentinel.DatabaseMigration.Properties {
    // The log and SQL texts the migration reads (Properties/Resources.resx).
    internal sealed partial class Resources {
        internal static string Log_MigrationStarting {
            get {
                return ResourceManager.GetString("Log_MigrationStarting", resourceCulture);
            }
        }
        
        internal static string Log_MigrationFromJoinToUnion {
            get {
                return ResourceManager.GetString("Log_MigrationFromJoinToUnion", resourceCulture);
            }
        }
        
        internal static string Log_PrepareAcquisitionApiSchema {
            get {
                return ResourceManager.GetString("Log_PrepareAcquisitionApiSchema", resourceCulture);
            }
        }
        
        internal static string Log_PostPrepareAcquisitionApiSchema {
            get {
                return ResourceManager.GetString("Log_PostPrepareAcquisitionApiSchema", resourceCulture);
            }
        }
        
        internal static string Log_MigrationFinished {
            get {
                return ResourceManager.GetString("Log_MigrationFinished", resourceCulture);
            }
        }
        
        internal static string Log_MigratingSettings {
            get {
                return ResourceManager.GetString("Log_MigratingSettings", resourceCulture);
            }
        }
        
        internal static string Log_MigratedSettings {
            get {
                return ResourceManager.GetString("Log_MigratedSettings", resourceCulture);
            }
        }
        
        internal static string Log_MigratingActions {
            get {
                return ResourceManager.GetString("Log_MigratingActions", resourceCulture);
            }
        }
        
        internal static string Log_MigratedActions {
            get {
                return ResourceManager.GetString("Log_MigratedActions", resourceCulture);
            }
        }
        
        internal static string Log_MigratingActionLogs {
            get {
                return ResourceManager.GetString("Log_MigratingActionLogs", resourceCulture);
            }
        }
        
        internal static string Log_MigratedActionLogs {
            get {
                return ResourceManager.GetString("Log_MigratedActionLogs", resourceCulture);
            }
        }
        
        internal static string Log_MigratingSensors {
            get {
                return ResourceManager.GetString("Log_MigratingSensors", resourceCulture);
            }
        }
        
        internal static string Log_MigratedSensors {
            get {
                return ResourceManager.GetString("Log_MigratedSensors", resourceCulture);
            }
        }
        
        internal static string Log_MigratingSensorGroups {
            get {
                return ResourceManager.GetString("Log_MigratingSensorGroups", resourceCulture);
            }
        }
        
        internal static string Log_MigratedSensorGroups {
            get {
                return ResourceManager.GetString("Log_MigratedSensorGroups", resourceCulture);
            }
        }
        
        internal static string Log_MigratingSensorData {
            get {
                return ResourceManager.GetString("Log_MigratingSensorData", resourceCulture);
            }
        }
        
        internal static string Log_MigratedSensorData {
            get {
                return ResourceManager.GetString("Log_MigratedSensorData", resourceCulture);
            }
        }
        
        internal static string PreEventedAcquisitionApiSchemaSQL {
            get {
                return ResourceManager.GetString("PreEventedAcquisitionApiSchemaSQL", resourceCulture);
            }
        }
        
        internal static string PostEventedAcquisitionApiSchemaSQL {
            get {
                return ResourceManager.GetString("PostEventedAcquisitionApiSchemaSQL", resourceCulture);
            }
        }
        
        internal static string SensorIdOfOldDB {
            get {
                return ResourceManager.GetString("SensorIdOfOldDB", resourceCulture);
            }
        }
        
        internal static string UpdateSensorAutoIncrementValueSQL {
            get {
                return ResourceManager.GetString("UpdateSensorAutoIncrementValueSQL", resourceCulture);
            }
        }
    }
}
