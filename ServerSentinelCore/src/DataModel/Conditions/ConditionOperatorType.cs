using System;
using NHibernate.Type;

namespace Cysaren.DataModel.Conditions
{
	public class ConditionOperatorType : EnumStringType
	{
		public ConditionOperatorType()
			: base(typeof(ConditionOperator), 15)
		{
		}

		/// <summary>
		/// Compare the Size and Value Parameter.
		/// </summary>
		/// <param name="pConditionOperator">The ActionOperator to use.</param>
		/// <param name="pPropertyValue">The Size Parameter.</param>
		/// <param name="pValue">The Value Parameter.</param>
		/// <returns>True or False depending on the return-value of pConditionOperator.</returns>
		public static Boolean Evaluate(ConditionOperator pConditionOperator, String pPropertyValue, String pValue)
		{
			return ConditionEvaluation.Evaluate(pConditionOperator, pPropertyValue, pValue);
		}
	}
}
