/*
 * Defines an action that, when run for a sensor, sends one HTTP or HTTPS request to a configured
 * address and reports whether a response came back. Execute normalises the stored Url and expands
 * it through the template wrapper with the sensor's data. It then builds an HttpWebRequest with
 * optional proxy and credentials and lets WebRequestCreated subscribers adjust it. Finally it
 * sends the request and maps the outcome to an ActionResult. Credentials live in a separate
 * NetworkCredentials object, which the user name and password setters create on first write and
 * which NHibernate persists with the action.
 */
namespace Cysaren.ServerSentinel.Core.Actions
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Net;
    using System.Net.Security;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using Cysaren.DataModel;
    using Cysaren.DataModel.Actions;
    using Cysaren.DataModel.Interfaces;
    using Cysaren.DataModel.Management;
    using Cysaren.DataModel.Net;
    using Cysaren.ExtensionMethods;
    using Cysaren.Net;
    using Cysaren.ServerSentinel.Core.Properties;
    using Cysaren.ServerSentinel.Core.Sensors;
    using Cysaren.Utils;
    using NHibernate;
    using NHibernate.Mapping.Attributes;
    using global::Cysaren.DataModel.Attributes;
    using global::Cysaren.DataModel.Conditions;
    using global::Cysaren.DataModel.actioncontrols;

    /// <summary>Sends a web request to a website.</summary>
    [JoinedSubclass(0, ExtendsType = typeof(Action))]
    [Key(1, Column = "Action_Id")]
    [SentinelObject(HelpUrl = "Actions_WebRequestExecution.html")]
    public class ActionOpenWebsite : Action, IProvideAssistance
    {
      #region Constants
        /// <summary>
        /// Property names used as keys for the localized display names in the attributes below.
        /// </summary>
        private const string cPropertyUrl = "Url";
        private const string cPropertyUsername = "Username";
        private const string cPropertyPassword = "Password";
        private const string cPropertyConnectionKeepAlive = "ConnectionKeepAlive";
      #endregion

      #region Attributes
        private string m_Url;
        private NetworkCredentials m_NetworkCredentials;
      #endregion

      #region Events
        /// <summary>
        /// Backing delegate for WebRequestCreated; it is read and replaced only through the add and
        /// remove accessors and Execute.
        /// </summary>
        private EventHandler<RequestEventArgs> m_WebRequestCreated;
      #endregion

      #region Properties
        public override string ExecuteDescription
        {
            get
            {
                // Formats the resource text with the raw stored Url, before any template
                // expansion.
                return (Resources.ActionOpenWebsite_ExecuteDescription).FormatString(m_Url);
            }
        }

        [NHibernate.Mapping.Attributes.Property(Length = 2083)]
        [LocalizedDisplayName(typeof(ActionOpenWebsite), cPropertyUrl)]
        [LocalizedDescription(typeof(ActionOpenWebsite), "Url_Description")]
        public virtual string Url
        {
            get
            {
                return m_Url;
            }
            set
            {
                // Keeps the value within the mapped column length of 2083; a longer value is cut
                // to its first 2082 characters, e.g. 3000 characters become 2082.
                m_Url = (value != null && value.Length > 2083) ? value.Substring(0, 2082) : value;
            }
        }

        /// <summary>
        /// Cascade all makes NHibernate save and delete the credentials together with the action;
        /// the proxy laziness loads them on first access.
        /// </summary>
        [ManyToOne(Cascade = "all", Lazy = Laziness.Proxy, ClassType = typeof (NetworkCredentials), Name = "NetworkCredentials")]
        [Browsable(false)]
        [Visibility(Visibility.None)]
        protected virtual NetworkCredentials NetworkCredentials 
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

        [Browsable(false)]
        public virtual bool NetworkCredentialsAssigned
        {
            get
            {
                // A password without a user name does not count, so Execute attaches no
                // credentials in that case.
                return ((NetworkCredentials != null) && (!string.IsNullOrEmpty(NetworkCredentials.Username)));
            }
        }

        [LocalizedDisplayName(typeof(ActionOpenWebsite), cPropertyUsername)]
        [LocalizedDescription(typeof(ActionOpenWebsite), "Username_Description")]
        public virtual string Username
        {
            get
            {
                // Getters return an empty string instead of creating an object, so reading never
                // adds credentials.
                if (NetworkCredentials == null)
                {
                    return string.Empty;
                }

                return NetworkCredentials.Username;
            }
            set
            {
                if (NetworkCredentials == null)
                {
                    // Writing any credential part creates the credentials object first, so
                    // assigning only a password still produces one.
                    NetworkCredentials = new NetworkCredentials();
                }

                NetworkCredentials.Username = value;
            }
        }

        [Browsable(false)]
        public virtual string Password
        {
            get
            {
                if (NetworkCredentials == null)
                {
                    return string.Empty;
                }

                // Exposes the encrypted form; it is hidden from the property grid, while
                // PasswordPlain below is shown and kept out of XML serialization.
                return NetworkCredentials.PasswordEncrypted;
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

        [PasswordPropertyText(true)]
        [LocalizedDisplayName(typeof(ActionOpenWebsite), cPropertyPassword)]
        [LocalizedDescription(typeof(ActionOpenWebsite), "Password_Description")]
        [XmlIgnore]
        public virtual string PasswordPlain
        {
            get
            {
                if (NetworkCredentials == null)
                {
                    return string.Empty;
                }

                return NetworkCredentials.Password;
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

      #endregion

      #region Actions
        public virtual DialogResult ShowAssistant(IWin32Window pOwner)
        {
            // The dialog form is disposed when it closes, and its DialogResult is returned to the
            // caller.
            using (AssistanceFormActionOpenWebsite AFrm = new AssistanceFormActionOpenWebsite())
            {
                return AFrm.ShowDialog(pOwner, this);
            }
        }
      #endregion

      #region Events
        /// <summary>
        /// Occurs when a WebRequestObject was created. Allows the sentinel to pass proxy information here if available.
        /// </summary>
        public virtual event EventHandler<RequestEventArgs> WebRequestCreated
        {
	        add 
	        {
		        EventHandler<RequestEventArgs> hEventHandler;
                EventHandler<RequestEventArgs> hTetherEventHandler;
		
                // Lock-free add: read the current delegate, build the combined one and swap it in
                // only if the field still holds what was read. If another thread changed it
                // meanwhile, CompareExchange returns that newer value, and the loop retries from
                // it.
                hEventHandler = this.m_WebRequestCreated;
                do
                {
                    hTetherEventHandler = hEventHandler;
                    EventHandler<RequestEventArgs> hSwap = (EventHandler<RequestEventArgs>)Delegate.Combine(hTetherEventHandler, value);
                    hEventHandler = System.Threading.Interlocked.CompareExchange<EventHandler<RequestEventArgs>>(ref this.m_WebRequestCreated, hSwap, hTetherEventHandler);
                } while (hEventHandler != hTetherEventHandler);
	        }
	        remove
	        {
		        EventHandler<RequestEventArgs> hEventHandler;
                EventHandler<RequestEventArgs> hTetherEventHandler;
		
                hEventHandler = this.m_WebRequestCreated;
                do 
                {
                    hTetherEventHandler = hEventHandler;
                    // Same compare-and-swap loop as add, but with Delegate.Remove; removing a
                    // handler that was never added leaves the list unchanged.
                    EventHandler<RequestEventArgs> hSwap = (EventHandler<RequestEventArgs>)Delegate.Remove(hTetherEventHandler, value);
                    hEventHandler = System.Threading.Interlocked.CompareExchange<EventHandler<RequestEventArgs>>(ref this.m_WebRequestCreated, hSwap, hTetherEventHandler);
                } while (hEventHandler != hTetherEventHandler);
	        }
        }

      #endregion

       /// <summary>Executes the action.</summary>
       /// <param name="pSensor">Sensor which holds the action.</param>
       /// <param name="pActionCondition">The condition which activated the action.</param>
        public override ActionResult Execute(Sensor pSensor, Condition pActionCondition)
        {
            string Adresse;

            // The base step runs before the request is built.
            base.Execute(pSensor, pActionCondition);

            if (!Url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) && !Url.StartsWith("https://", StringComparison.OrdinalIgnoreCase)) {
                // The prefix is written back into Url, so the stored value keeps it and this
                // branch does not run again on later executions.
                Url = "http://" + Url;
            }

            // The stored Url is expanded together with the sensor, its data, the condition and
            // this action; the result is the address actually requested.
            Adresse = TemplateEngineWrapper.AccessibleEvents(Url, pSensor, pSensor.SensorData, pActionCondition, this, false, true);
            // new Uri throws UriFormatException for an address it cannot parse; only WebException
            // is caught below.
            Uri tAddress = new Uri(Adresse);

            // only a folder path gets its closing slash: a query string or a file name would be altered by it
            if (!Url.EndsWith("/", StringComparison.Ordinal) && tAddress.Query.Length == 0 && tAddress.Segments[tAddress.Segments.Length - 1].IndexOf('.') < 0)
            {
                Adresse += "/";
            }

            HttpWebRequest tWebRequestObject = (HttpWebRequest) WebRequest.Create(new Uri(Adresse));

            if (InternetSettingsProxy.IsEnabled) {
                // Only when the system proxy setting is enabled is an explicit proxy set;
                // otherwise the request keeps its default proxy.
                tWebRequestObject.Proxy = new WebProxy(InternetSettingsProxy.HttpProxyURL);
            }           

            if (NetworkCredentialsAssigned) {
                tWebRequestObject.Credentials = NetworkCredentials;
            }

            tWebRequestObject.UserAgent = Resources.ActionOpenWebsite_useragent;
            // Requests HTTP/1.1 and waits at most 60000 ms, that is 60 seconds, for the response.
            tWebRequestObject.ProtocolVersion = new Version(1, 1);
            tWebRequestObject.Timeout = 60000;

            if (m_WebRequestCreated != null) {
                // Subscribers get the request before it is sent, so changes they make to it, such
                // as a proxy, apply to this call.
                m_WebRequestCreated(this, new RequestEventArgs(tWebRequestObject));
            }

            try
            {
                if (Url.StartsWith("https://", StringComparison.Ordinal))
                {
                    // The certificate callback is handed to CertificateValidationLock only for the
                    // duration of the https request.
                    using (CertificateValidationLock tValidationLock = new CertificateValidationLock(ValidateServerCertificate))
                    {
                        // Only a response is needed: it is closed at once, and its body is not
                        // read.
                        tWebRequestObject.GetResponse().Close();
                    }
                }
                else
                {
                    tWebRequestObject.GetResponse().Close();
                }

                return ActionResult.Successful();
            }
            catch (WebException e)
            {
                // HttpWebRequest raises WebException for timeouts, connection failures and error
                // status codes, so each of these becomes a Failed result carrying the exception's
                // message.
                return ActionResult.Failed(e);
            }
        }

        /// <summary>
        /// Validates the server certificate.
        /// </summary>
        /// <param name="pSender">The sender.</param>
        /// <param name="pCertificate">The certificate.</param>
        /// <param name="pChain">The chain.</param>
        /// <param name="pSSLPolicyErrors">The SSL policy errors.</param>
        /// <returns>Returns <c>true</c> if certificate is valid, <c>false</c> otherwise.</returns>
        public static bool ValidateServerCertificate(object pSender, System.Security.Cryptography.X509Certificates.X509Certificate pCertificate, System.Security.Cryptography.X509Certificates.X509Chain pChain, SslPolicyErrors pSSLPolicyErrors)
        {
            // Accepts a certificate only when there are no policy errors; otherwise it logs the
            // errors and rejects the connection.
            if (pSSLPolicyErrors == SslPolicyErrors.None)
            {
                return true;
            }
            else
            {
                logger.ErrorFormat(CultureInfo.CurrentCulture, Resources.CertificateError0, pSSLPolicyErrors);
                return false;
            }
        }

    }
}
