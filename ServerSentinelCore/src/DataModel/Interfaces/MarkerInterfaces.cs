// Interfaces that mark what a sentinel object does; the code tests for them (IRespond also hands on the response it read).
namespace Cysaren.DataModel.Interfaces
{
    /// <summary>A sensor that collects its data from events instead of polling.</summary>
    public interface IEventbasedSensor
    {
    }

    /// <summary>An action that reads the response of the peer it talks to.</summary>
    public interface IRespond
    {
        Cysaren.Utils.StringCollectionEx Result { get; }
    }

    /// <summary>An action that queues its objects (mails) and sends them later.</summary>
    public interface IQueuedObjects
    {
    }
}
