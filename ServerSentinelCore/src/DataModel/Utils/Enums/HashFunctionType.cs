/*
 * Stores HashFunction enum values as NHibernate strings with length 9.
 */
using NHibernate.Type;

namespace Cysaren.DataModel.Utils.Enums
{
	public class HashFunctionType : EnumStringType
	{
		public HashFunctionType()
			: base(typeof (HashFunction), 9) {}
	}
}
