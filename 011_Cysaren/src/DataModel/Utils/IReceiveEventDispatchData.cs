namespace Cysaren.DataModel.Utils
{
    /// <summary>
    /// A receiver of the events an <see cref="EventDispatcher{T}"/> hands on.
    /// </summary>
    public interface IReceiveEventDispatchData<T>
    {
        void AsynchronousEvent(T pEventInfo);
    }
}
