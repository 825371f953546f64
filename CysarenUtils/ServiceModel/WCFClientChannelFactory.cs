using System;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading;

namespace Cysaren.ServiceModel
{
    /// <summary>
    /// Creates client channels to the services of a <see cref="WCFServiceHost"/>.
    /// </summary>
    public static class WCFClientChannelFactory
    {
        private const int cDefaultTimeoutSeconds = 60;
        private const int cConnectWaitMilliseconds = 10000;

        public static T GetWFCObject<T>(WCFServiceHost pHost)
        {
            return GetWFCObject<T, CallBackDummy>(pHost, cDefaultTimeoutSeconds);
        }

        /// <summary>
        /// Returns a channel to contract <typeparamref name="T"/>; <typeparamref name="TCallback"/> serves a
        /// callback contract if <typeparamref name="T"/> declares one. For a contract derived from <see cref="ITestChannel"/>
        /// the host may still be starting: connecting and a test call are retried for a few seconds.
        /// </summary>
        /// <param name="pTimeout">Send and receive timeout in seconds.</param>
        public static T GetWFCObject<T, TCallback>(WCFServiceHost pHost, int pTimeout)
        {
            DateTime lEnd = typeof(ITestChannel).IsAssignableFrom(typeof(T)) ? DateTime.Now.AddMilliseconds(cConnectWaitMilliseconds) : DateTime.MinValue;
            while (true)
            {
                T lChannel = default(T);
                try
                {
                    // Mono's channel connects when it is created
                    lChannel = CreateChannel<T, TCallback>(pHost, pTimeout);
                    ITestChannel lTest = lChannel as ITestChannel;
                    if (lTest != null)
                        lTest.TestChannel();
                    return lChannel;
                }
                catch (Exception ex) when (ex is CommunicationException || ex is SocketException)
                {
                    if (lChannel != null)
                        ((ICommunicationObject)lChannel).Abort();
                    if (DateTime.Now > lEnd && ex is SocketException)
                        throw new EndpointNotFoundException(ex.Message, ex); // as WCF tells it on .NET
                    if (DateTime.Now > lEnd)
                        throw;
                    Thread.Sleep(200);
                }
            }
        }

        private static T CreateChannel<T, TCallback>(WCFServiceHost pHost, int pTimeout)
        {
            EndpointAddress lAddress = new EndpointAddress(pHost.GetAddress(typeof(T)));
            ServiceContractAttribute lContract = (ServiceContractAttribute)Attribute.GetCustomAttribute(typeof(T), typeof(ServiceContractAttribute));
            if (lContract != null && lContract.CallbackContract != null)
                return new DuplexChannelFactory<T>(new InstanceContext(Activator.CreateInstance<TCallback>()), pHost.CreateBinding(pTimeout), lAddress).CreateChannel();
            return new ChannelFactory<T>(pHost.CreateBinding(pTimeout), lAddress).CreateChannel();
        }
    }

    /// <summary>
    /// Callback object for contracts without callbacks.
    /// </summary>
    public class CallBackDummy
    {
    }
}
