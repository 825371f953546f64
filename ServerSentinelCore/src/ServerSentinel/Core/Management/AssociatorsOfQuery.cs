/*
 * Builds WMI associators queries fluently: each With method records one option on an
 * AssociatorsOfQueryCreator and returns the same query so calls chain, and FirstOrDefault or
 * ToList builds the query from whatever options are set at that moment and runs it through the
 * session. The untyped form returns generic wrappers, while WithResultClass switches to the typed
 * form, which keeps the creator and adds the result class.
 */
namespace Cysaren.ServerSentinel.Core.Management
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Management;

	using Cysaren.ExtensionMethods;

	public class AssociatorsOfQuery<TClass> : BaseQuery, IAssociatorsOfQuery<TClass> where TClass : WmiWrapperBase
	{
		private readonly AssociatorsOfQueryCreator m_QueryCreator;

		#region Constructors

		internal AssociatorsOfQuery( WmiSession pSession, TClass pInstance )
			: base( pSession )
		{
			// The creator starts from the source instance whose associated objects are queried.
			m_QueryCreator = new AssociatorsOfQueryCreator( pInstance );
		}
		#endregion

		#region Public methods

		public IAssociatorsOfQuery<TClass> ClassDefsOnly()
		{
			m_QueryCreator.ClassDefinitionsOnly = true;
			return this;
		}

		public GenericWmiWrapper FirstOrDefault()
		{
			// The namespace comes from the NamespaceAttribute on TClass, so that attribute must be
			// present. The query is rebuilt on every call, so the same object can run again after
			// more options are set.
			var rNamespace = typeof( TClass ).GetAttribute<NamespaceAttribute>().Namespace;
			var rObjectQuery = m_QueryCreator.CreateQuery();

			// The third argument is true here and false in ToList.
			return Session.ExecuteQuery( rObjectQuery.QueryString, rNamespace, true ).FirstOrDefault();
		}

		public IList<GenericWmiWrapper> ToList()
		{
			var rNamespace = typeof( TClass ).GetAttribute<NamespaceAttribute>().Namespace;
			var rObjectQuery = m_QueryCreator.CreateQuery();

			return Session.ExecuteQuery( rObjectQuery.QueryString, rNamespace, false ).ToList();
		}

		public IAssociatorsOfQuery<TClass> WithAssocClass<TAssoc>()
		{
			m_QueryCreator.AssociationClassType = typeof( TAssoc );
			return this;
		}

		public IAssociatorsOfQuery<TClass> WithRequiredAssocQualifier( String pQualifierName )
		{
			m_QueryCreator.RequiredAssociationQualifier = pQualifierName;
			return this;
		}

		public IAssociatorsOfQuery<TClass> WithRequiredQualifier( String pQualifierName )
		{
			m_QueryCreator.RequiredQualifier = pQualifierName;
			return this;
		}

		public IAssociatorsOfQuery<TClass, TResult> WithResultClass<TResult>() where TResult : WmiWrapperBase
		{
			// Hands the existing creator, with any options already set, to a typed query, so
			// chaining then continues on the returned object rather than on this one.
			return new AssociatorsOfQuery<TClass, TResult>( Session, m_QueryCreator );
		}

		public IAssociatorsOfQuery<TClass> WithResultRole( String pRole )
		{
			m_QueryCreator.ResultRole = pRole;
			return this;
		}

		public IAssociatorsOfQuery<TClass> WithRole( String pRole )
		{
			m_QueryCreator.Role = pRole;
			return this;
		}
		#endregion
	}

	public class AssociatorsOfQuery<TClass, TResult> : BaseQuery, IAssociatorsOfQuery<TClass, TResult>
		where TClass : WmiWrapperBase
		where TResult : WmiWrapperBase
	{
		private readonly AssociatorsOfQueryCreator m_QueryCreator;

		#region Constructors

		internal AssociatorsOfQuery( WmiSession pSession, AssociatorsOfQueryCreator pQueryCreator )
			: base( pSession )
		{
			m_QueryCreator = pQueryCreator;
			// The result class is set once, at construction, and the typed query has no method
			// that changes it.
			m_QueryCreator.ResultClassType = typeof( TResult );
		}
		#endregion

		#region Public methods

		public TResult FirstOrDefault()
		{
			var rObjectQuery = m_QueryCreator.CreateQuery();
			// Unlike the untyped form, this passes the query object itself to the generic
			// ExecuteQuery and looks up no namespace here.
			return Session.ExecuteQuery<TResult>( rObjectQuery, true ).FirstOrDefault();
		}

		public IList<TResult> ToList()
		{
			var rObjectQuery = m_QueryCreator.CreateQuery();

			return Session.ExecuteQuery<TResult>( rObjectQuery, false ).ToList();
		}

		public IAssociatorsOfQuery<TClass, TResult> WithAssocClass<TAssoc>()
		{
			m_QueryCreator.AssociationClassType = typeof( TAssoc );
			return this;
		}

		public IAssociatorsOfQuery<TClass, TResult> WithRequiredAssocQualifier( String pQualifierName )
		{
			m_QueryCreator.RequiredAssociationQualifier = pQualifierName;
			return this;
		}

		public IAssociatorsOfQuery<TClass, TResult> WithRequiredQualifier( String pQualifierName )
		{
			m_QueryCreator.RequiredQualifier = pQualifierName;
			return this;
		}

		public IAssociatorsOfQuery<TClass, TResult> WithResultRole( String pRole )
		{
			m_QueryCreator.ResultRole = pRole;
			return this;
		}

		public IAssociatorsOfQuery<TClass, TResult> WithRole( String pRole )
		{
			m_QueryCreator.Role = pRole;
			return this;
		}
		#endregion
	}
}
