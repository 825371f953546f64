using System.Collections.Generic;

namespace Cysaren.DataModel.Utils
{
    /// <summary>
    /// A receiver of the events an <see cref="EventDispatcher{T}"/> hands on.
    /// </summary>
    public interface IReceiveEventDispatchData<T>
    {
        /// <summary>The source whose events the receiver takes (the dispatcher's filter matches it).</summary>
        string EventDataSource { get; }

        /// <summary>The filter entries the dispatcher matches an event against.</summary>
        IList<string> EventDataFilter { get; }

        void AsynchronousEvent(T pEventInfo);
    }
}
