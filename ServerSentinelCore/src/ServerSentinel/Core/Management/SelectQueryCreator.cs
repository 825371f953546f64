/*
 * Collects projected property names and condition strings from lambda expressions, then joins them
 * into one WQL SELECT query on the WMI class named like TClass. AddProperty and AddCondition only
 * add to the lists that CreateQuery reads, so they must run before it, and nothing clears the
 * lists.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq.Expressions;
using System.Management;
using Cysaren.ExtensionMethods;

namespace Cysaren.ServerSentinel.Core.Management
{
    /// <summary>
    /// Builds the WQL SELECT query of a <see cref="SelectQuery{TClass}"/> from its projections and conditions.
    /// </summary>
    public class SelectQueryCreator<TClass> : BaseQueryCreator where TClass : WmiWrapperBase
    {
        private readonly List<string> m_Properties = new List<string>();

        private readonly List<string> m_Conditions = new List<string>();

        public void AddProperty(Expression<Func<TClass, object>> pExpression)
        {
            m_Properties.Add(pExpression.Body.FindPropertyName());
        }

        public void AddCondition(Expression<Func<TClass, bool>> pExpression)
        {
            m_Conditions.Add(ProcessExpression(pExpression.Body));
        }

        public WqlObjectQuery CreateQuery()
        {
            // With no properties the projection is "*"; two properties Name and State give "SELECT
            // Name, State FROM " followed by the type name of TClass.
            string query = string.Format(CultureInfo.InvariantCulture, "SELECT {0} FROM {1}", m_Properties.Count == 0 ? "*" : string.Join(", ", m_Properties), typeof(TClass).Name);
            if (m_Conditions.Count > 0)
            {
                // Conditions are joined only with AND, so two conditions a and b give " WHERE a
                // AND b".
                query += " WHERE " + string.Join(" AND ", m_Conditions);
            }

            return new WqlObjectQuery(query);
        }
    }
}
