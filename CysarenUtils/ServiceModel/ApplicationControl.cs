using System.ServiceModel;
using System.Threading;
using System.Windows.Forms;

namespace Cysaren.ServiceModel
{
    /// <summary>
    /// Lets a client end the process that hosts the services.
    /// </summary>
    [ServiceContract]
    public interface IApplicationControl
    {
        [OperationContract(IsOneWay = true)]
        void ShutdownApplication();
    }

    /// <summary>
    /// Service side of <see cref="IApplicationControl"/> and, through <see cref="ServiceHost"/>, the way to reach it.
    /// </summary>
    public class ApplicationControl : IApplicationControl
    {
        public WCFServiceHost ServiceHost { get; set; }

        /// <summary>
        /// A channel to the application control service of <see cref="ServiceHost"/>.
        /// </summary>
        public IApplicationControl InstanceWCF
        {
            get { return WCFClientChannelFactory.GetWFCObject<IApplicationControl>(ServiceHost); }
        }

        public void ShutdownApplication()
        {
            // a host without message loop (or without display, where Application.Exit throws) ends all the same once the reply has gone
            new Thread(() => { Thread.Sleep(500); System.Environment.Exit(0); }) { IsBackground = true }.Start();
            Application.Exit();
        }
    }
}
