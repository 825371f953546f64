/*
 * Abstract base for network sensors that address a remote host and port and may carry credentials.
 * Username, Password and PasswordPlain all forward to one NetworkCredentials object, mapped
 * many-to-one with cascade all. Reading them without that object returns an empty string, and
 * writing any of them creates the object first. SettingsInvalid merges the base validation with a
 * host-name check and caches the combined hints, which SettingsHints then returns, so the hints
 * reflect the last SettingsInvalid read. CopyTo gives the destination its own credentials object
 * only when a user name is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.Xml.Serialization;
using Cysaren.DataModel;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Database;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Net;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.Utils;
using Cysaren.ServerSentinel.Core.Converter;
using Cysaren.TemplateEngine;
using Cysaren.Utils;
using Cysaren.ExtensionMethods;
using NHibernate.Mapping.Attributes;

namespace Cysaren.ServerSentinel.Core.Sensors
{
    /// <summary>
    /// Base class of all network sensors according to the network base class <see cref="NetworkAuthenticateSensor"/> that all
    /// need a network authentification.
    /// </summary>
    [JoinedSubclass(0, ExtendsType = typeof(NetworkSensor))]
    [Key(1, Column = "NetworkSensor_Id")]
    [Visibility(Visibility.None)]
    public abstract class NetworkAuthenticateSensor : NetworkSensor, IAuthenticate
    {
        #region Declarations

        /// <summary>
        /// These are keys for the localized names, descriptions and template sources of RemoteHost
        /// and RemotePort.
        /// </summary>
        private const string cRemoteHost = "RemoteHost";
        private const string cRemotePort = "RemotePort";

        #endregion
        #region Members

        /// <summary>
        /// This stays null until a credential setter runs or a persisted value is loaded.
        /// </summary>
        private NetworkCredentials m_NetworkCredentials;
        private string m_RemoteHost;
        private int m_RemotePort;
        private bool m_UseSSL;

        #endregion
        #region Properties

        /// <summary>
        /// The format resource receives the host, or the unspecified-value text when the host is
        /// null, followed by the port exactly as stored, including 0.
        /// </summary>
        public override string Information
        {
            get
            {
                return string.Format(CultureInfo.CurrentCulture, Properties.Resources.NetworkAuthenticateSensorInformation, RemoteHost ?? Properties.Resources.CommonUnspecifiedValue, RemotePort);
            }
        }

        /// <summary>
        /// Target reports only the host, without the port, and can be null.
        /// </summary>
        public override string Target { get { return RemoteHost; } }

        /// <summary>
        /// Obtains or sets the <see cref="NetworkCredentials"/> object that provides SMTP authentification.
        /// </summary>
        [Visibility(Visibility.None)]
        [ManyToOne(0, Name = "NetworkCredentials", ClassType = typeof(NetworkCredentials), Cascade = "all", Lazy = Laziness.Proxy)]
        [Browsable(false)]
        protected virtual NetworkCredentials NetworkCredentials { get { return m_NetworkCredentials; } set { m_NetworkCredentials = value; } }

        /// <summary>
        /// Determines if a SMTP authentification is even set.
        /// </summary>
        public virtual bool NetworkCredentialsAssigned
        {
            get
            {
                if (m_NetworkCredentials == null) {
                    return false;
                }

                // An object with an empty user name counts as unassigned. A password alone is
                // therefore not enough, and CopyTo drops such credentials.
                if (string.IsNullOrEmpty(NetworkCredentials.Username)) {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Obtains or sets the authentification user name for the remote HTTP server.
        /// </summary>
        public virtual string Username
        {
            get
            {
                // A missing credentials object reads as an empty user name rather than null.
                if (NetworkCredentials == null) {
                    return string.Empty;
                }

                return NetworkCredentials.Username;
            }
            set
            {
                // Creating the object on first write means that setting any single credential part
                // yields an object that the cascade mapping saves with the sensor.
                if (NetworkCredentials == null) {
                    NetworkCredentials = new NetworkCredentials();
                }

                NetworkCredentials.Username = value;
            }
        }

        /// <summary>
        /// Obtains or sets the encrypted authentification password for the remote HTTP server.
        /// </summary>
        [Browsable(false)]
        public virtual string Password
        {
            get
            {
                if (NetworkCredentials == null) {
                    return string.Empty;
                }

                // This returns the encrypted form. PasswordPlain goes through
                // NetworkCredentials.Password and is marked XmlIgnore, so only this property takes
                // part in XML serialization.
                return NetworkCredentials.PasswordEncrypted;
            }
            set
            {
                if (NetworkCredentials == null) {
                    NetworkCredentials = new NetworkCredentials();
                }

                NetworkCredentials.PasswordEncrypted = value;
            }
        }

        /// <summary>
        /// Obtains or sets the plain authentification password for the remote HTTP server.
        /// </summary>
        [PasswordPropertyText(true)]
        [XmlIgnore]
        public virtual string PasswordPlain
        {
            get
            {
                if (NetworkCredentials == null) {
                    return string.Empty;
                }

                // This is the same lazy pattern as Password, but it reads the plain Password
                // member of the credentials object.
                return NetworkCredentials.Password;
            }
            set
            {
                if (NetworkCredentials == null) {
                    NetworkCredentials = new NetworkCredentials();
                }

                // A plain password written here lands on the shared credentials object that
                // Password also reads.
                NetworkCredentials.Password = value;
            }
        }

        /// <summary>
        /// Obtains or sets the remote host to connect to.
        /// </summary>
        [Property(0, Length = 1024)]
        [LocalizedDisplayName(typeof(NetworkAuthenticateSensor), cRemoteHost)]
        [LocalizedDescription(typeof(NetworkAuthenticateSensor), cRemoteHost + "_Description")]
        [ImportantProperty]
        [TemplateEngineToolStripIcon(cWebIcon)]
        [TemplateEngineSource(typeof(NetworkAuthenticateSensor), cRemoteHost, "Sensor")]
        public virtual string RemoteHost { get { return m_RemoteHost; } set { m_RemoteHost = value.Truncate(1024); } }

        /// <summary>
        /// Obtains or sets the port to connect to on the remote host.
        /// </summary>
        [Property(0)]
        [LocalizedDisplayName(typeof(NetworkAuthenticateSensor), cRemotePort)]
        [LocalizedDescription(typeof(NetworkAuthenticateSensor), cRemotePort + "_Description")]
        [ImportantProperty]
        [TemplateEngineToolStripIcon(cWebIcon)]
        [TemplateEngineSource(typeof(NetworkAuthenticateSensor), cRemotePort, "Sensor")]
        public virtual int RemotePort { get { return m_RemotePort; } set { m_RemotePort = value; } }

        /// <summary>
        /// Obtains or sets whether to use the secure socket layer (HTTPS) when browsing.
        /// </summary>
        [Property(0)]
        public virtual bool UseSSL { get { return m_UseSSL; } set { m_UseSSL = value; } }

        public override SettingsStatus SettingsInvalid
        {
            get
            {
                // The base status is kept and returned unless the host check below finds a
                // problem.
                SettingsStatus lSettingsInvalid = base.SettingsInvalid;

                // The base hints are copied first so that this class's hint is appended after
                // them.
                List<string> lSettingHintsTemp = new List<string>();
                foreach (string lItem in base.SettingsHints) {
                    lSettingHintsTemp.Add(lItem);
                }

                SettingsStatus lTempSettingsInvalid = SettingsStatus.Valid;

                // A null host is normalized by writing an empty string back through the setter, so
                // reading the status changes RemoteHost.
                if (RemoteHost == null) {
                    RemoteHost = string.Empty;
                }

                if (RemoteHost.IndexOfAny(new char[] { '.', ',', '#' }) >= 0) {
                    if (StringUtils.ValidateDomainName(RemoteHost) == false) {
                        IPAddress lDummyAddress;
                        if (IPAddress.TryParse(RemoteHost, out lDummyAddress) == false) {
                            lSettingHintsTemp.Add(Properties.Resources.NetworkSensorNoValidDomainName);

                            lTempSettingsInvalid = SettingsStatus.Invalid;
                        }
                    }
                }

                // The merged hints are stored here because SettingsHints has no other source for
                // them.
                m_SettingsHints = lSettingHintsTemp.ToArray();

                // An Invalid result from the host check overrides the base. Otherwise whatever the
                // base reported is returned.
                return lTempSettingsInvalid == SettingsStatus.Valid ? lSettingsInvalid : lTempSettingsInvalid;
            }
        }

        /// <summary>
        /// This returns the array cached by the last SettingsInvalid read, which is empty before
        /// the first read.
        /// </summary>
        [Browsable(false)]
        public override IEnumerable<string> SettingsHints { get { return m_SettingsHints; } }

        #endregion
        #region Constructors

        /// <summary>
        /// Instances start with SSL off.
        /// </summary>
        protected NetworkAuthenticateSensor()
        {
            m_UseSSL = false;
        }

        #endregion

        #region Methods

        /// <inheritdoc/>
        public override void CopyTo(Sensor pDestinationSensor)
        {
            // Both sensors are locked, this one first and then the destination, while the base
            // fields and the credentials are copied.
            lock (this) {
                lock (pDestinationSensor) {
                    // After the base copy, the destination gets a new NetworkCredentials built
                    // from this one, not the same instance, or null when no user name is set.
                    base.CopyTo(pDestinationSensor);

                    (pDestinationSensor as NetworkAuthenticateSensor).NetworkCredentials = NetworkCredentialsAssigned ? new NetworkCredentials(NetworkCredentials) : null;
                }
            }
        }

        /// <inheritdoc/>
        public override CheckResult Check()
        {
            // This logs the sensor's name, id and full type name as a warning and reports OK.
            logger.WarnFormat("Sensor {0} (Id {1}, type {2})", Name, Id, GetType().FullName);

            return new CheckResult(SensorStatus.OK);
        }

        #endregion

        #region Attributes

        /// <summary>
        /// It starts as an empty array so that SettingsHints never returns null before
        /// SettingsInvalid runs.
        /// </summary>
        private string[] m_SettingsHints = new string[0];

        #endregion
    }
}
