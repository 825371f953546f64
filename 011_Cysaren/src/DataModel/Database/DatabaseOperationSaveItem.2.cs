using System;
using Cysaren.DataModel.Interfaces;
using NHibernate;
using log4net;
using System.Collections.Generic;

namespace Cysaren.DataModel.Database
{
	public class DatabaseOperationSaveItem<T> : DatabaseOperation where T : IIdentifiable
	{
		private readonly T m_Item;
		private readonly IDictionary<long, T> m_Dictionary;

		protected T Item
		{
			get { return m_Item; }
		}

		protected IDictionary<long, T> Dictionary
		{
			get { return m_Dictionary; }
		}

		public DatabaseOperationSaveItem(T pItem)
			: this(pItem, null)
		{
		}

		public DatabaseOperationSaveItem(T pItem, IDictionary<long, T> pDictionary)
		{
			m_Item = pItem;
			m_Dictionary = pDictionary;
		}

		#region Overrides of DatabaseOperation

		/// <summary>
		/// Inheritors need to implement this function to perform the queue operations
		/// </summary>
		/// <param name="pSession">The NHibernate session to use to perform the session</param>
		public override State PerformOperation(ISession pSession)
		{
			throw new NotImplementedException("This method should never be called.");
		}

		#endregion
	}
}
