/*
 * Abstract base for FTP sensors that holds connection settings and credentials, all mapped to the
 * database through NHibernate attributes. The settings are host, port (default 21), SSL flag, path
 * and transfer mode (default Active). Username, Password and PasswordPlain are views onto a
 * NetworkCredentials object that is created on first write and saved together with the sensor.
 * Password carries the encrypted form and PasswordPlain the plain form. The class also sets check
 * intervals and builds a default condition that sends the default mail action whenever status is
 * not OK. Its Check always reports OK; subclasses such as FTPFileSensor replace it.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Xml.Serialization;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Management;
using Cysaren.DataModel.Net;
using Cysaren.ServerSentinel.Core;
using Cysaren.ServerSentinel.Core.Actions;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.TemplateEngine;
using Cysaren.Utils;
using LumiSoft.Net.FTP;
using LumiSoft.Net.FTP.Client;
using LumiSoft.Net.IO;
using Cysaren.DataModel.Editors;
using Cysaren.DataModel.Utils.Enums;
using NHibernate.Mapping.Attributes;
using nh=NHibernate.SqlTypes;
using log4net;

namespace Cysaren.DataModel.Sensors
{
    [SentinelObject(IconSmall = "", IconLarge = "", HelpUrl = "ftp.html")]
    [SensorEditor(typeof(sensorcontrols.EditSensorFTPFile))]
    [JoinedSubclass(ExtendsType = typeof(ServerSentinel.Core.Sensors.Sensor))]
    [Key(1, Column = "Sensor_Id")]
    public abstract class FTPSensor : ServerSentinel.Core.Sensors.Sensor
    {
        private const string cSensorIcon = "";
        private const string cSensorLargeIcon = "";
        private const string cPort = "Port";
        private const string cHost = "Host";
        /// <summary>
        /// Applies to new instances; a value loaded from the database overwrites it.
        /// </summary>
        private int m_Port = 21;
        private DataModel.Net.NetworkCredentials m_NetworkCredentials;
        private const string cUseSSL = "UseSSL";
        private const string cPath = "Path";
        private FTP_TransferMode m_TransferMode = FTP_TransferMode.Active;

        [TemplateEngineSource(typeof(FTPSensor), "Host", "Sensor")]
        [TemplateEngineToolStripIcon("")]
        [LocalizedDisplayName(typeof(FTPSensor), "Host")]
        [LocalizedDescription(typeof(FTPSensor), "Host_Description")]
        [NHibernate.Mapping.Attributes.Property(Length = 1024)]
        [ImportantProperty]
        public virtual string Host { get; set; }

        [TemplateEngineSource(typeof (FTPSensor), "Port", "Sensor")]
        [LocalizedDescription(typeof (FTPSensor), "Port_Description")]
        [LocalizedDisplayName(typeof (FTPSensor), "Port")]
        [TemplateEngineToolStripIcon("")]
        [NHibernate.Mapping.Attributes.Property]
        public virtual int Port
        {
            get { return m_Port; }
            set
            {
                m_Port = value;
            }
        }

        [TemplateEngineSource(typeof(FTPSensor), "UseSSL", "Sensor")]
        [LocalizedDescription(typeof(FTPSensor), "UseSSL_Description")]
        [LocalizedDisplayName(typeof(FTPSensor), "UseSSL")]
        [TemplateEngineToolStripIcon("")]
        [NHibernate.Mapping.Attributes.Property]
        public virtual bool UseSSL { get; set; }

        [TemplateEngineSource(typeof (FTPSensor), "Path", "Sensor")]
        [TemplateEngineToolStripIcon("")]
        [LocalizedDisplayName(typeof (FTPSensor), "Path")]
        [LocalizedDescription(typeof (FTPSensor), "Path_Description")]
        [NHibernate.Mapping.Attributes.Property]
        [ImportantProperty]
        public virtual string Path { get; set; }

        /// <summary>
        /// Cascade "all" makes saving or deleting the sensor do the same to its credentials; the
        /// proxy defers loading them until first access.
        /// </summary>
        [ManyToOne(0, ClassType = typeof(DataModel.Net.NetworkCredentials), Cascade = "all", Lazy=Laziness.Proxy, Name = "NetworkCredentials")]
        [Browsable(false)]
        [VisibilityAttribute(Visibility.None)]
        protected virtual DataModel.Net.NetworkCredentials NetworkCredentials
        {
            get
            {
                return m_NetworkCredentials;
            }
            set
            {
                m_NetworkCredentials = value;
            }
        }

        public virtual bool NetworkCredentialsAssigned
        {
            get
            {
                // An existing credentials object with a password but an empty username still
                // counts as not assigned.
                return m_NetworkCredentials != null
                       && !string.IsNullOrEmpty(NetworkCredentials.Username);
            }
        }

        public virtual string Username
        {
            get
            {
                // Missing credentials read as an empty string, which FTPFileSensor.Check treats as
                // "skip authentication".
                return NetworkCredentials == null ? string.Empty : NetworkCredentials.Username;
            }
            set
            {
                // Writing any of Username, Password or PasswordPlain creates the credentials
                // object, and it is then persisted through the cascade.
                if(NetworkCredentials == null)
                {
                    NetworkCredentials = new NetworkCredentials();
                }
                NetworkCredentials.Username = value;
            }
        }

        public virtual string Password
        {
            get
            {
                // Returns the encrypted form, while PasswordPlain is XmlIgnore, so XML
                // serialization carries only the encrypted password.
                return NetworkCredentials == null ? string.Empty : NetworkCredentials.PasswordEncrypted;
            }
            set
            {
                if (NetworkCredentials == null)
                {
                    NetworkCredentials = new NetworkCredentials();
                }
                NetworkCredentials.PasswordEncrypted = value;
            }
        }

        [XmlIgnore]
        [PasswordPropertyText(true)]
        public virtual string PasswordPlain
        {
            get
            {
                return NetworkCredentials == null ? string.Empty : NetworkCredentials.Password;
            }
            set
            {
                if (NetworkCredentials == null)
                {
                    NetworkCredentials = new NetworkCredentials();
                }
                NetworkCredentials.Password = value;
            }
        }

        /// <summary>
        /// Stored through the custom FTPTransferModeType mapping; ReadOnly(true) stops a property
        /// grid from editing it.
        /// </summary>
        [NHibernate.Mapping.Attributes.Property(TypeType = typeof(FTPTransferModeType))]
        [ReadOnly(true)]
        public virtual FTP_TransferMode TransferMode
        {
            get { return m_TransferMode; }
            set { m_TransferMode = value; }
        }

        public override string Target
        {
            get { return Host; }
        }

        public override long CheckIntervalMinimum
        {
            get { return 60000; }
        }

        public override long CheckIntervalDefaultMillis
        {
            // 3600000 ms is one hour between checks by default.
            get { return 3600000; }
        }

        public override CheckResult Check()
        {
            // Base behaviour only; FTPFileSensor overrides it with the real download check.
            return new CheckResult(SensorStatus.OK);
        }

        public override Condition CreateDefaultCondition()
        {
            ConditionRelation lCondition = null;
            lCondition = new ConditionRelation();
            lCondition.Name = Condition.DefaultConditionName;
            // The description template gets the sensor's Name and its runtime type name, for
            // example "FTPFileSensor".
            lCondition.Description = string.Format(CultureInfo.CurrentCulture, Condition.DefaultConditionDescription, Name, GetType().Name);
            lCondition.PropertyName = Editors.EditSensorHttp.Ⴀ(1321254485, 23, 3);
            // Comparing against "OK" with NOT_EQUAL makes the condition match any other status,
            // such as the WARNING results FTPFileSensor returns.
            lCondition.Operator = ConditionOperator.NOT_EQUAL;
            lCondition.Value = SensorStatus.OK.ToString();

            // The shared default mail action is attached, so a failing check sends mail without
            // further setup.
            lCondition.AssociatedActions.Add(ServerSentinel.Core.Configuration.DefaultConfiguration.DefaultMailAction);

            return lCondition;
        }

        public override void CleanUp()
        {
            base.CleanUp();
            if (m_NetworkCredentials != null)
            {
                // After the base cleanup, the credentials' Id is reset to -1 so the object no
                // longer carries the identifier of its stored row.
                NetworkCredentials.Id = -1;
            }
        }

        /// <summary>
        /// Protected, so instances come only through subclasses.
        /// </summary>
        protected FTPSensor() {}
    }
}
