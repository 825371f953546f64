/*
 * Lets NHibernate store SententialConnective values by name in a string column three characters
 * long.
 */
using Cysaren.ServerSentinel.Core.Logging;
using NHibernate;
using NHibernate.SqlCommand;
using NHibernate.Type;

namespace Cysaren.DataModel.Conditions
{
	public class SententialConnectiveType : EnumStringType
	{
		public SententialConnectiveType()
			: base(typeof(SententialConnective), 3)
		{
		}
	}
}
