/*
 * Builds a WMI select query fluently. Select and Where record projections and conditions in a
 * SelectQueryCreator. FirstOrDefault or ToList then turn that recorded state into a WqlObjectQuery
 * and run it through the session inherited from BaseQuery.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Management;
using Cysaren.ExtensionMethods;

namespace Cysaren.ServerSentinel.Core.Management {
	public class SelectQuery<TClass> : BaseQuery, ISelectQuery<TClass> where TClass : WmiWrapperBase {
		private readonly SelectQueryCreator<TClass> m_QueryCreator;

		internal SelectQuery(WmiSession pSession) : base(pSession) {
			m_QueryCreator = new SelectQueryCreator<TClass>();
		}

		/// <summary>
		/// Builds a fresh query from everything recorded so far, so Select and Where calls must
		/// come first. It passes true where ToList passes false, then yields null when nothing
		/// matches.
		/// </summary>
		public TClass FirstOrDefault() {
			WqlObjectQuery qry = m_QueryCreator.CreateQuery();
			return Session.ExecuteQuery<TClass>(qry, true).FirstOrDefault();
		}

		public ISelectQuery<TClass> Select(params Expression<Func<TClass, Object>>[] pProjections) {
			if (pProjections == null)
				throw new ArgumentNullException("pProjections");
			if (pProjections.IsEmpty())
				throw new ArgumentException("Projections cannot be empty", "pProjections");

			// Each projection is appended, so repeated Select calls add to earlier ones rather
			// than replacing them.
			for (int i = 0; i < pProjections.Length; i++) {
				Expression<Func<TClass, Object>> l_Expression = pProjections[i];
				m_QueryCreator.AddProperty(l_Expression);
			}
			
			return this;
		}

		public IList<TClass> ToList() {
			WqlObjectQuery qry = m_QueryCreator.CreateQuery();
			return Session.ExecuteQuery<TClass>(qry, false).ToList();
		}

		public ISelectQuery<TClass> Where(Expression<Func<TClass, Boolean>> pExpression) {
			if (pExpression == null)
				throw new ArgumentNullException("pExpression");

			m_QueryCreator.AddCondition(pExpression);
			return this;
		}
	}
}
