using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Cysaren.ServiceModel
{
    /// <summary>
    /// Describes one WCF endpoint set between two local processes (host and client compute the same
    /// addresses from ProductName, InstanceIdentifier and Server) and hosts the added services.
    /// Here (Mono) a net.pipe client cannot connect, so every binding type is carried over net.tcp
    /// on 127.0.0.1 with a port derived from the names; Server "." or empty means this machine.
    /// </summary>
    public class WCFServiceHost
    {
        /// <summary>
        /// Binding of the endpoints (both spellings are used by callers).
        /// </summary>
        public enum WcfBindingType
        {
            NetNamedPipe = 0,
            NetNamedPipeBinding = NetNamedPipe
        }

        private readonly Dictionary<Type, Type> m_Services = new Dictionary<Type, Type>();
        private readonly List<ServiceHost> m_Hosts = new List<ServiceHost>();

        public WCFServiceHost() : this(WcfBindingType.NetNamedPipe)
        {
        }

        public WCFServiceHost(WcfBindingType pBindingType)
        {
            BindingType = pBindingType;
            Server = ".";
            ProductName = string.Empty;
            InstanceIdentifier = string.Empty;
        }

        public WcfBindingType BindingType { get; private set; }

        public string ProductName { get; set; }

        public string Server { get; set; }

        public string InstanceIdentifier { get; set; }

        /// <summary>
        /// The executable that hosts the services of this instance.
        /// </summary>
        public string RemoteEndPointExe { get; set; }

        /// <summary>
        /// Registers <paramref name="pImplementation"/> as the service of contract <typeparamref name="TContract"/>.
        /// </summary>
        public void AddService<TContract>(Type pImplementation)
        {
            m_Services[typeof(TContract)] = pImplementation;
        }

        /// <summary>
        /// Opens one service host per added service.
        /// </summary>
        public void StartServices()
        {
            foreach (KeyValuePair<Type, Type> lService in m_Services)
            {
                ServiceHost lHost = new ServiceHost(lService.Value);
                lHost.AddServiceEndpoint(lService.Key, CreateBinding(0), GetAddress(lService.Key));
                lHost.Open();
                m_Hosts.Add(lHost);
            }
        }

        /// <summary>
        /// Closes the opened service hosts.
        /// </summary>
        public void StopServices()
        {
            foreach (ServiceHost lHost in m_Hosts)
                lHost.Abort();
            m_Hosts.Clear();
        }

        internal Binding CreateBinding(int pTimeoutSeconds)
        {
            NetTcpBinding lBinding = new NetTcpBinding(SecurityMode.None);
            lBinding.MaxReceivedMessageSize = int.MaxValue;
            lBinding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            lBinding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            if (pTimeoutSeconds > 0)
            {
                lBinding.SendTimeout = TimeSpan.FromSeconds(pTimeoutSeconds);
                lBinding.ReceiveTimeout = TimeSpan.FromSeconds(pTimeoutSeconds);
            }
            // Mono adds a transaction-flow element even with TransactionFlow off; opening it leaves an undisposed
            // TransactionScope as Transaction.Current on the opening thread (later database connections enlist in it)
            CustomBinding lResult = new CustomBinding(lBinding);
            lResult.Elements.Remove<TransactionFlowBindingElement>();
            return lResult;
        }

        internal string GetAddress(Type pContract)
        {
            string lServer = string.IsNullOrEmpty(Server) || Server == "." || string.Equals(Server, "localhost", StringComparison.OrdinalIgnoreCase) ? "127.0.0.1" : Server;
            string lPath = ProductName + "/" + InstanceIdentifier + "/" + pContract.FullName;
            // a stable port per endpoint (string.GetHashCode is not stable between runtimes)
            uint lHash = 2166136261;
            foreach (char c in lPath)
                lHash = (lHash ^ c) * 16777619;
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "net.tcp://{0}:{1}/{2}", lServer, 20000 + lHash % 10000, Uri.EscapeUriString(lPath));
        }
    }
}
