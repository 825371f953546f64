/*
 * Chainable query over WmiWrapperBase subtypes: Select and Where return queries; FirstOrDefault or
 * ToList yield results.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Cysaren.ServerSentinel.Core.Management {
	public interface ISelectQuery<T> where T : WmiWrapperBase {
		T FirstOrDefault();
		IList<T> ToList();

		ISelectQuery<T> Select(params Expression<Func<T, object>>[] pProjections);
		ISelectQuery<T> Where(Expression<Func<T, bool>> pExpression);
	}
}
