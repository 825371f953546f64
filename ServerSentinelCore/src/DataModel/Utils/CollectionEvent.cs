/*
 * Moves a CollectionChanged handler from a replaced list to its replacement. It detaches the
 * handler from the old list and attaches it to the new one when each implements
 * INotifyCollectionChanged, then returns the new list for assignment.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Cysaren.DataModel.Utils
{
	//Collection changed event workaround
	public static class CollectionEvent
	{
		public static IList<T> Registration<T>(IList<T> oldValue,IList<T> newValue,NotifyCollectionChangedEventHandler notificationHandler)
			where T : class
		{
			INotifyCollectionChanged inp=oldValue as INotifyCollectionChanged;
			if (inp!=null)
				inp.CollectionChanged-=notificationHandler;
			inp=newValue as INotifyCollectionChanged;
			if (inp!=null)
				inp.CollectionChanged+=notificationHandler;
			return newValue;
		}
	}
}
