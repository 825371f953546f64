using System;
using System.Linq;
using System.Linq.Expressions;



#region Using Directives



#endregion


namespace Cysaren.DataModel.Utils
{
    /// <summary>
    /// Helper for advanced predicate handling
    /// </summary>
    public static class PredicateExtensions
    {
        /// <summary>
        /// Returns an expression that is always true.
        /// </summary>
        /// <typeparam name="T">Type of the operation to create</typeparam>
        /// <returns>Expression</returns>
        public static Expression<Func<T, bool>> True<T>()
        {
            ParameterExpression arg = Expression.Parameter(typeof(T), "p");
            return Expression.Lambda<Func<T, bool>>(Expression.Constant(true), arg);
        }

        /// <summary>
        /// Returns an expression that is always false.
        /// </summary>
        /// <typeparam name="T">Type of the operation to create</typeparam>
        /// <returns>Expression</returns>
        public static Expression<Func<T, bool>> False<T>()
        {
            ParameterExpression arg = Expression.Parameter(typeof(T), "p");
            return Expression.Lambda<Func<T, bool>>(Expression.Constant(false), arg);
        }

        /// <summary>
        /// Extension method that allows us to chain expressions together in an Or statement.
        /// </summary>
        /// <typeparam name="T">Type of the operation to create</typeparam>
        /// <param name="expression1">First predicate expression</param>
		/// <param name="expression2">Second predicate expression</param>
        /// <returns>Expression</returns>
        public static Expression<Func<T, bool>> Or<T>(this Expression<Func<T, bool>> expression1, Expression<Func<T, bool>> expression2)
        {
            //We need to do this because we are combining two lambdas.  We could make the InvocationExpression
            //do any work but we would still need to chain the two expressions together somehow.
            InvocationExpression invokedExpr = Expression.Invoke(expression2, expression1.Parameters.Cast<Expression>());
            return Expression.Lambda<Func<T, bool>>(Expression.Or(expression1.Body, invokedExpr), expression1.Parameters);
        }

        /// <summary>
        /// Extension method that allows us to chain expressions together in an And statement.
        /// </summary>
        /// <typeparam name="T">Type of the operation to create</typeparam>
        /// <param name="expression1">First predicate expression</param>
		/// <param name="expression2">Second predicate expression</param>
        /// <returns>Expression</returns>
        public static Expression<Func<T, bool>> And<T>(this Expression<Func<T, bool>> expression1, Expression<Func<T, bool>> expression2)
        {
            //We need to do this because we are combining two lambdas.  We could make the InvocationExpression
            //do any work but we would still need to chain the two expressions together somehow.
            InvocationExpression invokedExpr = Expression.Invoke(expression2, expression1.Parameters.Cast<Expression>());
            return Expression.Lambda<Func<T, bool>>(Expression.And(expression1.Body, invokedExpr), expression1.Parameters);
        }


    }
}
