/*
 * Adds a second constructor that stores the item together with a dictionary keyed by long, and
 * protected read-only properties that expose both to derived operations.
 */
using System;
using Cysaren.DataModel.Interfaces;
using NHibernate;
using log4net;
using System.Collections.Generic;

namespace Cysaren.DataModel.Database
{
	public partial class DatabaseOperationSaveItem<T> : DatabaseOperation where T : IIdentifiable
	{
		private readonly IDictionary<long, T> m_Dictionary;

		protected T Item
		{
			get { return m_Item; }
		}

		protected IDictionary<long, T> Dictionary
		{
			get { return m_Dictionary; }
		}

		/// <summary>
		/// Keeps the dictionary reference as passed, without copying it or checking it for null.
		/// </summary>
		public DatabaseOperationSaveItem(T pItem, IDictionary<long, T> pDictionary)
		{
			m_Item = pItem;
			m_Dictionary = pDictionary;
		}
	}
}
