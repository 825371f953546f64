/*
 * Lets NHibernate store ConditionDerivationOperator values by name in a string column eight
 * characters long.
 */
using NHibernate.Type;

namespace Cysaren.DataModel.Conditions
{
	public class ConditionDerivationOperatorType : EnumStringType
	{
		public ConditionDerivationOperatorType()
			: base(typeof(ConditionDerivationOperator), 8)
		{
		}
	}
}
