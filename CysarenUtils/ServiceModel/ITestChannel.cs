using System.ServiceModel;

namespace Cysaren.ServiceModel
{
    /// <summary>
    /// Base contract of the services: a call that only tells the channel is up.
    /// </summary>
    [ServiceContract]
    public interface ITestChannel
    {
        [OperationContract]
        void TestChannel();
    }
}
