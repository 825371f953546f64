/*
 * Upgrades an existing installation in two phases around database start-up, one before and one
 * after. RunBeforeDatabaseInitializationAsync reads the stored version into m_Version, then moves
 * the old database config file and deletes outdated binaries and config files.
 * RunAfterDatabaseInitializationAsync reads m_Version, so the before-phase has to finish first. It
 * then opens the database through m_WatchConfig and copies old table-based settings into the
 * file-based Configuration.Settings. It also adjusts signal-light notification, drops the old
 * settings tables and stamps the current version, so later starts skip every migration step older
 * than that version.
 */
namespace Cysaren.ServerSentinel.Core {
    using Cysaren;
    using Cysaren.DataModel.Database;
    using Cysaren.DataModel.DbSettings;
    using Cysaren.DataModel.Editors;
    using Cysaren.DataModel.ListView;
    using Cysaren.DataModel.Management;
    using Cysaren.DataModel.Service;
    using Cysaren.DataModel.Time;
    using Cysaren.DataModel.UserControls;
    using Cysaren.DataModel.Utils;
    using Cysaren.ExtensionMethods;
    using Cysaren.ServerSentinel.Core.Actions;
    using Cysaren.ServerSentinel.Core.Configuration;
    using Cysaren.ServerSentinel.Core.Converter;
    using Cysaren.ServerSentinel.Core.Logging;
    using Cysaren.ServerSentinel.Core.Notification;
    using Cysaren.ServerSentinel.Core.Resources;
    using Cysaren.ServerSentinel.Core.Sensors;
    using Cysaren.ServerSentinel.Core.Sensorcontrols;
    using Cysaren.ServerSentinel.Core.Text.PatternMatching;
    using Cysaren.ServerSentinel.GUI.HelperForms;
    using Cysaren.Utils;
    using LumiSoft.Net;
    using MySql.Data.MySqlClient;
    using NHibernate;
    using NHibernate.Dialect;
    using NHibernate.Mapping.Attributes;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Xml.XPath;


    /// <summary>
    /// Static, so the version found by the first phase survives until the second phase; the two
    /// Async methods are meant to be called once each, in order.
    /// </summary>
    public static class UpdateMigration {
        private static readonly log4net.ILog cLogger = log4net.LogManager.GetLogger(typeof(UpdateMigration));
        /// <summary>
        /// Installed version found before database start-up, or null when nothing shows an earlier
        /// install; null makes the after-phase only record the current version.
        /// </summary>
        private static Version m_Version;
        private static WatchConfig m_WatchConfig;

        /// <summary>
        /// Runs on a thread-pool task; the caller must await the returned task before starting the
        /// after-phase, because that phase reads m_Version.
        /// </summary>
        public static System.Threading.Tasks.Task RunBeforeDatabaseInitializationAsync() {
            return System.Threading.Tasks.Task.Factory.StartNew(() => {
                m_Version = GetVersionInformation();

                // With no earlier version there is nothing to migrate, so even the old config
                // files are left alone.
                if (m_Version == null) return;

                // Version(3, 1, 0) is used here while the after-phase compares with Version(3, 1);
                // the two differ for a stored 3.1 or 3.1.0, so the two checks at 50 and 74 can
                // disagree.
                if (m_Version < new Version(3, 1, 0)) {
                    cLogger.Info(@"Migrate to version 3.1.0");
                    MigrateDatabaseConfiguration();
                }

                if (m_Version < new Version(3, 2, 0)) {
                    cLogger.Info(@"Migrate to version 3.2.0");
                    DeleteOldLibraries();
                    DeleteOldServiceInstaller();
                }

                // Runs for every detected earlier version, whatever its number; the helper
                // tolerates files and folders that are already gone.
                DeleteOldConfigFiles();
            });
        }

        public static System.Threading.Tasks.Task RunAfterDatabaseInitializationAsync() {
            return System.Threading.Tasks.Task.Factory.StartNew(() => {
                // Reached either for a fresh install or when the before-phase found no version. It
                // writes the current version so the next start finds one.
                if (m_Version == null) {
                    UpdateVersionInformation();
                    return;
                }

                m_WatchConfig = WatchConfig.CreateInstance(SchemaOperation.None);

                if (m_Version < new Version(3, 1)) {
                    cLogger.Info(@"Migrate to version 3.1");

                    MigrateSettingFromDbToFiles();

                    ConfigureGlobalNotification();
                }

                if (m_Version < new Version(3, 2)) {
                    cLogger.Info(@"Migrate to version 3.2");
                    DeleteUserSettingsTable();
                }

                // Runs after all migrations so a failure above leaves the old version stored and
                // the steps run again on the next start.
                UpdateVersionInformation();
            });
        }


        /// <summary>
        /// Checks three places in a fixed order, and the first one that gives a value wins. A
        /// non-empty database version string is parsed first. Next, a service config file in the
        /// current working directory means 3.0. Last, the same file under the base path's
        /// bin\Service means 3.1.0. With none of them it returns null.
        /// </summary>
        private static Version GetVersionInformation() {
            cLogger.Info(@"Getting version information from database...");
            var vVersion = Configuration.Settings.Database.Version;

            Version vVersionInformation;
            if (!String.IsNullOrEmpty(vVersion)) {
                // new Version throws on a string that is not in major.minor[.build[.revision]]
                // form, which ends the whole before-phase task.
                vVersionInformation = new Version(vVersion);
            }
            else {
                vVersionInformation = null;
            }

            const string vConfigFile = @"Cysaren.ServerSentinel.SystemService.exe.config";
            if (vVersionInformation == null && File.Exists(vConfigFile)) {
                vVersionInformation = new Version(3, 0);
            }

            var vFilePath = Path.GetFullPath(Path.Combine(ApplicationSettings.ApplicationBasePath, @"bin", @"Service", vConfigFile));
            if (vVersionInformation == null && File.Exists(vFilePath)) {
                vVersionInformation = new Version(3, 1, 0);
            }

            cLogger.InfoFormat(@"Old database version found: {0}", vVersionInformation);

            return vVersionInformation;
        }

        /// <summary>
        /// Overwrites any stored version with the running application's version and saves at once,
        /// independent of the bulk Settings.Save used by the settings migration.
        /// </summary>
        private static void UpdateVersionInformation() {
            cLogger.Info(@"No version information found. Use current version information.");
            Configuration.Settings.Database.Version = Configuration.ApplicationSettings.ApplicationVersionString;

            Configuration.Settings.Database.Save();
        }


        /// <summary>
        /// Moves the database connection config from the old bin\Service folder to
        /// NHibernateUtils.ConfigurationPath as db.config. It then removes the old file, and for
        /// most setups the whole old folder.
        /// </summary>
        private static void MigrateDatabaseConfiguration() {
            cLogger.Info(@"Migrating the database config...");
            var vDbConfigFile = Path.GetFullPath(Path.Combine(ApplicationSettings.ApplicationBasePath, @"bin", @"Service", @"Cysaren.ServerSentinel.Data.cfg.xml"));

            if (!File.Exists(vDbConfigFile)) return;

            var vConfigurator = ConfigurationFactory.CreateConfigurator(vDbConfigFile);
            var vDeleteDirectory = true;
            // Only SQLite keeps a database file whose relative path depended on the old config's
            // folder. Other configurators keep vDeleteDirectory true, and the folder is removed.
            if (vConfigurator is ConfigurationSQLite) {
                var vSQLiteConfig = (vConfigurator as ConfigurationSQLite);
                // Makes the SQLite filename absolute before the config moves. For example, a
                // config in C:\App\bin\Service with Filename data.db becomes
                // C:\App\bin\Service\data.db.
                var vFilename = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(vDbConfigFile), vSQLiteConfig.Filename));
                vSQLiteConfig.Filename = vFilename;
                // Adding the separator stops a sibling such as C:\App\bin\ServiceData from
                // matching. In the example the database lies inside the folder, so the folder is
                // kept and only the config is deleted; for ..\..\Data\data.db it resolves to
                // C:\App\Data\data.db and the folder is deleted.
                vDeleteDirectory = !vFilename.StartsWith(Path.GetDirectoryName(vDbConfigFile) + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
                ConfigurationFactory.Save(vDbConfigFile, vSQLiteConfig);
            }

            // Overwrites any existing db.config; the copy happens before the delete so the old
            // config is never lost without a replacement.
            File.Copy(vDbConfigFile, Path.Combine(NHibernateUtils.ConfigurationPath, @"db.config"), true);
            if (vDeleteDirectory) {
                Directory.Delete(Path.GetDirectoryName(vDbConfigFile), true);
            }
            else {
                File.Delete(vDbConfigFile);
            }
        }

        private static void MigrateSettingFromDbToFiles() {
            cLogger.Info(@"Migrating setting from database to files...");

            using (var vSession = m_WatchConfig.SessionFactory.OpenStatelessSession()) {
                MigrateApplicationSettings(vSession);

                MigrateUserSettings(vSession);

                Configuration.Settings.Save();
            }
        }

        /// <summary>
        /// Loads the whole key/value table into memory once, then looks up each known key through
        /// Convert. Unknown keys are ignored, and missing or unparsable keys take the default given
        /// here.
        /// </summary>
        private static void MigrateApplicationSettings(IStatelessSession pSession) {
            var vSettings = pSession.CreateSQLQuery(@"select key_id, key_name, value from application_setting")
                                    .AddScalar(@"key_id", NHibernateUtil.Int32)
                                    .AddScalar(@"key_name", NHibernateUtil.String)
                                    .AddScalar(@"value", NHibernateUtil.String)
                                    .List<object[]>()
                                    .Select(row => new { Id = (Int32)row[0], Name = (row[1] as string), Value = (row[2] as string) }).ToList();

            Configuration.Settings.Gui.General.ShowBalloonTips = Convert(vSettings, @"show_taskbar_notification", bool.Parse, false);
            Configuration.Settings.Gui.General.CloseOperation = Convert(vSettings, @"close_op", value => (Settings.CloseOperation)Enum.Parse(typeof(Settings.CloseOperation), value), Settings.CloseOperation.Ask);
            Configuration.Settings.Database.PurgeOlderThanXDays = Convert(vSettings, @"purge_days_old", int.Parse, 30);
            // The stored value is parsed as an OLE Automation date number in the current culture;
            // if the key is absent, the purge date becomes the migration time.
            Configuration.Settings.Database.LastPurgeDate = Convert(vSettings, @"last_purge_time", (string value) => DateTime.FromOADate(double.Parse(value, CultureInfo.CurrentCulture)), DateTime.Now);
            Configuration.Settings.Template.SmtpAuthentication = Convert(vSettings, @"mail_server_enable_authentication", bool.Parse, false);
            Configuration.Settings.Gui.View.ShowActionLog = Convert(vSettings, @"show_actionlog_panel", bool.Parse, true);
            Configuration.Settings.Gui.View.UseSplittedPages = Convert(vSettings, @"use_splitted_pages", bool.Parse, false);
            Configuration.Settings.Gui.View.OpenEditorOnDoubleClick = Convert(vSettings, @"open_edit_window_on_double_click", bool.Parse, true);

            Configuration.Settings.Gui.ValueFormatting.ChartViewNumberFormattingMode = Convert(vSettings, @"chartview_numberformattingmode", value => (FormattingMode)int.Parse(value, CultureInfo.InvariantCulture), FormattingMode.Default);
            Configuration.Settings.Gui.ValueFormatting.GeneralNumberFormattingMode = Convert(vSettings, @"general_numberformattingmode", value => (FormattingMode)int.Parse(value, CultureInfo.InvariantCulture), FormattingMode.Default);
            Configuration.Settings.Gui.ValueFormatting.TargetByteUnit = Convert(vSettings, @"targetbyteunit", value => (ByteUnit)int.Parse(value, CultureInfo.InvariantCulture), ByteUnit.MegaByte);
            Configuration.Settings.Gui.ValueFormatting.TargetTimeUnit = Convert(vSettings, @"targettimeunit", value => (TimeUnit)int.Parse(value, CultureInfo.InvariantCulture), TimeUnit.MilliSeconds);
            Configuration.Settings.Gui.ValueFormatting.FormattingThreshold = Convert(vSettings, @"formattingthreshold", int.Parse, 10000);
            Configuration.Settings.Gui.ValueFormatting.NumberOfDecimals = Convert(vSettings, @"decimalplaces", int.Parse, 2);

            // The service's formatting copies the GUI values just migrated, with no key of its
            // own; chart formatting mode has no service counterpart and is not copied.
            Configuration.Settings.Service.ValueFormatting.GeneralNumberFormattingMode = Configuration.Settings.Gui.ValueFormatting.GeneralNumberFormattingMode;
            Configuration.Settings.Service.ValueFormatting.TargetByteUnit = Configuration.Settings.Gui.ValueFormatting.TargetByteUnit;
            Configuration.Settings.Service.ValueFormatting.TargetTimeUnit = Configuration.Settings.Gui.ValueFormatting.TargetTimeUnit;
            Configuration.Settings.Service.ValueFormatting.FormattingThreshold = Configuration.Settings.Gui.ValueFormatting.FormattingThreshold;
            Configuration.Settings.Service.ValueFormatting.NumberOfDecimals = Configuration.Settings.Gui.ValueFormatting.NumberOfDecimals;
        }

        /// <summary>
        /// Looks up the first row whose name matches pSettingName ignoring case, and returns
        /// pDefaultValue when none matches. For example, decimalplaces stored as abc makes
        /// int.Parse throw FormatException, and the result is 2.
        /// </summary>
        private static T Convert<T>(IEnumerable<dynamic> pSettings, string pSettingName, Func<string, T> pConvertFunc, T pDefaultValue) {
            dynamic vSetting = pSettings.FirstOrDefault(x => x.Name.Equals(pSettingName, StringComparison.OrdinalIgnoreCase));

            if (vSetting == null) return pDefaultValue;
            try {
                // A null value makes bool.Parse or int.Parse throw ArgumentNullException, which
                // the ArgumentException handler catches, as it does for an unknown Enum.Parse
                // name.
                return pConvertFunc(vSetting.Value);
            }
            catch (FormatException) {
                cLogger.WarnFormat(@"Cannot convert setting", vSetting.Value, pDefaultValue);
                return pDefaultValue;
            }
            catch (ArgumentException) {
                cLogger.WarnFormat(@"Cannot convert setting", vSetting.Value, pDefaultValue);
                return pDefaultValue;
            }
        }


        /// <summary>
        /// Reads only the first row of user_data. First() throws if the table is empty, and the
        /// casts of port, SSL and TLS throw if those columns are null.
        /// </summary>
        private static void MigrateUserSettings(IStatelessSession pSession) {
            var vUserTemplates = pSession.CreateSQLQuery(@"select template_notification_subject, template_notification_message, mail_server_port, mail_server, default_recipient,
                                                                   default_sender_email, smtp_username, smtp_password, recipient_ssl, recipient_tls
                                                              from user_data")
                                         .AddScalar(@"template_notification_subject", NHibernateUtil.String)
                                         .AddScalar(@"template_notification_message", NHibernateUtil.String)
                                         .AddScalar(@"mail_server_port", NHibernateUtil.Int32)
                                         .AddScalar(@"mail_server", NHibernateUtil.String)
                                         .AddScalar(@"default_recipient", NHibernateUtil.String)
                                         .AddScalar(@"default_sender_email", NHibernateUtil.String)
                                         .AddScalar(@"smtp_username", NHibernateUtil.String)
                                         .AddScalar(@"smtp_password", NHibernateUtil.String)
                                         .AddScalar(@"recipient_ssl", NHibernateUtil.Boolean)
                                         .AddScalar(@"recipient_tls", NHibernateUtil.Boolean)
                                         .List<object[]>()
                                         .Select(row => new {
                                             TemplateNotificationSubject = (row[0] as string),
                                             TemplateNotificationMessage = (row[1] as string),
                                             MailServerPort = (Int32)row[2],
                                             MailServer = (row[3] as string),
                                             Recipient = (row[4] as string),
                                             DefaultSenderEmail = (row[5] as string),
                                             SMTPUsername = (row[6] as string),
                                             SMTPPassword = (row[7] as string),
                                             UseSSL = (Boolean)row[8],
                                             UseTLS = (Boolean)row[9]
                                         }).First();


            Configuration.Settings.Template.NotificationSubjectTemplate = vUserTemplates.TemplateNotificationSubject;
            Configuration.Settings.Template.NotificationBodyTemplate = vUserTemplates.TemplateNotificationMessage;
            Configuration.Settings.Template.EmailRecipients = vUserTemplates.Recipient;
            Configuration.Settings.Template.EmailFrom = vUserTemplates.DefaultSenderEmail;

            Configuration.Settings.Template.SmtpServer = vUserTemplates.MailServer;
            Configuration.Settings.Template.SmtpPort = vUserTemplates.MailServerPort;
            Configuration.Settings.Template.SmtpUsername = vUserTemplates.SMTPUsername;
            Configuration.Settings.Template.SmtpPassword = vUserTemplates.SMTPPassword;
            // SSL is checked before TLS, so a row with both flags true becomes SSL; only when both
            // are false is encryption set to None.
            if (vUserTemplates.UseSSL) {
                Configuration.Settings.Template.SmtpEncryptionMode = SslMode.SSL;
                return;
            }

            if (vUserTemplates.UseTLS) {
                Configuration.Settings.Template.SmtpEncryptionMode = SslMode.TLS;
                return;
            }

            Configuration.Settings.Template.SmtpEncryptionMode = SslMode.None;
        }

        /// <summary>
        /// Uses a full (stateful) session because GetActions works on mapped action objects, unlike
        /// the raw SQL reads above.
        /// </summary>
        private static void ConfigureGlobalNotification() {
            using (var vSession = m_WatchConfig.SessionFactory.OpenSession()) {
                var vActions = vSession.GetActions();

                // Compares the runtime type's short name exactly, so subclasses or differently
                // named types do not match. With no match, the existing SignalLightNotification
                // value is kept.
                if (vActions.Any(x => x.GetType().Name.Equals(@"ActionWriteToSignalLight"))) {
                    Configuration.Settings.Service.General.SignalLightNotification = false;
                }
            }

            // Saves only the service's general section, apart from the full Settings.Save done
            // earlier in MigrateSettingFromDbToFiles.
            Configuration.Settings.Service.General.Save();
        }

        /// <summary>
        /// The Library folder is located from the application base path, but the single files below
        /// are relative and resolve against the current working directory.
        /// </summary>
        private static void DeleteOldLibraries() {
            cLogger.Info(@"Deleting old data...");

            var vLibraryPath = Path.Combine(ApplicationSettings.ApplicationBasePath, @"bin", @"Library");
            if (Directory.Exists(vLibraryPath)) {
                Directory.Delete(vLibraryPath, true);
            }

            cLogger.Info(@"Deleting old binaries...");

            // Data
            File.Delete(@"Cysaren.ServerSentinel.Data.dll");
            File.Delete(@"Cysaren.ServerSentinel.Data.dll.config");

            // Common
            File.Delete(@"Cysaren.ServerSentinel.Common.dll");

            // WinForms
            File.Delete(@"Cysaren.ServerSentinel.WinForms.exe");
            File.Delete(@"Cysaren.ServerSentinel.WinForms.exe.config");

            File.Delete(@"CarinaStudio.ColorSpace.dll");
            File.Delete(@"CarinaStudio.ColorSpace.xml");

            File.Delete(@"WeifenLuo.WinFormsUI.Docking.dll");
            File.Delete(@"WeifenLuo.WinFormsUI.Docking.xml");

            File.Delete(@"System.Data.SQLite.DLL");
            File.Delete(@"System.Data.SQLite.xml");

            File.Delete(@"Cysaren.NET.dll");
            File.Delete(@"Cysaren.NET.dll.config");

            File.Delete(@"NHibernate.xml");
            File.Delete(@"NHibernate.ByteCode.Castle.dll");
            File.Delete(@"NHibernate.ByteCode.Castle.xml");

            // Guarding on x64 keeps File.Delete from throwing for that subfolder; x86 may still be
            // absent, so it goes through DeleteFileIfExists. The root-level files in this block
            // are removed only when x64 exists.
            if (Directory.Exists(@"x64")) {
                File.Delete(@"x64\SQLite.Interop.dll");
                DeleteFileIfExists(@"x86\SQLite.Interop.dll");

                File.Delete(@"Vici.Core.dll");
                File.Delete(@"Vici.Core.Serialization.dll");

                // Old setup files
                File.Delete(@"WatchKernelServiceInstaller.exe");
                File.Delete(@"WatchKernelServiceInstaller.exe.config");
            }
        }

        /// <summary>
        /// Relative names, so the batch files are removed from the current working directory;
        /// missing files are ignored by File.Delete.
        /// </summary>
        private static void DeleteOldServiceInstaller() {
            cLogger.Info(@"Deleting old service installer...");

            File.Delete(@"install.bat");
            File.Delete(@"uninstall.bat");
        }

        /// <summary>
        /// Every path sits in a subfolder that may already be gone (for example bin\Service after
        /// MigrateDatabaseConfiguration), so each goes through DeleteFileIfExists.
        /// </summary>
        private static void DeleteOldConfigFiles() {
            cLogger.Info(@"Deleting old configuration files...");

            DeleteFileIfExists(@"bin\Cysaren.ServerSentinel.SystemService.dll.config");
            DeleteFileIfExists(@"bin\Service\Cysaren.ServerSentinel.SystemService.exe.config");

            DeleteFileIfExists(@"bin\WinForms\Cysaren.ServerSentinel.WinForms.exe.config");

            DeleteFileIfExists(@"bin\Cysaren.ServerSentinel.Data.cfg.xml");
            DeleteFileIfExists(@"bin\Service\Cysaren.ServerSentinel.Data.cfg.xml");
            DeleteFileIfExists(@"bin\WinForms\Cysaren.ServerSentinel.Data.cfg.xml");

            DeleteFileIfExists(@"Data\mapping.config");
        }

        /// <summary>
        /// Checks existence first, so a missing folder or file is skipped instead of raising
        /// DirectoryNotFoundException.
        /// </summary>
        private static void DeleteFileIfExists(string pPath) {
            if (File.Exists(pPath)) {
                File.Delete(pPath);
            }
        }

        /// <summary>
        /// Drops the three legacy tables inside one ReadCommitted transaction; anything that throws
        /// before Commit leaves the transaction uncommitted when it is disposed.
        /// </summary>
        private static void DeleteUserSettingsTable() {
            cLogger.Info(@"Deleting user settings...");

            using (var vConnection = m_WatchConfig.SessionFactory.OpenStatelessSession()) {
                using (var vTransaction = vConnection.BeginTransaction(IsolationLevel.ReadCommitted)) {
                    // Only the SQLite branch uses if exists. In the MySQL and SQL Server branch, a
                    // table that is already missing makes the drop throw, and the after-phase
                    // stops before the version is updated.
                    if (WatchConfig.Dialect is SQLiteDialect) {
                        vConnection.CreateSQLQuery("drop table if exists user_data").ExecuteUpdate();
                        vConnection.CreateSQLQuery("drop table if exists application_setting").ExecuteUpdate();
                        vConnection.CreateSQLQuery("drop table if exists notification_task").ExecuteUpdate();
                    }
                    else if (WatchConfig.Dialect is MySQLDialect || WatchConfig.Dialect is MsSql2005Dialect) {
                        vConnection.CreateSQLQuery("drop table user_data").ExecuteUpdate();
                        vConnection.CreateSQLQuery("drop table application_setting").ExecuteUpdate();
                        vConnection.CreateSQLQuery("drop table notification_task").ExecuteUpdate();
                    }
                    else {
                        // Any other dialect throws before Commit, so the after-phase fails and the
                        // version stays at its old value.
                        throw new NotSupportedException(@"Unsupported database {0}".FormatString(WatchConfig.Dialect.GetType().Name));
                    }

                    vTransaction.Commit();
                }
            }
        }
    }
}
