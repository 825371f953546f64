using System;
using System.Collections.Generic;
using System.Threading;

namespace Cysaren.DataModel.Utils
{
	/// <summary>
	/// Base class that dispatches events to registered event receivers. Each receiver
	/// whose filter matches is handed the event through its AsynchronousEvent method.
	/// </summary>
	/// <typeparam name="T">Type of the object that is thrown as event parameter.</typeparam>
	public abstract class EventDispatcher<T>
	{
		/// <summary>
		/// Holds a list of currently registered event receivers.
		/// </summary>
		private IList<IReceiveEventDispatchData<T>> m_Listener;

		protected virtual IList<IReceiveEventDispatchData<T>> Listener 
		{ 
			get 
			{
				if (m_Listener == null) 
				{
					Interlocked.CompareExchange<IList<IReceiveEventDispatchData<T>>>(ref m_Listener, new List<IReceiveEventDispatchData<T>>(), null);
				}

				return m_Listener;
			}
			set { m_Listener = value; }
		}

		/// <summary>
		/// Registers a new listener for receiving events.
		/// </summary>
		/// <param name="item">The IReceiveEventDispatchData to be registered.</param>
		public void Register(IReceiveEventDispatchData<T> item)
		{
			if (item == null)
			{
				// Lets not accept null elements.
				throw new ArgumentNullException("item");
			}

			lock (Listener)
			{
				// Start receiving if this is the first receiver that will be added.
				if (Listener.Count == 0)
				{
					StartListening();
				}

				Listener.Add(item);
			}
		}

		/// <summary>
		/// Deregisters a listener so it no longer receives events.
		/// </summary>
		/// <param name="item">The IReceiveEventDispatchData to be deregistered.</param>
		public void Deregister(IReceiveEventDispatchData<T> item)
		{
			if (item == null)
			{
				// Lets not accept null elements.
				throw new ArgumentNullException("item");
			}

			lock(Listener)
			{
				Listener.Remove(item);

				// Stop receiving if all receivers are deregistered.
				if (Listener.Count == 0)
				{
					StopListening();
				}
			}
		}

		public abstract void StopListening();

		public abstract void StartListening();

		/// <summary>
		/// Determines if receiver is listening for messages.
		/// </summary>
		public bool IsListening 
		{ 
			get 
			{
				bool result;
				lock (Listener)
				{
					result = Listener.Count > 0;
				}
				return result;
			} 
		}

		/// <summary>
		/// Initializes the dispatcher with the given listen mode.
		/// </summary>
		/// <param name="listenMode">The mode the receiver is listening in.</param>
		protected EventDispatcher(ListenMode listenMode)
		{
			m_ListenMode = listenMode;
		}

		private readonly ListenMode m_ListenMode;

		/// <summary>
		/// Gets the value indicating the mode the receiver is listening in.
		/// </summary>
		protected ListenMode ListenMode
		{
			get { return m_ListenMode; }
		}

		/// <summary>
		/// If a new event arrives, this method is called. It sends the event
		/// to all registered receivers whose filter matches.
		/// </summary>
		/// <param name="eventInfo"></param>
		public void EventOccured(T eventInfo)
		{
			List<IReceiveEventDispatchData<T>> listenerCopy;
			lock (Listener)
			{
				listenerCopy = new List<IReceiveEventDispatchData<T>>(Listener);
			}

			foreach (IReceiveEventDispatchData<T> pEventData in listenerCopy)
			{
				// Check if information is wanted.
				if (MatchFilter(pEventData, eventInfo))
				{
					pEventData.AsynchronousEvent(eventInfo);
				}
			}
		}

		/// <summary>
		/// Determines if the given received event is a match for the registered event consumer.
		/// </summary>
		/// <param name="pEventData">Event consumer to compare event data to.</param>
		/// <param name="eventInfo">Event data for which to determine a matching consumer.</param>
		/// <returns><c>true</c> if the event data could be a match for the consumer, <c>false</c> otherwise.</returns>
		public abstract bool MatchFilter(IReceiveEventDispatchData<T> pEventData, T eventInfo);
	}
}
