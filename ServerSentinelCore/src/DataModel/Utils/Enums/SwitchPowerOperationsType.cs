/*
 * Persists SwitchPowerOperations values as NHibernate strings with length 5.
 */
using NHibernate.Type;

namespace Cysaren.DataModel.Utils.Enums
{
	public class SwitchPowerOperationsType : EnumStringType
	{
		public SwitchPowerOperationsType()
			: base(typeof (SwitchPowerOperations), 5) {}
	}
}
